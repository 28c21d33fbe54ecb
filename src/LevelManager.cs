/// <summary>
/// The single-player side's level lookup: CurrentLevel is the scene of the track chosen in
/// GameGlobals.SinglePlayerTrack, the same scenes LoadingLevels loads for it.
/// </summary>
public class LevelManager
{
	private static LevelManager m_Instance;

	public static LevelManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new LevelManager();
			}
			return m_Instance;
		}
	}

	public string CurrentLevel
	{
		get
		{
			switch (GameGlobals.Get().SinglePlayerTrack)
			{
			case GameGlobals.SinglePlayerTracks.eSPT_Episode01_ComicStart:
				return "ComicPanel_01_01";
			case GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track01:
				return "Stage_01";
			case GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track02:
				return "Stage_02";
			case GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track03:
				return "Stage_03";
			case GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track04:
				return "Stage_04";
			default:
				return "MainMenu_SD";
			}
		}
	}
}
