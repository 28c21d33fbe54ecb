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
			// One frame is enough: NetworkStart loads MainMenu_SD on its first update, which runs
			// that scene's builder exactly once and leaves no NetworkStart object behind.
			Engine.Step();
			Assert.Equal("MainMenu_SD", Application.loadedLevelName);
			Assert.Equal(1, menuBuilt);
			Assert.Null(GameObject.Find("NetworkStart"));
		}

		[Fact]
		public void OpponentLeftMessageShowsThenRemovesItselfThroughItsCoroutine()
		{
			Engine.Reset();
			GameObject shown = new GameObject("Opponent_Disconnect_Message");
			shown.SetActive(false);
			TextMesh text = new GameObject("Text").AddComponent<TextMesh>();
			OpponentDisconnected message = shown.AddComponent<OpponentDisconnected>();
			// The message field is private, so reflection sets it while the object is still
			// inactive, before it first runs.
			typeof(OpponentDisconnected).GetField("message", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(message, text);
			shown.SetActive(true);
			Engine.Step();
			Assert.Equal("YOUR OPPONENT HAS ABANDONED THE MATCH", text.text);
			Engine.RunSeconds(2.5f);
			// The test uses == rather than Assert.NotNull or Assert.Null, so the engine's equality
			// decides, and a destroyed object compares equal to null. Removal therefore happens
			// between 2.5 and 3.5 seconds after the message was shown.
			Assert.True(shown != null);
			Engine.RunSeconds(1f);
			Assert.True(shown == null);
		}
	}
}
