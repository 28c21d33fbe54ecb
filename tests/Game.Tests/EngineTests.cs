using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The game's own scripts run in this process through the engine stand-in.</summary>
	public class EngineTests
	{
		[Fact]
		public void BootSceneHandsOverToTheMenuOnItsFirstUpdate()
		{
			Engine.Reset();
			int menuBuilt = 0;
			Engine.RegisterScene("Boot", () => new GameObject("NetworkStart").AddComponent<NetworkStart>());
			Engine.RegisterScene("MainMenu_SD", () => menuBuilt++);
			Engine.LoadScene("Boot");
			Assert.Equal("Boot", Application.loadedLevelName);
			Engine.Step();
			Assert.Equal("MainMenu_SD", Application.loadedLevelName);
			Assert.Equal(1, menuBuilt);
			Assert.Null(GameObject.Find("NetworkStart"));
		}
	}
}
