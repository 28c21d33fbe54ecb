// Stand-in for the game's content server (the https addresses its story episode, bundles and pictures
// come from; absent here): WWW asks it for every URL but file://, and it answers with the file at the
// URL's path under the local folder named by the setting GAME_CONTENT_DIR (the host is not looked at).
// An answer takes a few frames, so a download's progress shows on the way.
using System;
using System.IO;
using UnityEngine;

static class ContentServer
{
	const int Frames = 20;

	/// <summary>Reads the URL's file into bytes, or sets error; returns the frame the download is done at.</summary>
	public static int Answer(Uri uri, out byte[] bytes, out string error)
	{
		bytes = null;
		error = null;
		string dir = Environment.GetEnvironmentVariable("GAME_CONTENT_DIR");
		string path = string.IsNullOrEmpty(dir) ? null : Path.Combine(dir, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
		if (path == null)
			error = "Cannot resolve destination host: " + uri.Host + " (GAME_CONTENT_DIR is not set)";
		else if (!File.Exists(path))
			error = "404 Not Found";
		else
			bytes = File.ReadAllBytes(path);
		return Engine.s_frame + (error == null ? Frames : 0);
	}

	/// <summary>How far a download done at frame doneAt has come, 0 to 1.</summary>
	public static float Progress(int doneAt)
	{
		return Mathf.Clamp01(1f - (doneAt - Engine.s_frame) / (float)Frames);
	}
}
