/*
 * Drives a leaderboard screen that shows global rankings from the game server and friends rankings
 * for Facebook friends who also use the app, across six stat categories and three time spans
 * (daily, monthly, all time). OnClick turns button presses into a new category, time span or
 * global/friends mode, and CallRespectiveLeaderboard then either replays a cached row list through
 * setCachedLeaderboard or asks the server through sendLeaderBoardRequest. Server replies arrive in
 * OnGetLeaderboardList, which fills the shared m_listData, copies it into the cache list for the
 * active category and time, and tells the scroll view to rebuild or extend itself. Friends mode
 * first runs a Facebook friends query, and completionHandler stores the friend IDs that the later
 * server request sends. OnEnable registers the server message listener and fetches the first page,
 * and OnDisable removes that listener and empties the global caches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

/// <summary>
/// Screen component whose state is spread over instance fields and several static fields, so values
/// such as the current category and the toggle indices persist across enable and disable cycles and
/// are shared by every instance.
/// </summary>
public class Leaderboards : ScreenManager
{
    GameGlobals.Leaderboards leaderboardCatefory;
	NetworkMain sfs;
	/// <summary>
	/// Rows currently handed to the scroll view, rebuilt on every server reply or cache replay.
	/// Player rows built here take the form "name, xp, score", and the friends parser reads the
	/// score as the text after the last comma.
	/// </summary>
	public static List<string>   m_listData = new List<string>();
	/// <summary>
	/// Global caches, one per category and time span. Each list holds the rows of the last server
	/// reply for its pair. CallRespectiveLeaderboard treats an empty list as "not cached yet" and
	/// requests fresh data, so an empty reply is requested again on the next visit.
	/// </summary>
	List<string> m_CachedMatchesWonDailyListData = new List<string>();
	List<string> m_CachedMatchesWonMonthlyListData = new List<string>();
	List<string> m_CachedMatchesWonAllTimeListData = new List<string>();
	List<string> m_CachedOvertakesDailyListData = new List<string>();
	List<string> m_CachedOvertakesMonthlyListData = new List<string>();
	List<string> m_CachedOvertakesAllTimeListData = new List<string>();
	List<string> m_CachedDistanceDailyListData = new List<string>();
	List<string> m_CachedDistanceMonthlyListData = new List<string>();
	List<string> m_CachedDistanceAllTimeListData = new List<string>();
	List<string> m_CachedKrystalsDailyListData = new List<string>();
	List<string> m_CachedKrystalsMonthlyListData = new List<string>();
	List<string> m_CachedKrystalsAllTimeListData = new List<string>();
	List<string> m_CachedAITakedownsDailyListData = new List<string>();
	List<string> m_CachedAITakedownsMonthlyListData = new List<string>();
	List<string> m_CachedAITakedownsAllTimeListData = new List<string>();
	List<string> m_CachedGadgetTakedownsDailyListData = new List<string>();
	List<string> m_CachedGadgetTakedownsMonthlyListData = new List<string>();
	List<string> m_CachedGadgetTakedownsAllTimeListData = new List<string>();



	/// <summary>
	/// Friends caches, one per category and time span, filled in the friends branch of
	/// OnGetLeaderboardList. OnDisable leaves these lists as they are, so they survive leaving and
	/// re-entering the screen.
	/// </summary>
	List<string> m_FriendsCachedMatchesWonDailyListData = new List<string>();
	List<string> m_FriendsCachedMatchesWonMonthlyListData = new List<string>();
	List<string> m_FriendsCachedMatchesWonAllTimeListData = new List<string>();
	List<string> m_FriendsCachedOvertakesDailyListData = new List<string>();
	List<string> m_FriendsCachedOvertakesMonthlyListData = new List<string>();
	List<string> m_FriendsCachedOvertakesAllTimeListData = new List<string>();
	List<string> m_FriendsCachedDistanceDailyListData = new List<string>();
	List<string> m_FriendsCachedDistanceMonthlyListData = new List<string>();
	List<string> m_FriendsCachedDistanceAllTimeListData = new List<string>();
	List<string> m_FriendsCachedKrystalsDailyListData = new List<string>();
	List<string> m_FriendsCachedKrystalsMonthlyListData = new List<string>();
	List<string> m_FriendsCachedKrystalsAllTimeListData = new List<string>();
	List<string> m_FriendsCachedAITakedownsDailyListData = new List<string>();
	List<string> m_FriendsCachedAITakedownsMonthlyListData = new List<string>();
	List<string> m_FriendsCachedAITakedownsAllTimeListData = new List<string>();
	List<string> m_FriendsCachedGadgetTakedownsDailyListData = new List<string>();
	List<string> m_FriendsCachedGadgetTakedownsMonthlyListData = new List<string>();
	List<string> m_FriendsCachedGadgetTakedownsAllTimeListData = new List<string>();
	
	/// <summary>
	/// Selects both the request type and the cache list. The six friends values are reached by
	/// adding 6 to a global value, and the global values are reached by casting currentCategory, so
	/// the enum order must match m_categorys.
	/// </summary>
	LeaderboardCategories m_ActiveLeaderboardCategory;
	/// <summary>
	/// Time span code used for caching and for reading the player's own stats: 1 all time, 2
	/// monthly, 3 daily. This is a different numbering from currentActive_TimeObject, which uses 0
	/// daily, 1 monthly, 2 all time.
	/// </summary>
	int m_TimeCategoryToCache = 1;
	string m_time = "default";
	string m_friends = "default";
	
	/// <summary>
	/// Records which Facebook call is pending, so that completionHandler and getDetails know how to
	/// treat the next result.
	/// </summary>
	FacebookRequestType m_FBRequestType;
	
	public List<GameObject> m_gameObjects; 
	public Transform m_StartPos;
	public float m_ListHeight;
	public GameObject m_ScrollingList;
	public float m_ScrollSpeed;
	public GameObject m_LeftArrow;
	public GameObject m_RightArrow;
	public GameObject m_LeaderboardsConnectToFBOption;
	public TextMesh[] _elements;
	float _scrollY;
	Vector3 _targetPos;
	/// <summary>
	/// Paging state for server requests. clearScrillViewData and setCachedLeaderboard reset
	/// startIndex to 0, and addMoreList advances both values. OnGetLeaderboardList also compares
	/// the player's rank against their sum.
	/// </summary>
	int startIndex = 0;
	int endIndex = 10;
	/// <summary>
	/// Upper bound on how many sorted friends rows are copied into m_listData. OnEnable sets it to
	/// 10 and addMoreList raises it in steps of 10.
	/// </summary>
	public static int fb_FreindsDisplayLimitIndex;
	/// <summary>
	/// Total row count reported by the last global reply, used by addMoreList to decide whether
	/// endIndex may grow.
	/// </summary>
	public static int totalRows;
	
	/// <summary>
	/// All friends rows plus the player's own row, sorted from highest score to lowest. The array
	/// is one longer than the friends list returned by the server.
	/// </summary>
	public static string[] fb_FriendsLeaderboards;
	/// <summary>
	/// Labels shown in Category_Text, indexed by currentCategory. The order must match the arrays
	/// in GetActiveBoard and the first six LeaderboardCategories values.
	/// </summary>
	string[] m_categorys = {
		"TOTAL WINS",
		"TOTAL OVERTAKES",
		"TOTAL DISTANCE RAN",
		"GADGET TAKEDOWNS",
		"THUG TAKEDOWNS",
		"TOTAL CRYSTALS"
	};
	
	public Camera m_CurrentCamera;
	public Texture[] Button_Texture;
	public Texture[] fb_Texture;
	public GameObject fb_GameObject;
	public GameObject[] time_GameObjects;
	public TextMesh[] time_Text;
	
	/// <summary>
	/// Index into time_GameObjects of the pressed time button: 0 daily, 1 monthly, 2 all time. It
	/// is static, so it is shared by every instance.
	/// </summary>
	public static int currentActive_TimeObject = 0;
	public GameObject[] friends_GameObjects;
	public TextMesh[] friends_Text;
	/// <summary>
	/// Index into friends_GameObjects: 0 global, 1 friends. OnClick compares it before shifting
	/// m_ActiveLeaderboardCategory by 6, so the two must stay in step.
	/// </summary>
	public static int currentActive_friendObject;
	
	public GameObject m_ScrollView;
	/// <summary>
	/// Index of the stat category into m_categorys and the GetActiveBoard arrays, kept in 0..5 by
	/// the LEFT and RIGHT buttons.
	/// </summary>
	public static int currentCategory = 0;
	public TextMesh Category_Text;
	
	public GameObject Spinner;
	
	int Count = 0;
	/// <summary>
	/// While true, Update spins the spinner and OnClick ignores every button except REGISTER and
	/// GLOBAL.
	/// </summary>
	private bool showLoadingSpinner = true;
	
	/// <summary>
	/// Facebook user IDs and names from the friends query, capped at NetworkMain.fbLeaderboardLimit
	/// entries. In the code shown they are filled only in completionHandler, and
	/// sendLeaderBoardRequest passes the IDs to the server.
	/// </summary>
	private string[] fb_FriendIDs;
	private string[] fb_FriendNames;
	
	private bool fb_friendsCached;

	void Start ()
	{ 
	}

	/// <summary>
	/// Server message listener registered in OnEnable. It branches on the "cmd" text: a
	/// friends-list reply is merged with the player's own score and sorted locally, and a
	/// leaderboard reply is taken in server order. Either branch fills m_listData and the matching
	/// cache list, and then the view is shown.
	/// </summary>
	void OnGetLeaderboardList(BaseEvent evt)
	{        
		// Clearing first means m_listData, and the cache list copied from it, hold only the rows
		// of this reply.
		m_listData.Clear();
		
		m_LeaderboardsConnectToFBOption.SetActive(false);
		
		string cmd = (string)evt.Params["cmd"];
		Debug.Log(cmd);
		// Friends replies are checked first. The test is a substring match, so it also matches any
		// command name that merely contains this text.
		if(cmd.Contains("FacebookFriendsList"))
		{
			ISFSObject _params = (SFSObject)evt.Params["params"];
			Debug.Log("FB Friend list cmd");
			string[] fbFriendsList = _params.GetUtfStringArray("usernameList"); 
			
			// The player's row is added locally because the server list holds only friends. Its
			// middle field is the total XP and its last field is the score for the active
			// category.
			string myName = sfs.userName;
			string myKrystals = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_XP_Total].ToString();
			int playerScore = 0;
			
			// Turns a missing list into an empty one, so that the player row alone still sorts and
			// the length check further down hides the scroll view.
			if(fbFriendsList == null) fbFriendsList = new string[0];
			fb_FriendsLeaderboards = new string[fbFriendsList.Length+1];
			// Parallel arrays: scores, and the position each score came from. Position
			// fbFriendsList.Length, the extra last slot, stands for the player.
			int[] _tempCounts = new int[fbFriendsList.Length+1];
			int[] _tempCounts_indexes = new int[fbFriendsList.Length+1];
			
			for(int i = 0; i < _tempCounts.Length; i++)
			{

				// The extra slot gets the player's own stat for the active friends category and
				// time span. If m_ActiveLeaderboardCategory is a global value, no case matches and
				// the slot stays 0.
				if(i == fbFriendsList.Length)
				{
					switch(m_TimeCategoryToCache){
					case 1:
						switch(m_ActiveLeaderboardCategory){
						case LeaderboardCategories.eLC_FriendAITakeDowns:
							_tempCounts[i] = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_AI_Takedowns_Total];
							break;
						case LeaderboardCategories.eLC_FriendDistance:
							_tempCounts[i] = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_DistanceRun_Total];
							break;
						case LeaderboardCategories.eLC_FriendGadgetTakeDowns:
							_tempCounts[i] = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_OpponentsHitWithGadgets_Total];
							break;
						case LeaderboardCategories.eLC_FriendKrystals:
							_tempCounts[i] = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsCollected_Total];
							break;
						case LeaderboardCategories.eLC_FriendMacthesWon:
							_tempCounts[i] = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_MatchesWon_Total];
							break;
						case LeaderboardCategories.eLC_FriendOvertakes:
							_tempCounts[i] = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_Overtakes_Total];
							break;
						}
						break;
					case 2:
						switch(m_ActiveLeaderboardCategory){
						case LeaderboardCategories.eLC_FriendAITakeDowns:
							_tempCounts[i] = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalAITakeDowns_monthly];
							break;
						case LeaderboardCategories.eLC_FriendDistance:
							_tempCounts[i] = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalDistance_monthly];
							break;
						case LeaderboardCategories.eLC_FriendGadgetTakeDowns:
							_tempCounts[i] = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalOpponentsHit_monthly];
							break;
						case LeaderboardCategories.eLC_FriendKrystals:
							_tempCounts[i] = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalKrystals_monthly];
							break;
						case LeaderboardCategories.eLC_FriendMacthesWon:
							_tempCounts[i] = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalMatchesWon_monthly];
							break;
						case LeaderboardCategories.eLC_FriendOvertakes:
							_tempCounts[i] = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalOvertakes_monthly];
							break;
						}
						break;
					case 3:
						switch(m_ActiveLeaderboardCategory){
						case LeaderboardCategories.eLC_FriendAITakeDowns:
							_tempCounts[i] = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalAITakeDowns_daily];
							break;
						case LeaderboardCategories.eLC_FriendDistance:
							_tempCounts[i] = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalDistance_daily];
							break;
						case LeaderboardCategories.eLC_FriendGadgetTakeDowns:
							_tempCounts[i] = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalOpponentsHit_daily];
							break;
						case LeaderboardCategories.eLC_FriendKrystals:
							_tempCounts[i] = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalKrystals_daily];
							break;
						case LeaderboardCategories.eLC_FriendMacthesWon:
							_tempCounts[i] = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalMatchesWon_daily];
							break;
						case LeaderboardCategories.eLC_FriendOvertakes:
							_tempCounts[i] = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalOvertakes_daily];
							break;
						}
						break;
					}
					playerScore = _tempCounts[i];
				}
				else
				{
					// Friend rows end in ", score", so the text after the last comma is the score.
					// For example, "sam, 1200, 35" gives " 35", and int.Parse accepts the leading
					// space. A row with no comma or a non-numeric tail throws a FormatException.
					int index = fbFriendsList[i].LastIndexOf(',');
					
					_tempCounts[i] = int.Parse(fbFriendsList[i].Substring(index+1));
				}
				
				_tempCounts_indexes[i] = i;
			}
			
			
			// Sorts the scores in ascending order and moves the positions with them. For example,
			// friend scores 5 and 9 with a player score of 7 give scores [5,7,9] and positions
			// [0,2,1]. Array.Sort is not stable, so the order of equal scores is not guaranteed.
			System.Array.Sort<int, int>(_tempCounts, _tempCounts_indexes);
			
			string userData = string.Empty;
			
			// Walks the sorted arrays from the end and writes to the mirrored slot, so the highest
			// score lands first. With positions [0,2,1], slot 0 gets friend 1, slot 1 gets the
			// player (position 2) and slot 2 gets friend 0.
			for(int i = fb_FriendsLeaderboards.Length-1; i >= 0; i--)
			{
				// The player's row text is built on the first pass because the player can land in
				// any slot, and the text must exist before that slot is reached.
				if(i == fb_FriendsLeaderboards.Length-1)
				{
					userData = string.Empty + myName+", "+myKrystals+", "+playerScore;
				}
				// The player is the entry whose carried position equals the friend count.
				if(_tempCounts_indexes[i] == fbFriendsList.Length)
				{
					ScrollView_Leaderboard.userRank = _tempCounts_indexes[i];
					fb_FriendsLeaderboards[fb_FriendsLeaderboards.Length-1-i] = userData;
				}
				else
					fb_FriendsLeaderboards[fb_FriendsLeaderboards.Length-1-i] = fbFriendsList[_tempCounts_indexes[i]];
				
				Debug.Log("Sorted Name = "+fb_FriendsLeaderboards[fb_FriendsLeaderboards.Length-1-i]);
			}
			
			if(fbFriendsList != null)
			{
				Debug.Log("Usrname list = "+fbFriendsList.Length);
				// No friends came back, so only the player was sorted. The connect-to-Facebook
				// option is shown instead of the list, and the method returns before the shared
				// tail that would show the scroll view.
				if(fbFriendsList.Length <= 0)
				{
					Debug.Log("fail case");
					m_LeaderboardsConnectToFBOption.SetActive(true);
					m_ScrollView.SetActive(false);
					showLoadingSpinner = false;
					Spinner.SetActive(false);
					return;
				}
				
				// The cache list for the active friends category and time is emptied before it is
				// refilled, so repeated replies do not add duplicate rows.
				switch(m_ActiveLeaderboardCategory){
				case LeaderboardCategories.eLC_FriendMacthesWon:
					switch(m_TimeCategoryToCache){
					case 1:
						m_FriendsCachedMatchesWonAllTimeListData.Clear();
						break;
					case 2:
						m_FriendsCachedMatchesWonMonthlyListData.Clear();
						break;
					case 3:
						m_FriendsCachedMatchesWonDailyListData.Clear();
						break;
					}
					break;
				case LeaderboardCategories.eLC_FriendOvertakes:
					switch(m_TimeCategoryToCache){
					case 1:
						m_FriendsCachedOvertakesAllTimeListData.Clear();
						break;
					case 2:
						m_FriendsCachedOvertakesMonthlyListData.Clear();
						break;
					case 3:
						m_FriendsCachedOvertakesDailyListData.Clear();
						break;
					}
					break;
				case LeaderboardCategories.eLC_FriendKrystals:
					switch(m_TimeCategoryToCache){
					case 1:
						m_FriendsCachedKrystalsAllTimeListData.Clear();
						break;
					case 2:
						m_FriendsCachedKrystalsMonthlyListData.Clear();
						break;
					case 3:
						m_FriendsCachedKrystalsDailyListData.Clear();
						break;
					}
					break;
				case LeaderboardCategories.eLC_FriendGadgetTakeDowns:
					switch(m_TimeCategoryToCache){
					case 1:
						m_FriendsCachedGadgetTakedownsAllTimeListData.Clear();
						break;
					case 2:
						m_FriendsCachedGadgetTakedownsMonthlyListData.Clear();
						break;
					case 3:
						m_FriendsCachedGadgetTakedownsDailyListData.Clear();
						break;
					}
					break;
				case LeaderboardCategories.eLC_FriendDistance:
					switch(m_TimeCategoryToCache){
					case 1:
						m_FriendsCachedDistanceAllTimeListData.Clear();
						break;
					case 2:
						m_FriendsCachedDistanceMonthlyListData.Clear();
						break;
					case 3:
						m_FriendsCachedDistanceDailyListData.Clear();
						break;
					}
					break;
				case LeaderboardCategories.eLC_FriendAITakeDowns:
					switch(m_TimeCategoryToCache){
					case 1:
						m_FriendsCachedAITakedownsAllTimeListData.Clear();
						break;
					case 2:
						m_FriendsCachedAITakedownsMonthlyListData.Clear();
						break;
					case 3:
						m_FriendsCachedAITakedownsDailyListData.Clear();
						break;
					}
					break;
				}
				
				// Copies at most fb_FreindsDisplayLimitIndex sorted rows. For example, with a
				// limit of 10 and 4 friends, all 5 rows are copied and the loop stops at the array
				// length.
				for(int i = 0; i < fb_FreindsDisplayLimitIndex; i++)
				{
					if(i >= fb_FriendsLeaderboards.Length)
						break;
					
					m_listData.Add(fb_FriendsLeaderboards[i]);
				}
				
				// Mirrors the displayed rows into the matching friends cache, so returning to this
				// category and time replays them without a server call.
				for(int i = 0; i < m_listData.Count; i++)
				{
					switch(m_ActiveLeaderboardCategory){
					case LeaderboardCategories.eLC_FriendMacthesWon:
						switch(m_TimeCategoryToCache){
						case 1:
							m_FriendsCachedMatchesWonAllTimeListData.Add(m_listData[i]);
							break;
						case 2:
							m_FriendsCachedMatchesWonMonthlyListData.Add(m_listData[i]);
							break;
						case 3:
							m_FriendsCachedMatchesWonDailyListData.Add(m_listData[i]);
							break;
						}
						break;
					case LeaderboardCategories.eLC_FriendOvertakes:
						switch(m_TimeCategoryToCache){
						case 1:
							m_FriendsCachedOvertakesAllTimeListData.Add(m_listData[i]);
							break;
						case 2:
							m_FriendsCachedOvertakesMonthlyListData.Add(m_listData[i]);
							break;
						case 3:
							m_FriendsCachedOvertakesDailyListData.Add(m_listData[i]);
							break;
						}
						break;
					case LeaderboardCategories.eLC_FriendKrystals:
						switch(m_TimeCategoryToCache){
						case 1:
							m_FriendsCachedKrystalsAllTimeListData.Add(m_listData[i]);
							break;
						case 2:
							m_FriendsCachedKrystalsMonthlyListData.Add(m_listData[i]);
							break;
						case 3:
							m_FriendsCachedKrystalsDailyListData.Add(m_listData[i]);
							break;
						}
						break;
					case LeaderboardCategories.eLC_FriendGadgetTakeDowns:
						switch(m_TimeCategoryToCache){
						case 1:
							m_FriendsCachedGadgetTakedownsAllTimeListData.Add(m_listData[i]);
							break;
						case 2:
							m_FriendsCachedGadgetTakedownsMonthlyListData.Add(m_listData[i]);
							break;
						case 3:
							m_FriendsCachedGadgetTakedownsDailyListData.Add(m_listData[i]);
							break;
						}
						break;
					case LeaderboardCategories.eLC_FriendDistance:
						switch(m_TimeCategoryToCache){
						case 1:
							m_FriendsCachedDistanceAllTimeListData.Add(m_listData[i]);
							break;
						case 2:
							m_FriendsCachedDistanceMonthlyListData.Add(m_listData[i]);
							break;
						case 3:
							m_FriendsCachedDistanceDailyListData.Add(m_listData[i]);
							break;
						}
						break;
					case LeaderboardCategories.eLC_FriendAITakeDowns:
						switch(m_TimeCategoryToCache){
						case 1:
							m_FriendsCachedAITakedownsAllTimeListData.Add(m_listData[i]);
							break;
						case 2:
							m_FriendsCachedAITakedownsMonthlyListData.Add(m_listData[i]);
							break;
						case 3:
							m_FriendsCachedAITakedownsDailyListData.Add(m_listData[i]);
							break;
						}
						break;
					}
				}
			}
			else
			{
				Debug.Log("username list is null");
				m_LeaderboardsConnectToFBOption.SetActive(true);
				m_ScrollView.SetActive(false);
				showLoadingSpinner = false;
				Spinner.SetActive(false);
				return;
			}
		}
		else if(cmd.Contains("Leaderboard"))
		{			
			// Global reply fields. totalRows feeds paging in addMoreList, and userRank is
			// published to ScrollView_Leaderboard for the view and the share text.
			ISFSObject _params = (SFSObject)evt.Params["params"];
			
			//Starting rank of the supplied data
			int iStartRank = _params.GetInt("startRow");
			
			//Number of rows returned starting with the starting line
			int iLength = _params.GetInt("numRows");
			
			totalRows = _params.GetInt("totalRows");
			
			//Rank of the current user based on the category they are viewing
			int iCurrentUserRank = _params.GetInt("userRank");
			ScrollView_Leaderboard.userRank = iCurrentUserRank;
			
			//Category of the leaderboard view
			string sCategory = _params.GetUtfString("category");
			
			//Categorical amount of the current user
			int iCategoryAmount = _params.GetInt("categoryValue");
			
			//List of users usernames
			string[] lPlayers = _params.GetUtfStringArray("usernameList");
			// The null test in the loop condition keeps a missing username list from throwing
			// here.
			for(int i = 0; lPlayers != null && i < lPlayers.Length; i++)
			{
				Debug.Log("name = "+lPlayers[i]);
			}
			
			// A missing list skips both the cache update and the player row, but the tail still
			// shows whatever m_listData holds, which is empty after the clear above.
			if(lPlayers != null)
			{
				// Empties the cache list for the active global category and time before it is
				// refilled from this reply.
				switch(m_ActiveLeaderboardCategory){
				case LeaderboardCategories.eLC_MacthesWon:
					switch(m_TimeCategoryToCache){
					case 1:
						m_CachedMatchesWonAllTimeListData.Clear();
						break;
					case 2:
						m_CachedMatchesWonMonthlyListData.Clear();
						break;
					case 3:
						m_CachedMatchesWonDailyListData.Clear();
						break;
					}
					break;
				case LeaderboardCategories.eLC_Overtakes:
					switch(m_TimeCategoryToCache){
					case 1:
						m_CachedOvertakesAllTimeListData.Clear();
						break;
					case 2:
						m_CachedOvertakesMonthlyListData.Clear();
						break;
					case 3:
						m_CachedOvertakesDailyListData.Clear();
						break;
					}
					break;
				case LeaderboardCategories.eLC_Krystals:
					switch(m_TimeCategoryToCache){
					case 1:
						m_CachedKrystalsAllTimeListData.Clear();
						break;
					case 2:
						m_CachedKrystalsMonthlyListData.Clear();
						break;
					case 3:
						m_CachedKrystalsDailyListData.Clear();
						break;
					}
					break;
				case LeaderboardCategories.eLC_GadgetTakeDowns:
					switch(m_TimeCategoryToCache){
					case 1:
						m_CachedGadgetTakedownsAllTimeListData.Clear();
						break;
					case 2:
						m_CachedGadgetTakedownsMonthlyListData.Clear();
						break;
					case 3:
						m_CachedGadgetTakedownsDailyListData.Clear();
						break;
					}
					break;
				case LeaderboardCategories.eLC_Distance:
					switch(m_TimeCategoryToCache){
					case 1:
						m_CachedDistanceAllTimeListData.Clear();
						break;
					case 2:
						m_CachedDistanceMonthlyListData.Clear();
						break;
					case 3:
						m_CachedDistanceDailyListData.Clear();
						break;
					}
					break;
				case LeaderboardCategories.eLC_AITakeDowns:
					switch(m_TimeCategoryToCache){
					case 1:
						m_CachedAITakedownsAllTimeListData.Clear();
						break;
					case 2:
						m_CachedAITakedownsMonthlyListData.Clear();
						break;
					case 3:
						m_CachedAITakedownsDailyListData.Clear();
						break;
					}
					break;
				}
				
				// Rows are taken in server order, with no local sorting, unlike the friends
				// branch.
				for(int i = 0; i < lPlayers.Length; i++)
				{
					m_listData.Add(lPlayers[i]);
				}
				
				// The cache list is rebuilt from m_listData, so after a paged request it holds the
				// latest page rather than all pages seen so far.
				for(int i = 0; i < m_listData.Count; i++)
				{
					switch(m_ActiveLeaderboardCategory){
					case LeaderboardCategories.eLC_MacthesWon:
						switch(m_TimeCategoryToCache){
						case 1:
							m_CachedMatchesWonAllTimeListData.Add(m_listData[i]);
							break;
						case 2:
							m_CachedMatchesWonMonthlyListData.Add(m_listData[i]);
							break;
						case 3:
							m_CachedMatchesWonDailyListData.Add(m_listData[i]);
							break;
						}
						break;
					case LeaderboardCategories.eLC_Overtakes:
						switch(m_TimeCategoryToCache){
						case 1:
							m_CachedOvertakesAllTimeListData.Add(m_listData[i]);
							break;
						case 2:
							m_CachedOvertakesMonthlyListData.Add(m_listData[i]);
							break;
						case 3:
							m_CachedOvertakesDailyListData.Add(m_listData[i]);
							break;
						}
						break;
					case LeaderboardCategories.eLC_Krystals:
						switch(m_TimeCategoryToCache){
						case 1:
							m_CachedKrystalsAllTimeListData.Add(m_listData[i]);
							break;
						case 2:
							m_CachedKrystalsMonthlyListData.Add(m_listData[i]);
							break;
						case 3:
							m_CachedKrystalsDailyListData.Add(m_listData[i]);
							break;
						}
						break;
					case LeaderboardCategories.eLC_GadgetTakeDowns:
						switch(m_TimeCategoryToCache){
						case 1:
							m_CachedGadgetTakedownsAllTimeListData.Add(m_listData[i]);
							break;
						case 2:
							m_CachedGadgetTakedownsMonthlyListData.Add(m_listData[i]);
							break;
						case 3:
							m_CachedGadgetTakedownsDailyListData.Add(m_listData[i]);
							break;
						}
						break;
					case LeaderboardCategories.eLC_Distance:
						switch(m_TimeCategoryToCache){
						case 1:
							m_CachedDistanceAllTimeListData.Add(m_listData[i]);
							break;
						case 2:
							m_CachedDistanceMonthlyListData.Add(m_listData[i]);
							break;
						case 3:
							m_CachedDistanceDailyListData.Add(m_listData[i]);
							break;
						}
						break;
					case LeaderboardCategories.eLC_AITakeDowns:
						switch(m_TimeCategoryToCache){
						case 1:
							m_CachedAITakedownsAllTimeListData.Add(m_listData[i]);
							break;
						case 2:
							m_CachedAITakedownsMonthlyListData.Add(m_listData[i]);
							break;
						case 3:
							m_CachedAITakedownsDailyListData.Add(m_listData[i]);
							break;
						}
						break;
					}
				}
				
				// Appends the player's own row when their rank falls beyond the requested window.
				// For example, startIndex 0, endIndex 10 and userRank 57 give 57 > 10, so the
				// player is added as an extra last row with categoryValue as the score.
				if(ScrollView_Leaderboard.userRank > startIndex+endIndex)
				{
					string myName = sfs.userName;
					string myKrystals = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_XP_Total].ToString();
					
					// The same text goes into m_listData and into the cache list, so a cached
					// replay also ends with the player row.
					m_listData.Add(myName+", "+myKrystals+", "+iCategoryAmount);
					switch(m_ActiveLeaderboardCategory){
					case LeaderboardCategories.eLC_MacthesWon:
						switch(m_TimeCategoryToCache){
						case 1:
							m_CachedMatchesWonAllTimeListData.Add(myName+", "+myKrystals+", "+iCategoryAmount);
							break;
						case 2:
							m_CachedMatchesWonMonthlyListData.Add(myName+", "+myKrystals+", "+iCategoryAmount);
							break;
						case 3:
							m_CachedMatchesWonDailyListData.Add(myName+", "+myKrystals+", "+iCategoryAmount);
							break;
						}
						break;
					case LeaderboardCategories.eLC_Overtakes:
						switch(m_TimeCategoryToCache){
						case 1:
							m_CachedOvertakesAllTimeListData.Add(myName+", "+myKrystals+", "+iCategoryAmount);
							break;
						case 2:
							m_CachedOvertakesMonthlyListData.Add(myName+", "+myKrystals+", "+iCategoryAmount);
							break;
						case 3:
							m_CachedOvertakesDailyListData.Add(myName+", "+myKrystals+", "+iCategoryAmount);
							break;
						}
						break;
					case LeaderboardCategories.eLC_Krystals:
						switch(m_TimeCategoryToCache){
						case 1:
							m_CachedKrystalsAllTimeListData.Add(myName+", "+myKrystals+", "+iCategoryAmount);
							break;
						case 2:
							m_CachedKrystalsMonthlyListData.Add(myName+", "+myKrystals+", "+iCategoryAmount);
							break;
						case 3:
							m_CachedKrystalsDailyListData.Add(myName+", "+myKrystals+", "+iCategoryAmount);
							break;
						}
						break;
					case LeaderboardCategories.eLC_GadgetTakeDowns:
						switch(m_TimeCategoryToCache){
						case 1:
							m_CachedGadgetTakedownsAllTimeListData.Add(myName+", "+myKrystals+", "+iCategoryAmount);
							break;
						case 2:
							m_CachedGadgetTakedownsMonthlyListData.Add(myName+", "+myKrystals+", "+iCategoryAmount);
							break;
						case 3:
							m_CachedGadgetTakedownsDailyListData.Add(myName+", "+myKrystals+", "+iCategoryAmount);
							break;
						}
						break;
					case LeaderboardCategories.eLC_Distance:
						switch(m_TimeCategoryToCache){
						case 1:
							m_CachedDistanceAllTimeListData.Add(myName+", "+myKrystals+", "+iCategoryAmount);
							break;
						case 2:
							m_CachedDistanceMonthlyListData.Add(myName+", "+myKrystals+", "+iCategoryAmount);
							break;
						case 3:
							m_CachedDistanceDailyListData.Add(myName+", "+myKrystals+", "+iCategoryAmount);
							break;
						}
						break;
					case LeaderboardCategories.eLC_AITakeDowns:
						switch(m_TimeCategoryToCache){
						case 1:
							m_CachedAITakedownsAllTimeListData.Add(myName+", "+myKrystals+", "+iCategoryAmount);
							break;
						case 2:
							m_CachedAITakedownsMonthlyListData.Add(myName+", "+myKrystals+", "+iCategoryAmount);
							break;
						case 3:
							m_CachedAITakedownsDailyListData.Add(myName+", "+myKrystals+", "+iCategoryAmount);
							break;
						}
						break;
					}
				}
			}
		}
		
		// Shared tail for both branches. It stops the spinner and shows the list. An early return
		// in the friends branch skips this tail.
		showLoadingSpinner = false;
		Spinner.SetActive(false);
		m_ScrollView.SetActive(true);
		// A request from the first page (startIndex 0 or 1) asks the scroll view to replace its
		// rows, and a later page asks it to append them. The messages go by name through Unity's
		// SendMessage to components on m_ScrollView.
		if(startIndex <= 1)
		{
			m_ScrollView.SendMessage("setFriendsList");
		}
		else
		{
			m_ScrollView.SendMessage("addFriendsList");
		}
	}
	/// <summary>
	/// Turns the spinner 10 degrees about z on each frame while loading, so its speed follows the
	/// frame rate.
	/// </summary>
	void Update ()
	{
		if(showLoadingSpinner)Spinner.transform.Rotate(0,0,-10f);
		
		if(NetworkMain.Get ().OfflineMode)
		{
			
		}
	}
	
	/// <summary>
	/// Sets the shared title text and uses iTween to move the orbit camera's look-at target to (0,
	/// 5, 0) over 3 seconds.
	/// </summary>
	public void StartTransition ()
	{
		ScreenManager.Instance.Title.text = "LEADERBOARDS";
		iTween.MoveTo(RotateAroundObj.Instance.lookAtTarget.gameObject, new Vector3(0, 5f, 0), 3);
	}
	
	public void EndTransition ()
	{ 
	
	}
	
	/// <summary>
	/// Routes every button on the screen by GameObject name. Time and mode buttons update state,
	/// and then CallRespectiveLeaderboard decides between cache and server. Pressing an already
	/// active button only re-asserts its toggle as on.
	/// </summary>
	public void OnClick (Transform button)
	{
		// While a request is pending, every button except REGISTER and GLOBAL is ignored, so a
		// second request cannot start over the first one.
		if(button.name != "REGISTER" && button.name != "GLOBAL" && showLoadingSpinner)
		{
			return;
		}
		
		
		switch (button.name)
		{
		// Shares the current category through Facebook. The friends or global wording depends on
		// currentActive_friendObject, and postMessage builds the posted text from the time span
		// and category.
		case "FACEBOOK_LB":
			Debug.Log("FACEBOOK");
			string shareMessage;
			if(currentActive_friendObject == 0)
			{
				shareMessage = "Leaderboards /n"+NetworkMain.Get().userName+"is sporting rank 22 globally in "+m_categorys[currentCategory];
			}
			else
			{
				shareMessage = "Leaderboards /n"+NetworkMain.Get().userName+"is sporting rank 22 among friends in "+m_categorys[currentCategory];
			}
			postMessage(shareMessage);
			break;
		case "DAILY":
			// The time code is set before the check, so it always matches the button pressed, even
			// when that button was already active and nothing is fetched.
			m_TimeCategoryToCache = 3;
			if(currentActive_TimeObject != 0)	
			{
				time_GameObjects[currentActive_TimeObject].GetComponent<Button>().IsTogled = false;
				currentActive_TimeObject = 0;
				time_GameObjects[currentActive_TimeObject].GetComponent<Button>().IsTogled = true;
				
				CallRespectiveLeaderboard();
				
				Debug.Log("DAILY");
			}
			else
			{
				time_GameObjects[currentActive_TimeObject].GetComponent<Button>().IsTogled = true;
			}
			break;
		case "MONTHLY":
			m_TimeCategoryToCache = 2;
			if(currentActive_TimeObject != 1)	
			{
				time_GameObjects[currentActive_TimeObject].GetComponent<Button>().IsTogled = false;
				currentActive_TimeObject = 1;
				time_GameObjects[currentActive_TimeObject].GetComponent<Button>().IsTogled = true;
				
				CallRespectiveLeaderboard();
			}
			else
			{
				time_GameObjects[currentActive_TimeObject].GetComponent<Button>().IsTogled = true;
			}
			break;
		case "ALL TIME":
			m_TimeCategoryToCache = 1;
			if(currentActive_TimeObject != 2)	
			{
				time_GameObjects[currentActive_TimeObject].GetComponent<Button>().IsTogled = false;
				currentActive_TimeObject = 2;
				time_GameObjects[currentActive_TimeObject].GetComponent<Button>().IsTogled = true;
				
				CallRespectiveLeaderboard();
			}
			else
			{
				time_GameObjects[currentActive_TimeObject].GetComponent<Button>().IsTogled = true;
			}
			Debug.Log("ALL TIME");
			break;
		case "FRIENDS":
			// The spinner is shown before the mode check. GetFriendsPlaying runs in both branches,
			// so the friend IDs are fetched again even when friends mode is already active.
			showLoadingSpinner = true;
			m_LeaderboardsConnectToFBOption.SetActive(false);
			Spinner.SetActive(true);
			m_ScrollView.SetActive(false);
			
			if(currentActive_friendObject != 1)	
			{
				// Global to friends: the matching friends category is the global value plus 6.
				// This happens only when leaving global mode, so the offset is never applied
				// twice.
				m_ActiveLeaderboardCategory = (LeaderboardCategories)((int)m_ActiveLeaderboardCategory + 6);
				
				friends_GameObjects[currentActive_friendObject].GetComponent<Button>().IsTogled = false;
				currentActive_friendObject = 1;
				friends_GameObjects[currentActive_friendObject].GetComponent<Button>().IsTogled = true;
				
				GetFriendsPlaying();
			}
			else
			{
				friends_GameObjects[currentActive_friendObject].GetComponent<Button>().IsTogled = true;
				GetFriendsPlaying();
			}
			Debug.Log("FRIENDS");
			break;
		case "GLOBAL":
			if(currentActive_friendObject != 0)
			{
				// Friends back to global: removes the offset of 6 added when friends mode was
				// entered.
				m_ActiveLeaderboardCategory = (LeaderboardCategories)((int)m_ActiveLeaderboardCategory - 6);
				
				friends_GameObjects[currentActive_friendObject].GetComponent<Button>().IsTogled = false;
				currentActive_friendObject = 0;
				friends_GameObjects[currentActive_friendObject].GetComponent<Button>().IsTogled = true;
				
				CallRespectiveLeaderboard();
			}
			else
			{
				friends_GameObjects[currentActive_friendObject].GetComponent<Button>().IsTogled = true;
			}
			Debug.Log("GLOBAL");
			break;
		case "RIGHT":
			// Steps forward through m_categorys, stopping at the last entry. The enum value is
			// rebuilt from the index, with 6 added in friends mode. For example, index 2 in
			// friends mode becomes value 8.
			if(currentCategory < m_categorys.Length-1)
			{
				
				currentCategory++;
				Category_Text.text = m_categorys[currentCategory];
				m_ActiveLeaderboardCategory = (LeaderboardCategories)currentCategory;
				if(currentActive_friendObject == 1)
				{
					m_ActiveLeaderboardCategory = (LeaderboardCategories)(currentCategory + 6);
				}
				CallRespectiveLeaderboard();
			}
			
			SetArrowsVisibility();
			
			break;
		case "LEFT":
			// Steps back, stopping at index 0, and rebuilds the enum value in the same way as
			// RIGHT.
			if(currentCategory > 0)
			{
				currentCategory--;
				Category_Text.text = m_categorys[currentCategory];
				m_ActiveLeaderboardCategory = (LeaderboardCategories)currentCategory;
				if(currentActive_friendObject == 1)
				{
					m_ActiveLeaderboardCategory = (LeaderboardCategories)(currentCategory + 6);
				}
				CallRespectiveLeaderboard();
			}
			
			SetArrowsVisibility();
			
			break;
		case "REGISTER":
			UIHelper.Instance.GoTo(UIHelper.ScreenList.TalviLiaRegister);
			break;
		case "Buttons":
			break;
		}
	}
	
	/// <summary>
	/// Chooses the cache list for m_ActiveLeaderboardCategory and m_TimeCategoryToCache. An empty
	/// list sends a new request, and a filled one is shown at once through setCachedLeaderboard.
	/// Category and time must be set before the call, and a time code outside 1..3 does nothing.
	/// </summary>
	void CallRespectiveLeaderboard()
	{
		Debug.Log("###############LEADERBOARD CALLED: "+m_ActiveLeaderboardCategory+" "+m_TimeCategoryToCache);
		
		switch(m_ActiveLeaderboardCategory){
		case LeaderboardCategories.eLC_MacthesWon:
			switch(m_TimeCategoryToCache){
			case 3:
				if(m_CachedMatchesWonDailyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 2:
				if(m_CachedMatchesWonMonthlyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 1:
				if(m_CachedMatchesWonAllTimeListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			}
			break;
		case LeaderboardCategories.eLC_Overtakes:
			switch(m_TimeCategoryToCache){
			case 3:
				if(m_CachedOvertakesDailyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 2:
				if(m_CachedOvertakesMonthlyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 1:
				if(m_CachedOvertakesAllTimeListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			}
			break;
		case LeaderboardCategories.eLC_Krystals:
			switch(m_TimeCategoryToCache){
			case 3:
				if(m_CachedKrystalsDailyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 2:
				if(m_CachedKrystalsMonthlyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 1:
				if(m_CachedKrystalsAllTimeListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			}
			break;
		case LeaderboardCategories.eLC_GadgetTakeDowns:
			switch(m_TimeCategoryToCache){
			case 3:
				if(m_CachedGadgetTakedownsDailyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 2:
				if(m_CachedGadgetTakedownsMonthlyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 1:
				if(m_CachedGadgetTakedownsAllTimeListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			}
			break;
		case LeaderboardCategories.eLC_Distance:
			switch(m_TimeCategoryToCache){
			case 3:
				if(m_CachedDistanceDailyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 2:
				if(m_CachedDistanceMonthlyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 1:
				if(m_CachedDistanceAllTimeListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			}
			break;
		case LeaderboardCategories.eLC_AITakeDowns:
			switch(m_TimeCategoryToCache){
			case 3:
				if(m_CachedAITakedownsDailyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 2:
				if(m_CachedAITakedownsMonthlyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 1:
				if(m_CachedAITakedownsAllTimeListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			}
			break;
		case LeaderboardCategories.eLC_FriendMacthesWon:
			switch(m_TimeCategoryToCache){
			case 3:
				if(m_FriendsCachedMatchesWonDailyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 2:
				if(m_FriendsCachedMatchesWonMonthlyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 1:
				if(m_FriendsCachedMatchesWonAllTimeListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			}
			break;
		case LeaderboardCategories.eLC_FriendOvertakes:
			switch(m_TimeCategoryToCache){
			case 3:
				if(m_FriendsCachedOvertakesDailyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 2:
				if(m_FriendsCachedOvertakesMonthlyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 1:
				if(m_FriendsCachedOvertakesAllTimeListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			}
			break;
		case LeaderboardCategories.eLC_FriendKrystals:
			switch(m_TimeCategoryToCache){
			case 3:
				if(m_FriendsCachedKrystalsDailyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 2:
				if(m_FriendsCachedKrystalsMonthlyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 1:
				if(m_FriendsCachedKrystalsAllTimeListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			}
			break;
		case LeaderboardCategories.eLC_FriendGadgetTakeDowns:
			switch(m_TimeCategoryToCache){
			case 3:
				if(m_FriendsCachedGadgetTakedownsDailyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 2:
				if(m_FriendsCachedGadgetTakedownsMonthlyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 1:
				if(m_FriendsCachedGadgetTakedownsAllTimeListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			}
			break;
		case LeaderboardCategories.eLC_FriendDistance:
			switch(m_TimeCategoryToCache){
			case 3:
				if(m_FriendsCachedDistanceDailyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 2:
				if(m_FriendsCachedDistanceMonthlyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 1:
				if(m_FriendsCachedDistanceAllTimeListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			}
			break;
		case LeaderboardCategories.eLC_FriendAITakeDowns:
			switch(m_TimeCategoryToCache){
			case 3:
				if(m_FriendsCachedAITakedownsDailyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 2:
				if(m_FriendsCachedAITakedownsMonthlyListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			case 1:
				if(m_FriendsCachedAITakedownsAllTimeListData.Count <= 0)
				{
					sendLeaderBoardRequest();
				}
				else
				{
					setCachedLeaderboard(m_ActiveLeaderboardCategory, m_TimeCategoryToCache);
				}
				break;
			}
			break;
		}
	}
	
	/// <summary>
	/// Builds the share text from the active time span, the stat name and userRank, and opens
	/// Facebook's post dialog. Without a valid session it starts a login instead, and
	/// FacebookEventListener.rootName is set first.
	/// </summary>
	void postMessage(string message)
	{
		m_FBRequestType = FacebookRequestType.eFRT_Post;
		string timeStamp = string.Empty;
		string parameter = string.Empty;
		string displayString = string.Empty;
		// Time code 1/2/3 maps to All Time/Monthly/Daily. Any other code leaves the label empty.
		switch(m_TimeCategoryToCache){
		case 1:
			timeStamp = "All Time";
			break;
		case 2:
			timeStamp = "Monthly";
			break;
		case 3:
			timeStamp = "Daily";
			break;
		default:
			break;
		}
		// Global and friends variants of a category give the same stat name and differ only in the
		// Global or Friends label.
		switch(m_ActiveLeaderboardCategory){
		case LeaderboardCategories.eLC_AITakeDowns:
			parameter = "AI Takedowns";
			displayString = "Global";
			break;
		case LeaderboardCategories.eLC_Distance:
			parameter = "Distance Run";
			displayString = "Global";
			break;
		case LeaderboardCategories.eLC_GadgetTakeDowns:
			parameter = "Gadget Hits";
			displayString = "Global";
			break;
		case LeaderboardCategories.eLC_Krystals:
			parameter = "Krystals collected";
			displayString = "Global";
			break;
		case LeaderboardCategories.eLC_MacthesWon:
			parameter = "Matches won";
			displayString = "Global";
			break;
		case LeaderboardCategories.eLC_Overtakes:
			parameter = "Overtakes";
			displayString = "Global";
			break;
		case LeaderboardCategories.eLC_FriendAITakeDowns:
			parameter = "AI Takedowns";
			displayString = "Friends";
			break;
		case LeaderboardCategories.eLC_FriendDistance:
			parameter = "Distance Run";
			displayString = "Friends";
			break;
		case LeaderboardCategories.eLC_FriendGadgetTakeDowns:
			parameter = "Gadget Hits";
			displayString = "Friends";
			break;
		case LeaderboardCategories.eLC_FriendKrystals:
			parameter = "Krystals collected";
			displayString = "Friends";
			break;
		case LeaderboardCategories.eLC_FriendMacthesWon:
			parameter = "Matches won";
			displayString = "Friends";
			break;
		case LeaderboardCategories.eLC_FriendOvertakes:
			parameter = "Overtakes";
			displayString = "Friends";
			break;
		}
		if(FacebookAndroid.isSessionValid())
		{
			FacebookAndroid.showPostMessageDialogWithOptions("http://game-site.example/", 
			                                                 NetworkMain.Get().userName+" is ranking #"+ScrollView_Leaderboard.userRank+" in "+
			                                                 timeStamp+" : "+parameter+" in Ixvoria3 : The Game",
			                                                 "http://cdn.marketplaceimages.windowsphone.com/v8/images/9f014e3e-e8bd-4888-9944-228ef60e31b3?imageType=ws_icon_large", 
			                                                 "Ixvoria 3 : The Game");
		}
		else
		{
			FacebookEventListener.rootName = "Leaderboards";
			FacebookAndroid.loginWithRequestedPermissions(new string[]{"publish_stream","email","user_birthday"});
		}
	}
	
	/// <summary>
	/// Starts the friends flow with a Facebook query for friends who use the app. The result goes
	/// to completionHandler, which later triggers the server request. skipValidityCheck sends the
	/// query even without a valid session. Without a session and without the flag, login is started
	/// instead.
	/// </summary>
	public void GetFriendsPlaying(bool skipValidityCheck = false)
	{
		// Set before the query so completionHandler handles its result as a friends list.
		m_FBRequestType = FacebookRequestType.eFRT_FriendsLeaderboards;
		if(FacebookAndroid.isSessionValid() || skipValidityCheck)
		{
			string query = "SELECT+uid,name,pic_square+FROM+user+WHERE+is_app_user=1+AND+uid+IN+(SELECT+uid2+FROM+friend+WHERE+uid1+=+me())";
			Facebook.instance.graphRequest("/fql?q="+query, completionHandler);
		}
		else
		{
			FacebookEventListener.rootName = "Leaderboards";
			FacebookAndroid.loginWithRequestedPermissions(new string[]{"publish_stream","email","user_birthday"});
		}
	}
	
	/// <summary>
	/// Starts a Facebook login with the same permissions as the other login paths, without setting
	/// FacebookEventListener.rootName.
	/// </summary>
	public void LoginAndConnect()
	{
		FacebookAndroid.loginWithRequestedPermissions(new string[]{"publish_stream","email","user_birthday"});
	}
	
	/// <summary>
	/// Handles Facebook graph results according to m_FBRequestType. For a friends query it reads
	/// the "data" list, keeps at most NetworkMain.fbLeaderboardLimit entries, and either continues
	/// to the server request or shows the connect option.
	/// </summary>
	void completionHandler(string error, object result)
	{
		if(error != null)
		{
			Debug.LogError(error);
		}
		else
		{
			switch(m_FBRequestType)
			{
			case FacebookRequestType.eFRT_Post:
				break;
			case FacebookRequestType.eFRT_FriendsLeaderboards:
				if(result == null)
				{
					Debug.Log("#################################RESULT NULL###########################################");
				}
				else
				{
					// The graph result is expected to be a dictionary with a "data" list of
					// dictionaries that hold "uid" and "name". Both lookups below read "data"
					// whether or not these casts succeed.
					var dict = result as IDictionary<string,object>;
					
					if(dict != null)
					{
						Debug.Log("dictionary done");
						Debug.Log(dict["data"].GetType());
					}
					var entries = dict["data"] as IList;
					if(entries != null)
					{
						Debug.Log("list done");
					}
					
					// Both arrays are capped at the same size. For example, 40 friends with a
					// limit of 25 keep the first 25 in result order.
					fb_FriendIDs = new string[Mathf.Min(entries.Count, NetworkMain.fbLeaderboardLimit)];
					fb_FriendNames = new string[Mathf.Min(entries.Count, NetworkMain.fbLeaderboardLimit)];
					for(int i = 0; i < fb_FriendIDs.Length; i++)
					{
						var entry = entries[i] as IDictionary<string,object>;
						fb_FriendIDs[i] = entry["uid"].ToString();
						fb_FriendNames[i] = entry["name"].ToString();
						Debug.Log("ID = "+fb_FriendIDs[i]);
					}
					
					// With at least one friend the normal flow continues. Because the category is
					// already a friends value, CallRespectiveLeaderboard checks the friends cache
					// or sends the IDs to the server.
					if(fb_FriendIDs.Length > 0)
					{
						CallRespectiveLeaderboard();
					}
					else
					{
						// No app-using friends: the spinner and list are hidden and the
						// connect-to-Facebook option is shown.
						showLoadingSpinner = false;
						Spinner.SetActive(false);
						m_ScrollView.SetActive(false);
						m_LeaderboardsConnectToFBOption.SetActive(true);
					}
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Re-issues the pending Facebook request according to m_FBRequestType. A friends request
	/// repeats the query from GetFriendsPlaying, or starts a login when the session is not valid.
	/// </summary>
	void getDetails()
	{
		switch(m_FBRequestType)
		{
		case FacebookRequestType.eFRT_Post:
			break;
		case FacebookRequestType.eFRT_FriendsLeaderboards:
			if(FacebookAndroid.isSessionValid())
			{
				string query = "SELECT+uid,name,pic_square+FROM+user+WHERE+is_app_user=1+AND+uid+IN+(SELECT+uid2+FROM+friend+WHERE+uid1+=+me())";
				Facebook.instance.graphRequest("/fql?q="+query, completionHandler);
			}
			else
			{
				FacebookEventListener.rootName = "Leaderboards";
				FacebookAndroid.loginWithRequestedPermissions(new string[]{"publish_stream","email","user_birthday"});
			}
			break;
		}
	}
	
	/// <summary>
	/// Resets the screen to all time, global and the first category each time it is shown,
	/// registers the server listener, and requests the first page of the all-time matches-won
	/// board.
	/// </summary>
	void OnEnable()
	{
		// Time index 2 (all time) and code 1 are set together because the two fields use different
		// numberings for the same choice.
		currentActive_TimeObject = 2;
		m_TimeCategoryToCache = 1;
		time_GameObjects[currentActive_TimeObject].GetComponent<Button>().IsTogled = true;
		time_GameObjects[0].GetComponent<Button>().IsTogled = false;
		time_GameObjects[1].GetComponent<Button>().IsTogled = false;
		
		currentActive_friendObject = 0;
		friends_GameObjects[currentActive_friendObject].GetComponent<Button>().IsTogled = true;
		friends_GameObjects[1].GetComponent<Button>().IsTogled = false;
		
		Category_Text.text = m_categorys[currentCategory];
		leaderboardCatefory = GameGlobals.Leaderboards.totalMatchesWon;
		
		foreach (TextMesh t in _elements)
		{
			t.renderer.material.color = Color.white;
		}
		// The friends display limit starts back at 10 rows.
		fb_FreindsDisplayLimitIndex = 10;
		m_LeaderboardsConnectToFBOption.SetActive(false);
		
		fb_friendsCached = false;
		
		
		currentCategory = 0;
		Category_Text.text = m_categorys[currentCategory];
		
		m_LeftArrow.SetActive(false);
		m_RightArrow.SetActive(true);
		m_ActiveLeaderboardCategory = LeaderboardCategories.eLC_MacthesWon;
		// Also resets startIndex to 0, so the reply to the request below is treated as a first
		// page and replaces the scroll view's rows.
		clearScrillViewData();
		
		sfs = NetworkMain.Get ();
		// Paired with the removal in OnDisable. Without that removal, each enable would add
		// another listener and replies would be handled more than once.
		sfs.AddMessageListener(OnGetLeaderboardList);
		
		sfs.GetLeaderBoard(GameGlobals.Leaderboards.totalMatchesWon, startIndex, endIndex);
	}
	
	/// <summary>
	/// Requests the next page. Global mode advances the window and asks the server. Friends mode
	/// raises the row limit and repeats the friends request.
	/// </summary>
	void addMoreList()
    {
    	Debug.Log("BBBAAAA "+totalRows);
		m_ScrollView.SetActive(false);
		showLoadingSpinner = true;
		m_LeaderboardsConnectToFBOption.SetActive(false);
		Spinner.SetActive(true);
		// Window arithmetic: startIndex 0 and endIndex 10 with totalRows 50 become 10 and 20,
		// because 10 + 10 < 50. The next call gives 30, and endIndex stays 20 because 30 + 20 is
		// not below 50.
		startIndex += endIndex;
		
		if(startIndex+endIndex < totalRows)endIndex += 10;
		if(currentActive_friendObject == 1)
		{
			// Raises the limit by 10 only while it is below the sorted array length.
			// sendLeaderBoardRequest resets startIndex to 0, so the reply replaces the list with
			// the longer one rather than appending to it.
			if(fb_FreindsDisplayLimitIndex < fb_FriendsLeaderboards.Length)
			{
				fb_FreindsDisplayLimitIndex += 10;
			}
			
			sendLeaderBoardRequest();
		}
		else
		{
			sfs.GetLeaderBoard(GetActiveBoard(), startIndex, endIndex);
		}
	}
	
	// The board of the time toggle (0 daily, 1 monthly, 2 all time) and currentCategory, for the
	// global and the friends lists alike.
	private GameGlobals.Leaderboards GetActiveBoard()
	{
		// Each array is indexed by currentCategory in m_categorys order, so index 3 is the gadget
		// board and index 4 the AI takedown board. An index outside 0..5 throws.
		GameGlobals.Leaderboards[] allTime = {GameGlobals.Leaderboards.totalMatchesWon, GameGlobals.Leaderboards.totalOvertakes, GameGlobals.Leaderboards.totalDistance, GameGlobals.Leaderboards.totalOpponentsHit, GameGlobals.Leaderboards.totalAITakeDowns, GameGlobals.Leaderboards.totalKrystals};
		GameGlobals.Leaderboards[] monthly = {GameGlobals.Leaderboards.totalMatchesWon_monthly, GameGlobals.Leaderboards.totalOvertakes_monthly, GameGlobals.Leaderboards.totalDistance_monthly, GameGlobals.Leaderboards.totalOpponentsHit_monthly, GameGlobals.Leaderboards.totalAITakeDowns_monthly, GameGlobals.Leaderboards.totalKrystals_monthly};
		GameGlobals.Leaderboards[] daily = {GameGlobals.Leaderboards.totalMatchesWon_daily, GameGlobals.Leaderboards.totalOvertakes_daily, GameGlobals.Leaderboards.totalDistance_daily, GameGlobals.Leaderboards.totalOpponentsHit_daily, GameGlobals.Leaderboards.totalAITakeDowns_daily, GameGlobals.Leaderboards.totalKrystals_daily};
		if(currentActive_TimeObject == 0) return daily[currentCategory];
		if(currentActive_TimeObject == 1) return monthly[currentCategory];
		return allTime[currentCategory];
	}
	
	/// <summary>
	/// Resets the category and empties every global cache, so the next visit fetches fresh global
	/// data. The friends caches are left as they are. The listener is removed here.
	/// </summary>
	void OnDisable()
	{
		currentCategory = 0;
		m_CachedMatchesWonAllTimeListData.Clear();
		m_CachedMatchesWonMonthlyListData.Clear();
		m_CachedMatchesWonDailyListData.Clear();
		m_CachedOvertakesAllTimeListData.Clear();
		m_CachedOvertakesMonthlyListData.Clear();
		m_CachedOvertakesDailyListData.Clear();
		m_CachedKrystalsAllTimeListData.Clear();
		m_CachedKrystalsMonthlyListData.Clear();
		m_CachedKrystalsDailyListData.Clear();
		m_CachedGadgetTakedownsAllTimeListData.Clear();
		m_CachedGadgetTakedownsMonthlyListData.Clear();
		m_CachedGadgetTakedownsDailyListData.Clear();
		m_CachedDistanceAllTimeListData.Clear();
		m_CachedDistanceMonthlyListData.Clear();
		m_CachedDistanceDailyListData.Clear();
		m_CachedAITakedownsAllTimeListData.Clear();
		m_CachedAITakedownsMonthlyListData.Clear();
		m_CachedAITakedownsDailyListData.Clear();
		sfs.RemoveMessageListener(OnGetLeaderboardList);
	}
	
	/// <summary>
	/// Prepares for a new request: rewinds paging, empties the shown rows, hides the list and the
	/// connect option, and starts the spinner. Clicks other than REGISTER and GLOBAL stay blocked
	/// until a reply or a cache replay clears showLoadingSpinner.
	/// </summary>
	void clearScrillViewData()
	{
		startIndex = 0;

		m_listData.Clear();
		
		m_ScrollView.SetActive(false);
		
		m_LeaderboardsConnectToFBOption.SetActive(false);
		
		showLoadingSpinner = true;
		Spinner.SetActive(true);
	}
	
	/// <summary>
	/// Asks the server for the active board. Global mode requests the current window. Friends mode
	/// sends the stored friend IDs, whose reply takes the friends branch of OnGetLeaderboardList.
	/// </summary>
	void sendLeaderBoardRequest()
	{
		clearScrillViewData();
		
		switch(currentActive_friendObject){
		case 0:
			sfs.GetLeaderBoard(GetActiveBoard(), startIndex, endIndex);
			break;
		case 1:
			NetworkMain.Get().GetFacebookFriendsList(GetActiveBoard(), fb_FriendIDs);
			break;
		}
	}
	
	/// <summary>
	/// Replays a cached list without a network call. It copies the rows for the given category and
	/// time into m_listData and always asks the scroll view to replace its rows, matching a first
	/// page.
	/// </summary>
	void setCachedLeaderboard(LeaderboardCategories leaderboardCategory, int timeCategory)
	{
		m_LeaderboardsConnectToFBOption.SetActive(false);
		
		// Rewinds paging so that a later addMoreList starts from the first window again.
		startIndex = 0;
		
		m_listData.Clear();
		switch(leaderboardCategory){
		case LeaderboardCategories.eLC_AITakeDowns:
			switch(timeCategory)
			{
			case 1:
				for(int i = 0; i < m_CachedAITakedownsAllTimeListData.Count; i++)
				{
					m_listData.Add(m_CachedAITakedownsAllTimeListData[i]);
				}			
				break;
			case 2:
				for(int i = 0; i < m_CachedAITakedownsMonthlyListData.Count; i++)
				{
					m_listData.Add(m_CachedAITakedownsMonthlyListData[i]);
				}			
				break;
			case 3:
				for(int i = 0; i < m_CachedAITakedownsDailyListData.Count; i++)
				{
					m_listData.Add(m_CachedAITakedownsDailyListData[i]);
				}				
				break;
			}
			break;
		case LeaderboardCategories.eLC_Distance:
			switch(timeCategory)
			{
			case 1:
				for(int i = 0; i < m_CachedDistanceAllTimeListData.Count; i++)
				{
					m_listData.Add(m_CachedDistanceAllTimeListData[i]);
				}			
				break;
			case 2:
				for(int i = 0; i < m_CachedDistanceMonthlyListData.Count; i++)
				{
					m_listData.Add(m_CachedDistanceMonthlyListData[i]);
				}			
				break;
			case 3:
				for(int i = 0; i < m_CachedDistanceDailyListData.Count; i++)
				{
					m_listData.Add(m_CachedDistanceDailyListData[i]);
				}				
				break;
			}
			break;
		case LeaderboardCategories.eLC_GadgetTakeDowns:
			switch(timeCategory)
			{
			case 1:
				for(int i = 0; i < m_CachedGadgetTakedownsAllTimeListData.Count; i++)
				{
					m_listData.Add(m_CachedGadgetTakedownsAllTimeListData[i]);
				}			
				break;
			case 2:
				for(int i = 0; i < m_CachedGadgetTakedownsMonthlyListData.Count; i++)
				{
					m_listData.Add(m_CachedGadgetTakedownsMonthlyListData[i]);
				}			
				break;
			case 3:
				for(int i = 0; i < m_CachedGadgetTakedownsDailyListData.Count; i++)
				{
					m_listData.Add(m_CachedGadgetTakedownsDailyListData[i]);
				}				
				break;
			}
			break;
		case LeaderboardCategories.eLC_Krystals:
			switch(timeCategory)
			{
			case 1:
				for(int i = 0; i < m_CachedKrystalsAllTimeListData.Count; i++)
				{
					m_listData.Add(m_CachedKrystalsAllTimeListData[i]);
				}			
				break;
			case 2:
				for(int i = 0; i < m_CachedKrystalsMonthlyListData.Count; i++)
				{
					m_listData.Add(m_CachedKrystalsMonthlyListData[i]);
				}			
				break;
			case 3:
				for(int i = 0; i < m_CachedKrystalsDailyListData.Count; i++)
				{
					m_listData.Add(m_CachedKrystalsDailyListData[i]);
				}				
				break;
			}
			break;
		case LeaderboardCategories.eLC_MacthesWon:
			switch(timeCategory)
			{
			case 1:
				for(int i = 0; i < m_CachedMatchesWonAllTimeListData.Count; i++)
				{
					m_listData.Add(m_CachedMatchesWonAllTimeListData[i]);
				}			
				break;
			case 2:
				for(int i = 0; i < m_CachedMatchesWonMonthlyListData.Count; i++)
				{
					m_listData.Add(m_CachedMatchesWonMonthlyListData[i]);
				}			
				break;
			case 3:
				for(int i = 0; i < m_CachedMatchesWonDailyListData.Count; i++)
				{
					m_listData.Add(m_CachedMatchesWonDailyListData[i]);
				}				
				break;
			}
			break;
		case LeaderboardCategories.eLC_Overtakes:
			switch(timeCategory)
			{
			case 1:
				for(int i = 0; i < m_CachedOvertakesAllTimeListData.Count; i++)
				{
					m_listData.Add(m_CachedOvertakesAllTimeListData[i]);
				}			
				break;
			case 2:
				for(int i = 0; i < m_CachedOvertakesMonthlyListData.Count; i++)
				{
					m_listData.Add(m_CachedOvertakesMonthlyListData[i]);
				}			
				break;
			case 3:
				for(int i = 0; i < m_CachedOvertakesDailyListData.Count; i++)
				{
					m_listData.Add(m_CachedOvertakesDailyListData[i]);
				}				
				break;
			}
			break;
		case LeaderboardCategories.eLC_FriendAITakeDowns:
			switch(timeCategory)
			{
			case 1:
				for(int i = 0; i < m_FriendsCachedAITakedownsAllTimeListData.Count; i++)
				{
					m_listData.Add(m_FriendsCachedAITakedownsAllTimeListData[i]);
				}			
				break;
			case 2:
				for(int i = 0; i < m_FriendsCachedAITakedownsMonthlyListData.Count; i++)
				{
					m_listData.Add(m_FriendsCachedAITakedownsMonthlyListData[i]);
				}			
				break;
			case 3:
				for(int i = 0; i < m_FriendsCachedAITakedownsDailyListData.Count; i++)
				{
					m_listData.Add(m_FriendsCachedAITakedownsDailyListData[i]);
				}				
				break;
			}
			break;
		case LeaderboardCategories.eLC_FriendDistance:
			switch(timeCategory)
			{
			case 1:
				for(int i = 0; i < m_FriendsCachedDistanceAllTimeListData.Count; i++)
				{
					m_listData.Add(m_FriendsCachedDistanceAllTimeListData[i]);
				}			
				break;
			case 2:
				for(int i = 0; i < m_FriendsCachedDistanceMonthlyListData.Count; i++)
				{
					m_listData.Add(m_FriendsCachedDistanceMonthlyListData[i]);
				}			
				break;
			case 3:
				for(int i = 0; i < m_FriendsCachedDistanceDailyListData.Count; i++)
				{
					m_listData.Add(m_FriendsCachedDistanceDailyListData[i]);
				}				
				break;
			}
			break;
		case LeaderboardCategories.eLC_FriendGadgetTakeDowns:
			switch(timeCategory)
			{
			case 1:
				for(int i = 0; i < m_FriendsCachedGadgetTakedownsAllTimeListData.Count; i++)
				{
					m_listData.Add(m_FriendsCachedGadgetTakedownsAllTimeListData[i]);
				}			
				break;
			case 2:
				for(int i = 0; i < m_FriendsCachedGadgetTakedownsMonthlyListData.Count; i++)
				{
					m_listData.Add(m_FriendsCachedGadgetTakedownsMonthlyListData[i]);
				}			
				break;
			case 3:
				for(int i = 0; i < m_FriendsCachedGadgetTakedownsDailyListData.Count; i++)
				{
					m_listData.Add(m_FriendsCachedGadgetTakedownsDailyListData[i]);
				}				
				break;
			}
			break;
		case LeaderboardCategories.eLC_FriendKrystals:
			switch(timeCategory)
			{
			case 1:
				for(int i = 0; i < m_FriendsCachedKrystalsAllTimeListData.Count; i++)
				{
					m_listData.Add(m_FriendsCachedKrystalsAllTimeListData[i]);
				}			
				break;
			case 2:
				for(int i = 0; i < m_FriendsCachedKrystalsMonthlyListData.Count; i++)
				{
					m_listData.Add(m_FriendsCachedKrystalsMonthlyListData[i]);
				}			
				break;
			case 3:
				for(int i = 0; i < m_FriendsCachedKrystalsDailyListData.Count; i++)
				{
					m_listData.Add(m_FriendsCachedKrystalsDailyListData[i]);
				}				
				break;
			}
			break;
		case LeaderboardCategories.eLC_FriendMacthesWon:
			switch(timeCategory)
			{
			case 1:
				for(int i = 0; i < m_FriendsCachedMatchesWonAllTimeListData.Count; i++)
				{
					m_listData.Add(m_FriendsCachedMatchesWonAllTimeListData[i]);
				}			
				break;
			case 2:
				for(int i = 0; i < m_FriendsCachedMatchesWonMonthlyListData.Count; i++)
				{
					m_listData.Add(m_FriendsCachedMatchesWonMonthlyListData[i]);
				}			
				break;
			case 3:
				for(int i = 0; i < m_FriendsCachedMatchesWonDailyListData.Count; i++)
				{
					m_listData.Add(m_FriendsCachedMatchesWonDailyListData[i]);
				}				
				break;
			}
			break;
		case LeaderboardCategories.eLC_FriendOvertakes:
			switch(timeCategory)
			{
			case 1:
				for(int i = 0; i < m_FriendsCachedOvertakesAllTimeListData.Count; i++)
				{
					m_listData.Add(m_FriendsCachedOvertakesAllTimeListData[i]);
				}			
				break;
			case 2:
				for(int i = 0; i < m_FriendsCachedOvertakesMonthlyListData.Count; i++)
				{
					m_listData.Add(m_FriendsCachedOvertakesMonthlyListData[i]);
				}			
				break;
			case 3:
				for(int i = 0; i < m_FriendsCachedOvertakesDailyListData.Count; i++)
				{
					m_listData.Add(m_FriendsCachedOvertakesDailyListData[i]);
				}				
				break;
			}
			break;
		}
		
		// Same ending as a server reply: the spinner stops and the list becomes visible.
		showLoadingSpinner = false;
		Spinner.SetActive(false);
		m_ScrollView.SetActive(true);
		
		m_ScrollView.SendMessage("setFriendsList");
	}
	
	/// <summary>
	/// Shows both arrows and then hides the one that cannot move further: left at index 0, right at
	/// the last category.
	/// </summary>
	void SetArrowsVisibility()
	{
		m_RightArrow.SetActive(true);
		m_LeftArrow.SetActive(true);
		
		if(currentCategory == 0)
		{
			m_LeftArrow.SetActive(false);
		}
		else if(currentCategory == m_categorys.Length-1)
		{
			m_RightArrow.SetActive(false);
		}
	}
}
