// The race against a remote player: two copies of the game, each with its own data folder and player,
// meet through the Play Games stand-in on one free port and race from QUICK MATCH to their score cards.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	public class MultiplayerTests
	{
		static GameProcess Copy(string player, int port, string dataDir = null)
		{
			return new GameProcess(dataDir, new Dictionary<string, string> { { "PLAYGAMES_PLAYER", player }, { "PLAYGAMES_PORT", port.ToString() } });
		}

		static string Text(string look, string name)
		{
			Match m = Regex.Match(look, "^text " + name + ": (.*)$", RegexOptions.Multiline);
			return m.Success ? m.Groups[1].Value : null;
		}

		/// <summary>Both copies run a second in turn (each runs frames only while it is driven) until done holds, at most rounds times.</summary>
		static (string, string) Rounds(GameProcess a, GameProcess b, int rounds, Func<string, string, bool> done)
		{
			string lookA = a.Do("look"), lookB = b.Do("look");
			for (int i = 0; i < rounds && !done(lookA, lookB); i++)
			{
				lookA = a.Do("wait 1", "look");
				lookB = b.Do("wait 1", "look");
			}
			return (lookA, lookB);
		}

		/// <summary>Both sign in and take QUICK MATCH with Ixvoria; the lobby pairs them.</summary>
		static void MeetInLobby(GameProcess alice, GameProcess bob)
		{
			foreach (GameProcess g in new[] { alice, bob })
			{
				g.ToMainMenu();
				g.Do("tap GOOGLE", "wait 1", "tap MULTIPLAYER", "wait 1.5", "tap QUICK MATCH", "wait 1.5", "tap SELECT", "wait 1");
			}
			(string a, string b) = Rounds(alice, bob, 5, (x, y) => Text(x, "OpponentName") != null && Text(y, "OpponentName") != null);
			Assert.Equal("Bob", Text(a, "OpponentName"));
			Assert.Equal("Alice", Text(b, "OpponentName"));
			Assert.Contains("screen: LobbyScreen", b);
		}

		/// <summary>The lobby loads the level the first chose. Alice starts running three seconds before Bob.</summary>
		static void StartRace(GameProcess alice, GameProcess bob)
		{
			MeetInLobby(alice, bob);
			(string a, string b) = Rounds(alice, bob, 15, (x, y) => Text(x, "ObjectiveMessage") == "GO!!!!" && Text(y, "ObjectiveMessage") == "GO!!!!");
			string level = Regex.Match(a, "^scene: (.*)$", RegexOptions.Multiline).Groups[1].Value;
			Assert.Matches("_SO$", level);
			Assert.Contains("scene: " + level, b);
			Assert.Equal("GO!!!!", Text(a, "ObjectiveMessage"));
			alice.Do("swipe right");
			Rounds(alice, bob, 3, (x, y) => false);
			bob.Do("swipe right");
		}

		[Fact]
		public void QuickMatchRacesBothCopiesToScoreCardsThatAgreeOnTheWinner()
		{
			int port = new Random().Next(47000, 49000);
			// Alice's bar is one point short of a level, so her win's XP takes her to the next.
			using var alice = Copy("Alice", port, GameProcess.SavedGame(("ePS_XPBar", 2999)));
			using var bob = Copy("Bob", port);
			StartRace(alice, bob);

			(string a, string b) = Rounds(alice, bob, 40, (x, y) => Text(x, "OpponentXPEarned") != null && Text(y, "OpponentXPEarned") != null);
			Assert.Equal("SUCCESS", Text(a, "ScoreCardTitle"));
			Assert.Equal("FAILED", Text(b, "ScoreCardTitle"));
			// Each card's opponent column is what the other copy sent at its finish.
			Assert.Equal("Bob", Text(a, "OpponentName"));
			Assert.Equal(Text(b, "PlayerTime"), Text(a, "OpponentTime"));
			Assert.Equal(Text(a, "PlayerTime"), Text(b, "OpponentTime"));
			Assert.Contains("ePS_MatchesWon_Total\t1", alice.Saved());
			Assert.Contains("ePS_XP_Total\t1", alice.Saved());
			Assert.Contains("ePS_MatchesWon_Total\t0", bob.Saved());
			// Each reports its own XP earned to the leaderboard.
			Assert.NotEqual(Text(a, "PlayerXPEarned"), Text(b, "PlayerXPEarned"));
			Assert.Contains("\tAlice\t" + Text(a, "PlayerXPEarned") + "\n", alice.Saved());
			Assert.Contains("\tBob\t" + Text(b, "PlayerXPEarned") + "\n", bob.Saved());
			// The whole race and the way back to the dashboard throw nothing in either copy.
			alice.Do("tap DASHBOARD", "wait 2");
			bob.Do("tap DASHBOARD", "wait 2");
			Assert.DoesNotContain("Exception", alice.All.ToString() + bob.All);
		}

		[Fact]
		public void OpponentLeavingTheLobbyShowsTheMessageAndReturnsToTheDashboard()
		{
			int port = new Random().Next(47000, 49000);
			using var alice = Copy("Alice", port);
			using var bob = Copy("Bob", port);
			MeetInLobby(alice, bob);
			bob.Do("tap LOBBY_BACK");

			Assert.Contains("text DisconnectedMessage: YOUR OPPONENT HAS LEFT THE ROOM", alice.Do("wait 1", "look"));
			// Past the lobby's countdown: no race was loaded.
			string after = alice.Do("wait 8", "look");
			Assert.Contains("scene: MainMenu_SD", after);
			Assert.Contains("screen: DashBoard", after);
		}

		[Fact]
		public void OpponentLeavingMidRaceShowsTheMessageAndEndsTheRace()
		{
			int port = new Random().Next(47000, 49000);
			using var alice = Copy("Alice", port);
			var bob = Copy("Bob", port);
			StartRace(alice, bob);
			bob.Dispose();

			string left = alice.Do("wait 1", "look");
			Assert.Contains("text Message: YOUR OPPONENT HAS ABANDONED THE MATCH", left);
			string card = alice.Do("wait 4", "look");
			Assert.Equal("DISCONNECTED", Text(card, "ScoreCardTitle"));
			Assert.Equal("Bob", Text(card, "OpponentName"));
		}
	}
}
