/*
 * Plays the Manage Account screen in a separate game process: each test taps USERNAME_Button from
 * the main menu, types an email into field 0 and a password into field 1, and taps SUBMIT. Results
 * are read from the FeedbackText line of a look and from Saved(), which joins the text of every
 * file in the data folder. The restart tests close one copy, then start a second on the same
 * folder, so the second sees what the first stored.
 */
using Xunit;

namespace Game.Tests
{
	/// <summary>Manage Account, which talks to the game's server (its stand-in) through NetworkMain.</summary>
	public class AccountTests
	{
		[Fact]
		public void SubmitWithAValidEmailIsSavedOnTheServersYesAndShownAfterARestart()
		{
			string data;
			using (GameProcess game = new GameProcess())
			{
				data = game.DataDir;
				game.ToMainMenu();
				game.Do("tap USERNAME_Button", "wait 1.5", "type 0 me@example.com", "type 1 secret1", "tap SUBMIT", "wait 1");
				Assert.Contains("text FeedbackText: Account Details Updated", game.Do("look"));
				// The stored address is percent-encoded, with @ saved as %40, while field 0 shows
				// it decoded after the restart.
				Assert.Contains("email\tme%40example.com", game.Saved());
			}
			using (GameProcess game = new GameProcess(data))
			{
				game.ToMainMenu();
				string shown = game.Do("tap USERNAME_Button", "wait 1.5", "look");
				Assert.Contains("gui: field 0: me@example.com", shown);
				Assert.Contains("text CHANGE_USERNAME", shown);
			}
		}

		[Fact]
		public void SubmitWithAnEmptyPasswordChangesNothingAndTheNextStartLogsIn()
		{
			string data;
			using (GameProcess game = new GameProcess())
			{
				data = game.DataDir;
				game.ToMainMenu();
				game.Do("tap USERNAME_Button", "wait 1.5", "type 0 me@example.com", "type 1 secret1", "tap SUBMIT", "wait 1");
				// The empty "type 1" clears the password field, so this submit is refused and the
				// password stored by the first submit stays secret1.
				game.Do("type 0 you@example.com", "type 1", "tap SUBMIT", "wait 1");
				Assert.Contains("text FeedbackText: Please enter a valid password", game.Do("look"));
				Assert.Contains("password\tsecret1", game.Saved());
			}
			using (GameProcess game = new GameProcess(data))
			{
				game.ToMainMenu();
				game.Do("tap USERNAME_Button", "wait 1.5", "tap SUBMIT", "wait 1");
				// All keeps every line this copy printed, so the login line is found even when it
				// did not come from the last command.
				Assert.Contains("NetworkMain :: logged in as GUEST1", game.All.ToString());
			}
		}

		[Fact]
		public void SubmitWithAnEmailAnotherUserHasSaysTheUpdateFailed()
		{
			string data = GameProcess.NewDataDir();
			System.IO.File.WriteAllText(System.IO.Path.Combine(data, "sfs_server.json"), "{\"Users\": [{\"Name\": \"OTHER\", \"Email\": \"taken@example.com\"}]}");
			using GameProcess game = new GameProcess(data);
			game.ToMainMenu();
			game.Do("tap USERNAME_Button", "wait 1.5", "type 0 taken@example.com", "type 1 secret1", "tap SUBMIT", "wait 1");
			Assert.Contains("text FeedbackText: Account Details Update Failed", game.Do("look"));
			// Saved() includes sfs_server.json here, but that file spells its key Email, so this
			// case-sensitive check only finds an email entry stored by the submit.
			Assert.DoesNotContain("email", game.Saved());
		}

		[Fact]
		public void SubmitWithAnInvalidEmailSaysSoAndSendsNothing()
		{
			using GameProcess game = new GameProcess();
			game.ToMainMenu();
			game.Do("tap USERNAME_Button", "wait 1.5", "type 0 not-an-address", "type 1 secret1", "tap SUBMIT", "wait 1");
			Assert.Contains("text FeedbackText: Invalid E-mail id entered", game.Do("look"));
			Assert.DoesNotContain("email", game.Saved());
		}
	}
}
