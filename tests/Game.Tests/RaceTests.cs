// The race against the bot, played from the main menu the way a player plays it.
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	public class RaceTests
	{
		/// <summary>From the main menu to a race on the first track (Ixvoria against the bot).</summary>
		static void StartRace(GameProcess g)
		{
			g.ToMainMenu();
			g.Do("tap SINGLE PLAYER", "wait 2");
			Assert.Contains("text Element 4: IXVORIA", g.Do("look"));
			g.Do("tap SELECT", "wait 2");
			Assert.Contains("screen: LocationSelection", g.Do("look"));
			g.Do("tap TRACK 1", "wait 2");
			Assert.Contains("text ObjectiveMessage: GET TO THE CHOPPER", g.Do("look"));
		}

		[Fact]
		public void RaceRunsToTheScoreCardWhoseStatsAreSavedAndShownOnTheDashboard()
		{
			using var g = new GameProcess();
			StartRace(g);
			g.Do("wait 1.4");
			Assert.Contains("text ObjectiveMessage: GO!!!!", g.Do("look"));
			string card = g.Do("swipe right", "wait 30", "look");

			Assert.Matches("text ScoreCardTitle: (SUCCESS|FAILED)", card);
			bool won = card.Contains("SUCCESS");
			// The local runner picked up the crystal it landed on (a Talvilia one, worth two).
			Assert.Matches(@"text PlayerKrystals: [2-9]", card);
			Assert.Matches(@"text PlayerTime: 00:[12]\d", card);
			Assert.Matches(@"text OpponentTime: 00:\d\d", card);
			// The winner earns 200 XP, the runner-up 100, each more for its overtakes.
			Assert.Matches(@"text PlayerXPEarned: [1-9]\d\d", card);
			Assert.Matches(@"text OpponentXPEarned: [1-9]\d\d", card);
			string saved = g.Saved();
			Assert.Matches("ePS_MatchesPlayed_Total\t1", saved);
			Assert.Matches("ePS_MatchesWon_Total\t" + (won ? 1 : 0), saved);
			Assert.Matches(@"ePS_DistanceRun_Total\t1\d\d", saved);
			// Only the player's own XP fills its bar (a fresh save starts it at 0), not the bot's.
			Assert.Contains("ePS_XPBar\t" + Regex.Match(card, @"text PlayerXPEarned: (\d+)").Groups[1].Value + "\n", saved);

			string dashboard = g.Do("tap DASHBOARD", "wait 3", "look");
			Assert.Contains("scene: MainMenu_SD", dashboard);
			Assert.Contains("screen: DashBoard", dashboard);
			Assert.Contains("text MatchesPlayed_Result: 1", dashboard);
			Assert.Contains("text MatchesWon_Result: " + (won ? 1 : 0), dashboard);
		}

		[Fact]
		public void TheSecondTrackOfALocationShowsThatLocationsObjective()
		{
			using var g = new GameProcess();
			g.ToMainMenu();
			// The swipe centres TRACK 2; the first tap lands on its old place (see StoryTests).
			string shown = g.Do("tap SINGLE PLAYER", "wait 2", "tap SELECT", "wait 2", "swipe left", "wait 1", "tap TRACK 2", "wait 0.5", "tap TRACK 2", "wait 2", "look");
			Assert.Contains("scene: NewCity_02_SO", shown);
			Assert.Contains("text ObjectiveMessage: GET TO THE CHOPPER", shown);
		}

		[Fact]
		public void SlidingIntoAThugTakesItDownOnTheScoreCardSavedAndOnTheDashboard()
		{
			using var g = new GameProcess();
			StartRace(g);
			// The slide reaches the first thug; the runner runs into the next ones and is hit.
			Assert.Contains("text Gratification: TAKEDOWN +40 XP", g.Do("wait 1.4", "swipe right", "wait 0.3", "swipe down", "wait 1", "look"));
			Assert.Contains("text PlayerTakedowns: 1", g.Do("wait 30", "look"));
			Assert.Contains("ePS_AI_Takedowns_Total\t1", g.Saved());
			Assert.Contains("text Takedowns_Result: 1", g.Do("tap DASHBOARD", "wait 3", "look"));
		}

		[Fact]
		public void DockyardTracksOpenOnceTheirDownloadIsDoneAndRaceToTheScoreCard()
		{
			string[] toDockyard = { "tap SINGLE PLAYER", "wait 2", "tap SELECT", "wait 2", "tap RIGHT", "wait 0.5", "tap RIGHT", "wait 0.5", "tap RIGHT", "wait 1", "look" };
			using (GameProcess g = new GameProcess())
			{
				g.ToMainMenu();
				g.Do(toDockyard);
				Assert.Contains("screen: LocationSelection", g.Do("tap TRACK 1", "wait 2", "look"));
			}
			using (GameProcess g = new GameProcess(null, GameProcess.Serving("sp/Android/1.5/Ixvoria3_Dockyard.unity3d")))
			{
				g.ToMainMenu();
				Assert.Contains("text DownloadText:  DONE", g.Do(toDockyard));
				Assert.Contains("scene: Dockyard_Lvl1", g.Do("tap TRACK 1", "wait 2", "look"));
				Assert.Matches("text ScoreCardTitle: (SUCCESS|FAILED)", g.Do("wait 1.4", "swipe right", "wait 30", "look"));
			}
		}

		[Fact]
		public void ExitOverlayRestartsTheRaceOrBanksTheCrystalsAndReturnsToTheMenu()
		{
			using var g = new GameProcess();
			StartRace(g);

			// Restart asks first, then loads the race again; the crystals of the race left are not banked.
			string ask = g.Do("tap HUD_Restart", "wait 0.5", "look");
			Assert.Contains("text RestartText: RESTART THE RACE?", ask);
			Assert.DoesNotContain("text ExitText", ask);
			string again = g.Do("tap HUD_GameInterrupt_ButtonYes", "wait 2", "look");
			Assert.Contains("scene: NewCity_01_SO", again);
			Assert.Contains("text ObjectiveMessage: GET TO THE CHOPPER", again);

			// Escape asks to quit; No goes back to the race, Yes banks the crystal picked up and returns to the menu.
			Assert.Contains("text ExitText: QUIT THE RACE?", g.Do("key Escape", "wait 0.5", "look"));
			Assert.DoesNotContain("text ExitText", g.Do("tap HUD_GameInterrupt_ButtonNo", "wait 0.5", "look"));
			string menu = g.Do("key Escape", "tap HUD_GameInterrupt_ButtonYes", "wait 3", "look");
			Assert.Contains("scene: MainMenu_SD", menu);
			Assert.Contains("screen: MainMenu", menu);
			Assert.Matches(new Regex("text STORE: 2$", RegexOptions.Multiline), menu);
		}
	}
}
