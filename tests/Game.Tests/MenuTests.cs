using Xunit;

namespace Game.Tests
{
	/// <summary>The menu's jobs, played from the start as a player would.</summary>
	public class MenuTests
	{
		[Fact]
		public void StartScreenShowsTouchToStartThenTheFirstTapOpensTheTutorialOnFirstLaunch()
		{
			using GameProcess game = new GameProcess();
			Assert.DoesNotContain("TOUCH TO START", game.Do("look"));
			Assert.Contains("text TouchToStart: TOUCH TO START", game.Do("wait 1.2", "look"));
			Assert.Contains("screen: Tutorial", game.Do("tap TouchToStart", "wait 1.5", "look"));
		}
	}
}
