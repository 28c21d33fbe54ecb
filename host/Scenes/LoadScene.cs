// The loading scene ("loadScene"): LoadingLevels, which loads the menu or the chosen race level, with
// the text it blanks and the spinner and picture it finds by name.
using UnityEngine;

namespace Host
{
	public static class LoadScene
	{
		public static void Build()
		{
			Kit.Begin();
			GameObject camera = Kit.Obj("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			GameObject loader = Kit.Obj("LoadingLevels");
			LoadingLevels loading = Kit.Add<LoadingLevels>(loader);
			loading.loadingText = Kit.Text(loader.transform, "LoadingText", "LOADING");
			loading.loading.Name = "LOADING";
			Kit.Quad("spinner", loader.transform);
			Kit.Quad("Loading_Quad", loader.transform);
			Kit.End();
		}
	}
}
