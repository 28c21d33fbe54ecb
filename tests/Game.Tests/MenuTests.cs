/*
 * Plays the menus from the start screen as a player would, each test driving its own game process
 * and checking the screen and text lines that look prints. Saved PlayerPrefs come from
 * GameProcess.SavedData, and the restart test reopens the same data folder to check what was
 * written.
 */
using System;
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
			// The first look comes before any frame time has passed, so the prompt is not shown
			// yet; after 1.2 seconds it is.
			Assert.DoesNotContain("TOUCH TO START", game.Do("look"));
			Assert.Contains("text TouchToStart: TOUCH TO START", game.Do("wait 1.2", "look"));
			Assert.Contains("screen: Tutorial", game.Do("tap TouchToStart", "wait 1.5", "look"));
		}

		/// <summary>
		/// SavedData sets TimesLaunched but not ShowTutorial, so ToMainMenu skips the tutorial if
		/// it shows. An ePS_XP_Total of 3 appears as the two-digit level 03 with the title ADEPT
		/// CONTENDER.
		/// </summary>
		[Fact]
		public void MainMenuOpensTheDashboardWithTheSavedStatsAndGoesBackByEscape()
		{
			using GameProcess game = new GameProcess(GameProcess.SavedData(("TimesLaunched", 1), ("ePS_XP_Total", 3),
				("ePS_MatchesPlayed_Total", 7), ("ePS_MatchesWon_Total", 4), ("ePS_DistanceRun_Total", 1234), ("ePS_AI_Takedowns_Total", 9)));
			game.ToMainMenu();
			string dashboard = game.Do("tap MULTIPLAYER", "wait 1.5", "look");
			Assert.Contains("screen: DashBoard", dashboard);
			Assert.Contains("text Dashboard_LevelNo: 03", dashboard);
			Assert.Contains("text Dashboard_LevelTitle: ADEPT CONTENDER", dashboard);
			Assert.Contains("text MatchesPlayed_Result: 7", dashboard);
			Assert.Contains("text MatchesWon_Result: 4", dashboard);
			Assert.Contains("text Distance Run_Result: 1234", dashboard);
			Assert.Contains("text Takedowns_Result: 9", dashboard);
			Assert.Contains("screen: MainMenu", game.Do("key Escape", "wait 1.5", "look"));
			Assert.Contains("screen: Option", game.Do("tap OPTIONS", "wait 1.5", "look"));
			Assert.Contains("screen: MainMenu", game.Do("tap BACK", "wait 1.5", "look"));
			Assert.Contains("screen: CharacterSelection", game.Do("tap SINGLE PLAYER", "wait 1.5", "look"));
		}

		[Fact]
		public void EscapeOnTheMainMenuShowsTheExitScreenWhoseYesQuits()
		{
			using GameProcess game = new GameProcess();
			game.ToMainMenu();
			// The exit screen appears without any wait, and NO hides it again at once.
			Assert.Contains("text YES: YES", game.Do("key Escape", "look"));
			Assert.DoesNotContain("text YES: YES", game.Do("tap NO", "look"));
			// YES quits: the program ends, with no frame run after it.
			string ended = Assert.Throws<InvalidOperationException>(() => game.Do("key Escape", "tap YES", "wait 1")).Message;
			Assert.Contains("Application.Quit", ended);
			Assert.DoesNotContain("xception", ended);
		}

		[Fact]
		public void OptionsTogglesAreSavedAndHoldAfterARestart()
		{
			string data;
			using (GameProcess game = new GameProcess())
			{
				data = game.DataDir;
				game.ToMainMenu();
				// Each toggle is tapped once from a fresh save, which turns all three off. The
				// prefs file is read only after the using block has quit the process.
				game.Do("tap OPTIONS", "wait 1.5", "tap SOUND EFFECTS", "tap MUSIC", "tap SHOW TUTORIAL");
				Assert.Contains("screen: Credits", game.Do("tap CREDITS", "wait 1.5", "look"));
			}
			string saved = System.IO.File.ReadAllText(System.IO.Path.Combine(data, "playerprefs.txt"));
			Assert.Contains("SFX\t0", saved);
			Assert.Contains("Music\t0", saved);
			Assert.Contains("ShowTutorial\t0", saved);
			using (GameProcess game = new GameProcess(data))
			{
				// With the tutorial turned off, the first tap goes to the main menu.
				Assert.Contains("screen: MainMenu", game.Do("wait 1.2", "tap TouchToStart", "wait 1.5", "look"));
				// Turning ShowTutorial off does not block opening the tutorial from Options.
				Assert.Contains("screen: Tutorial", game.Do("tap OPTIONS", "wait 1.5", "tap TUTORIAL", "wait 1.5", "look"));
			}
		}

		[Fact]
		public void TutorialPagesAndOpensAgainAfterSkipping()
		{
			using GameProcess game = new GameProcess();
			// The first tutorial page has no LEFT button. RIGHT moves to a page that has one, and
			// LEFT goes back to the first page.
			Assert.DoesNotContain("text LEFT", game.Do("wait 1.2", "tap TouchToStart", "wait 1.5", "look"));
			Assert.Contains("text LEFT", game.Do("tap RIGHT", "look"));
			Assert.DoesNotContain("text LEFT", game.Do("tap LEFT", "look"));
			Assert.Contains("screen: MainMenu", game.Do("tap SKIPTOMENU", "wait 1.5", "look"));
			string again = game.Do("tap OPTIONS", "wait 1.5", "tap TUTORIAL", "wait 1.5", "tap RIGHT", "look");
			Assert.Contains("screen: Tutorial", again);
			Assert.Contains("text LEFT", again);
			// The whole log is searched, so an error printed by any earlier command also fails the
			// test.
			Assert.DoesNotContain("error", game.All.ToString());
		}

		[Fact]
		public void TopBarShowsTheCrystalsAndOpensTheStoreAndManageAccount()
		{
			using GameProcess game = new GameProcess(GameProcess.SavedData(("TimesLaunched", 1), ("ePS_KrystalsRemaining_Total", 120)));
			// ToMainMenu returns its final look, so the top bar's crystal count of 120 can be
			// checked directly.
			Assert.Contains("text STORE: 120", game.ToMainMenu());
			Assert.Contains("screen: Store", game.Do("tap STORE", "wait 1.5", "look"));
			Assert.Contains("screen: ManageAccount", game.Do("tap USERNAME_Button", "wait 1.5", "look"));
		}

		[Fact]
		public void GoogleSignsInShowsLeaderboardsAndSignsOutAgain()
		{
			using GameProcess game = new GameProcess();
			string menu = game.ToMainMenu();
			Assert.Contains("text GOOGLE: SIGN IN", menu);
			Assert.DoesNotContain("text LEADERBOARDS", menu);
			string signedIn = game.Do("tap GOOGLE", "wait 0.5", "look");
			Assert.Contains("text GOOGLE: SIGN OUT", signedIn);
			Assert.Contains("text LEADERBOARDS", signedIn);
			// The leaderboard output is checked in what the tap itself printed, not in a look
			// taken afterwards.
			Assert.Contains("leaderboard", game.Do("tap LEADERBOARDS"));
			Assert.Contains("text GOOGLE: SIGN IN", game.Do("tap GOOGLE", "wait 0.5", "look"));
		}
	}
}
