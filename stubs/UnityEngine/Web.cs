// Stand-in for UnityEngine's WWW and AssetBundle (engine absent): file:// reads the disk; any other URL is
// answered by the content server stand-in (stubs/ContentServer), so nothing goes over the network. A
// downloaded asset bundle is blank (its objects are blank placeholders).
using System;
using System.IO;

namespace UnityEngine
{
	public class WWW
	{
		readonly string m_Url;
		readonly int m_DoneAt;
		readonly string m_Error;
		readonly byte[] m_Bytes;
		AssetBundle m_Bundle;
		Texture2D m_Texture;

		public WWW(string url)
		{
			m_Url = url;
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) m_Error = "Malformed URL: " + url;
			else if (!uri.IsFile) m_DoneAt = ContentServer.Answer(uri, out m_Bytes, out m_Error);
			else if (File.Exists(uri.LocalPath)) m_Bytes = File.ReadAllBytes(uri.LocalPath);
			else m_Error = "Couldn't open file " + uri.LocalPath;
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public string url { get { return m_Url; } }
		public bool isDone { get { return Engine.s_frame >= m_DoneAt; } }
		public float progress { get { return isDone ? 1f : ContentServer.Progress(m_DoneAt); } }
		/// <summary>Null when the request succeeded.</summary>
		public string error { get { return isDone ? m_Error : null; } }
		public byte[] bytes { get { return isDone && m_Bytes != null ? m_Bytes : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { if (m_Texture == null && isDone && m_Error == null) m_Texture = new Texture2D(2, 2); return m_Texture; } }
		public AssetBundle assetBundle { get { if (m_Bundle == null && isDone && m_Error == null) m_Bundle = new AssetBundle(); return m_Bundle; } }
	}

	public class AssetBundle : Object
	{
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
