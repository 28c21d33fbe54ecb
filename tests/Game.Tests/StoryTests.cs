using Xunit;

namespace Game.Tests
{
	/// <summary>The story's jobs, played with touches on the comic's buttons and the stage's HUD as a player would.</summary>
	public class StoryTests
	{
		/// <summary>Everything the commands printed.</summary>
		static string Play(GameProcess game, params string[] commands)
		{
			int start = game.All.Length;
			game.Do(commands);
			return game.All.ToString().Substring(start);
		}

		/// <summary>Plays the commands over, up to 20 times, until the scene shows the text; returns the last look.</summary>
		static string FightUntil(GameProcess game, string text, params string[] commands)
		{
			string look = "";
			for (int i = 0; i < 20 && !look.Contains(text); i++)
			{
				game.Do(commands);
				look = game.Do("look");
			}
			return look;
		}

		/// <summary>
		/// The story bought from the main menu as a player does (1000 crystals, the episode served), with
		/// this chapter saved: its location selection.
		/// </summary>
		static GameProcess AtStory(int chapter)
		{
			GameProcess game = new GameProcess(GameProcess.SavedGame(("ePS_KrystalsRemaining_Total", 1000), ("CurrentChapter", chapter)), GameProcess.Serving(GameProcess.Episode));
			game.ToMainMenu();
			game.Do("tap SP_BUY", "wait 3.5");
			return game;
		}

		/// <summary>TRACK 1's opening comic, skipped: its end loads the first stage through the loader with the story's track set.</summary>
		static GameProcess FirstStage()
		{
			GameProcess game = AtStory(0);
			game.Do("tap TRACK 1", "wait 5.5", "touch SkipButton", "wait 2.5");
			return game;
		}

		[Fact]
		public void ComicPagesWithNextAndPrevThenFadesIntoTheFirstStage()
		{
			using GameProcess game = AtStory(0);
			Assert.Contains("scene: ComicPanel_01_01", game.Do("tap TRACK 1", "wait 0.5", "look"));
			// The first panel holds for five seconds; then Next / Prev page (panel 1 → 4 → 3 → 7).
			string paging = Play(game, "wait 5.5", "touch NextButton 0.5", "touch NextButton 0.5", "touch NextButton 0.5",
				"touch PrevButton 0.5", "touch NextButton 0.5", "touch NextButton 0.5", "touch NextButton 0.5", "touch NextButton 0.5");
			Assert.DoesNotContain("Skipping before", paging);
			Assert.Contains("Skipping before", Play(game, "touch NextButton 0.5"));
			Assert.Contains("scene: Stage_01", game.Do("wait 2", "look"));
			Assert.Contains("i\tCurrentChapter\t0", game.Saved());
		}

		[Fact]
		public void HeroRunsSlidesJumpsAttacksKicksAndThrowsWithTheHud()
		{
			using GameProcess game = FirstStage();
			Assert.Contains("hero Krish: health 100/100, z 0.0", game.Do("look"));
			string jump = Play(game, "touch up", "wait 2");
			Assert.Contains("Curr state : JumpReady", jump);
			Assert.Contains("Curr state : Land", jump);
			Assert.Contains("Curr state : AttackCombo", Play(game, "touch Jump", "wait 1"));
			Assert.Contains("Curr state : Kick", Play(game, "touch HAttack", "wait 1"));
			Assert.Contains("Curr state : ShurikenThrow", Play(game, "touch ShurikenButton", "wait 1"));
			// Running, and a swipe down (a second finger) while running slides.
			string run = Play(game, "hold MoveRight", "wait 0.6", "touch down", "wait 0.5", "hold off", "wait 1");
			Assert.Contains("Curr state : Run", run);
			Assert.Contains("Curr state : Slide", run);
			Assert.DoesNotContain("z 0.0", game.Do("look"));
		}

		[Fact]
		public void ChapterOneCompletesWhenItsThugIsBeatenSavesCurrentChapterAndLoadsChapterTwo()
		{
			using GameProcess game = FirstStage();
			Assert.Contains("CHAPTER 01", game.Do("hold MoveRight", "wait 2", "hold off", "look"));
			Assert.Contains("CHAPTER 01 - COMPLETE!", FightUntil(game, "CHAPTER 01 - COMPLETE!", "touch Jump 0.6"));
			Assert.Contains("scene: Stage_02", game.Do("wait 6", "look"));
			Assert.Contains("i\tCurrentChapter\t1", game.Saved());
		}

		[Fact]
		public void ChapterTwoCompletesSavesCurrentChapterAndLoadsTheNextStage()
		{
			// Chapter 1 saved opens TRACK 2. The carousel lays itself out only while the pointer is low,
			// so the first tap (on the track's old place) lets the centred track take the second.
			using GameProcess game = AtStory(1);
			game.Do("touch left", "wait 1", "tap TRACK 2", "wait 0.5", "tap TRACK 2", "wait 3");
			Assert.Contains("CHAPTER 02 - FIND AND DEFEAT THE THUGS", game.Do("look"));
			// The first trigger volume brings the attack hint and unlocks the attack button.
			Assert.Contains("REPEATEDLY TAP THE ATTACK BUTTON", game.Do("hold MoveRight", "wait 1", "hold off", "look"));
			Assert.Contains("CHAPTER 02 - COMPLETE!", FightUntil(game, "CHAPTER 02 - COMPLETE!", "touch Jump 0.6", "touch Jump 0.6", "hold MoveRight", "wait 0.8", "hold off"));
			Assert.Contains("scene: Stage_03", game.Do("wait 6", "look"));
			Assert.Contains("i\tCurrentChapter\t2", game.Saved());
		}

		[Fact]
		public void AtZeroHealthTheStageRestarts()
		{
			using GameProcess game = FirstStage();
			Assert.Contains("scene: Stage_01", game.Do("look"));
			// Up to the thug, then standing there while he hits.
			game.Do("hold MoveRight", "wait 2", "hold off");
			string hit = Play(game, "wait 8", "look");
			Assert.Contains("Curr state : Attacked", hit);
			Assert.DoesNotContain("health 100/100", hit);
			string restarted = game.Do("wait 12", "look");
			Assert.Contains("scene: Stage_01", restarted);
			Assert.Contains("hero Krish: health 100/100, z 0.0", restarted);
		}

		[Fact]
		public void PauseMenuStopsTheGameResumesRestartsAndQuitsToTheStorysLocationSelectionThenTheRaceIsTheRace()
		{
			using GameProcess game = FirstStage();
			Assert.Contains("scene: Stage_01", game.Do("look"));
			string paused = game.Do("touch Pause", "hold MoveRight", "wait 1", "hold off", "look");
			Assert.Contains("text RESUME: RESUME", paused);
			Assert.Contains("z 0.0", paused);
			string resumed = game.Do("tap RESUME", "hold MoveRight", "wait 1", "hold off", "look");
			Assert.DoesNotContain("RESUME", resumed);
			Assert.DoesNotContain("z 0.0", resumed);
			Assert.Contains("hero Krish: health 100/100, z 0.0", game.Do("key Escape", "tap RESTART", "wait 0.5", "look"));
			string menu = game.Do("key Escape", "tap QUIT", "wait 2", "look");
			Assert.Contains("scene: MainMenu_SD", menu);
			Assert.Contains("screen: SP_LocationSelection", menu);
			Assert.Contains("text TRACK 1: TRACK 1", menu);
			// The purchase's charge stays; the race after the story is the race, not the story's stage.
			Assert.Contains("text STORE: 0", menu);
			Assert.Contains("i\tePS_KrystalsRemaining_Total\t0", game.Saved());
			Assert.Contains("scene: NewCity_01_SO", game.Do("tap BACK", "wait 1.5", "tap SINGLE PLAYER", "wait 1.5", "tap SELECT", "wait 1.5", "tap TRACK 1", "wait 3", "look"));
		}
	}
}
