// Scene builders: the engine stand-in calls the builder registered under a scene's name when the
// game loads it. Each builder makes only what the game's code finds, with blank placeholder art.
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		public static void RegisterAll()
		{
			Engine.RegisterScene(GameHost.BootScene, Boot);
			// One menu scene under both names the code loads.
			Engine.RegisterScene("MainMenu_SD", MenuScene.Build);
			Engine.RegisterScene("MainMenu", MenuScene.Build);
			Engine.RegisterScene("loadScene", LoadScene.Build);
			RaceLevel.Register();
			StoryScenes.Register();
		}

		/// <summary>The first scene: NetworkStart, which loads the menu.</summary>
		static void Boot()
		{
			new GameObject("NetworkStart").AddComponent<NetworkStart>();
		}
	}
}
