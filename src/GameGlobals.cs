/*
 * Holds the game-wide state of a Unity runner game in one persistent MonoBehaviour reached through
 * the static Get(), which creates a DontDestroyOnLoad instance when no instance has registered
 * itself in Awake. Awake seeds launch-count and sound settings from PlayerPrefs, and
 * OnLevelWasLoaded refills empty main-menu UI references each time the MainMenu_SD scene loads.
 * During match setup, callers pick characters and modes through the properties. Then SpawnPlayers,
 * or the SpawnCurrentPlayer and SpawnNetworkPlayer pair, builds the runners and wires each input,
 * AI or network message generator to a listener that drives a player's BufferedInput. Per-player
 * stats live in static int arrays indexed by enum position, and a coroutine watches whether
 * network packets keep arriving within ten-second windows.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class GameGlobals : MonoBehaviour
{

	public static string TalviLia_daily = string.Empty;
	public static string TalviLia_monthly = string.Empty;
	public static string TalviLia_alltime  = string.Empty;

	/// <summary>
	/// Seconds CheckInComingPackets waits before each check. A window in which no packet was
	/// flagged ends the watch.
	/// </summary>
	private const float _NetworkPacketWaitTimer = 10f;


	public static int TalviLia_registered = 0;

	/// <summary>
	/// Banner rectangle, computed once in Awake from the screen width at that moment.
	/// </summary>
	public Rect m_AdPos;

	#region Variables and properties

    #region On level was loaded
	/// <summary>
	/// Runs only for the MainMenu_SD scene. Each block below fills a reference only while it is
	/// still null, so values set in the inspector or kept from an earlier menu load are not
	/// overwritten.
	/// </summary>
	private void OnLevelWasLoaded(int level)
	{
		if(Application.loadedLevelName == "MainMenu_SD")
		{
			if(dashboardRef==null){
				// The switcher on the UI/GUI object is looked up again in every block rather than
				// once, and each block reads a different child from it.
				MainMenuScreenSwitcher scripRef = GameObject.Find ("UI/GUI").GetComponent<MainMenuScreenSwitcher>();
				if(scripRef!=null){
                    dashboardRef = scripRef.dashboard.GetComponent<DashBoard>();
					Debug.Log(" :: GameGlobals :: Get :: Dashboard Ref found.");
				}
			}

			if(mainMenuRef==null){
				MainMenuScreenSwitcher scripRef = GameObject.Find ("UI/GUI").GetComponent<MainMenuScreenSwitcher>();
				if(scripRef!=null){
                    mainMenuRef = scripRef.mainmenu.GetComponent<MainMenu>();
					Debug.Log(" :: GameGlobals :: Get :: MainMenu Ref found.");
				}
			}

			if(otherPlayerDisconnectedMsg == null){
				MainMenuScreenSwitcher scripRef = GameObject.Find ("UI/GUI").GetComponent<MainMenuScreenSwitcher>();
				if(scripRef!=null){
                    otherPlayerDisconnectedMsg = scripRef.otherPlayerDisconnectedMsg;
					Debug.Log(" :: GameGlobals :: Get :: otherPlayerDisconnectedMsg Ref found.");
				}
			}
			
			if(lobbyRef==null){
				MainMenuScreenSwitcher scripRef = GameObject.Find ("UI/GUI").GetComponent<MainMenuScreenSwitcher>();
				if(scripRef!=null){
                    lobbyRef = scripRef.lobby.GetComponent<Lobby>();
					Debug.Log(" :: GameGlobals :: Get :: lobbyRef Ref found.");
				}
			}

			if(waitingForOtherPlayerScreen==null){
				MainMenuScreenSwitcher scripRef = GameObject.Find ("UI/GUI").GetComponent<MainMenuScreenSwitcher>();
				if(scripRef!=null){
                    waitingForOtherPlayerScreen = scripRef.waitingForOtherPlayerScreen;
					Debug.Log(" :: GameGlobals :: Get :: waitingForOtherPlayerScreen Ref found.");
				}
			}

			if(loadingScreenRef==null){
				MainMenuScreenSwitcher scripRef = GameObject.Find ("UI/GUI").GetComponent<MainMenuScreenSwitcher>();
				if(scripRef!=null){
                    loadingScreenRef = scripRef.loadingScreen;
					Debug.Log(" :: GameGlobals :: Get :: loadingScreen Ref found.");
				}
			}

			if(menuBarRef == null){
				MainMenuScreenSwitcher scripRef = GameObject.Find ("UI/GUI").GetComponent<MainMenuScreenSwitcher>();
				if(scripRef!=null){
                    menuBarRef = scripRef.menuBar.GetComponent<TopMenuBar>();
					Debug.Log(" :: GameGlobals :: Get :: loadingScreen Ref found.");
				}
			}


			// The check reads the property, which returns the same field assigned below. Unlike
			// the other references, the ads manager is searched scene-wide by type instead of
			// under UI/GUI.
			if(AdmanagerRef == null)
			{
				AdsManager scriptRef = FindObjectOfType<AdsManager>();
				
				
				if(scriptRef == null)
				{
					Debug.LogWarning(" :: GameGlobals :: Get :: AdsManager Ref not found.");
				}
				else
				{
					Debug.Log(" :: GameGlobals :: Get :: AdsManager Ref found.");
					admanagerRef = scriptRef;
				}
			}

			if(ExitScreenRef == null)
			{
				// Passing true lets GetComponentInChildren return the exit screen even while its
				// object is inactive under UI/GUI/Screens.
				exitScreenRef = GameObject.Find("UI/GUI/Screens").GetComponentInChildren(typeof(ExitScreen),true) as ExitScreen;
				if(exitScreenRef!=null){
					Debug.Log(" :: GameGlobals :: Get :: ExitScreen Ref found.");
				}
				else{
					Debug.Log(" :: GameGlobals :: Get :: ExitScreen Ref not found.");
				}
			}
		}
	}

    #endregion

    /// <summary>
    /// The two Dockyard tracks take negative values so that the six city and industrial tracks run
    /// 0 to 5, the numbers GetTrackName maps and GetTrackIndex returns. eE_MAX is 6, and eE_Night
    /// (7) and eE_Blocks (8) sit past it.
    /// </summary>
    public enum Environments
	{
		eE_Dockyard_Track02	=	-2,
		eE_Dockyard_Track01	=	-1,
		eE_NewMumbai_Track01,
		eE_NewMumbai_Track02,
		eE_OldMumbai_Track01,
		eE_OldMumbai_Track02,
		eE_Industrial_Track01,
		eE_Industrial_Track02,		
		//--
		eE_MAX,

		eE_Night,
		eE_Blocks
	}

	/// <summary>
	/// Set to eE_NewMumbai_Track01 (0) in Awake.
	/// </summary>
	private Environments m_environment;

    public Environments Environment
	{
		get{ return m_environment; }
		// Choosing an environment also clears loadMainMenu; the SinglePlayerTrack setter does the
		// same.
		set{ m_environment = value; loadMainMenu = false;}
	}

	/// <summary>
	/// Starts at eSPT_MAX, a value past every listed track, until a track is assigned.
	/// </summary>
	private SinglePlayerTracks m_singlePlayerTrack =	SinglePlayerTracks.eSPT_MAX;
	public SinglePlayerTracks SinglePlayerTrack
	{
		get{ return m_singlePlayerTrack; }
		set{ m_singlePlayerTrack = value; loadMainMenu = false;}
	}
	
	public enum SinglePlayerTracks
	{		
		eSPT_Episode01_ComicStart,
		eSPT_Episode01_Track01,
		eSPT_Episode01_Track02,
		eSPT_Episode01_Track03,
		eSPT_Episode01_Track04,
		eSPT_MAX
	}
	
	public enum PlayerModel
	{
		ePM_Ixvoria,
		ePM_Kaya,
		ePM_Frogman,
		ePM_Kaal,
		ePM_MAX
	}

	private PlayerModel player1Model;
	private PlayerModel player2Model;

	public PlayerModel Player1Model
	{
		get{return player1Model;}
		set{player1Model = value;}
	}

	public PlayerModel Player2Model
	{
		get{return player2Model;}
		set{player2Model = value;}
	}

	public enum MP_Modes
	{
		eMP_QuickMatch,
		eMP_CreateMatch,
		eMP_FreindlyMatchQuick,
		eMP_FreindlyMatchCustom,
		eMP_MAX
	}

	public enum PlayModes
	{
		ePM_Standalone,
		ePM_PvP,
		ePM_PvB,
		ePM_BvB,
		ePM_KvK,
		
		ePM_MAX
	}

	/// <summary>
	/// Three blocks of six in the same order: all-time, daily, monthly. Adding 6 moves a stat to
	/// the next period, e.g. totalOvertakes is 1, totalOvertakes_daily 7 and totalOvertakes_monthly
	/// 13.
	/// </summary>
	public enum Leaderboards
	{
		totalMatchesWon,
		totalOvertakes,
		totalDistance,
		totalOpponentsHit,
		totalAITakeDowns,
		totalKrystals,

		totalMatchesWon_daily,
		totalOvertakes_daily,
		totalDistance_daily,
		totalOpponentsHit_daily,
		totalAITakeDowns_daily,
		totalKrystals_daily,

		totalMatchesWon_monthly,
		totalOvertakes_monthly,
		totalDistance_monthly,
		totalOpponentsHit_monthly,
		totalAITakeDowns_monthly,
		totalKrystals_monthly
	}


	// player stats
	public static int[] player1Stats = new int[(int)PlayerStats.ePS_MAX] ; //67	
	public static int[] player2Stats =  new int[(int)PlayerStats.ePS_MAX]; //67
	/// <summary>
	/// Indexed by casting a ScoreCardStats value, e.g. [(int)ScoreCardStats.XPEarned] is slot 6.
	/// Race time is split into two ints, minutes in slot 4 and seconds in slot 5.
	/// </summary>
	public static int[] player1ObjectiveStats = new int[(int)ScoreCardStats.MAX]; //7
	public static int[] player2ObjectiveStats = new int[(int)ScoreCardStats.MAX]; //7


	
	

	// player Inventory
	public enum PlayerStats
	{
		/// <summary>
		/// Each member's position is its slot in player1Stats and player2Stats. Inserting a member
		/// shifts every later slot and grows ePS_MAX, so stored arrays would then be read at the
		/// wrong indices. The ten all-time totals take slots 0 to 9, the daily block 10 to 16 and
		/// the monthly block 17 to 23. Unlike Leaderboards, each period block starts with matches
		/// played.
		/// </summary>
		ePS_XP_Total			,
		ePS_XPBar				,
		ePS_KrystalsCollected_Total	,
		ePS_KrystalsRemaining_Total	,
		ePS_MatchesPlayed_Total  	,
		ePS_MatchesWon_Total  		,
		ePS_Overtakes_Total 	 	,		              
		ePS_DistanceRun_Total		,		              
		ePS_AI_Takedowns_Total 		,
		ePS_OpponentsHitWithGadgets_Total	,
		

		ePS_totalMatchesPlayed_daily		,		
		ePS_totalMatchesWon_daily			,		
		ePS_totalOvertakes_daily			,		
		ePS_totalDistance_daily				,		
		ePS_totalOpponentsHit_daily			,		
		ePS_totalAITakeDowns_daily			,		
		ePS_totalKrystals_daily				,		
			
		ePS_totalMatchesPlayed_monthly		,		
		ePS_totalMatchesWon_monthly			,		
		ePS_totalOvertakes_monthly			,		
		ePS_totalDistance_monthly			,		
		ePS_totalOpponentsHit_monthly		,		
		ePS_totalAITakeDowns_monthly		,		
		ePS_totalKrystals_monthly			,



		/// <summary>
		/// Three gadget slots, each described by three values: types in slots 24 to 26, statuses in
		/// 27 to 29 and counts in 30 to 32.
		/// </summary>
		ePS_GadgetSlot_1_Type					,
		ePS_GadgetSlot_2_Type					,
		ePS_GadgetSlot_3_Type					,

		ePS_GadgetSlot_1_Status					,
		ePS_GadgetSlot_2_Status					,
		ePS_GadgetSlot_3_Status					,
		 
		ePS_GadgetCount_in_Slot_1				,
		ePS_GadgetCount_in_Slot_2				,
		ePS_GadgetCount_in_Slot_3				,
						
		/// <summary>
		/// Sixteen inventory statuses take slots 33 to 48 and their counts 49 to 64. Slot n's count
		/// sits 16 past its status, e.g. slot 1 status is 33 and its count is 49. The two unlock
		/// flags follow at 65 and 66.
		/// </summary>
		ePS_InventorySlot_1_Status				,
		ePS_InventorySlot_2_Status				,
		ePS_InventorySlot_3_Status				,
		ePS_InventorySlot_4_Status				,
		ePS_InventorySlot_5_Status				,
		ePS_InventorySlot_6_Status				,
		ePS_InventorySlot_7_Status				,
		ePS_InventorySlot_8_Status				,
		ePS_InventorySlot_9_Status				,
		ePS_InventorySlot_10_Status				,
		ePS_InventorySlot_11_Status				,
		ePS_InventorySlot_12_Status				,
		ePS_InventorySlot_13_Status				,
		ePS_InventorySlot_14_Status				,
		ePS_InventorySlot_15_Status				,
		ePS_InventorySlot_16_Status				,

		
		ePS_InventorySlot_1_Count				,
		ePS_InventorySlot_2_Count				,
		ePS_InventorySlot_3_Count				,
		ePS_InventorySlot_4_Count				,
		ePS_InventorySlot_5_Count				,
		ePS_InventorySlot_6_Count				,
		ePS_InventorySlot_7_Count				,
		ePS_InventorySlot_8_Count				,
		ePS_InventorySlot_9_Count				,
		ePS_InventorySlot_10_Count				,
		ePS_InventorySlot_11_Count				,
		ePS_InventorySlot_12_Count				,
		ePS_InventorySlot_13_Count				,
		ePS_InventorySlot_14_Count				,
		ePS_InventorySlot_15_Count				,
		ePS_InventorySlot_16_Count				,

		ePS_FrogmanUnlocked						,
		ePS_KaalUnlocked						,


		ePS_MAX									
	}
	
	public enum ScoreCardStats
	{
		GadgetsUsed				,
		Krystals			,
		OpponentsHit			,
		AITakeDowns			,
		Time_Mins				,
		Time_secs				,
		XPEarned				,
		MAX						
	}

	/// <summary>
	/// InventoryGadgetStatus and GadgetStatus list the same members in the same order, so their int
	/// values match, e.g. eIGS_Purchased is 3 in both.
	/// </summary>
	public enum InventoryGadgetStatus
	{
		eIGS_Locked			,
		eIGS_Unlocked		,
		eIGS_Empty			,
		eIGS_Purchased		,
		eIGS_MAX
	}

	public enum GadgetStatus
	{
		eIGS_Locked			,
		eIGS_Unlocked		,
		eIGS_Empty			,
		eIGS_Purchased		,
		eIGS_MAX
	}

	public enum GadgetType
	{
		eGT_Shuriken		,
		eGT_Vortex			,
		eGT_ForcePunch		,
		eGT_FreezeMine		,
		eGT_MAX
	}

	#endregion

	/// <summary>
	/// Set to true in Awake.
	/// </summary>
	private bool m_GameStarted;

	public bool GameStarted
	{
		get { return m_GameStarted; }
		set { m_GameStarted = value; }
	}

	bool m_GamePaused;
	PlayModes m_PlayMode;
	MP_Modes m_MP_Mode;
	Transform currentPlayerTransform;
	public GameObject m_HUD;

	public bool GamePaused
	{
		get { return m_GamePaused; }
		set { m_GamePaused = value; }
	}

	public PlayModes PlayMode
	{
		get { return m_PlayMode; }
		set { m_PlayMode = value; }
	}

	public MP_Modes MPMode
	{
		get { return m_MP_Mode; }
		set { m_MP_Mode = value; }
	}

	/// <summary>
	/// Read-only. It stays null until SpawnCurrentPlayer stores the local runner's transform.
	/// </summary>
	public Transform CurrentPlayerTransform
	{
		get { return currentPlayerTransform; }
	}

	private GameObject player1;
	private GameObject player2;
	private GameObject objective;
	
	private Timer timer;

	private bool fromGameScorecardToMenu;

	public bool FromGameScorecardToMenu
	{
		get { return fromGameScorecardToMenu; }
		set { fromGameScorecardToMenu = value; }
	}
	
	/// <summary>
	/// Returns the shared instance. Awake registers any instance placed in a scene; if none has,
	/// this creates one on a new GameObject.
	/// </summary>
	public static GameGlobals Get()
	{
		if(m_GameGlobals == null)
		{
			Debug.LogWarning("GameGlobals reference is empty........" );
			// AddComponent runs Awake at once, and Awake already stores the new component in
			// m_GameGlobals, so this assignment holds the same object.
			m_GameGlobals = new GameObject("GameGlobals").AddComponent<GameGlobals>();


			// Only an instance created here is marked to survive scene loads. The 30 fps cap on
			// the next line is likewise applied only on this path.
			DontDestroyOnLoad(m_GameGlobals);
			Application.targetFrameRate = 30;
		}
		return m_GameGlobals;
	}

	#region singleplayer netwrok state machine var



	public PlayerDataHandler playerDataHandlerRef;
	private InternetAvailability checkInternet ;


	/// <summary>
	/// Falls back to a component lookup only when Start has not yet stored the InternetAvailability
	/// it adds.
	/// </summary>
	public InternetAvailability CheckInternet{
		get{
			if(checkInternet == null)
			{
				checkInternet = this.GetComponent<InternetAvailability>();
			}
			return checkInternet;
		}
	}

	/// <summary>
	/// Gets the dashboard reference - Needed for top menu bar.
	/// </summary>
	/// <value>The dashboard reference.</value>
	[SerializeField]
	private DashBoard	dashboardRef;
	public DashBoard DashboardRef {
		get {
			return dashboardRef;
		}
	}

	[SerializeField]
	private GameObject waitingForOtherPlayerScreen;
	public GameObject WaitingForOtherPlayerScreen {
		get {
			return waitingForOtherPlayerScreen;
		}
	}

	[SerializeField]
	private MainMenu			mainMenuRef;
	public MainMenu MainMenuRef {
		get {
			return mainMenuRef;
		}
	}

	[SerializeField]
	private GameObject otherPlayerDisconnectedMsg;
	public GameObject OtherPlayerDisconnectedMsg{
		get{
			return otherPlayerDisconnectedMsg;
		}
	}
	
	[SerializeField]
	private GameObject			loadingScreenRef;
	public GameObject LoadingScreenRef {
		get {
			return loadingScreenRef;
		}
	}

	[SerializeField]
	private Lobby				lobbyRef;
	public Lobby LobbyRef {
		get {
			return lobbyRef;
		}
	}
	
	[SerializeField]
	private TopMenuBar			menuBarRef;
	public TopMenuBar MenuBarRef {
		get {
			return menuBarRef;
		}
	}

	[SerializeField]
	private AdsManager			admanagerRef;
	public AdsManager 			AdmanagerRef {
		get {
			return admanagerRef;
		}
	}

	[SerializeField]
	private ExitScreen			exitScreenRef;
	public ExitScreen 			ExitScreenRef {
		get {
			return exitScreenRef;
		}
	}

	public bool signUserIn;

	#endregion

	//Just some helper methods!!
	public void ShowSnapText()
	{
		// The SnapView prefab is loaded and instantiated only when no copy is held. Otherwise the
		// existing copy is just reactivated.
		if (objective == null )
		{
			objective = Instantiate(Resources.Load("SnapView", typeof(GameObject))) as GameObject;
		}
		objective.SetActive(true);
	}
	
	public void HideSnapText()
	{
		if (objective != null )
		{
			// Destroys the instance rather than hiding it. Once Unity has destroyed it, the null
			// comparison in ShowSnapText reports it as null, so the next show loads a fresh copy.
			Destroy(objective);
		}
	}
	//---

	//Game Globals Get Instance
	private static GameGlobals m_GameGlobals;

	//In inspector connection status check
	//******************************

	public bool isConnectedToFB = false;

	//for Reward System
	public DateTime lastPlayedDay;
	public TimeSpan totalTimePlayed;
	
	/// <summary>
	/// Cleared in Awake and by the Environment and SinglePlayerTrack setters.
	/// </summary>
	public bool loadMainMenu = false;
	
	public bool playingAgainstBot = false;
	public bool isSinglePlayerMode = false;

	//player 1 will be HUMAN player 2 will be BOT
	public bool preventInputs = false;

	public Player player1Script;
	public Player player2Script;
	public bool Player1IsWindowsPhone = false;
	public bool Player2IsWindowsPhone = false;

	public static UIHelper.ScreenList firstTimeGotoScreen;

	public bool isFirstTimeGoingToMainMenu;

	private GameInputMessageGenerator mg_player;
	private GameAIMessageGenerator mg_bot;
	public NetworkMessageGenerator mg_network;
	private GameInputMessageListener ml_player;
	private GameInputMessageListener ml_bot;
	private GameInputMessageListener ml_network;
	private PlayerMainCamera pcamera;
	
	public bool m_SfxOn = true;
	public bool m_MusicOn = true;

	/// <summary>
	/// Registers this component as the instance Get() returns, then increments a launch counter
	/// kept in PlayerPrefs.
	/// </summary>
	protected void Awake()
	{
		// Systematized reference assignment.
		m_GameGlobals = this;

		// Sound monitoring.
		PlayerPrefs.SetInt("TimesLaunched", PlayerPrefs.GetInt("TimesLaunched") + 1);
		
		// On the first launch the counter reads 1. Music, SFX and ShowTutorial are written as 1,
		// and m_MusicOn and m_SfxOn keep their true defaults.
		if(PlayerPrefs.GetInt("TimesLaunched") == 1)
		{
			// Default value for sound monitoring.
			PlayerPrefs.SetInt("Music", 1);
			PlayerPrefs.SetInt("SFX", 1);
			PlayerPrefs.SetInt("ShowTutorial", 1);
		} 
		
		// On later launches, any stored value other than 1 turns the matching sound off. For
		// example, a Music value of 0 leaves m_MusicOn false.
		if(PlayerPrefs.GetInt("TimesLaunched") > 1)
		{
			// Update music value.
			m_MusicOn = false;
			if( PlayerPrefs.GetInt("Music") == 1)
			{
				m_MusicOn = true;
			}
			
			// Update sfx value.
			m_SfxOn = false;
			if( PlayerPrefs.GetInt("SFX") == 1)
			{
				m_SfxOn = true;
			}
		}

		// Written on every launch, so a CurrentCharInUI value saved in an earlier session is
		// replaced.
		PlayerPrefs.SetInt("CurrentCharInUI", 3);
		// Flushes the counter and defaults to disk now instead of waiting for a normal quit.
		PlayerPrefs.Save();

		m_GameStarted				=	true;
		loadMainMenu				=	false;
		m_environment				=	Environments.eE_NewMumbai_Track01;
		
		Player1IsWindowsPhone		=	false;
		Player2IsWindowsPhone		=	false;

		// Centres a 320 by 50 banner at the top edge using integer division. On a 1280-pixel-wide
		// screen x is 480; on a 1281-pixel screen it is also 480, because the half pixel is
		// dropped.
		m_AdPos = new Rect((UnityEngine.Screen.width - 320) / 2, 0, 320, 50); 
	}

	/// <summary>
	/// Turns an ad callback state into a readable AdStatus message. A state not listed, and the tag
	/// in every case, leaves AdStatus unchanged.
	/// </summary>
	private static void Adfunction(string adState, string adTag)
	{
		if(adState == "show")
			AdStatus = "SHOWING AD";
		if(adState == "hide")
			AdStatus = "HIDING AD";
		if(adState == "click")
			AdStatus = "AD  CLICKED";
		if(adState == "failed")
			AdStatus = "AD FAILED";
		if(adState == "available")
			AdStatus = "AD AVAILABLE";
		if(adState == "fetch_failed")
			AdStatus = "AD FETCH FAILED";
	}

	/// <summary>
	/// Shows "NOTHING YET!!!!" until Adfunction matches a state.
	/// </summary>
	public static string AdStatus = "NOTHING YET!!!!";
	

	// Use this for initialization
	void Start () {
		isFirstTimeGoingToMainMenu = true;
		playerDataHandlerRef = new PlayerDataHandler();
		// The added component is stored directly, so CheckInternet returns it without a lookup.
		checkInternet = this.gameObject.AddComponent<InternetAvailability>(); 
	}
	
	// Update is called once per frame
	void Update () {

		#region network update
		// Keyboard shortcuts: Q starts the packet watch, M clears the static instance, W marks a
		// packet as received and Y raises the waiting screen.
		if(Input.GetKeyDown(KeyCode.Q))
		{
			StartPacketRecording();
		}
		
		if(Input.GetKeyDown(KeyCode.M))
		{
			// After this, the next Get() call finds the static empty and builds a new GameGlobals
			// object, while this component keeps running.
			m_GameGlobals = null;
		}

		if(Input.GetKeyDown(KeyCode.W))
		{
			//Temp forcefully enabling when input is recieved for efficient testing
			IsRecievedPacket = true;
		}

		if(Input.GetKeyDown(KeyCode.Y))
		{
            // Goes through Get(), so the screen reference may be null if the main menu has not
            // filled it.
            isStartval = true;
            Get().WaitingForOtherPlayerScreen.SetActive(true);
		}

		// The room's manager is a plain class: this object, kept across scenes, gives it its frame.
		// Once the opponent is ready (Playing) that frame sends the runner's position, so from then
		// on it begins only when this copy's runner is spawned.
		if(MultiplayerGameManager.Instance != null && (player1Script != null || MultiplayerGameManager.Instance.State != MultiplayerGameManager.MultiplayerGameState.Playing))
			MultiplayerGameManager.Instance.Update();

		#endregion

	}

	#region network methods



	/// <summary>
	/// Releases multiplayer resources only when a manager exists and authentication has succeeded,
	/// then handles the menu's pending download.
	/// </summary>
	private void OnApplicationQuit()
	{
		playerDataHandlerRef = null;


		if(MultiplayerGameManager.Instance != null && MultiplayerGameManager.Authenticated){
			MultiplayerGameManager.Instance.CleanUp();
		}
		if (MainMenu.www != null)
		{
			if( MainMenu.www.isDone)
			{
				if (!string.IsNullOrEmpty(MainMenu.www.error))
				{
					Debug.LogWarning("Error downloading esset bundle :: Error :" + MainMenu.www.error);
				}
				else if (MainMenu.www.assetBundle != null)
				{
					// Passing true also unloads every object already loaded from the bundle.
					MainMenu.www.assetBundle.Unload(true);
				}
			}
			// The download reference is dropped whether or not it finished or failed.
			MainMenu.www = null;
		}
		Destroy(m_GameGlobals);
	}

	#endregion

	/// <summary>
	/// Builds the race Timer and player camera from Resources without spawning runners. Both timer
	/// start flags are set to false.
	/// </summary>
	public void InitScene()
	{
		timer = Instantiate(Resources.Load("Timer", typeof(Timer))) as Timer;
		timer.name = "Timer";

		timer.raceStart = false;
		timer.forceBeginTimer = false;
			
		int playerLayer = LayerMask.NameToLayer("Layer_Player");

		// Objects on Layer_Player stop colliding with one another, so two runners pass through
		// each other.
		Physics.IgnoreLayerCollision(playerLayer, playerLayer, true);

		pcamera = Instantiate(Resources.Load("PlayerCamera", typeof(PlayerMainCamera))) as PlayerMainCamera;
		pcamera.name = "PlayerCamera";


	}

	/// <summary>
	/// Branches on the stored m_PlayMode (set through PlayMode), not on the argument. Only PvB and
	/// PvP create players and timers' start settings; the camera, enemy, link and HUD steps below
	/// run in every case.
	/// </summary>
	public void SpawnPlayers(PlayModes playMode = PlayModes.ePM_MAX)
	{
		timer = Instantiate(Resources.Load("Timer", typeof(Timer))) as Timer;
		timer.name = "Timer";

		// Player versus bot: both runners are local. A human input generator and an AI generator
		// each feed their own listener, which drives one player's BufferedInput.
		if( m_PlayMode == PlayModes.ePM_PvB)
		{
			player1 = LoadPlayerModel(player1Model);
			
			player2 = LoadPlayerModel(player2Model);
			
			player1.tag = "Player_1";
			player2.tag = "Player_2";
			
			player1.layer =	player2.layer = LayerMask.NameToLayer("Layer_Player"); 


			mg_player = Instantiate(Resources.Load("GameInputMessageGenerator", typeof(GameInputMessageGenerator))) as GameInputMessageGenerator;
			
			ml_player = Instantiate(Resources.Load("GameInputMessageListener", typeof(GameInputMessageListener))) as GameInputMessageListener;
			ml_player.m_TargetBufferedInput = player1.GetComponent<BufferedInput>();
			mg_player.m_Listeners.Add(ml_player);
			
			mg_bot = Instantiate(Resources.Load("GameAIMessageGenerator", typeof(GameAIMessageGenerator))) as GameAIMessageGenerator;

			ml_bot = Instantiate(Resources.Load("GameInputMessageListener", typeof(GameInputMessageListener))) as GameInputMessageListener;
			ml_bot.m_TargetBufferedInput = player2.GetComponent<BufferedInput>();
			mg_bot.m_Listeners.Add(ml_bot);
			
			player1.transform.name = "Player1_human";
			player2.transform.name = "Player2_bot";
			
			mg_player.transform.name = "GameInputMessageGenerator";
			ml_player.transform.name = "GameInputMessageListener";
			mg_bot.transform.name = "GameAIMessageGenerator";
			ml_bot.transform.name = "GameAIInputMessageListener";
			
			// With both runners driven locally, NetworkMain is switched off on each.
			player1.GetComponent<NetworkMain>().enabled = false;
			player2.GetComponent<NetworkMain>().enabled = false;

			player1Script = player1.GetComponent<Player>();
			player2Script = player2.GetComponent<Player>();
			
			timer.raceStart = false;
			// PvB starts the timer straight away through BeginTimer; PvP leaves both start flags
			// false.
			timer.BeginTimer = true;
		}
		else if( m_PlayMode == PlayModes.ePM_PvP) 
		{
			Debug.Log(":: GameGlobals.cs :: Recieved player 2 is : " + player2Model);
			player1 = LoadPlayerModel(player1Model);
			
			player2 = LoadPlayerModel(player2Model);
			
			player1.tag = "Player_1";
			// The remote runner is tagged P2_Ghost instead of Player_2, and messages from the
			// network generator drive it.
			player2.tag = "P2_Ghost";
			
			player1.layer =	player2.layer = LayerMask.NameToLayer("Layer_Player"); 

			mg_player = Instantiate(Resources.Load("GameInputMessageGenerator", typeof(GameInputMessageGenerator))) as GameInputMessageGenerator;
			
			ml_player = Instantiate(Resources.Load("GameInputMessageListener", typeof(GameInputMessageListener))) as GameInputMessageListener;
			ml_player.m_TargetBufferedInput = player1.GetComponent<BufferedInput>();
			mg_player.m_Listeners.Add(ml_player);
			
			mg_network = Instantiate(Resources.Load("GameNetworkMessageGenerator", typeof(NetworkMessageGenerator))) as NetworkMessageGenerator;
			
			ml_network = Instantiate(Resources.Load("GameInputMessageListener", typeof(GameInputMessageListener))) as GameInputMessageListener;
			ml_network.m_TargetBufferedInput = player2.GetComponent<BufferedInput>();
			mg_network.m_Listeners.Add(ml_network);
			
			// NetworkPlayer on the local runner holds the network generator plus both player
			// objects, linking local and remote sides.
			player1.AddComponent<NetworkPlayer>().networkMessageGenerator = mg_network;
			player1.GetComponent<NetworkPlayer>().currentPlayer = player1;
			player1.GetComponent<NetworkPlayer>().networkPlayer = player2;
			
			player1.transform.name = "Player1_human";
			player2.transform.name = "Player2_human";
			
			mg_network.gameObject.tag = "Tag_NeworkMessageGenerator";		
			
			mg_network.transform.name = "GameNetworkMessageGenerator";
			ml_network.transform.name = "GameNetworkMessageListener";
			mg_player.transform.name = "GameInputMessageGenerator";
			ml_player.transform.name = "GameInputMessageListener";

			player1Script = player1.GetComponent<Player>();
			player2Script = player2.GetComponent<Player>();
			
			timer.raceStart = false;
			timer.forceBeginTimer = false;
		}
		
		int playerLayer = LayerMask.NameToLayer("Layer_Player");
		Physics.IgnoreLayerCollision(playerLayer, playerLayer, true);
		
		pcamera = Instantiate(Resources.Load("PlayerCamera", typeof(PlayerMainCamera))) as PlayerMainCamera;
		pcamera.name = "PlayerCamera";
		
		// Enemies under Tag_ThugTrigger initialise their targets only after both runners exist and
		// carry their tags. Null objects and objects without an EnemyActor are skipped.
		GameObject[] hunters = GameObject.FindGameObjectsWithTag("Tag_ThugTrigger");
		foreach(GameObject hunter in hunters)
		{
			if(hunter != null)
			{
				EnemyActor e = hunter.GetComponent<EnemyActor>();
				
				if(e != null)
				{
					
					e.InitialiseTargets();
				}
			}
		}
		
		// Each Player script is given the other runner's object.
		player1Script.m_otherPlayer = player2;
		player2Script.m_otherPlayer = player1;
		
		// Devices reporting more than 512 MB of system memory get the full HUD. Exactly 512 or
		// less gets HUD_LowEnd.
		if(SystemInfo.systemMemorySize>512){
			m_HUD = Resources.Load("HUD") as GameObject;
		}else{
			m_HUD = Resources.Load("HUD_LowEnd") as GameObject;
		}
		Instantiate(m_HUD, m_HUD.transform.position, m_HUD.transform.rotation);
	}

	/// <summary>
	/// Spawns the local runner for the room-based multiplayer flow. It is wired to a local input
	/// generator and listener and placed at (0, 1, 0). The tag carries the network ID, e.g. ID 2
	/// gives "Player_2", and the transform becomes CurrentPlayerTransform.
	/// </summary>
	public void SpawnCurrentPlayer(int networkID){
		player1 = LoadPlayerModel(Get().Player1Model);
		player1.layer = LayerMask.NameToLayer("Layer_Player"); 
		player1.transform.name = "Player1_human";
		player1.tag = "Player_"+networkID;
		currentPlayerTransform = player1.transform;
		mg_player = Instantiate(Resources.Load("GameInputMessageGenerator", typeof(GameInputMessageGenerator))) as GameInputMessageGenerator;
		
		ml_player = Instantiate(Resources.Load("GameInputMessageListener", typeof(GameInputMessageListener))) as GameInputMessageListener;
		ml_player.m_TargetBufferedInput = player1.GetComponent<BufferedInput>();
		mg_player.m_Listeners.Add(ml_player);
		player1.transform.position = new Vector3(0f,1,0f);

	} 
	
	/// <summary>
	/// Spawns the remote runner for the room-based flow, with a network generator and one listener,
	/// and places it at (0, 1, 0).
	/// </summary>
	public void SpawnNetworkPlayer() {
		
		player2 = LoadPlayerModel(Get().Player2Model);
		player2.layer = LayerMask.NameToLayer("Layer_Player"); 
		player2.transform.name = "Player2_human";
		
		
		mg_network = Instantiate(Resources.Load("GameNetworkMessageGenerator", typeof(NetworkMessageGenerator))) as NetworkMessageGenerator;
		
		ml_network = Instantiate(Resources.Load("GameInputMessageListener", typeof(GameInputMessageListener))) as GameInputMessageListener;
		mg_network.m_Listeners.Add(ml_network);
		
		
		mg_network.gameObject.tag = "Tag_NeworkMessageGenerator";		
		player2.transform.position = new Vector3(0f,1,0f);
	}

	
	/// <summary>
	/// Maps each of the four models to its prefab path under Resources. Any other value, such as
	/// ePM_MAX, returns null.
	/// </summary>
	private GameObject LoadPlayerModel(PlayerModel playerModel)
	{
		GameObject obj = null;
		if(playerModel == PlayerModel.ePM_Ixvoria)
		{
			obj = Instantiate(Resources.Load("NewIxvoria/Ixvoria", typeof(GameObject))) as GameObject;
			if(obj == null)
			{
				Debug.LogError("No Ixvoria Prefab found in resources folder");
			}
		}
		else if(playerModel == PlayerModel.ePM_Kaya)
		{	
			obj = Instantiate(Resources.Load("NewKaya/Kaya", typeof(GameObject))) as GameObject;
			
			if(obj == null)
			{
				Debug.LogError("No Kaya Prefab found in resources folder");
			}
		}
		else if (playerModel == PlayerModel.ePM_Kaal)
		{
			obj = Instantiate(Resources.Load("Kaal/Kaal", typeof(GameObject))) as GameObject;
			
			if(obj == null)
			{
				Debug.LogError("No Kaal Prefab found in resources folder");
			}
		}
		else if (playerModel == PlayerModel.ePM_Frogman)
		{
			obj = Instantiate(Resources.Load("Frogman/Frogman", typeof(GameObject))) as GameObject;
			
			if(obj == null)
			{
				Debug.LogError("No Frogman Prefab found in resources folder");
			}
		}
		
		
		return obj;
	}
	
	/// <summary>
	/// Display names for tracks 0 to 5. The Dockyard tracks and the values past eE_MAX return an
	/// empty string.
	/// </summary>
	public string GetTrackName(GameGlobals.Environments environments)
	{
		switch(environments)
		{
		case Environments.eE_NewMumbai_Track01:
			return "NEW CITY - ROOFTOPS";
		case Environments.eE_NewMumbai_Track02:
			return "NEW CITY - SANTA CRUZ";
		case Environments.eE_OldMumbai_Track01:
			return "OLD CITY - TOWNSHIP";
		case Environments.eE_OldMumbai_Track02:
			return "OLD CITY - RESIDENTIAL";
		case Environments.eE_Industrial_Track01:
			return "INDUSTRIAL AREA - STEEL MILL";
		case Environments.eE_Industrial_Track02:
			return "INDUSTRIAL AREA - REFINERY";
		default:
			return string.Empty;
			
		}
	}
	
	/// <summary>
	/// Reverse of GetTrackName. The returned index equals the Environments value, e.g. "OLD CITY -
	/// TOWNSHIP" gives 2. An unknown name also gives 0, the same index as ROOFTOPS.
	/// </summary>
	public int GetTrackIndex(string name){
		switch(name){
		case("NEW CITY - ROOFTOPS"):
			return 0;
		case("NEW CITY - SANTA CRUZ"):
			return 1;
		case("OLD CITY - TOWNSHIP"):
			return 2;
		case("OLD CITY - RESIDENTIAL"):
			return 3;
		case("INDUSTRIAL AREA - STEEL MILL"):
			return 4;
		case("INDUSTRIAL AREA - REFINERY"):
			return 5;
		default:
			return 0;
		}
	}

	/// <summary>
	/// Maps a level value from 0 to 51 to a rank title. Up to 30 each title covers two values; 31
	/// to 50 use five-value bands, so 33 gives "THE\nDART". 51 is CHAMPION, and negatives or
	/// anything above 51 return an empty string. The \n splits a title over two lines.
	/// </summary>
	public string XPtoTitle(int XP)
	{
		//Case Freshman
		if(XP == 0 ) return "FRESHMAN";

		//Case NOVICE CONTENDER
		if(XP == 1 || XP == 2) return "NOVICE\nCONTENDER";

		//case adept contender
		if(XP == 3 || XP == 4) return "ADEPT\nCONTENDER";

		//case expert contender
		if(XP == 5 || XP == 6) return "EXPERT\nCONTENDER";

		//case NOVICE HURDLER
		if(XP == 7 || XP == 8) return "NOVICE\nHURDLER";

		//case adept HURDLER
		if(XP == 9 || XP == 10) return "ADEPT\nHURDLER";

		//case expert HURDLER
		if(XP == 11 || XP == 12) return "EXPERT\nHURDLER";

		//case NOVICE SPRINTER
		if(XP == 13 || XP == 14) return "NOVICE\nSPRINTER";

		//case adept SPRINTER
		if(XP == 15 || XP == 16) return "ADEPT\nSPRINTER";

		//case expert SPRINTER
		if(XP == 17 || XP == 18) return "EXPERT\nSPRINTER";

		//case NOVICE DASHER
		if(XP == 19 || XP == 20) return "NOVICE\nDASHER";

		//case adept DASHER
		if(XP == 21 || XP == 22) return "ADEPT\nDASHER";

		//case expert DASHER
		if(XP == 23 || XP == 24) return "EXPERT\nDASHER";

		//case NOVICE PACER
		if(XP == 25 || XP == 26) return "NOVICE\nPACER";

		//case adept PACER
		if(XP == 27 || XP == 28) return "ADEPT\nPACER";
		
		//case expert PACER
		if(XP == 29 || XP == 30) return "EXPERT\nPACER";

		//case THE DART
		if(XP == 31 || XP == 32 || XP == 33 || XP == 34 || XP == 35)
			return "THE\nDART";

		//case THE HAZE
		if(XP == 36 || XP == 37 || XP == 38 || XP == 39 || XP == 40)
			return "THE\nHAZE";

		//case THE BLUR
		if(XP == 41 || XP == 42 || XP == 43 || XP == 44 || XP == 45)
			return "THE\nBLUR";

		//case THE STORM
		if(XP == 46 || XP == 47 || XP == 48 || XP == 49 || XP == 50)
			return "THE\nSTORM";

		//Case : CHAMPION
		if(XP == 51) return "CHAMPION";
		
		//NULL case : SHOULD NEVER REACH HERE
		else return string.Empty;
	}



	#region network states

	/// <summary>
	/// Read-only. It turns false only when CheckInComingPackets finds a window with no packet, and
	/// turns true again when IsRecievedPacket is set.
	/// </summary>
	public bool IsPacketAcknowledged{
		get{
			return isPacketAcknowledged;
		}
	}


	//packet reading and saving the state described here
	public bool IsRecievedPacket{
		get{
			return isRecievedPacket;
		}
		// Setting the received flag also sets the acknowledged flag to the same value.
		set{
			isRecievedPacket = value;

			//whenever setting IsRecievedPacket set the isPacketAcknowledged to same
			  //as it would mean that packet is recieved in case true or recieved when waited for configured seconds
			isPacketAcknowledged = value;
			
		}
	}

	/// <summary>
	/// Both flags start true, so the first window counts as received and the watch stops only after
	/// a later window with no packet.
	/// </summary>
	bool isRecievedPacket = true;
	bool isPacketAcknowledged = true;


	public void StartPacketRecording(){

		// Started by name so that StopPacketRecording can stop it by the same name, since Unity's
		// string overload of StopCoroutine reaches only coroutines started from a string.
		StartCoroutine("CheckInComingPackets");


	}

	public void StopPacketRecording(){
		StopCoroutine("CheckInComingPackets");
	}

	/// <summary>
	/// Checks every ten seconds. For example, a packet flagged at 3 s passes the check at 10 s. If
	/// nothing is flagged again before 20 s, acknowledgement turns false and the loop ends, so
	/// watching resumes only after StartPacketRecording is called again.
	/// </summary>
	IEnumerator CheckInComingPackets(){
	
		while(true){

			yield return new WaitForSeconds(_NetworkPacketWaitTimer);

			//packet is recieved then reset all the flags at last to know next time that packet is recieved
			if(IsRecievedPacket){
				Debug.Log(" Packet recieved Successfully.");

				// Clearing through the setter also clears acknowledgement, so it is set back to
				// true on the next line. The next window then has to see a fresh packet.
				IsRecievedPacket = false;
				isPacketAcknowledged = true;
				continue;
			}

			//okay Packet is not recieved we need to intimate the user and might restart the game coroutine
			Debug.Log(" Packet didn't recieved after waiting for "+_NetworkPacketWaitTimer+ " seconds");

			// Leaves the coroutine, so no further checks run until the watch is restarted.
			isPacketAcknowledged = false;
			break;
			
		}

	}
	#endregion

    /// <summary>
    /// Set by the Y key together with showing the waiting screen.
    /// </summary>
    public bool isStartval = false;

    private static Dictionary<string, int> no;
}
