// Stand-in for UnityEngine's WWW and AssetBundle (engine absent): a request runs in the background.
// http(s) goes only to this machine: a URL on another host is fetched from the server named by the setting
// GAME_CONTENT_SERVER (e.g. http://127.0.0.1:8000, same path and query) and fails when that is unset;
// file:// reads the disk. A downloaded asset bundle is blank (its objects are blank placeholders).
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly string m_Url;
		volatile bool m_Done;
		string m_Error;
		byte[] m_Bytes;
		AssetBundle m_Bundle;
		Texture2D m_Texture;

		public WWW(string url)
		{
			m_Url = url;
			Task.Run(() => Fetch());
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public string url { get { return m_Url; } }
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : 0f; } }
		/// <summary>Null when the request succeeded.</summary>
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done && m_Bytes != null ? m_Bytes : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { if (m_Texture == null && m_Done && m_Error == null) m_Texture = new Texture2D(2, 2); return m_Texture; } }
		public AssetBundle assetBundle { get { if (m_Bundle == null && m_Done && m_Error == null) m_Bundle = new AssetBundle(); return m_Bundle; } }

		void Fetch()
		{
			try
			{
				Uri uri = new Uri(m_Url);
				if (uri.IsFile) m_Bytes = File.ReadAllBytes(uri.LocalPath);
				else
				{
					if (!uri.IsLoopback)
					{
						string server = Environment.GetEnvironmentVariable("GAME_CONTENT_SERVER");
						if (string.IsNullOrEmpty(server)) throw new Exception("Cannot resolve destination host: " + uri.Host);
						uri = new Uri(new Uri(server), uri.PathAndQuery);
						if (!uri.IsLoopback) throw new Exception("GAME_CONTENT_SERVER must be on this machine (127.0.0.1)");
					}
					using (HttpResponseMessage r = s_Http.GetAsync(uri).GetAwaiter().GetResult())
					{
						if (!r.IsSuccessStatusCode) throw new Exception((int)r.StatusCode + " " + r.ReasonPhrase);
						m_Bytes = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					}
				}
			}
			catch (Exception e)
			{
				m_Error = e is UriFormatException ? "Malformed URL: " + m_Url : e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			m_Done = true;
		}
	}

	public class AssetBundle : Object
	{
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
