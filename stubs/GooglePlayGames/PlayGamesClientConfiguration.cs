// Stand-in for Google Play Games' PlayGamesClientConfiguration and its Builder (plug-in absent). The stand-in sends
// no invitations (a joiner accepting from the inbox simply connects), so the invitation delegate is not kept.
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
	public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder WithInvitationDelegate(InvitationReceivedDelegate d) { return this; }
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}
