/// <summary>
/// Which social-network request a screen is waiting on, so its shared completion handler knows what
/// the reply is for.
/// </summary>
public enum FacebookRequestType
{
	eFRT_Post,
	eFRT_FriendsLeaderboards,
}
