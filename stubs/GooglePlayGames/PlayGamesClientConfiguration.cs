// Stand-in for Google Play Games' PlayGamesClientConfiguration and its Builder (plug-in absent): keeps the
// invitation delegate the game hands it; the stand-in sends no invitations, so it is never called.
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
	public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

	public class PlayGamesClientConfiguration
	{
		public InvitationReceivedDelegate InvitationDelegate { get; private set; }

		public class Builder
		{
			InvitationReceivedDelegate mDelegate;
			public Builder WithInvitationDelegate(InvitationReceivedDelegate d) { mDelegate = d; return this; }
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { InvitationDelegate = mDelegate }; }
		}
	}
}
