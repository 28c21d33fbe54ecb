// Stand-in for UnityEngine.Application (engine absent): level loading through the scenes the host registered,
// Android platform, persistentDataPath from GAME_DATA_DIR; OpenURL is logged; Quit ends the frames (and the start).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static int targetFrameRate { get; set; } = -1;
		public static string loadedLevelName => Engine.s_levelName;
		public static bool isLoadingLevel => Engine.Loading;
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

		public static string persistentDataPath
		{
			get
			{
				var d = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				return string.IsNullOrEmpty(d) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data") : d;
			}
		}

		public static void LoadLevel(string name) => Engine.RequestLoad(name, false);
		public static AsyncOperation LoadLevelAsync(string name) => Engine.RequestLoad(name, true);

		public static void OpenURL(string url) => Engine.Log?.Invoke("Application.OpenURL: " + url);
		public static void Quit() { Engine.Log?.Invoke("Application.Quit"); Engine.Quit(); }
	}
}
