/// <summary>
/// The leaderboard shown by Leaderboards: the global block in the order of its category names,
/// then the friends block, each friends entry 6 after its global one.
/// </summary>
public enum LeaderboardCategories
{
	eLC_MacthesWon,
	eLC_Overtakes,
	eLC_Distance,
	eLC_GadgetTakeDowns,
	eLC_AITakeDowns,
	eLC_Krystals,

	eLC_FriendMacthesWon,
	eLC_FriendOvertakes,
	eLC_FriendDistance,
	eLC_FriendGadgetTakeDowns,
	eLC_FriendAITakeDowns,
	eLC_FriendKrystals
}
