/*
 * Drives one racing character as a finite state machine. Awake registers a begin/update/end triple
 * for every movement or reaction state, plus one transition function, and Update ticks that
 * machine and every timer once per frame. Trigger volumes set and clear bits in a Flag, while
 * gadget hits and user commands arrive as named entries in a BufferedInput; CheckTraversalStates
 * turns both into the next state. State updates move the CharacterController forward with m_Speed
 * and vertically with m_UpSpeed, and raise CanChangeState when they may be left. The outro state
 * settles the race result, fills the scorecard, adds race XP to the first player's shared stats
 * and saves them.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Reads the BufferedInput, CharacterController, Animation and AudioPlayerObject components from
/// its own GameObject, and the "Timer" and "StartPoint" objects from the scene. The GameGlobals
/// player scripts must already be registered when Start runs, because NodeSetUps and several hit
/// states reach the opponent through them.
/// </summary>
public class Player : MonoBehaviour
{
	/// <summary>
	/// Holds the launch points, partial-animation mixing bones and particle objects.
	/// PartialAnimationSetup reads it from Awake, so these references must be assigned on the
	/// serialized component and not filled in later from code.
	/// </summary>
	public PlayerNodes m_NecessaryNodes = new PlayerNodes();
	/// <summary>
	/// Tuning values for every state, such as speeds, the fall speed, wall-run times and
	/// fall-distance thresholds. Start reads m_PlayerJumpSpeed from it, so it must be assigned
	/// before the component starts.
	/// </summary>
	public PlayerProperties m_Properties;

	// Player FSM members
	private StateMachine m_PlayerStateMachine = new StateMachine();
	/// <summary>
	/// One State per PlayerStates value, stored at that value's index. CheckTraversalStates returns
	/// entries from this array, and the state methods compare prvState.ID or currState.ID against
	/// entries' IDs to learn where they came from.
	/// </summary>
	private State[] m_AllStates;
	
	// Player related member variables	
	private CharacterController m_CharacterController;
	/// <summary>
	/// Gives one double jump per jump. BeginJumpState sets it to true, and UpdateJumpState clears
	/// it the moment the double jump starts, so a second press in the same air time is ignored.
	/// </summary>
	private bool m_CanDoDoubleJump = true;
	
	/// <summary>
	/// Forward speed along transform.forward. Run, jump landing, vault, slide and hit states all
	/// rewrite it. CheckTraversalStates treats any value above zero as a reason to be in Run.
	/// </summary>
	private float m_Speed;
	/// <summary>
	/// Vertical speed, positive upward, used as the y of each Move. States ease it toward
	/// m_PlayerFallDownSpeed to fall, and IsFallingDownRapidly reports when it is below -12.
	/// </summary>
	private float m_UpSpeed;
	
	/// <summary>
	/// The bits come from PlayerFlags. Most are set in OnTriggerEnter and cleared in OnTriggerExit.
	/// The reset-zone bit is cleared only by UpdateResetState, and the vault bit is also cleared by
	/// EndVaultState.
	/// </summary>
	private Flag m_PlayerFlag = new Flag();								// Used to detect if the player is in a zone like zooming camera zone or vaulting zone
	private BufferedInput m_BufferedInput;								// Used to store the player's simple user defined command states like "Move up down left right"
	/// <summary>
	/// BeginSideWallRunState starts it with m_PlayerMaxHorizontalWallRunTime.
	/// UpdateSideWallRunState ends the run when it runs out and also reads the time left to decide
	/// when the player starts to sink.
	/// </summary>
	private SimpleTimerArray m_HorizontalWallRunTimer = new SimpleTimerArray(1);	// Used to restrict the amount of time the player can Horizontal Wall Run
	private SimpleTimerArray m_GroundSlideTimer = new SimpleTimerArray(1);			// Used to restrict amout of time player can ground slide
	
	// Originally to set back the default controller parameters when exiting vault
	private float m_DefaultCharacterControllerHeight;
	/// <summary>
	/// Captured in Start before any state runs. Vault and ground slide shrink the capsule to height
	/// 1 with its centre at 0.5, and their End methods restore both values from these two fields.
	/// </summary>
	private Vector3 m_DefaultCharacterControllerCenter;
	
	/// <summary>
	/// Starts false, so EndFallState does not queue a "Forward" command the first time a fall ends.
	/// From then on it stays true and every later fall ends by queuing "Forward".
	/// </summary>
	private bool m_PlayerReadyAfterSpawn;		// This is just a growing pains hack fix
	/// <summary>
	/// Gates the whole per-frame work in Update. It starts true and BeginGame sets it true again,
	/// so Update runs from the first frame.
	/// </summary>
	private bool m_Begin = true;
	
	/// <summary>
	/// Cleared at each jump start and set while the DoubleJump clip plays. DidDoubleJump exposes
	/// it.
	/// </summary>
	private bool m_DidDoubleJump;
	/// <summary>
	/// Zero means "not measured yet". UpdateFallState keeps casting a ray of 50 units down while it
	/// is zero, and classifies the landing once a hit distance is stored. A fall from higher than
	/// 50 units keeps it at zero until the ground comes within range.
	/// </summary>
	private float m_LandStateRayHitDistance;
	/// <summary>
	/// BeginTraversalState starts it at twice the Run clip's length. When it ends while Run is
	/// still playing, the run is upgraded to SprintReady. For example, a 0.7 s Run clip gives 1.4 s
	/// before sprinting.
	/// </summary>
	private SimpleTimerArray m_SprintStartTimer = new SimpleTimerArray(1);

	/// <summary>
	/// The launch angle handed to SpawnShuriken. States set it just before processing a throw: 0 on
	/// flat ground, 30 while RunInclined plays, and 90 on a vertical wall.
	/// </summary>
	private float m_shurikenAngle;

	// For timer
	public Timer m_timerComponent;

	// Gadget manager
	public Vector3 m_blackHolePosition;
	/// <summary>
	/// SpawnShurikenGadget, SpawnFreezeMineGadget, SpawnBlackHoleGadget and EnableForcePunch all
	/// set parentGameObject to this object before each spawn call, so the spawned gadget always
	/// belongs to the caller.
	/// </summary>
	public GadgetManager m_GadgetManager = new GadgetManager();
	/// <summary>
	/// Shared flag bundle. Some flags are reset in Start; others, such as the hop, freeze and
	/// stumble flags, are reset in the Begin method of the state that uses them.
	/// </summary>
	public PlayerBoolNeeded m_booleansNeeded = new PlayerBoolNeeded();

	//Audio Player of character
	AudioPlayerObject m_audio;

	/// <summary>
	/// Position relative to the opponent along z. OverTake records IsAhead or IsBehind only outside
	/// a band of m_minimumDistance, so None appears only before the first reading.
	/// </summary>
	private enum Overtake
	{
		IsAhead, IsBehind, None
	}

	/// <summary>
	/// Chosen in CheckTraversalStates. FaultVault is used when a forward ray finds an obstacle
	/// within 0.5 of the capsule's front; otherwise NormalVault is used.
	/// </summary>
	private enum VaultSubStates
	{
		NormalVault,FaultVault
	}

	/// <summary>
	/// Sub-phase of the vertical wall run. UpdateVerticalWallRunState branches on it each frame and
	/// moves between the phases from ray results, input and speeds.
	/// </summary>
	private enum VerticalWallRunSubStates 
	{
		VerticalWAllRun,
		WallHop,
		FreeFall,
		LedgeGrab,
		VerticalWallSlide,
		NoState
	}

	/// <summary>
	/// Landing severity. UpdateFallState picks it from the measured drop height against
	/// m_playerStage1FallDistance and m_playerStage2FallDistance; NoImpact is the value set on
	/// entering Fall.
	/// </summary>
	private enum GroundImpactStates
	{
		Stage1Impact, Stage2Imapct, Stage3Impact, NoImpact
	}

	/// <summary>
	/// Phase of the Jump state. UpdateJumpState handles each value, and BeginTraversalState reads
	/// it to choose the clip when the player lands into Run.
	/// </summary>
	public enum JumpSubStates
	{
		Jump,LedgeGrab,WallHit,MaxState
	}

	private JumpSubStates m_jumpSubState;
	private GroundImpactStates m_landImpactStates;
	private VaultSubStates m_vaultSubStates;
	/// <summary>
	/// Reset to VerticalWAllRun in BeginVerticalWallRunState. EndVerticalWallRunState reads it to
	/// skip queuing "Forward" when the run ends in a wall slide.
	/// </summary>
	private VerticalWallRunSubStates vertWallRunSubStates;
	/// <summary>
	/// Set by EnableForcePunch and cleared by DisableForcePunch. While it is true,
	/// ForcePunchParticleAndAnimationHandler keeps the carry pose playing during Run.
	/// </summary>
	private bool isCarryingForcePunch;

	public int m_numberOfHitsTaken;
	/// <summary>
	/// Accumulated race time in seconds. It grows only while the timer reports raceStart, and
	/// outside intro and outro states. UpdateStatsToServer sends it with SendGameEnd.
	/// </summary>
	private float m_LevelTime;
	private int m_LevelTimeSeconds;
	private int m_LevelTimeMinutes;
	/// <summary>
	/// Returns only the seconds part, from 0 to 59. The total is GetPlayerLevelTimeInminutes * 60
	/// plus this value; for example, 2 minutes and 5 seconds means 125 s.
	/// </summary>
	public int GetPlayerLevelTimeInSeconds { 
		get { 
			return m_LevelTimeSeconds; 
		} 
	}
	public int GetPlayerLevelTimeInminutes { 
		get { 
			return m_LevelTimeMinutes; 
		} 
	}
	/// <summary>
	/// The opponent's GameObject. The gadget get-hit Begin methods call
	/// GetComponent&lt;Player&gt;() on it without a null check, while OverTake only logs a warning
	/// and returns when it is missing.
	/// </summary>
	public GameObject m_otherPlayer;
	
	/// <summary>
	/// Found by name in Start when not preset. DistanceRun measures the run as the z offset from
	/// this object.
	/// </summary>
	private GameObject m_startPoint;
	/// <summary>
	/// Half-width of the overtake hysteresis band. With the opponent at z = 50 and a value of 1,
	/// this player counts as ahead at z ≥ 51 and behind at z ≤ 49; between those values the
	/// previous reading stays.
	/// </summary>
	public float m_minimumDistance = 1.0f;
    /// <summary>
    /// Per-race counters. Trigger pickups, gadget spawns and get-hit states increment them, and the
    /// outro copies them into the scorecard and the global totals.
    /// </summary>
    public ObjectiveStats m_objectiveStats= new ObjectiveStats();
    private PlayerXPValue m_playerXPValue = new PlayerXPValue();
    public PlayerGratification m_playerGratification;
    /// <summary>
    /// The values shown on the results card. Start seeds the name and XP fields, the outro fills
    /// the race counters, and CalculateXP_LevelUP writes the final XP bar and total.
    /// </summary>
    public ScoreCard.ScoreCardData m_playerScoreCardData = new ScoreCard.ScoreCardData();
	/// <summary>
	/// The current and previous overtake readings. OverTake counts an overtake only on a change
	/// from IsBehind to IsAhead, so hovering inside the band never counts twice.
	/// </summary>
	private Overtake objectTrackOvertake = Overtake.None;
	private Overtake prevobjectTrackOvertake = Overtake.None;

	/// <summary>
	/// The disconnect message instantiated by BeginPlayerOutroState. UpdatePlayerOutroState waits
	/// for it to become null before showing the card; a destroyed Unity object also compares equal
	/// to null.
	/// </summary>
	private GameObject objective;

    /// <summary>
    /// A short delay after a get-hit clip finishes, before recovery starts: 0.1 s for shuriken hits
    /// and 0.4 s for force-punch hits.
    /// </summary>
    private SimpleTimerArray m_GadgetGethitTimer = new SimpleTimerArray(1);
    private SimpleTimerArray m_stumbleLoopingTimer = new SimpleTimerArray(1);
    /// <summary>
    /// Holds the ForcePoseToPunch clip paused for 0.12 s partway through the punch.
    /// </summary>
    private SimpleTimerArray m_ForcePunchPoseTimer = new SimpleTimerArray(1);

    /// <summary>
    /// Shared by the freeze gadget, the melee hit (0.1 s) and shuriken hits during vault, slide or
    /// inclined slide (0.2 s). Starting it again restarts whichever of these uses it next.
    /// </summary>
    private SimpleTimerArray m_FreezeTimer = new SimpleTimerArray(1);
    /// <summary>
    /// Duration of the freeze state, read by BeginFreezeState and by the HUD fade-out in
    /// UpdateFreezeState. Awake sets it to zero, so a freeze uses whatever value other code assigns
    /// through this property.
    /// </summary>
    public float FreezeTime
    {
        get { return m_FreezeTime; } 
        set { m_FreezeTime = value; } 
    }
    private float m_FreezeTime;

    /// <summary>
    /// Times the 0.1 s backward step taken when a wall slide reaches the ground, in both the Jump
    /// WallHit phase and the vertical wall slide.
    /// </summary>
    private SimpleTimerArray m_VerticalSlideStepBackTimer = new SimpleTimerArray(1);

    /// <summary>
    /// IntroStandWait holds the first player in IntroStand for 1 s before the Intro clip.
    /// InitialWaitforOtherPlayer gives up on the opponent after 20 s without a race start.
    /// </summary>
    private SimpleTimerArray IntroStandWait = new SimpleTimerArray(1);
    private SimpleTimerArray InitialWaitforOtherPlayer = new SimpleTimerArray(1);
    /// <summary>
    /// Cooldown started for 0.45 s when a side wall run ends. CheckTraversalStates starts a new
    /// side wall run only once it has ended.
    /// </summary>
    private SimpleTimerArray m_HorizontalWallRunLimitTImer = new SimpleTimerArray(1);

    /// <summary>
    /// Checked together with the message object and the gratification flag before the disconnected
    /// outro shows its card.
    /// </summary>
    private SimpleTimerArray m_DisconnectMessageDisplayTimer = new SimpleTimerArray(1);
    private bool hasBonusGratificationCrystalCome;
	/// <summary>
	/// Set when the player enters the level-end trigger, and never cleared. Once it is true,
	/// CheckTraversalStates routes to the outro and most state updates unlock, so the finish is
	/// taken from any state.
	/// </summary>
	private bool hasDonePodiumFinish;

    /// <summary>
    /// Result chosen once in BeginPlayerOutroState. UpdatePlayerOutroState branches on it, and
    /// UpdateStatsToServer sends the game-end message only when it is Won.
    /// </summary>
    private PlayerVictory WinStatus = PlayerVictory.None;

	private enum PlayerVictory{
		Won, Lost, Draw, Disconnected, None
	}

    /// <summary>
    /// Both sound manager singletons are fetched in Start. EndForcepunchState uses the SFX manager
    /// to stop the force-punch carry sound.
    /// </summary>
    private SFXsoundManager m_SFXsoundManager;
    private BgSoundManager m_BgSoundManager;
    #region Utility Functions

    /// <summary>
    /// The setter replaces the component fetched in Awake. Every state and CheckTraversalStates
    /// read commands through whatever instance is set here.
    /// </summary>
    public BufferedInput BufferedInput
    {
        get { return m_BufferedInput; }
        set { m_BufferedInput = value; }
    }

    public bool DidDoubleJump()
    {
        return m_DidDoubleJump;
    }

    public CharacterController GetCharacterController()
    {
        return m_CharacterController;
    }

    /// <summary>
    /// Runs before Start. It must register the states and set up the partial clips before the first
    /// Update, because Update ticks the state machine straight away.
    /// </summary>
    private void Awake()
    {
        m_BufferedInput = GetComponent<BufferedInput>();

        if (m_BufferedInput == null)
        {
            Debug.Log("No buffered input added to the game object '" + gameObject.name + "'");
            // Debug.Break only pauses the editor. This method keeps running, and the first
            // CheckInput on the missing component will throw a NullReferenceException.
            Debug.Break();
        }

        // Sized by ePS_Count, so every PlayerStates value has a slot; for example, ePS_PlayerReset
        // (18) fits in an array of 19.
        m_AllStates = new State[(int)PlayerStates.ePS_Count];
        InitializeAllStates();
        PartialAnimationSetup();

		m_audio = this.gameObject.GetComponent<AudioPlayerObject>();
		m_PlayerReadyAfterSpawn = false;
        m_FreezeTime = 0.0f;
    }

    /// <summary>
    /// Captures the controller defaults, resolves scene objects and opponent bones, clears the
    /// per-match flags, and seeds the scorecard from the global stats of the matching player slot.
    /// </summary>
    private void Start()
    {
        m_Speed = 0.0f;
		// Vertical speed starts at the jump speed; states overwrite it on entry.
		m_UpSpeed = m_Properties.m_PlayerJumpSpeed;	
		m_CharacterController = GetComponent<CharacterController>();
		// These must be read before any vault or slide changes the capsule, because the End
		// methods restore exactly these values.
		m_DefaultCharacterControllerHeight = m_CharacterController.height;
		m_DefaultCharacterControllerCenter = m_CharacterController.center;
        m_blackHolePosition = Vector3.zero;
        // Needs GameGlobals to already hold both player scripts for the current play mode; it
        // stores the opponent's wrist bone for the force-punch snap.
        NodeSetUps();
        
        m_booleansNeeded.m_StopFollowingPlayer = false;
        m_booleansNeeded.m_canHopRight = false;
        m_booleansNeeded.m_canHopLeft = false;
        m_booleansNeeded.m_CalculatedXp = false;
        m_booleansNeeded.m_IsMyGadget = false;
        m_booleansNeeded.m_IsWithinGadget = false;
        m_booleansNeeded.m_IsBlackHoleGadgetDeployed = false;
        m_booleansNeeded.m_IsFreezeMineGadgetDeployed = false;
        m_booleansNeeded.m_HasPlayerLanded = false;
        m_booleansNeeded.m_hasOtherPlayerDisconnected = false;
        m_booleansNeeded.m_sendTooutroState = false;
		
		// Throws if no object named "Timer" exists; every state transition reads raceStart from
		// this component.
		m_timerComponent = GameObject.Find("Timer").GetComponent<Timer>();
        if (m_startPoint == null) { m_startPoint = GameObject.Find("StartPoint"); }
        //assigns data from stats array for score card
        if (gameObject.tag.Contains("Player_1"))
        {
            m_playerScoreCardData.PlayerName = MultiplayerGameManager.playerName;
            m_playerScoreCardData.XP = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_XP_Total];
            m_playerScoreCardData.XPbar = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_XPBar];
        }
        else
        {
            m_playerScoreCardData.PlayerName = MultiplayerGameManager.opponentName;
            m_playerScoreCardData.XP = GameGlobals.player2Stats[(int)GameGlobals.PlayerStats.ePS_XP_Total];
            m_playerScoreCardData.XPbar = GameGlobals.player2Stats[(int)GameGlobals.PlayerStats.ePS_XPBar];
        }
        // The race counters start at zero; BeginPlayerOutroState or UpdatePlayerOutroState fill
        // them when the race ends.
        m_playerScoreCardData.Krystals = 0;
        m_playerScoreCardData.GadgetsUsed =0;
        m_playerScoreCardData.TakeDowns = 0;
        m_playerScoreCardData.TimeMinutes = 0;
        m_playerScoreCardData.TimeSeconds = 0;
        m_playerScoreCardData.XPEarned = 0;

        // Used by the outro and the hit states to raise on-screen rewards; its
        // m_IsGratificationActive flag delays the scorecard until the reward display ends.
        m_playerGratification = transform.GetComponent<PlayerGratification>();

        m_BgSoundManager = BgSoundManager.GetInstance();
        m_SFXsoundManager = SFXsoundManager.GetInstance();
    }

    /// <summary>
    /// Walks the clips in the Animation component's own order and returns the first one playing.
    /// During a cross-fade two clips can play, and the earlier one in that order is returned. It
    /// returns an empty string when nothing plays.
    /// </summary>
    public string GetCurrentPlayingAnimationClip {
		get {
			foreach(AnimationState state in GetComponent<Animation>()) {
				if (GetComponent<Animation>().IsPlaying(state.name)) {
					return state.name;
				}
			}
			return string.Empty;
		}
	}

    /// <summary>
    /// Per-frame order: keep the lane, track overtakes and level time, tick the state machine, then
    /// tick every timer, and finally refresh the force-punch pose and the audio volume.
    /// </summary>
    private void Update()
    {
        if (m_Begin == true)
        {
            // Lane locking, overtake checks and level time are skipped in intro and outro, because
            // those states place the second player at other x positions (-2 and -0.4 drift) and
            // the clock must not run.
            if (PlayerCurrentState != (uint)PlayerStates.ePS_PlayerIntro && PlayerCurrentState != (uint)PlayerStates.ePS_PlayerOutro)
            {
                // Pins x to zero every frame, so all movement states only need to handle y and z.
                transform.position = new Vector3(0.0f, transform.position.y, transform.position.z);
                OverTake();
                CalculateLevelTime();
            }
            m_PlayerStateMachine.Update(Time.deltaTime);
            m_HorizontalWallRunTimer.Update(Time.deltaTime);
            m_HorizontalWallRunLimitTImer.Update(Time.deltaTime);
            m_GroundSlideTimer.Update(Time.deltaTime);
            m_SprintStartTimer.Update(Time.deltaTime);
            m_GadgetGethitTimer.Update(Time.deltaTime);
            m_stumbleLoopingTimer.Update(Time.deltaTime);
            m_ForcePunchPoseTimer.Update(Time.deltaTime);
            m_FreezeTimer.Update(Time.deltaTime);
            m_VerticalSlideStepBackTimer.Update(Time.deltaTime);
            m_DisconnectMessageDisplayTimer.Update(Time.deltaTime);
			IntroStandWait.Update(Time.deltaTime);
			InitialWaitforOtherPlayer.Update(Time.deltaTime);
			// Runs after the state machine so the carry pose follows the state chosen in this
			// frame.
			ForcePunchParticleAndAnimationHandler();
			m_audio.VolumeControl();
        }
    }
    public void BeginGame()
    {
        m_Begin = true;
    }
    public bool HasGameBegun()
    {
        return m_Begin;
    }
    #endregion

    #region State Machine Initializations
    /// <summary>
    /// Registers the transition function first, then each state under its PlayerStates index. Keep
    /// this order matched to PlayerStates, because other methods compare CurrentState directly with
    /// PlayerStates values.
    /// </summary>
    private void InitializeAllStates()
    {
        m_PlayerStateMachine.AddNewTransition(CheckTraversalStates);

        m_AllStates[(int)PlayerStates.ePS_Idle] = m_PlayerStateMachine.AddNewState("Idle", BeginIdleState, UpdateIdleState, EndIdleState);
        m_AllStates[(int)PlayerStates.ePS_Run] = m_PlayerStateMachine.AddNewState("Run", BeginTraversalState, UpdateTraversalState, EndTraversalState);
        m_AllStates[(int)PlayerStates.ePS_Jump] = m_PlayerStateMachine.AddNewState("Jump", BeginJumpState, UpdateJumpState, EndJumpState);
        m_AllStates[(int)PlayerStates.ePS_Fall] = m_PlayerStateMachine.AddNewState("Fall", BeginFallState, UpdateFallState, EndFallState);
        m_AllStates[(int)PlayerStates.ePS_Vault] = m_PlayerStateMachine.AddNewState("Vault", BeginVaultState, UpdateVaultState, EndVaultState);
        m_AllStates[(int)PlayerStates.ePS_SideWallRun] = m_PlayerStateMachine.AddNewState("SideWallRun", BeginSideWallRunState, UpdateSideWallRunState, EndSideWallRunState);
        m_AllStates[(int)PlayerStates.ePS_VerticalWallRun] = m_PlayerStateMachine.AddNewState("VerticalWallRun", BeginVerticalWallRunState, UpdateVerticalWallRunState, EndVerticalWallRunState);
        m_AllStates[(int)PlayerStates.ePS_GroundSlide] = m_PlayerStateMachine.AddNewState("GroundSlide", BeginGroundSlideState, UpdateGroundSlideState, EndGroundSlideState);
        m_AllStates[(int)PlayerStates.ePS_ShurikenGetHit] = m_PlayerStateMachine.AddNewState("ShurikenGetHit",BeginShurikenGadgetHitState,UpdateShurikengetHitState, EndShurikenGetHitState);
        m_AllStates[(int)PlayerStates.ePS_BulletGetHit] = m_PlayerStateMachine.AddNewState("BulletGetHit", BeginBulletgetHitState, UpdateBulletgetHitState, EndBulletgetHitState);
        m_AllStates[(int)PlayerStates.ePS_MeleeGetHit] = m_PlayerStateMachine.AddNewState("MeleeGetHit", BeginMeleegetHitState, UpdateMeleegetHitState, EndMeleegetHitState);
        m_AllStates[(int)PlayerStates.ePS_Stumble] = m_PlayerStateMachine.AddNewState("Stumble", BeginStumbleState, UpdateStumbleState, EndStumbleState);
        m_AllStates[(int)PlayerStates.ePS_ForcePunch] = m_PlayerStateMachine.AddNewState("ForcePunch", BeginForcepunchState, UpdateForcepunchState, EndForcepunchState);
        m_AllStates[(int)PlayerStates.ePS_ForcePunchGetHit] = m_PlayerStateMachine.AddNewState("ForcePunchGetHit", BeginForcepunchGetHitState, UpdateForcepunchGetHitState, EndForcepunchGetHitState);
        m_AllStates[(int)PlayerStates.ePS_Freeze] = m_PlayerStateMachine.AddNewState("Freeze", BeginFreezeState, UpdateFreezeState, EndFreezeState);
        m_AllStates[(int)PlayerStates.ePS_BlackHoleSuckIn] = m_PlayerStateMachine.AddNewState("BlackHoleSuckIn", BeginBlackHoleSuckInState, UpdateBlackHoleSuckInState, EndBlackHoleSuckInState);
        m_AllStates[(int)PlayerStates.ePS_PlayerIntro] = m_PlayerStateMachine.AddNewState("Intro", BeginPlayerIntroState, UpdatePlayerIntroState, EndPlayerIntroState);
        m_AllStates[(int)PlayerStates.ePS_PlayerOutro] = m_PlayerStateMachine.AddNewState("Outro", BeginPlayerOutroState, UpdatePlayerOutroState, EndPlayerOutroState);
        m_AllStates[(int)PlayerStates.ePS_PlayerReset] = m_PlayerStateMachine.AddNewState("Reset", BeginResetState, UpdateResetState, EndResetState);
    }
    /// <summary>
    /// Each tag test is separate and exact. The zone tags set the matching flag bit, the level-end
    /// tag also records the finish, and the two collectible tags destroy the pickup and add one to
    /// their crystal counter.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "TAG_VaultObject")
            m_PlayerFlag.SetFlag((uint)PlayerFlags.ePF_VaultZone);
        if (other.tag == "TAG_ZoomOut")
            m_PlayerFlag.SetFlag((uint)PlayerFlags.ePF_CameraZoomOutZone);
        if (other.tag == "TAG_ZoomIn")
            m_PlayerFlag.SetFlag((uint)PlayerFlags.ePF_CameraZoomInZone);
        if (other.tag == "TAG_FOVInc")
            m_PlayerFlag.SetFlag((uint)PlayerFlags.ePF_CameraFOVIncZone);
        if (other.tag == "TAG_FOVDec")
            m_PlayerFlag.SetFlag((uint)PlayerFlags.ePF_CameraFOVDecZone);
        if (other.tag == "TAG_Yaw")
            m_PlayerFlag.SetFlag((uint)PlayerFlags.ePF_CameraYawZone);
        if (other.tag == "TAG_SideWallRunObject")
            m_PlayerFlag.SetFlag((uint)PlayerFlags.ePF_SideWallRunZone);
        if (other.tag == "TAG_VerticalWallRunObject")
            m_PlayerFlag.SetFlag((uint)PlayerFlags.ePF_VerticalWallRunZone);
        if (other.tag == "TAG_LedgeGrab")
            m_PlayerFlag.SetFlag((uint)PlayerFlags.ePF_LedgeGrabZone);
        if (other.tag == "TAG_LevelEnd")
        {
			// This is what ends the race for this player: the flag is never cleared, and
			// CheckTraversalStates and the state updates test it.
			hasDonePodiumFinish = true;
			m_PlayerFlag.SetFlag((uint)PlayerFlags.ePF_LevelEndZone);
		}
        // There is no matching clear in OnTriggerExit, so the reset bit persists until
        // UpdateResetState lands the player and clears it.
        if (other.tag == "Tag_ResetTrigger")
        {
            m_PlayerFlag.SetFlag((uint)PlayerFlags.ePF_PlayerResetZone);
        }
        if (other.tag == "Tag_CollectibleDrystal")
        {
            // Destroying the pickup first means later frames cannot touch it again, so each pickup
            // is counted once.
            Destroy(other.gameObject);
            // Talvilia crystals count double in the finish scorecard and in the global crystal
            // totals.
            m_objectiveStats.TalviliaCrystalCollected += 1;
          
        }
        if (other.tag == "Tag_CollectibleKrystal")
        {
            Destroy(other.gameObject);
            m_objectiveStats.IxvoriaCrystalCollected += 1;
           
        }
    }
    /// <summary>
    /// Clears the same zone bits as OnTriggerEnter sets, except the reset bit. Collectibles are
    /// already destroyed on entry.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "TAG_VaultObject")
            m_PlayerFlag.ClearFlag((uint)PlayerFlags.ePF_VaultZone);
        if (other.tag == "TAG_ZoomOut")
            m_PlayerFlag.ClearFlag((uint)PlayerFlags.ePF_CameraZoomOutZone);
        if (other.tag == "TAG_ZoomIn")
            m_PlayerFlag.ClearFlag((uint)PlayerFlags.ePF_CameraZoomInZone);
        if (other.tag == "TAG_FOVInc")
            m_PlayerFlag.ClearFlag((uint)PlayerFlags.ePF_CameraFOVIncZone);
        if (other.tag == "TAG_FOVDec")
            m_PlayerFlag.ClearFlag((uint)PlayerFlags.ePF_CameraFOVDecZone);
        if (other.tag == "TAG_Yaw")
            m_PlayerFlag.ClearFlag((uint)PlayerFlags.ePF_CameraYawZone);
        if (other.tag == "TAG_SideWallRunObject")
            m_PlayerFlag.ClearFlag((uint)PlayerFlags.ePF_SideWallRunZone);
        if (other.tag == "TAG_VerticalWallRunObject")
            m_PlayerFlag.ClearFlag((uint)PlayerFlags.ePF_VerticalWallRunZone);
        if (other.tag == "TAG_LedgeGrab")
            m_PlayerFlag.ClearFlag((uint)PlayerFlags.ePF_LedgeGrabZone);
        if (other.tag == "TAG_LevelEnd")
            m_PlayerFlag.ClearFlag((uint)PlayerFlags.ePF_LevelEndZone);
    }

    /// <summary>
    /// Public readers of the camera and traversal zone bits, so other components can react to the
    /// zone the player is in.
    /// </summary>
    public bool IsInZoomOutZone()
    {
        return m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_CameraZoomOutZone);
    }
    public bool IsInZoomInZone()
    {
        return m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_CameraZoomInZone);
    }
    public bool IsInFOVIncZone()
    {
        return m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_CameraFOVIncZone);
    }
    public bool IsInFOVDecZone()
    {
        return m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_CameraFOVDecZone);
    }
    public bool IsInYawZone()
    {
        return m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_CameraYawZone);
    }
    public bool IsInVaultZone()
    {
        return m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_VaultZone);
    }
    public bool IsInHorizontalWallRunZone()
    {
        return m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_SideWallRunZone);
    }
    public bool IsInverticalWallRunZone()
    {
        return m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_VerticalWallRunZone);
    }
    /// <summary>
    /// The threshold is a fixed -12 on m_UpSpeed, independent of m_PlayerFallDownSpeed.
    /// </summary>
    public bool IsFallingDownRapidly()
    {
        if (m_UpSpeed < -12.0f)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// The setter sets CanChangeState to true before assigning, so an outside caller can move the
    /// player even out of a state that locked itself.
    /// </summary>
    public uint PlayerCurrentState
    {
        get { return m_PlayerStateMachine.CurrentState; }
        set
        {
            m_PlayerStateMachine.CanChangeState = true;
            m_PlayerStateMachine.CurrentState = value;
        }
    }
    #endregion

    #region Public Utility Functions
    public float GetCurrentHorizontalSpeed()
    {
        return m_Speed;
    }
    public float GetCurrentVeritcalSpeed()
    {
        return m_UpSpeed;
    }
    #endregion

    #region Transition Function definition
    /// <summary>
    /// Converts the layer index into a one-bit mask for Physics.Raycast; for example, layer 9 gives
    /// 1 &lt;&lt; 9 = 512. Every probe ray in this class uses only this layer.
    /// </summary>
    public static int GetLevelObjectsLayerFlag()
    {
        return 1 << LayerMask.NameToLayer("Layer_LevelObjects");
    }

    /// <summary>
    /// Applies only to the first player's object in PvP while a MultiplayerGameManager exists. It
    /// is true once the session state is Aborted or SetupFailed.
    /// </summary>
    private bool IsPlayerDisConnectedOfflineInPVP()
    {
        if (GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvP && gameObject.tag == "Player_1" && MultiplayerGameManager.Instance != null)
        {
            if (MultiplayerGameManager.Instance.State == MultiplayerGameManager.MultiplayerGameState.Aborted ||
                MultiplayerGameManager.Instance.State == MultiplayerGameManager.MultiplayerGameState.SetupFailed)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Applies only to the first player's object in PvP. It is true when a forced result is pending
    /// while nobody has finished, when the manager has no connected player, or when the last packet
    /// was not acknowledged.
    /// </summary>
    private bool IsPlayerDisConnectedOnlineInPVP()
    {
        if (GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvP && gameObject.tag == "Player_1")
        {
            if ((m_booleansNeeded.m_ForceWinLose && !WinLoose.GetInstance().anyone_won_already) ||
                (MultiplayerGameManager.Instance != null && MultiplayerGameManager.Instance.GetConnectedPlayer() == null) ||
                !GameGlobals.Get().IsPacketAcknowledged)
            {
                 return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Applies only to the first player's object in PvP with a manager present, and checks the
    /// Aborted and SetupFailed session states.
    /// </summary>
    private bool HasPlayerLeftInMenu()
    {
        if (GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvP && gameObject.tag == "Player_1" && MultiplayerGameManager.Instance != null)
        {
            if (MultiplayerGameManager.Instance.State == MultiplayerGameManager.MultiplayerGameState.Aborted ||
                MultiplayerGameManager.Instance.State == MultiplayerGameManager.MultiplayerGameState.SetupFailed)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Picks the next state by fixed priority, and the first match wins. The order is: intro before
    /// the race, outro conditions, queued hit reactions, the reset zone, a forced fault vault,
    /// jump-driven moves, down-driven slide, fall when airborne, then Run or Idle by speed.
    /// </summary>
    private State CheckTraversalStates(State currState)
    {
        #region DisconnectErrorCheck

        // Until the timer reports raceStart, the player stays in the intro. m_sendTooutroState
        // lets the intro give up on a missing opponent and reach the outro checks below.
        if (!m_timerComponent.raceStart && !m_booleansNeeded.m_sendTooutroState)
        {
            m_PlayerStateMachine.CanChangeState = false;
            return m_AllStates[(int)PlayerStates.ePS_PlayerIntro];
        }
        // Finishing, running out of time, any disconnect check or an opponent-disconnect flag
        // sends the player to the outro, which is locked and never unlocks.
        if ((hasDonePodiumFinish == true || (m_booleansNeeded.m_RunOutOfTime == true)
            || IsPlayerDisConnectedOnlineInPVP() || IsPlayerDisConnectedOfflineInPVP() || HasPlayerLeftInMenu()) || m_booleansNeeded.m_hasOtherPlayerDisconnected)
        {
            m_PlayerStateMachine.CanChangeState = false;
            return m_AllStates[(int)PlayerStates.ePS_PlayerOutro];
        }
        #endregion
        // Hit reactions are consumed here with RemoveInput. The state updates only peek at these
        // names with CheckInput to unlock, so the entry survives until this function turns it into
        // a state. If two arrive together, the earlier name in this list wins and the other stays
        // queued for a later pass.
        if (m_BufferedInput.CheckInput("ForcePunchHit"))
        {
            m_BufferedInput.RemoveInput("ForcePunchHit");
            return m_AllStates[(int)PlayerStates.ePS_ForcePunch];
        }
        if (m_BufferedInput.CheckInput("ForcePunchGetHit"))
        {
            m_BufferedInput.RemoveInput("ForcePunchGetHit");
            return m_AllStates[(int)PlayerStates.ePS_ForcePunchGetHit];
        }
        if (m_BufferedInput.CheckInput("Freeze"))
        {
            m_BufferedInput.RemoveInput("Freeze");
            return m_AllStates[(int)PlayerStates.ePS_Freeze];
        }
        if (m_BufferedInput.CheckInput("BlackHoleSuckIn"))
        {
            m_BufferedInput.RemoveInput("BlackHoleSuckIn");
            return m_AllStates[(int)PlayerStates.ePS_BlackHoleSuckIn];
        }
        if (m_BufferedInput.CheckInput("GetHitMelee"))
        {
            m_BufferedInput.RemoveInput("GetHitMelee");
            return m_AllStates[(int)PlayerStates.ePS_MeleeGetHit];
        }
        if (m_BufferedInput.CheckInput("GetHitBullet"))
        {
            m_BufferedInput.RemoveInput("GetHitBullet");
            return m_AllStates[(int)PlayerStates.ePS_BulletGetHit];
        }
        if (m_BufferedInput.CheckInput("GetHitShurikenGadget"))
        {
            m_BufferedInput.RemoveInput("GetHitShurikenGadget");
            return m_AllStates[(int)PlayerStates.ePS_ShurikenGetHit];
        }
        if (m_BufferedInput.CheckInput("Stumble"))
        {
            m_BufferedInput.RemoveInput("Stumble");
            return m_AllStates[(int)PlayerStates.ePS_Stumble];
        }
        // The reset zone is not consumed; the bit stays set until UpdateResetState clears it on
        // landing.
        if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_PlayerResetZone))
        {
            return m_AllStates[(int)PlayerStates.ePS_PlayerReset];
        }
        // A grounded player in a vault zone with an obstacle within 0.5 of the capsule's front
        // always gets a fault vault, even without pressing jump.
        if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_VaultZone) && m_CharacterController.isGrounded)
        {
            RaycastHit vaultFaultHit;
            float vaultFaultRayDistance = 0.5f;
            // The ray starts one radius ahead of the centre along world z, so 0.5 is measured from
            // the front of the capsule.
            Vector3 vaultFaultRayStart = this.transform.position + new Vector3(0, 0, m_CharacterController.radius);
            if (Physics.Raycast(vaultFaultRayStart, Vector3.forward, out vaultFaultHit, vaultFaultRayDistance, GetLevelObjectsLayerFlag()))
            {
                m_vaultSubStates = VaultSubStates.FaultVault;
                m_PlayerStateMachine.CanChangeState = false;
                return m_AllStates[(int)PlayerStates.ePS_Vault];
            }
        }
        // Jump is consumed before the zone is examined. If no branch below returns, the press is
        // lost and evaluation continues with the fall and run checks.
        if (m_BufferedInput.CheckInput("Jump"))
        {
            m_BufferedInput.RemoveInput("Jump");
            if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_SideWallRunZone))
            {
                // A jump pressed during a side wall run jumps off the wall. From any other state,
                // a new wall run starts only after the 0.45 s cooldown has ended; otherwise this
                // is a plain jump.
                if(currState!=null && currState.ID == m_AllStates[(int)PlayerStates.ePS_SideWallRun].ID)
                {
                    m_PlayerStateMachine.CanChangeState = false;
                    return m_AllStates[(int)PlayerStates.ePS_Jump];
                }
                else if (m_HorizontalWallRunLimitTImer.IsTimeEnded(0))
                {
                    m_PlayerStateMachine.CanChangeState = false;
                    return m_AllStates[(int)PlayerStates.ePS_SideWallRun];
                }
                m_PlayerStateMachine.CanChangeState = false;
                return m_AllStates[(int)PlayerStates.ePS_Jump];
            }
            else if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_VerticalWallRunZone))
            {
                RaycastHit vertWallRunWallHit;
                float rayVertWallRunMaxDistance = 0.5f;
                Vector3 rayVertWallRunBeginPos = this.transform.position + new Vector3(0, 0, m_CharacterController.radius);

                Debug.DrawLine(rayVertWallRunBeginPos, rayVertWallRunBeginPos + Vector3.forward * rayVertWallRunMaxDistance,Color.red);
                // A vertical wall run needs a wall within 0.5 ahead. Without one, nothing is
                // returned here and the checks below decide.
                if (Physics.Raycast(rayVertWallRunBeginPos, Vector3.forward, out vertWallRunWallHit, rayVertWallRunMaxDistance, GetLevelObjectsLayerFlag()))
                {
                    m_PlayerStateMachine.CanChangeState = false;
                    return m_AllStates[(int)PlayerStates.ePS_VerticalWallRun];
                }
            }
            else if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_VaultZone))
            {
                // A grounded player chooses the vault type by the same forward ray. An airborne
                // player in a vault zone falls instead.
                if (m_CharacterController.isGrounded)
                {
                    RaycastHit vaultFaultHit;
                    float vaultFaultRayDistance = 0.5f;
                    Vector3 vaultFaultRayStart = this.transform.position + new Vector3(0, 0, m_CharacterController.radius);
                    if (Physics.Raycast(vaultFaultRayStart, Vector3.forward, out vaultFaultHit, vaultFaultRayDistance, GetLevelObjectsLayerFlag()))
                    {
                        m_vaultSubStates = VaultSubStates.FaultVault;
                    }
                    else
                    {
                        m_vaultSubStates = VaultSubStates.NormalVault;
                    }
                    m_PlayerStateMachine.CanChangeState = false;
                    return m_AllStates[(int)PlayerStates.ePS_Vault];
                }
                else
                {
                    m_PlayerStateMachine.CanChangeState = false;
                    return m_AllStates[(int)PlayerStates.ePS_Fall];
                }

            }
            else
            {
                // A jump pressed while already in Jump is not turned into a new Jump here. From
                // other states, a grounded player jumps and an airborne one falls.
                if (currState.ID != m_AllStates[(int)PlayerStates.ePS_Jump].ID)
                {
                    if (m_CharacterController.isGrounded)
                    {
                        m_PlayerStateMachine.CanChangeState = false;
                        return m_AllStates[(int)PlayerStates.ePS_Jump];
                    }
                    else
                    {
                        m_PlayerStateMachine.CanChangeState = false;
                        return m_AllStates[(int)PlayerStates.ePS_Fall];
                    }
                }
            }
        }
        else if (m_BufferedInput.CheckInput("Down"))
        {
            m_BufferedInput.RemoveInput("Down");
            // The slide needs ground and no slope clip playing. Only Idle and Run can enter it, so
            // slides cannot start mid-air or from reaction states.
            if (m_CharacterController.isGrounded && !GetComponent<Animation>().IsPlaying("RunInclined") && !GetComponent<Animation>().IsPlaying("InclinedSlide"))
            {
                if(currState != null){
                    if ((currState.ID == m_AllStates[(int)PlayerStates.ePS_Idle].ID || currState.ID == m_AllStates[(int)PlayerStates.ePS_Run].ID))
                    {
                        m_PlayerStateMachine.CanChangeState = false;
                        return m_AllStates[(int)PlayerStates.ePS_GroundSlide];
                    }
                }
            }
        }
		
		if(currState != null){
	        // Any state other than Jump that loses the ground becomes Fall; Jump handles its own
	        // airborne phases.
	        if (currState.ID != m_AllStates[(int)PlayerStates.ePS_Jump].ID && !m_CharacterController.isGrounded)
	        {
	            m_PlayerStateMachine.CanChangeState = false;
	            return m_AllStates[(int)PlayerStates.ePS_Fall];
	        }
		}

        // Moving forward keeps Run. At rest, a queued "Forward" (which many End methods add)
        // restarts Run; otherwise the player idles.
        if (m_Speed > 0)
        {
            return m_AllStates[(int)PlayerStates.ePS_Run];
        }
        else
        {
            if (m_BufferedInput.CheckInput("Forward"))
            {
                m_BufferedInput.RemoveInput("Forward");
                return m_AllStates[(int)PlayerStates.ePS_Run];
            }
        }
        return m_AllStates[(int)PlayerStates.ePS_Idle];
    }
    #endregion

    #region Player Reset functions

    /// <summary>
    /// Looks for an immediate child whose name contains "Ixvoria_Mesh".
    /// </summary>
    private bool IsIxvoriaModelSelected()
    {
        foreach (Transform child in transform)
        {
            if (child.name.Contains("Ixvoria_Mesh"))
            {
                return true;
            }
        }
        return false;
    }
    private void BeginResetState(State prvState, State newState)
    {
        if (!GetComponent<Animation>().IsPlaying("Fall"))
            GetComponent<Animation>().CrossFade("Fall");
    }
    /// <summary>
    /// Falls straight down, with forward speed easing to zero at 10 per second and vertical speed
    /// easing toward the fall speed at 50 per second. On landing it unlocks, queues "Forward" and
    /// clears the reset bit, so the next pass picks Run.
    /// </summary>
    private void UpdateResetState(State currState, float deltaTime)
    {
        if (!m_CharacterController.isGrounded)
        {
            Vector3 characterFallDown = transform.up.normalized;
            // MoveTowards steps at most rate × deltaTime per frame; at 60 fps the vertical step is
            // 50/60 ≈ 0.83 per frame.
            m_Speed = Mathf.MoveTowards(m_Speed, 0.0f, Time.deltaTime * 10.0f);
            m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, m_Properties.m_PlayerFallDownSpeed, Time.deltaTime * 50.0f);
            characterFallDown *= m_UpSpeed;
            characterFallDown.x = 0;
            characterFallDown.z = 0;
            m_CharacterController.Move(characterFallDown * deltaTime);
        }
        else
        {
			m_PlayerStateMachine.CanChangeState = true;
			m_BufferedInput.AddInput("Forward", 0.5f, 0.0f);
			m_PlayerFlag.ClearFlag((uint)PlayerFlags.ePF_PlayerResetZone);
        }
    }
    private void EndResetState(State endingState, State newState)
    {

    }
    #endregion

    #region Player Outro Functions
    /// <summary>
    /// The spawn position is the first child of AllaTorCarPrefab whose name contains
    /// PlayerPosition, or the origin when none matches. The object must exist or the loop throws.
    /// </summary>
    private void BeginPlayerIntroState(State prvState, State newState)
    {
		//MoveCharactertowards startpos
        GameObject pgVeicle = GameObject.Find("AllaTorCarPrefab");
        // The origin is used when no child name matches.
        Vector3 playerSpawnPos = Vector3.zero;
        foreach (Transform child in pgVeicle.transform)
        {
            if (child.name.Contains("PlayerPosition"))
            {
                playerSpawnPos = child.position;
				break;
            }
        }
		// The first player stands with IntroStand and waits 1 s; the other player starts in Fall
		// and drops onto the spawn point.
		if (gameObject.tag.Contains("Player_1")) {
			GetComponent<Animation> ().Play ("IntroStand");
			IntroStandWait.StartTimer (0, 1.0f);		
		} else {
			GetComponent<Animation> ().Play ("Fall");
		}
        transform.position = playerSpawnPos;
		// 20 s, counted by the timers Update ticks, before the first player treats the opponent as
		// gone.
		InitialWaitforOtherPlayer.StartTimer (0, 20);
    }
    /// <summary>
    /// The second player is held at x = -2 and pressed down until it lands in LandStage3. The first
    /// player plays IntroStand, then Intro, then Idle. Either unlocks once raceStart is true. While
    /// waiting, the first player shows the waiting message and moves to the outro on a disconnect
    /// or after the 20 s timeout.
    /// </summary>
    private void UpdatePlayerIntroState(State currState, float deltaTime)
    {
        if (!gameObject.tag.Contains("Player_1"))
        {
            Vector3 gopos = transform.position;
            gopos.x = -2;
            transform.position = gopos;
            if (m_CharacterController.isGrounded)
            {
                if (!GetComponent<Animation>().IsPlaying("LandStage3"))
                {
                    GetComponent<Animation>().CrossFade("LandStage3");
                }
                if (m_timerComponent.raceStart)
                {
                     m_PlayerStateMachine.CanChangeState = true;
                }
            }
            Vector3 fallDownSpeedVector = transform.up;
            // Thirty times the fall speed is applied on every intro frame, even when grounded, so
            // the drop onto the spawn is fast and the character stays pressed to the floor.
            Vector3 fallDownSpeed = fallDownSpeedVector.normalized*m_Properties.m_PlayerFallDownSpeed*30;
            fallDownSpeed.x = 0;
            m_CharacterController.Move(fallDownSpeed * deltaTime);
        }
        else
        {
            if (IntroStandWait.IsTimeEnded(0))
            {
                if (!GetComponent<Animation>().IsPlaying("Idle"))
                {
                    if (!GetComponent<Animation>().IsPlaying("Intro"))
                    {
                        GetComponent<Animation>().CrossFade("Intro");
                    }
                    else if (GetComponent<Animation>()["Intro"].time >= GetComponent<Animation>()["Intro"].length)
                    {
                        GetComponent<Animation>().CrossFade("Idle");
                    }
                }
                else if (m_timerComponent.raceStart == true)
                {
                    m_PlayerStateMachine.CanChangeState = true;
                }
                else
                {
                    m_timerComponent.DisplayWaitingForPlayerMessage();
                    // On disconnect, every clip is frozen at speed 0 and m_sendTooutroState makes
                    // CheckTraversalStates skip the intro branch so the outro checks can run.
                    if (HasPlayerLeftInMenu() || IsPlayerDisConnectedOnlineInPVP() || IsPlayerDisConnectedOfflineInPVP())
                    {
                        foreach (AnimationState animationState in GetComponent<Animation>())
                        {
                            animationState.speed = 0.0f;
                        }
                        m_booleansNeeded.m_sendTooutroState = true;
                        m_PlayerStateMachine.CanChangeState = true;
                    }
                    // After 20 s with no race start, this is treated as an opponent disconnect,
                    // which the outro check routes to the disconnected result.
                    if (m_timerComponent.raceStart == false && InitialWaitforOtherPlayer.IsTimeEnded(0))
                    {
                        m_booleansNeeded.m_hasOtherPlayerDisconnected = true;
                        m_booleansNeeded.m_sendTooutroState = true;
                        m_PlayerStateMachine.CanChangeState = true;
                    }
                }
            }
            Vector3 fallDownSpeedVector = transform.up;
            Vector3 fallDownSpeed = fallDownSpeedVector.normalized*m_Properties.m_PlayerFallDownSpeed*30;
            fallDownSpeed.x = 0;
            m_CharacterController.Move(fallDownSpeed * deltaTime);
        }
    }
    /// <summary>
    /// Puts the second player back on the x = 0 lane that Update enforces from then on.
    /// </summary>
    private void EndPlayerIntroState(State endingState, State newState)
    {
        Vector3 gopos = transform.position;
        gopos.x = 0;
        transform.position = gopos;
    }
    /// <summary>
    /// Settles the result once. It records distance and takedowns, snaps back to the spawn when the
    /// race never started, locks the state machine for good, then takes the first matching branch:
    /// finish, online or opponent disconnect, timeout, or offline disconnect.
    /// </summary>
    private void BeginPlayerOutroState(State prvState, State newState)
    {
        m_timerComponent.Disable_WaitingForPlayerMessage();
        DistanceRun();
        CalculateEnemyTakeDowns();
		if (m_timerComponent.raceStart == false)
        {
			GameObject pgVeicle = GameObject.Find("AllaTorCarPrefab");
	        Vector3 playerSpawnPos = Vector3.zero;
	        foreach (Transform child in pgVeicle.transform)
	        {
	            if (child.name.Contains("PlayerPosition"))
	            {
	                playerSpawnPos = child.position;
					break;
	            }
	        }
			if (this.transform.position != playerSpawnPos) {
				this.transform.position = playerSpawnPos;
			}
        }
        KaalAssSparkDisable();
		
		// The outro never sets this back to true, so the player stays in the outro for the rest of
		// the match.
		m_PlayerStateMachine.CanChangeState = false;
		if (transform.tag.Contains ("Player_1")) {
			PlayerMainCamera.Instance.PlayerEnteredlevelEndZoomInTrigger = false;
		}
		if (hasDonePodiumFinish) {
			// WinLoose is shared by both players. The first to finish sets anyone_won_already and
			// wins, and the later finisher falls into the loss branch.
			if (WinLoose.GetInstance ().anyone_won_already == false) {
				WinLoose.GetInstance ().anyone_won_already = true;
				WinStatus = PlayerVictory.Won;
				if (transform.tag.Contains ("Player_1")) {
					m_playerGratification.CallGratifyEvent ("WIN", m_playerXPValue.WinRace, false);
				}
				m_objectiveStats.MatchesWon++;
			} else {
				WinStatus = PlayerVictory.Lost;
				if (transform.tag.Contains ("Player_1")) {
					m_playerGratification.CallGratifyEvent ("RUNNER UP", m_playerXPValue.LoseRace, false);
				}
				m_objectiveStats.MatchesLost += 1;
			}

			m_objectiveStats.MatchesPlayed++;
			m_objectiveStats.TimeTakenTOFinishTrack.seconds = m_LevelTimeSeconds;
			m_objectiveStats.TimeTakenTOFinishTrack.minutes = m_LevelTimeMinutes;
			// At the finish, Talvilia crystals are weighted 2x on the scorecard. The timeout
			// branch uses Ixvoria crystals only.
			m_playerScoreCardData.Krystals = m_objectiveStats.IxvoriaCrystalCollected + 2 * m_objectiveStats.TalviliaCrystalCollected;
			m_playerScoreCardData.GadgetsUsed = m_objectiveStats.TotalGadgetUsed();
			m_playerScoreCardData.TakeDowns = m_objectiveStats.TotalEnemyTakeDowns;
			m_playerScoreCardData.TimeMinutes = m_objectiveStats.TimeTakenTOFinishTrack.minutes;
			m_playerScoreCardData.TimeSeconds = m_objectiveStats.TimeTakenTOFinishTrack.seconds;
			m_playerScoreCardData.XPEarned = TotalXPEarnedInLevel();

			// Adds the race XP into the first player's level and bar; for the other player it only
			// refreshes the scorecard XP fields.
			CalculateXP_LevelUP();
		} else if (IsPlayerDisConnectedOnlineInPVP() || m_booleansNeeded.m_hasOtherPlayerDisconnected || HasPlayerLeftInMenu()) {
			objective = (GameObject)Instantiate (Resources.Load ("Opponent_Disconnect_Message", typeof(GameObject)));
			WinStatus = PlayerVictory.Disconnected;
			if (WinLoose.GetInstance ().anyone_won_already == true) {
				if (transform.tag.Contains ("Player_1")) {
					m_playerGratification.CallGratifyEvent ("RUNNER UP", m_playerXPValue.LoseRace, false);
				}
				m_objectiveStats.MatchesLost += 1;
			}

			foreach (AnimationState animationState in GetComponent<Animation>()) {
				animationState.speed = 0.0f;
			}
		} else if (m_booleansNeeded.m_RunOutOfTime) {
			if (WinLoose.GetInstance ().anyone_won_already == false) {
				if (transform.tag.Contains ("Player_1")) {
					m_playerGratification.CallGratifyEvent ("DRAW", m_playerXPValue.WinRace, false);
				}
				WinStatus = PlayerVictory.Draw;
			} else {
				if (transform.tag.Contains ("Player_1")) {
					m_playerGratification.CallGratifyEvent ("RUNNER UP", m_playerXPValue.LoseRace, false);
				}
				WinStatus = PlayerVictory.Lost;
				m_objectiveStats.MatchesLost += 1;
			}
			m_objectiveStats.MatchesPlayed++;
			m_objectiveStats.TimeTakenTOFinishTrack.seconds = m_LevelTimeSeconds;
			m_objectiveStats.TimeTakenTOFinishTrack.minutes = m_LevelTimeMinutes;
			m_playerScoreCardData.Krystals = m_objectiveStats.IxvoriaCrystalCollected;
			m_playerScoreCardData.GadgetsUsed = m_objectiveStats.TotalGadgetUsed();
			m_playerScoreCardData.TakeDowns = m_objectiveStats.TotalEnemyTakeDowns;
			m_playerScoreCardData.TimeMinutes = m_objectiveStats.TimeTakenTOFinishTrack.minutes;
			m_playerScoreCardData.TimeSeconds = m_objectiveStats.TimeTakenTOFinishTrack.seconds;
			m_playerScoreCardData.XPEarned = TotalXPEarnedInLevel();

			CalculateXP_LevelUP();
		} else if (IsPlayerDisConnectedOfflineInPVP()) {
			foreach (AnimationState animationState in GetComponent<Animation>()) {
				animationState.speed = 0.0f;
			}
			GameObject Error = (GameObject)Instantiate (Resources.Load ("Disconnected", typeof(GameObject)));
            // Disabling the component stops Update, so the state machine and the outro update
            // never run again for this player.
            enabled = false;
            WinStatus = PlayerVictory.None;
		}
    }
	/// <summary>
	/// Plays out the end of the race for the result chosen at outro entry. It shows and fills the
	/// scorecard once the player is idle and no reward display is active, and several branches then
	/// disable the component so the card is updated only until that point.
	/// </summary>
	private void UpdatePlayerOutroState(State currState, float deltaTime)
	{
		if (hasDonePodiumFinish) {
			///FINISH AND CELEBRATE
			if (m_CharacterController.isGrounded) {
				if (WinStatus == PlayerVictory.Won) {
					if (GetComponent<Animation> ().IsPlaying ("Idle")) {
						if (m_playerGratification.m_IsGratificationActive == false) {
							if (this.gameObject.tag.Contains ("Player_1")) {
								WinLoose.GetInstance().ShowScoreCard("SUCCESS");
								WinLoose.GetInstance().UpdateScorecard(this.gameObject.tag);
							}else if(GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvB){
								WinLoose.GetInstance().UpdateScorecard(this.gameObject.tag);
							}else if(GameGlobals.Get().player1Script.gameObject.GetComponent<NetworkPlayer>().isplayer2DataSyncing){
								m_playerScoreCardData.GadgetsUsed = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.GadgetsUsed];
								m_playerScoreCardData.Krystals = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.Krystals];
								m_playerScoreCardData.TakeDowns = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.AITakeDowns];
								m_playerScoreCardData.XPEarned = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.XPEarned];
								m_playerScoreCardData.TimeMinutes = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.Time_Mins];
								m_playerScoreCardData.TimeSeconds = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.Time_secs];
                                m_playerScoreCardData.XP = GameGlobals.player2Stats[(int)GameGlobals.PlayerStats.ePS_XP_Total];
                                WinLoose.GetInstance().UpdateScorecard(this.gameObject.tag);
                            }
                        }
					} else {
						if (!GetComponent<Animation> ().IsPlaying ("SlideStop")) {
							GetComponent<Animation> ().CrossFade ("SlideStop");
							// The slide-out starts at speed 10 whenever SlideStop is not yet
							// playing.
							m_Speed = 10.0f;
						} else {
							// MoveTowards lands exactly on its target, so m_Speed reaches exactly
							// 0 after about 1 s at 10 per second, and this equality test can pass.
							if (GetComponent<Animation> () ["SlideStop"].time >= GetComponent<Animation> () ["SlideStop"].length && m_Speed == 0.0f) {
								GetCharacterController ().enabled = false;
								GetComponent<Animation> ().CrossFade ("Idle");
							}
						}
						Vector3 forward = transform.forward;
						Vector3 walkForward = forward.normalized * m_Speed;
						// The second player drifts to x = -0.4 here, since Update does not pin x
						// during the outro.
						if (!gameObject.tag.Contains ("Player_1")) {
							walkForward.x = -0.4f;
						}
						Vector3 fallDownSpeedVector = transform.up;
						Vector3 fallDownSpeed = fallDownSpeedVector.normalized * m_Properties.m_PlayerFallDownSpeed;
						fallDownSpeed.x = 0;
						m_CharacterController.Move ((walkForward + fallDownSpeed) * deltaTime);
						m_Speed = Mathf.MoveTowards (m_Speed, 0.0f, deltaTime * 10.0f);
						// Clamping between 0 and the current value only removes negative speeds.
						m_Speed = Mathf.Clamp (m_Speed, 0.0f, m_Speed);
					}
				} else if (WinStatus == PlayerVictory.Lost) {
					if (GetComponent<Animation> ().IsPlaying ("Idle")) {
						if (m_playerGratification.m_IsGratificationActive == false) {
							if (this.gameObject.tag.Contains ("Player_1")) {
								WinLoose.GetInstance().ShowScoreCard("FAILED");
								WinLoose.GetInstance().UpdateScorecard(this.gameObject.tag);
							}else if(GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvB){
								WinLoose.GetInstance().UpdateScorecard(this.gameObject.tag);
							}else if(GameGlobals.Get().player1Script.gameObject.GetComponent<NetworkPlayer>().isplayer2DataSyncing){
								m_playerScoreCardData.GadgetsUsed = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.GadgetsUsed];
								m_playerScoreCardData.Krystals = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.Krystals];
								m_playerScoreCardData.TakeDowns = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.AITakeDowns];
								m_playerScoreCardData.XPEarned = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.XPEarned];
								m_playerScoreCardData.TimeMinutes = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.Time_Mins];
								m_playerScoreCardData.TimeSeconds = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.Time_secs];
                                m_playerScoreCardData.XP = GameGlobals.player2Stats[(int)GameGlobals.PlayerStats.ePS_XP_Total];
                                WinLoose.GetInstance().UpdateScorecard(this.gameObject.tag);
                            }
                        }
					} else {
						if (!GetComponent<Animation> ().IsPlaying ("SlideStop")) {
							GetComponent<Animation> ().CrossFade ("SlideStop");
							m_Speed = 10.0f;
						} else {
							if (GetComponent<Animation> () ["SlideStop"].time >= GetComponent<Animation> () ["SlideStop"].length && m_Speed == 0.0f) {
								GetComponent<Animation> ().CrossFade ("Idle");
								GetCharacterController ().enabled = false;
							}
						}
						m_Speed = Mathf.MoveTowards (m_Speed, 0.0f, deltaTime * 10.0f);
						m_Speed = Mathf.Clamp (m_Speed, 0.0f, m_Speed);
						Vector3 forward = transform.forward;
						Vector3 walkForward = forward.normalized * m_Speed;
						if (!gameObject.tag.Contains ("Player_1")) {
							walkForward.x = -0.4f;
						}
						Vector3 fallDownSpeedVector = transform.up;
						Vector3 fallDownSpeed = fallDownSpeedVector.normalized * m_Properties.m_PlayerFallDownSpeed;
						fallDownSpeed.x = 0;
						m_CharacterController.Move ((walkForward + fallDownSpeed) * deltaTime);
					}
				}
			} else {
				if (!GetComponent<Animation> ().IsPlaying ("Fall")) {
					GetComponent<Animation> ().CrossFade ("Fall");
				}
				Vector3 fallDownSpeedVector = transform.up;
				Vector3 fallDownSpeed = fallDownSpeedVector.normalized * m_Properties.m_PlayerFallDownSpeed;
				fallDownSpeed.x = 0;
				m_CharacterController.Move (fallDownSpeed * deltaTime);
			}
		} else if (m_booleansNeeded.m_RunOutOfTime) {
			// A timeout freezes every clip in place. The card is shown and the component disabled
			// as soon as no reward display is active.
			if (WinStatus == PlayerVictory.Draw) {
				foreach (AnimationState state in GetComponent<Animation>()) {
					state.speed = 0.0f;
				}
				if (m_playerGratification.m_IsGratificationActive == false) {
					if (this.gameObject.tag.Contains ("Player_1")) {
						WinLoose.GetInstance().ShowScoreCard("DRAW");
						WinLoose.GetInstance().UpdateScorecard(this.gameObject.tag);
					}else if(GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvB){
						WinLoose.GetInstance().UpdateScorecard(this.gameObject.tag);
					}else if(GameGlobals.Get().player1Script.gameObject.GetComponent<NetworkPlayer>().isplayer2DataSyncing){
						m_playerScoreCardData.GadgetsUsed = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.GadgetsUsed];
						m_playerScoreCardData.Krystals = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.Krystals];
						m_playerScoreCardData.TakeDowns = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.AITakeDowns];
						m_playerScoreCardData.XPEarned = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.XPEarned];
						m_playerScoreCardData.TimeMinutes = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.Time_Mins];
						m_playerScoreCardData.TimeSeconds = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.Time_secs];
                        m_playerScoreCardData.XP = GameGlobals.player2Stats[(int)GameGlobals.PlayerStats.ePS_XP_Total];
                        WinLoose.GetInstance().UpdateScorecard(this.gameObject.tag);
                    }
					enabled = false;
				}
			} else if (WinStatus == PlayerVictory.Lost) {
				foreach (AnimationState state in GetComponent<Animation>()) {
					state.speed = 0.0f;
				}
				if (m_playerGratification.m_IsGratificationActive == false) {
					if (this.gameObject.tag.Contains ("Player_1")) {
						WinLoose.GetInstance().ShowScoreCard("FAILED");
						WinLoose.GetInstance().UpdateScorecard(this.gameObject.tag);
					}else if(GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvB){
						WinLoose.GetInstance().UpdateScorecard(this.gameObject.tag);
					}else if(GameGlobals.Get().player1Script.gameObject.GetComponent<NetworkPlayer>().isplayer2DataSyncing){
						m_playerScoreCardData.GadgetsUsed = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.GadgetsUsed];
						m_playerScoreCardData.Krystals = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.Krystals];
						m_playerScoreCardData.TakeDowns = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.AITakeDowns];
						m_playerScoreCardData.XPEarned = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.XPEarned];
						m_playerScoreCardData.TimeMinutes = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.Time_Mins];
						m_playerScoreCardData.TimeSeconds = GameGlobals.player2ObjectiveStats[(int)GameGlobals.ScoreCardStats.Time_secs];
                        m_playerScoreCardData.XP = GameGlobals.player2Stats[(int)GameGlobals.PlayerStats.ePS_XP_Total];
                        WinLoose.GetInstance().UpdateScorecard(this.gameObject.tag);
                    }
					enabled = false;
				}
			}
		} else if (WinStatus == PlayerVictory.Disconnected){
			
			Debug.LogWarning("Player.cs :: UpdatePlayerOutroState :: WinStatus is DISCONNECTED");
			
			// The disconnected card waits until the message object is gone, the display timer has
			// ended and no reward is showing, and then runs once, because it disables the
			// component at the end.
			if(objective == null && m_DisconnectMessageDisplayTimer.IsTimeEnded(0) && (!m_playerGratification.m_IsGratificationActive))
			{
				//feed data for scorecard
				m_objectiveStats.TimeTakenTOFinishTrack.seconds = m_LevelTimeSeconds;
				// The scorecard gets Ixvoria crystals only, and the disconnect itself counts as a
				// played match.
				m_objectiveStats.TimeTakenTOFinishTrack.minutes = m_LevelTimeMinutes;
				m_objectiveStats.MatchesPlayed++;
				m_playerScoreCardData.PlayerName = MultiplayerGameManager.playerName;
				Debug.Log ("Krystals : " + m_objectiveStats.IxvoriaCrystalCollected);
				Debug.Log ("GadgetsUsed : " + m_objectiveStats.TotalGadgetUsed ());
				Debug.Log ("TakeDowns : " + m_objectiveStats.TotalEnemyTakeDowns);
				Debug.Log ("TimeMinutes : " + m_objectiveStats.TimeTakenTOFinishTrack.minutes);
				Debug.Log ("TimeSeconds : " + m_objectiveStats.TimeTakenTOFinishTrack.seconds);
				Debug.Log ("XPEarned : " + TotalXPEarnedInLevel ());

				m_playerScoreCardData.Krystals = m_objectiveStats.IxvoriaCrystalCollected;
				m_playerScoreCardData.GadgetsUsed = m_objectiveStats.TotalGadgetUsed ();
				m_playerScoreCardData.TakeDowns = m_objectiveStats.TotalEnemyTakeDowns;
				m_playerScoreCardData.TimeMinutes = m_objectiveStats.TimeTakenTOFinishTrack.minutes;
				m_playerScoreCardData.TimeSeconds = m_objectiveStats.TimeTakenTOFinishTrack.seconds;
				m_playerScoreCardData.XPEarned = TotalXPEarnedInLevel ();
				CalculateXP_LevelUP();
				// If the opponent had already finished, the card reads FAILED; otherwise the
				// opponent's card is zeroed and shown as DISCONNECTED.
				if(WinLoose.GetInstance().anyone_won_already == true)
				{
					Debug.LogWarning("Player.cs :: UpdatePlayerOutroState :: Displaying scoreboard with status : FAILED");
					WinLoose.GetInstance().ShowScoreCard("FAILED");
				}
				else
				{
					//Feeding dummy data for opponent
					GameGlobals.Get().player2Script.m_playerScoreCardData.PlayerName = MultiplayerGameManager.opponentName;
					GameGlobals.Get().player2Script.m_playerScoreCardData.XP = 0;
					GameGlobals.Get().player2Script.m_playerScoreCardData.Krystals = 0;
					GameGlobals.Get().player2Script.m_playerScoreCardData.GadgetsUsed = 0;
					GameGlobals.Get().player2Script.m_playerScoreCardData.TakeDowns = 0;
					GameGlobals.Get().player2Script.m_playerScoreCardData.TimeMinutes = 0;
					GameGlobals.Get().player2Script.m_playerScoreCardData.TimeSeconds = 0;
					GameGlobals.Get().player2Script.m_playerScoreCardData.XPEarned = 0;
					Debug.LogWarning("Player.cs :: UpdatePlayerOutroState :: Displaying scoreboard with status : DISCONNECTED");
					WinLoose.GetInstance().ShowScoreCard("DISCONNECTED");
					WinLoose.GetInstance().UpdateScorecard("Player_2");
				}

				WinLoose.GetInstance ().UpdateScorecard (this.gameObject.tag);
				enabled = false;
            }
		}
	}
	private void EndPlayerOutroState(State endingState, State newState)
    {

    }
    #endregion

    #region Idle Functions
    /// <summary>
    /// Coming from Run, it plays the pushback clip chosen by UpdateTraversalState's wall checks.
    /// From any other state it cross-fades to Idle. With no previous state, no clip is started.
    /// </summary>
    private void BeginIdleState(State prvState, State newState)
    {
        KaalAssSparkDisable();
        if (prvState != null)
        {
            if (prvState.ID == m_AllStates[(int)PlayerStates.ePS_Run].ID)
            {
                if (m_pushBackSubStates == PushBackSubStates.PushBack_IDLE)
                {
                    if (!GetComponent<Animation>().IsPlaying("Pushback_Idle"))
                    {
                        GetComponent<Animation>().Play("Pushback_Idle");
                    }
                }
                else if (m_pushBackSubStates == PushBackSubStates.PushBack_Run)
                {
                    if (!GetComponent<Animation>().IsPlaying("Pushback_Run"))
                    {
                        GetComponent<Animation>().Play("Pushback_Run");
                    }
                }
            }
            else
            {
                GetComponent<Animation>().CrossFade("Idle");
            }
			m_audio.ResetAudioEvenets();
        }
    }
    /// <summary>
    /// Gadgets and unlock conditions are handled only once the Idle clip itself plays. Pushback
    /// clips cross-fade to Idle near their end and zero the speed.
    /// </summary>
    private void UpdateIdleState(State currState, float deltaTime)
    {
        if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_PlayerResetZone))
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
        if (GetComponent<Animation>().IsPlaying("Idle"))
        {            
            EnableForcePunch();
            AllStateShurikenThrow();
            DropFreezeMine();
            DropBlackHole();
            m_shurikenAngle = 0.0f;
            // Unlocking on these names lets CheckTraversalStates consume the hit and pick the
            // reaction state.
            if (m_BufferedInput.CheckInput("GetHitShurikenGadget") ||
                m_BufferedInput.CheckInput("Stumble") || 
               m_BufferedInput.CheckInput("ForcePunchHit") || m_BufferedInput.CheckInput("ForcePunchGetHit") ||
               m_BufferedInput.CheckInput("Freeze") || m_BufferedInput.CheckInput("BlackHoleSuckIn") ||
               m_BufferedInput.CheckInput("GetHitMelee"))
            {
                m_PlayerStateMachine.CanChangeState = true;
            }
            if (hasDonePodiumFinish == true || IsPlayerDisConnectedOnlineInPVP() || m_booleansNeeded.m_RunOutOfTime || 
                IsPlayerDisConnectedOfflineInPVP())
            {
                m_PlayerStateMachine.CanChangeState = true;
            }
        }
        else if (GetComponent<Animation>().IsPlaying("Pushback_Idle"))
        {
            // The cut comes at 1/8.7 of the clip before its end. For a 2.0 s Pushback_Idle, Idle
            // starts once time passes 2.0 − 0.23 = 1.77 s.
            if (GetComponent<Animation>()["Pushback_Idle"].time > GetComponent<Animation>()["Pushback_Idle"].length - (GetComponent<Animation>()["Pushback_Idle"].length / 8.7f))
            {
                GetComponent<Animation>().CrossFade("Idle");
                m_Speed =0.0f;
             }
        }
        else if (GetComponent<Animation>().IsPlaying("Pushback_Run"))
        {
            // A 1.0 s Pushback_Run switches after 1.0 − 1.0/11.3 ≈ 0.91 s.
            if (GetComponent<Animation>()["Pushback_Run"].time > GetComponent<Animation>()["Pushback_Run"].length - (GetComponent<Animation>()["Pushback_Run"].length / 11.3f))
            {
                GetComponent<Animation>().CrossFade("Idle");
                m_Speed = 0.0f;
            }
        }
    }
    private void EndIdleState(State endingState, State newState)
    {

    }
	#endregion

    #region Traversal Run Function
    /// <summary>
    /// Starting from rest or a reaction, speed resets and Run plays. A ground slide after a thug
    /// takedown also restarts Run. Landing from a jump or a normal vault keeps the speed and goes
    /// straight to SprintReady, while a fault vault restarts from Run.
    /// </summary>
    private void BeginTraversalState(State prvState, State newState)
    {
        if (prvState != null)
        {
            if (prvState.ID == m_AllStates[(int)PlayerStates.ePS_Idle].ID || prvState.ID ==m_AllStates[(int)PlayerStates.ePS_Stumble].ID || prvState.ID ==m_AllStates[(int)PlayerStates.ePS_MeleeGetHit].ID || prvState.ID ==m_AllStates[(int)PlayerStates.ePS_BulletGetHit].ID || prvState.ID == m_AllStates[(int)PlayerStates.ePS_PlayerIntro].ID)
            {
                m_Speed = 0.0f;
                GetComponent<Animation>().CrossFade("Run");
            }
            else if (prvState.ID == m_AllStates[(int)PlayerStates.ePS_GroundSlide].ID && m_booleansNeeded.m_HasJustTakenDownAThug)
            {
                m_booleansNeeded.m_HasJustTakenDownAThug = false;
                m_Speed = 0.0f;
                GetComponent<Animation>().CrossFade("Run");
            }
            else if (prvState.ID == m_AllStates[(int)PlayerStates.ePS_Jump].ID)
            {
                if (m_jumpSubState == JumpSubStates.Jump)
                {
                    GetComponent<Animation>().CrossFade("SprintReady", 0.25f, PlayMode.StopSameLayer);
                }
                else if (m_jumpSubState == JumpSubStates.LedgeGrab)
                {
                    GetComponent<Animation>().CrossFade("SprintReady", 0.25f, PlayMode.StopSameLayer);
                }
            }
            else if (prvState.ID == m_AllStates[(int)PlayerStates.ePS_Vault].ID)
            {
                if (m_vaultSubStates == VaultSubStates.NormalVault)
                {
                    GetComponent<Animation>().CrossFade("SprintReady", 0.125f);
                }
                else
                {
                    m_Speed = 0.0f;
                    GetComponent<Animation>().CrossFade("Run");
                }
            }
            else
            {
                GetComponent<Animation>().CrossFade("SprintReady");
            }
		}else {
			GetComponent<Animation>().CrossFade("Run");
		}
        m_booleansNeeded.m_StopFollowingPlayer = false;
        // The sprint delay is twice the Run clip's length.
        m_SprintStartTimer.StartTimer(0, GetComponent<Animation>()["Run"].length*2.0f);
        KaalAssSparkDisable();
		m_audio.ResetAudioEvenets();
    }

    /// <summary>
    /// Each frame it probes the terrain ahead and below. A steep wall stops the run and records the
    /// pushback type, a slope picks the inclined clips, and flat ground ramps Run to 75% speed,
    /// then SprintReady and Sprint to full speed. It then moves the player and handles gadgets and
    /// hit unlocks.
    /// </summary>
    private void UpdateTraversalState(State currState, float deltaTime)
    {
        if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_PlayerResetZone))
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
        if (GetComponent<Animation>().IsPlaying("InclinedSlide")){
            KaalAssSparkEnable();
        }
        else{
            KaalAssSparkDisable();
        }
        if ((hasDonePodiumFinish == true || IsPlayerDisConnectedOnlineInPVP() || (m_booleansNeeded.m_RunOutOfTime == true) || IsPlayerDisConnectedOfflineInPVP()))
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
        // While a shuriken hit taken during InclinedSlide is pending, movement and gadgets pause
        // until m_FreezeTimer ends.
        if (!m_booleansNeeded.m_didGetHitByShurikenWhileInclinedSlide)
        {
            RaycastHit madeFrontRayHit;
            float madeFrontRayDistance = 0.25f;
            // The low ray starts at one eighth of the capsule height at its front and looks 0.25
            // ahead.
            Vector3 madeFronRayBeginPos = this.transform.position + new Vector3(0, m_CharacterController.height / 8.0f, m_CharacterController.radius);
            RaycastHit madeTopRayHit;
            float madeTopRayDistance = 0.25f;
            Vector3 madeTopRayBeginPos = this.transform.position + new Vector3(0, m_CharacterController.height, m_CharacterController.radius);
            float raydistance = 2.0f;
            if (Physics.Raycast(madeFronRayBeginPos, Vector3.forward, out madeFrontRayHit, madeFrontRayDistance, GetLevelObjectsLayerFlag()))
            {
                // The normal's z tells the surface's slope against forward travel. For a vertical
                // wall the normal is (0,0,-1), and -1 < -0.6 gives a pushback. A 30° ramp has a
                // normal of about (0, 0.87, -0.5), which falls in the incline range between -0.6
                // and -0.1.
                if (madeFrontRayHit.normal.z < -0.6f)
                {
                    if (m_Speed != 0.0f)
                    {
                        m_pushBackSubStates = PushBackSubStates.PushBack_Run;
                    }
                    else
                    {
                        m_pushBackSubStates = PushBackSubStates.PushBack_IDLE;
                    }
                    m_Speed = 0.0f;
                    // Returning skips the move and the gadget checks. With speed at zero, the next
                    // pass picks Idle, where BeginIdleState plays the pushback clip.
                    return;
                }
                else if (madeFrontRayHit.normal.z < -0.1f)
                {
                    if (!GetComponent<Animation>().IsPlaying("RunInclined"))
                    {
                        GetComponent<Animation>().CrossFade("RunInclined");
                    }
                    m_Speed = Mathf.MoveTowards(m_Speed, m_Properties.m_PlayerSpeed, deltaTime * 50.0f);
                }
                else if (GetComponent<Animation>().IsPlaying("Run"))
                {
                    // Plain Run caps at 75% of m_PlayerSpeed, and only SprintReady and Sprint
                    // reach full speed.
                    m_Speed = Mathf.MoveTowards(m_Speed, m_Properties.m_PlayerSpeed * 0.75f, deltaTime * 50.0f);
                    if (m_SprintStartTimer.IsTimeEnded(0))
                    {
                        m_SprintStartTimer.ResetTimer(0);
                        GetComponent<Animation>().CrossFade("SprintReady");
                    }
                }
                else if (GetComponent<Animation>().IsPlaying("SprintReady"))
                {
                    m_Speed = Mathf.MoveTowards(m_Speed, m_Properties.m_PlayerSpeed, deltaTime * 50.0f);
                    // Sprint is started 0.03 s before SprintReady ends, restarted from time 0.
                    if (GetComponent<Animation>()["SprintReady"].time >= GetComponent<Animation>()["SprintReady"].length - 0.03f)
                    {
                        GetComponent<Animation>().Play("Sprint");
                        GetComponent<Animation>()["Sprint"].time = 0.0f;
                    }
                }
                else if (GetComponent<Animation>().IsPlaying("Sprint"))
                {
                    m_Speed = Mathf.MoveTowards(m_Speed, m_Properties.m_PlayerSpeed, deltaTime * 20.0f);
                }
                else if (!GetComponent<Animation>().IsPlaying("Run"))
                {
                    GetComponent<Animation>().CrossFade("Run");
                }
            }
            else if(Physics.Raycast (madeTopRayBeginPos, Vector3.forward, out madeTopRayHit, madeTopRayDistance, GetLevelObjectsLayerFlag()))
            {
                // The head-height ray stops the run only on a face pointing exactly back along -z.
                if (madeTopRayHit.normal.z == -1.0f)
                {
                    if (m_Speed != 0.0f)
                    {
                        m_pushBackSubStates = PushBackSubStates.PushBack_Run;
                    }
                    else
                    {
                        m_pushBackSubStates = PushBackSubStates.PushBack_IDLE;
                    }
                    m_Speed = 0.0f;
                    return;
                }
             }
            else if (Physics.Raycast(madeFronRayBeginPos, -Vector3.up, out madeFrontRayHit, raydistance, GetLevelObjectsLayerFlag()))
            {
                if (madeFrontRayHit.normal.z < 0.0f)
                {
                    if (!GetComponent<Animation>().IsPlaying("RunInclined"))
                    {
                        GetComponent<Animation>().CrossFade("RunInclined");
                    }
                    m_Speed = Mathf.MoveTowards(m_Speed, m_Properties.m_PlayerSpeed, deltaTime * 50.0f);
                }
                else if (madeFrontRayHit.normal.z > 0.1f)
                {
                    if (!GetComponent<Animation>().IsPlaying("InclinedSlide"))
                    {
                        m_audio.ResetAudioEvenets();
                        m_audio.playInclinedSlide();
                        GetComponent<Animation>().CrossFade("InclinedSlide");

                    }
                    m_Speed = Mathf.MoveTowards(m_Speed, m_Properties.m_PlayerSpeed, deltaTime * 50.0f);
                }
                else if (GetComponent<Animation>().IsPlaying("Run"))
                {
                    m_Speed = Mathf.MoveTowards(m_Speed, m_Properties.m_PlayerSpeed * 0.75f, deltaTime * 50.0f);
                    if (m_SprintStartTimer.IsTimeEnded(0))
                    {
                        m_SprintStartTimer.ResetTimer(0);
                        GetComponent<Animation>().CrossFade("SprintReady");
                    }
                }
                else if (GetComponent<Animation>().IsPlaying("SprintReady"))
                {
                    m_Speed = Mathf.MoveTowards(m_Speed, m_Properties.m_PlayerSpeed, deltaTime * 50.0f);
                    if (GetComponent<Animation>()["SprintReady"].time >= GetComponent<Animation>()["SprintReady"].length - 0.03f)
                    {
                        GetComponent<Animation>().Play("Sprint");
                        GetComponent<Animation>()["Sprint"].time = 0.0f;
                    }
                }
                else if (GetComponent<Animation>().IsPlaying("Sprint"))
                {
                    m_Speed = Mathf.MoveTowards(m_Speed, m_Properties.m_PlayerSpeed, deltaTime * 10.0f);
                }
                else if (!GetComponent<Animation>().IsPlaying("Run"))
                {
                    GetComponent<Animation>().CrossFade("Run");
                }
            }
            else if (GetComponent<Animation>().IsPlaying("InclinedSlide"))
            {
                GetComponent<Animation>().CrossFade("Run");
            }
            else if (GetComponent<Animation>().IsPlaying("RunInclined"))
            {
                GetComponent<Animation>().Blend("Run", 1.0f, 0.5f);
            }
            else if (GetComponent<Animation>().IsPlaying("Run"))
            {
                m_Speed = Mathf.MoveTowards(m_Speed, m_Properties.m_PlayerSpeed * 0.75f, deltaTime * 50.0f);
                if (m_SprintStartTimer.IsTimeEnded(0))
                {
                    m_SprintStartTimer.ResetTimer(0);
                    GetComponent<Animation>().CrossFade("SprintReady");
                }
            }
            else if (GetComponent<Animation>().IsPlaying("SprintReady"))
            {
                m_Speed = Mathf.MoveTowards(m_Speed, m_Properties.m_PlayerSpeed, deltaTime * 50.0f);
                if (GetComponent<Animation>()["SprintReady"].time >= GetComponent<Animation>()["SprintReady"].length - 0.03f)
                {
                    GetComponent<Animation>().Play("Sprint");
                    GetComponent<Animation>()["Sprint"].time = 0.0f;
                }
            }
            else if (GetComponent<Animation>().IsPlaying("Sprint"))
            {
                m_Speed = Mathf.MoveTowards(m_Speed, m_Properties.m_PlayerSpeed, deltaTime * 10.0f);
            }

            // Movement is forward speed plus a constant push at the fall speed, both with x
            // removed, so the controller stays pressed to the ground while running.
            Vector3 characterForward = transform.forward.normalized;
            Vector3 moveForwardVector = characterForward * m_Speed;
            Vector3 characterfallDown = transform.up.normalized;
            Vector3 fallDownVector = characterfallDown * m_Properties.m_PlayerFallDownSpeed;
            moveForwardVector.x = 0;
            fallDownVector.x = 0;
            m_CharacterController.Move((moveForwardVector+ fallDownVector)* deltaTime);
            EnableForcePunch();
            AllStateShurikenThrow();
            DropFreezeMine();
            DropBlackHole();
            if ((GetComponent<Animation>()).IsPlaying("RunInclined"))
            {
                m_shurikenAngle = 30.0f;
            }
            else
            {
                m_shurikenAngle = 0.0f;
            }
            // During InclinedSlide a shuriken hit does not unlock. It starts a 0.2 s pause
            // instead, and the player keeps sliding afterwards.
            if (GetComponent<Animation>().IsPlaying("InclinedSlide"))
            {
                if (m_BufferedInput.CheckInput("GetHitShurikenGadget"))
                {
                    m_booleansNeeded.m_didGetHitByShurikenWhileInclinedSlide = true;
                    m_FreezeTimer.StartTimer(0, 0.2f);
                }
            }
            else if (m_BufferedInput.CheckInput("GetHitShurikenGadget") || m_BufferedInput.CheckInput("Stumble") || m_BufferedInput.CheckInput("ForcePunchHit") ||
                    m_BufferedInput.CheckInput("ForcePunchGetHit") || m_BufferedInput.CheckInput("Freeze") || m_BufferedInput.CheckInput("BlackHoleSuckIn") ||
                    m_BufferedInput.CheckInput("GetHitMelee") || m_BufferedInput.CheckInput("GetHitBullet"))
            {
                m_PlayerStateMachine.CanChangeState = true;
            }
        }
        else
        {
            // Once the pause ends, every clip runs at normal speed again and the flag is cleared.
            if (m_FreezeTimer.IsTimeEnded(0))
            {
                foreach (AnimationState animationState in GetComponent<Animation>())
                {
                    animationState.speed = 1.0f;
                }
                m_booleansNeeded.m_didGetHitByShurikenWhileInclinedSlide = false;
                m_GroundSlideTimer.ResumeTimer(0);
            }
        }
    }
    private void EndTraversalState(State endingState, State newState)
    {
        m_SprintStartTimer.ResetTimer(0);
        KaalAssSparkDisable();
    }
    #endregion

    #region Jump Functions
    public JumpSubStates GetJumpSubState()
    {
        return m_jumpSubState;
    }
    /// <summary>
    /// Starts the jump at jump speed and full run speed, and enables one double jump.
    /// </summary>
    private void BeginJumpState(State prvState, State newState)
    {
        GetComponent<Animation>().CrossFade("Jump");  
        m_UpSpeed = m_Properties.m_PlayerJumpSpeed;
        m_CanDoDoubleJump = true;
        m_Speed = m_Properties.m_PlayerSpeed;
        m_DidDoubleJump = false;
        m_jumpSubState = JumpSubStates.Jump;
        KaalAssSparkDisable();
		m_audio.ResetAudioEvenets();
    }

	/// <summary>
	/// Handles three phases. Jump does the rising arc, double jump, leap and roll landing, with
	/// wall and ledge detection. LedgeGrab does a scripted climb over a ledge. WallHit slides down
	/// a wall and steps back on landing. Each phase raises CanChangeState when the move is over.
	/// </summary>
	private void UpdateJumpState(State currState, float deltaTime)
    {
        if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_PlayerResetZone))
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
        Vector3 characterForward = transform.forward.normalized;
        Vector3 characterUp = transform.up.normalized;        
		characterForward.x = 0;
        characterUp.x = 0;
        if (hasDonePodiumFinish == true || IsPlayerDisConnectedOnlineInPVP() || (m_booleansNeeded.m_RunOutOfTime == true) || IsPlayerDisConnectedOfflineInPVP())
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
        if (m_jumpSubState == JumpSubStates.Jump)
        {
            // The rise decays at 25 per second and the fall at 50 per second. A jump speed of 20
            // at 60 fps loses about 0.42 per frame and peaks after about 0.8 s.
            if (m_UpSpeed > 0.0f)
            {
                m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, m_Properties.m_PlayerFallDownSpeed,
                Time.deltaTime * 25.0f);
            }
            else
            {
                m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, m_Properties.m_PlayerFallDownSpeed,
                    Time.deltaTime * 50.0f);
            }
            // Horizontal motion in this phase uses m_JumpForwardSpeed, not m_Speed.
            characterForward.z = characterForward.z * m_Properties.m_JumpForwardSpeed;
            characterUp.y = m_UpSpeed;
            // A jump pressed inside a wall-run zone unlocks, so CheckTraversalStates can start the
            // wall run.
            if (m_BufferedInput.CheckInput("Jump"))
            {
                if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_SideWallRunZone) ||
                   m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_VerticalWallRunZone))
                {
                    m_PlayerStateMachine.CanChangeState = true;
                    return;
                }
            }
            if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_LedgeGrabZone))
            {
                m_jumpSubState = JumpSubStates.LedgeGrab;
            }
            else if (m_UpSpeed < 0.0f)
            {
                // While falling, a 0.1 ray from mid-height ahead detects a wall face and switches
                // to WallHit.
                RaycastHit legdeGrabRayHit;
                float legdeGrabRaymaxDistance = 0.1f;
                Vector3 ledgeGrabBeginPos = this.transform.position + new Vector3(0, m_CharacterController.height / 2, m_CharacterController.radius);
                if (Physics.Raycast(ledgeGrabBeginPos, this.transform.forward, out legdeGrabRayHit, legdeGrabRaymaxDistance, GetLevelObjectsLayerFlag()))
                {
                    m_jumpSubState = JumpSubStates.WallHit;
                }                
            }
            // The double jump is allowed only while vertical speed is above two thirds of the fall
            // speed. With a fall speed of -30, the limit is -30 − (-10) = -20, so a player falling
            // faster than 20 no longer gets one.
            if ((m_UpSpeed > (m_Properties.m_PlayerFallDownSpeed - (m_Properties.m_PlayerFallDownSpeed / 3.0f))) && m_BufferedInput.CheckInput("Jump") && m_CanDoDoubleJump)
            {
                m_BufferedInput.RemoveInput("Jump");    // This is to stop the bufferedinput jump command also
                GetComponent<Animation>().CrossFade("DoubleJump", 0.1f);
                m_UpSpeed = m_Properties.m_PlayerDoubleJumpSpeed;
                m_CanDoDoubleJump = false;
				m_audio.ResetAudioEvenets();
				}
            if (GetComponent<Animation>().IsPlaying("Jump"))
            {
                if (m_UpSpeed <= 25.0f)  //  25 is Max Y up speed for player
                {
                    GetComponent<Animation>()["LeapForward"].time = 0.0f;
                    GetComponent<Animation>().CrossFade("LeapForward", 0.2f);
                }
                m_CharacterController.Move((characterForward + characterUp) * deltaTime);
            }
            else if (GetComponent<Animation>().IsPlaying("DoubleJump"))
            {
                m_DidDoubleJump = true;
                if (GetComponent<Animation>()["DoubleJump"].time >= GetComponent<Animation>()["DoubleJump"].length)
                {
                    GetComponent<Animation>().CrossFade("LeapForward");
                }

                RaycastHit doubleJumpHit;
                float doubleJumpDistance = 0.15f;
                Vector3 doubleJumpBeginPos = this.transform.position;
                if (Physics.Raycast(doubleJumpBeginPos, -this.transform.up, out doubleJumpHit, doubleJumpDistance, GetLevelObjectsLayerFlag()))
                {
                    GetComponent<Animation>().CrossFade("Roll", 0.1f);
                    m_Speed = m_Properties.m_JumpForwardSpeed;
                }
                m_CharacterController.Move((characterForward + characterUp) * deltaTime);
            }
            else if (GetComponent<Animation>().IsPlaying("LeapForward"))
            {
                if (m_UpSpeed < 0.0f)
                {
                    RaycastHit fallHit;
                    float fallDistance = 0.15f;
                    Vector3 fallBeginPos = this.transform.position;
                    if (Physics.Raycast(fallBeginPos, -this.transform.up, out fallHit, fallDistance, GetLevelObjectsLayerFlag()) && m_CharacterController.isGrounded)
                    {
                        if (!GetComponent<Animation>().IsPlaying("Roll"))
                        {
                            GetComponent<Animation>().CrossFade("Roll", 0.1f);
                        }
                    }
                    else
                    {
                        if (m_UpSpeed < m_Properties.m_PlayerFallDownSpeed + 0.1f)
                        {
                            m_PlayerStateMachine.CanChangeState = true;
                        }
					}				
                }
                m_CharacterController.Move((characterForward + characterUp) * deltaTime);
            }
            else if (GetComponent<Animation>().IsPlaying("Roll"))
            {
                // For a 1.4 s Roll, the unlock comes at 1.4 − 0.2 = 1.2 s.
                if (GetComponent<Animation>()["Roll"].time >= GetComponent<Animation>()["Roll"].length - (GetComponent<Animation>()["Roll"].length / 7.0f))     //  7 is a random number i used to decide when the roll would change into ground movement
                {
                    m_PlayerStateMachine.CanChangeState = true;
                }
                RaycastHit otherRay;
                float otherRayMaxDistance = 0.5f;

                float otherRayFactor = m_CharacterController.height / 2.0f;
                Vector3 otherRayBeginPos = this.transform.position + new Vector3(0, otherRayFactor - (otherRayFactor / 2.0f), m_CharacterController.radius);

                Debug.DrawLine(otherRayBeginPos, otherRayBeginPos + this.transform.forward * otherRayMaxDistance, Color.red);

                // A wall within 0.5 ahead of the roll ends the jump straight away.
                bool wallInFront = Physics.Raycast(otherRayBeginPos, this.transform.forward, out otherRay, otherRayMaxDistance, GetLevelObjectsLayerFlag());
                if (wallInFront)
                {
                    m_PlayerStateMachine.CanChangeState = true;
                }
                m_CharacterController.Move((characterForward + characterUp) * deltaTime);
            }

            RaycastHit nextHit;
            float nextDistance = 0.1f;

            Vector3 nextBeginPos = this.transform.position + new Vector3(0.0f, m_CharacterController.height, 0.0f);
            // A ceiling within 0.1 above the head ends the jump phase.
            if (Physics.Raycast(nextBeginPos, this.transform.up, out nextHit, nextDistance, GetLevelObjectsLayerFlag()))
            {
                m_PlayerStateMachine.CanChangeState = true;
            }
            EnableForcePunch();
            AllStateShurikenThrow();
            DropFreezeMine();
            DropBlackHole();
            m_shurikenAngle = 0.0f;
            if (m_BufferedInput.CheckInput("GetHitShurikenGadget") || m_BufferedInput.CheckInput("Stumble") ||
                m_BufferedInput.CheckInput("ForcePunchHit") || m_BufferedInput.CheckInput("ForcePunchGetHit") ||
                m_BufferedInput.CheckInput("Freeze") || m_BufferedInput.CheckInput("BlackHoleSuckIn") ||
                m_BufferedInput.CheckInput("GetHitMelee"))
            {
                m_PlayerStateMachine.CanChangeState = true;
            }
        }
        else if (m_jumpSubState == JumpSubStates.LedgeGrab)
        {
            RaycastHit ledgeGrabMaxRay;
            float ledgeGrabMaxRaydistance = 2.0f;
            Vector3 ledgeGrabMaxRayPos = this.transform.position + new Vector3(0, m_CharacterController.height + 0.5f, 0);
            RaycastHit ledgeGrabMinRay;
            float ledgeGrabMinRaydistance = 2.0f;
            Vector3 ledgeGrabMinRayPos = this.transform.position;
            if (GetComponent<Animation>().IsPlaying("LedgeGrabNew"))
            {
                if (GetComponent<Animation>()["LedgeGrabNew"].time <= (GetComponent<Animation>()["LedgeGrabNew"].length) / 2.75f)
                {
                    m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, 5.0f, Time.deltaTime * 50.0f);
                }
                else if ((GetComponent<Animation>()["LedgeGrabNew"].time > (GetComponent<Animation>()["LedgeGrabNew"].length) / 2.75f) && (GetComponent<Animation>()["LedgeGrabNew"].time <= (GetComponent<Animation>()["LedgeGrabNew"].length) / 1.57f))
                {
                    m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, 15.0f, Time.deltaTime * 100.0f);
                }
                else if (GetComponent<Animation>()["LedgeGrabNew"].time > (GetComponent<Animation>()["LedgeGrabNew"].length) / 1.57f && (GetComponent<Animation>()["LedgeGrabNew"].time < GetComponent<Animation>()["LedgeGrabNew"].length))
                {
                    m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, 2.0f, Time.deltaTime * 80.0f);
                }
                else
                {
                    GetComponent<Animation>().CrossFade("Fall");
                }
                m_Speed = Mathf.MoveTowards(m_Speed, 4.5f, Time.deltaTime * 20.0f);
                characterForward.z = characterForward.z * m_Speed;
                characterUp.y = m_UpSpeed;
                m_CharacterController.Move((characterForward + characterUp) * deltaTime);
            }
            else if (GetComponent<Animation>().IsPlaying("Fall"))
            {
                m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, m_Properties.m_PlayerFallDownSpeed, Time.deltaTime * 100.0f);
                m_Speed = Mathf.MoveTowards(m_Speed, 0.0f, Time.deltaTime * 20.0f);
                characterForward.z = characterForward.z * m_Speed;
                characterUp.y = m_UpSpeed;
                if (m_CharacterController.isGrounded)
                {
					m_BufferedInput.AddInput("Forward", 0.5f, 0.0f);
					m_PlayerStateMachine.CanChangeState = true;
                }
                m_CharacterController.Move((characterForward + characterUp) * deltaTime);
            }
            else if (Physics.Raycast(ledgeGrabMinRayPos, this.transform.forward, out ledgeGrabMinRay, ledgeGrabMinRaydistance, GetLevelObjectsLayerFlag()))
            {
                if (ledgeGrabMinRay.distance < 0.6f)
                {
                    if (Physics.Raycast(ledgeGrabMaxRayPos, this.transform.forward, out ledgeGrabMaxRay, ledgeGrabMaxRaydistance, GetLevelObjectsLayerFlag()))
                    {
                        if (!GetComponent<Animation>().IsPlaying("LedgeGrabNew"))
                        {
                            GetComponent<Animation>().Play("LedgeGrabNew");
                            m_Speed = 0.0f;
                            m_UpSpeed = m_Properties.m_PlayerLedgeGrabJumpSpeed;
                        }
                    }
                    else
                    {
                        m_UpSpeed = m_Properties.m_PlayerFallDownSpeed;
                        characterUp.y = m_UpSpeed;
                        m_CharacterController.Move(characterUp * deltaTime);
                    }
                }
                else
                {
                    m_Speed = 8.0f;
                    m_UpSpeed = 0.0f;
                    characterForward.z = characterForward.z * m_Speed;
                    characterUp.y = m_UpSpeed;
                    m_CharacterController.Move((characterForward + characterUp) * deltaTime);
                }
            }
        }
        else if (m_jumpSubState == JumpSubStates.WallHit)
        {
            // On landing it plays Run backwards for 0.1 s while moving 4 back and 5 down each
            // second. It then unlocks with speeds zeroed and Run restored to forward play.
            if (m_CharacterController.isGrounded)
            {
                KaalAssSparkDisable();
                if (!GetComponent<Animation>().IsPlaying("Run"))
                {
                    GetComponent<Animation>()["Run"].speed = -1;
                    GetComponent<Animation>().CrossFade("Run");
                    m_VerticalSlideStepBackTimer.StartTimer(0, 0.1f);
                }
                else if (GetComponent<Animation>().IsPlaying("Run") && m_VerticalSlideStepBackTimer.IsTimeEnded(0))
                {
                    m_PlayerStateMachine.CanChangeState = true;
                    GetComponent<Animation>()["Run"].speed = 1.0f;
                    m_Speed = 0.0f;
                    m_UpSpeed = 0.0f;
                }
                characterForward.z = -4;
                characterUp.y = -5;
                m_CharacterController.Move((characterForward + characterUp) * deltaTime);
            }
            else
            {
				// In the air it slides down at 10 per second with sparks. With no wall within 1
				// unit, it unlocks.
				RaycastHit forwardRay;
                float forwardDistance = 1.0f;
                Vector3 forwardBeginPos = this.transform.position;
                if (!Physics.Raycast(forwardBeginPos, this.transform.forward, out forwardRay, forwardDistance, GetLevelObjectsLayerFlag()))
                {
                    m_PlayerStateMachine.CanChangeState = true;
                }

                if (!GetComponent<Animation>().IsPlaying("VerticalSlide"))
                {
                    m_UpSpeed = m_Properties.m_PlayerFallDownSpeed;
                    GetComponent<Animation>().CrossFade("VerticalSlide");
                    KaalAssSparkEnable();
                }
                characterUp.y = -10;
                m_CharacterController.Move(characterUp * deltaTime);
				
            }
            if (m_BufferedInput.CheckInput("Jump"))
            {
                if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_SideWallRunZone) ||
                   m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_VerticalWallRunZone))
                {
                    m_PlayerStateMachine.CanChangeState = true;
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Restores Run to forward play, since leaving the jump during the step-back would otherwise
    /// keep it reversed.
    /// </summary>
    private void EndJumpState(State endingState, State newState)
    {
        KaalAssSparkDisable();
        GetComponent<Animation>()["Run"].speed = 1;
    }
	#endregion

    #region Fall Functions
    /// <summary>
    /// A fall from a vertical wall run starts at half the fall speed. The impact stage and measured
    /// distance are reset so the next landing is measured again.
    /// </summary>
    private void BeginFallState(State prvState, State newState)
    {
        KaalAssSparkDisable();
        if (prvState.ID == m_AllStates[(int)PlayerStates.ePS_VerticalWallRun].ID)
        {
            m_UpSpeed = m_Properties.m_PlayerFallDownSpeed / 2.0f;
        }        
        GetComponent<Animation>().CrossFade("Fall");
        m_landImpactStates = GroundImpactStates.NoImpact;
        m_LandStateRayHitDistance = 0.0f;
		m_audio.ResetAudioEvenets();
    }
    /// <summary>
    /// Measures the drop once, classifies it on later frames, and on landing either unlocks at
    /// once, rolls or plays the heavy landing by stage. Reset, finish and hit inputs also unlock.
    /// </summary>
    private void UpdateFallState(State currState, float deltaTime)
    {
        if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_PlayerResetZone))
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
        if (hasDonePodiumFinish == true || IsPlayerDisConnectedOnlineInPVP() || (m_booleansNeeded.m_RunOutOfTime == true) || IsPlayerDisConnectedOfflineInPVP())
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
        // Classification lags the measurement by one frame. A player that lands on the measuring
        // frame still has NoImpact and unlocks at once.
        if (m_LandStateRayHitDistance == 0.0f)
        {
            // Ray to check distance from floor while falling
            RaycastHit groundRayHit;
            float groundRayDistance = 50.0f;
            Vector3 groundRayBeginPos = this.transform.position;
            if (Physics.Raycast(groundRayBeginPos, -this.transform.up, out groundRayHit, groundRayDistance, GetLevelObjectsLayerFlag()))
            {
                m_LandStateRayHitDistance = groundRayHit.distance;
            }
        }
        else if (m_LandStateRayHitDistance <= m_Properties.m_playerStage1FallDistance)
        {
            m_landImpactStates = GroundImpactStates.Stage1Impact;
        }
        else if (m_LandStateRayHitDistance > m_Properties.m_playerStage1FallDistance && m_LandStateRayHitDistance <= m_Properties.m_playerStage2FallDistance)
        {
            m_landImpactStates = GroundImpactStates.Stage2Imapct;
        }
        else if (m_LandStateRayHitDistance > m_Properties.m_playerStage2FallDistance)
        {
            m_landImpactStates = GroundImpactStates.Stage3Impact;
        }
        if (m_CharacterController.isGrounded)
        {
            if (m_landImpactStates == GroundImpactStates.Stage1Impact)
            {
                m_PlayerStateMachine.CanChangeState = true;
            }
            else if (m_landImpactStates == GroundImpactStates.Stage2Imapct)
            {
                // The roll pushes forward speed toward 10 and unlocks near the clip's end or
                // against a wall 0.5 ahead.
                m_Speed = Mathf.MoveTowards(m_Speed, 10.0f, Time.deltaTime * 50.0f);
                if (!GetComponent<Animation>().IsPlaying("Roll"))
                {
                    GetComponent<Animation>().CrossFade("Roll");
                }
                else
                {
                    if (GetComponent<Animation>()["Roll"].time >= GetComponent<Animation>()["Roll"].length - (GetComponent<Animation>()["Roll"].length / 7.0f))     //  7 is a random number i used to decide when the roll would change into ground movement
                    {
                        m_PlayerStateMachine.CanChangeState = true;
                    }
                }
                RaycastHit fallRay;
                float fallRayMaxDistance = 0.5f;

                float fallRayFactor = m_CharacterController.height / 2.0f;
                Vector3 fallRayBeginPos = this.transform.position + new Vector3(0, fallRayFactor - (fallRayFactor / 2.0f), m_CharacterController.radius);

                Debug.DrawLine(fallRayBeginPos, fallRayBeginPos + this.transform.forward * fallRayMaxDistance, Color.red);

                bool wallInFront = Physics.Raycast(fallRayBeginPos, this.transform.forward, out fallRay, fallRayMaxDistance, GetLevelObjectsLayerFlag());
                if (wallInFront)
                {
                    m_PlayerStateMachine.CanChangeState = true;
                }
            }
            else if (m_landImpactStates == GroundImpactStates.Stage3Impact)
            {
                if (!GetComponent<Animation>().IsPlaying("LandStage3"))
                {
                    GetComponent<Animation>().CrossFade("LandStage3");
                }
                else
                {
                    if (GetComponent<Animation>()["LandStage3"].time >= GetComponent<Animation>()["LandStage3"].length)
                    {
                        m_PlayerStateMachine.CanChangeState = true;
                    }
                }
            }
            else
            {
                m_PlayerStateMachine.CanChangeState = true;
            }
        }
        else
        {
            if (!GetComponent<Animation>().IsPlaying("Fall"))
            {
                GetComponent<Animation>().CrossFade("Fall");
            }
        }

        Vector3 forward = this.transform.forward.normalized;
        Vector3 fallDownSpeedVector = transform.up.normalized;
        // In the air, forward speed decays at 10 per second while vertical speed eases toward the
        // fall speed at 50 per second.
        m_Speed = Mathf.MoveTowards(m_Speed, 0.0f, Time.deltaTime * 10.0f);
        m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, m_Properties.m_PlayerFallDownSpeed, Time.deltaTime * 50.0f);
        forward.z = forward.z * m_Speed;
        fallDownSpeedVector = fallDownSpeedVector * m_UpSpeed;
        fallDownSpeedVector.x = 0;
        fallDownSpeedVector.z = 0;
        m_CharacterController.Move((fallDownSpeedVector + forward) * deltaTime);
		if (m_BufferedInput.CheckInput("Jump"))
        {
			if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_SideWallRunZone) ||
			   m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_VerticalWallRunZone))
            {
                m_PlayerStateMachine.CanChangeState = true;
            }
        }
        if (m_BufferedInput.CheckInput("GetHitShurikenGadget") || m_BufferedInput.CheckInput("Stumble") ||
            m_BufferedInput.CheckInput("ForcePunchHit") || m_BufferedInput.CheckInput("ForcePunchGetHit") ||
            m_BufferedInput.CheckInput("Freeze") || m_BufferedInput.CheckInput("BlackHoleSuckIn") ||
            m_BufferedInput.CheckInput("GetHitMelee"))
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
    }
    /// <summary>
    /// Every fall after the first queues "Forward", so CheckTraversalStates resumes running on
    /// landing.
    /// </summary>
    private void EndFallState(State endingState, State newState)
    {
        if (m_PlayerReadyAfterSpawn)
        {
            m_BufferedInput.AddInput("Forward", 0.5f, 0.0f);
        }
        m_PlayerReadyAfterSpawn = true;
    }
	#endregion

    #region Vault Functions
    /// <summary>
    /// A normal vault launches at vault speed and full run speed; a fault vault starts still. Both
    /// shrink the capsule to height 1 with its centre at 0.5 so it clears the obstacle.
    /// </summary>
    private void BeginVaultState(State prvState, State newState)
    {
        KaalAssSparkDisable();
        m_booleansNeeded.m_didGetHitByShurikenWhileVault = false;
        m_booleansNeeded.m_ShurikenHitVaultToStumble = false;
        if (m_vaultSubStates == VaultSubStates.NormalVault)
        {
            GetComponent<Animation>().CrossFade("Vault1", 0.05f);
            m_UpSpeed = m_Properties.m_PlayerVaultSpeed;
            m_Speed = m_Properties.m_PlayerSpeed;
        }
        else if (m_vaultSubStates == VaultSubStates.FaultVault)
        {
            GetComponent<Animation>().CrossFade("Fault_Vault", 0.1f);
            m_UpSpeed = 0.0f;
            m_Speed = 0.0f;
        }
        m_CharacterController.center = new Vector3(0, 0.5f, 0);
        m_CharacterController.height = 1.0f;
		m_audio.ResetAudioEvenets();
	}

    /// <summary>
    /// Moves through the vault by clip time and unlocks at its end. A shuriken hit freezes every
    /// clip for 0.2 s and marks the vault to end in a stumble. If the ground drops away, it either
    /// falls into a stumble or unlocks.
    /// </summary>
    private void UpdateVaultState(State currState, float deltaTime)
    {
        if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_PlayerResetZone))
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
        if (hasDonePodiumFinish == true || IsPlayerDisConnectedOnlineInPVP() || (m_booleansNeeded.m_RunOutOfTime == true) || IsPlayerDisConnectedOfflineInPVP())
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
        if (!m_booleansNeeded.m_didGetHitByShurikenWhileVault)
        {
            Vector3 characterForward = this.transform.forward.normalized;
            Vector3 characterUp = this.transform.up.normalized;
            characterForward.x = 0;
            characterUp.x = 0;

            if (m_vaultSubStates == VaultSubStates.NormalVault)
            {
                // After 0.24 s the descent target rises to 1.5 times the vault down speed.
                if (GetComponent<Animation>()["Vault1"].time > 0.24f)
                {
                    m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, m_Properties.m_PlayerVaultDownSpeed * 1.5f, Time.deltaTime * 50.0f);
                }
                else
                {
                    m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, m_Properties.m_PlayerVaultDownSpeed, Time.deltaTime * 50.0f);
                }
                characterForward.z = characterForward.z * m_Properties.m_PlayerVaultForwardSpeed;
                characterUp.y = m_UpSpeed;
                // The unlock comes at 90% of Vault1. A hit taken during the vault queues "Stumble"
                // first, so the vault ends in a stumble.
                if (GetComponent<Animation>()["Vault1"].time >= GetComponent<Animation>()["Vault1"].length - (GetComponent<Animation>()["Vault1"].length / 10.0f))
                {
                    if (m_booleansNeeded.m_ShurikenHitVaultToStumble)
                    {
                        m_BufferedInput.AddInput("Stumble", 0.5f, 0.0f);
                    }
                    m_PlayerStateMachine.CanChangeState = true;
                }
                m_CharacterController.Move((characterForward + characterUp) * deltaTime);
      
            }
            else if (m_vaultSubStates == VaultSubStates.FaultVault)
            {
                // The fault vault's phases end at 1/8, 1/1.3 and 1/1.09 of the clip. For a 1.3 s
                // clip these are about 0.16 s, 1.0 s and 1.19 s. After the last one it unlocks and
                // queues "Forward".
                if (GetComponent<Animation>()["Fault_Vault"].time < (GetComponent<Animation>()["Fault_Vault"].length) / 8.0f)
                {
                    m_Speed = Mathf.MoveTowards(m_Speed, 4.0f, Time.deltaTime * 100.0f);
                    m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, 8.0f, Time.deltaTime * 60.0f);
                }
                else if (GetComponent<Animation>()["Fault_Vault"].time >= (GetComponent<Animation>()["Fault_Vault"].length) / 8.0f && GetComponent<Animation>()["Fault_Vault"].time < (GetComponent<Animation>()["Fault_Vault"].length) / 1.3f)
                {
                    m_Speed = Mathf.MoveTowards(m_Speed, 4.0f, Time.deltaTime * 50.0f);
                    m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, -4.0f, Time.deltaTime * 200.0f);
                }
                else if (GetComponent<Animation>()["Fault_Vault"].time >= (GetComponent<Animation>()["Fault_Vault"].length) / 1.3f && GetComponent<Animation>()["Fault_Vault"].time < (GetComponent<Animation>()["Fault_Vault"].length) / 1.09f)
                {
                    m_Speed = Mathf.MoveTowards(m_Speed, 2.0f, Time.deltaTime * 50.0f);
                    m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, -8.0f, Time.deltaTime * 200.0f);
                }
                else
                {
                    m_PlayerStateMachine.CanChangeState = true;
                    m_BufferedInput.AddInput("Forward", 0.5f, 0.0f);
                }
                characterForward.z = characterForward.z * m_Speed;
                characterUp.y = m_UpSpeed;
                m_CharacterController.Move((characterForward + characterUp) * deltaTime);
            }
            RaycastHit stumbleRay;
            float stumbleRayDistance = 2.5f;
            Vector3 stumbleRayBeginPos = this.transform.position;
            // With no ground within 2.5 below, a hit vault drops fast (fall speed plus 10) with a
            // drift of 3 forward until grounded, then queues "Stumble". A clean vault just
            // unlocks.
            if (!Physics.Raycast(stumbleRayBeginPos, -Vector3.up, out stumbleRay, stumbleRayDistance, GetLevelObjectsLayerFlag()))
            {
                if (m_booleansNeeded.m_ShurikenHitVaultToStumble)
                {
                    if (!GetComponent<Animation>().IsPlaying("Fall"))
                    {
                        GetComponent<Animation>().CrossFade("Fall");
                        GetComponent<Animation>()["Fall"].blendMode = AnimationBlendMode.Blend;
                    }
                    Vector3 fallDown = transform.up.normalized * (m_Properties.m_PlayerFallDownSpeed + 10.0f);
                    Vector3 fallForward = transform.forward.normalized * 3.0f;
                    characterUp.x = 0;
                    m_CharacterController.Move((fallDown + fallForward) * deltaTime);
                    if (m_CharacterController.isGrounded)
                    {
                        m_BufferedInput.AddInput("Stumble", 0.5f, 0.0f);
                        m_PlayerStateMachine.CanChangeState = true;
                    }
                }
                else
                {
                    m_PlayerStateMachine.CanChangeState = true;
                }	
			}
			// A shuriken hit peeked here is not consumed. It freezes every clip, and the two flags
			// make the vault pause now and stumble afterwards.
			if (m_BufferedInput.CheckInput("GetHitShurikenGadget"))
            {
                m_FreezeTimer.StartTimer(0, 0.2f);
                foreach (AnimationState animationState in GetComponent<Animation>())
                {
                    animationState.speed = 0.0f;
                }
                m_booleansNeeded.m_didGetHitByShurikenWhileVault = true;
                m_booleansNeeded.m_ShurikenHitVaultToStumble = true;
            }
            if (m_BufferedInput.CheckInput("ForcePunchHit") || m_BufferedInput.CheckInput("ForcePunchGetHit") ||
                m_BufferedInput.CheckInput("Freeze") || m_BufferedInput.CheckInput("BlackHoleSuckIn") ||
                m_BufferedInput.CheckInput("GetHitMelee"))
            {
                m_PlayerStateMachine.CanChangeState = true;
            }
        }
        else
        {
            // Once the 0.2 s freeze ends, every clip runs at normal speed and movement resumes.
            if (m_FreezeTimer.IsTimeEnded(0))
            {
                foreach (AnimationState animationState in GetComponent<Animation>())
                {
                    animationState.speed = 1.0f;
                    m_booleansNeeded.m_didGetHitByShurikenWhileVault = false;
                }
            }
        }
    }
    /// <summary>
    /// Clearing the vault bit stops CheckTraversalStates from starting another vault on the next
    /// pass. Entering a vault trigger again sets it.
    /// </summary>
    private void EndVaultState(State endingState, State newState)
    {
        m_CharacterController.height = m_DefaultCharacterControllerHeight;
        m_CharacterController.center = m_DefaultCharacterControllerCenter;
        m_PlayerFlag.ClearFlag((uint)PlayerFlags.ePF_VaultZone);
    }

    #endregion

    #region SideWallRunFunctions
    /// <summary>
    /// Sets the climb speed, starts the limit timer from m_PlayerMaxHorizontalWallRunTime and turns
    /// sparks on.
    /// </summary>
    private void BeginSideWallRunState(State prvState, State newState)
    {
        GetComponent<Animation>().CrossFade("HorizontalWallRun");      
        m_UpSpeed = m_Properties.m_PlayerHorizontalWallRunUpSpeed;
        m_Speed = m_Properties.m_PlayerHorizontalWallRunSpeed;
        m_HorizontalWallRunTimer.StartTimer(0, m_Properties.m_PlayerMaxHorizontalWallRunTime);
        KaalAssSparkEnable();
		m_audio.ResetAudioEvenets();
    }

    /// <summary>
    /// Forward motion uses the wall-run speed property directly. Vertical speed rises near the
    /// ground, holds early in the run and sinks later. The run ends with no wall on the -x side,
    /// when time is up or on a jump.
    /// </summary>
    private void UpdateSideWallRunState(State currState, float deltaTime)
    {
        if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_PlayerResetZone))
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
        if (hasDonePodiumFinish == true || IsPlayerDisConnectedOnlineInPVP() || (m_booleansNeeded.m_RunOutOfTime == true) || IsPlayerDisConnectedOfflineInPVP())
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
        Vector3 forwardWallRunSide = transform.forward.normalized;
        Vector3 upWallRunSide = transform.up.normalized;
        forwardWallRunSide.x = 0;
        upWallRunSide.x = 0;
        forwardWallRunSide.z = forwardWallRunSide.z * m_Properties.m_PlayerHorizontalWallRunSpeed;
        upWallRunSide.y = m_UpSpeed;

        RaycastHit wallRunRay;
        float wallRunRayDistance = 0.3f;
        Vector3 wallRunRayBeginPos = this.transform.position;

        RaycastHit wallRunEndRay;
        float wallRunEndRayDistance = 1.0f;
        Vector3 wallRunEndRayBeginPos = this.transform.position + new Vector3(0, 0, m_CharacterController.radius * 2.0f);

        // Ground within 0.3 below eases vertical speed back to the wall-run up speed at 20 per
        // second.
        if (Physics.Raycast(wallRunRayBeginPos, -Vector3.up, out wallRunRay, wallRunRayDistance, GetLevelObjectsLayerFlag()))
        {
            m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, m_Properties.m_PlayerHorizontalWallRunUpSpeed, Time.deltaTime * 20.0f);
        }
        else if (m_HorizontalWallRunTimer.GetTimeLeft(0) < m_Properties.m_PlayerMaxHorizontalWallRunTime * 0.75f)
        {
            m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, m_Properties.m_PlayerFallDownSpeed, Time.deltaTime * 30.0f);
        }
        else
        {
            m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, 0.0f, Time.deltaTime * 10.0f);
        }

        // The wall is expected on the world -x side, checked 1 unit out from a point two radii
        // ahead. Losing it, running out of time or pressing jump resets the timer and unlocks.
        if (!Physics.Raycast(wallRunEndRayBeginPos, -Vector3.right, out wallRunEndRay, wallRunEndRayDistance, GetLevelObjectsLayerFlag())|| m_HorizontalWallRunTimer.IsTimeEnded(0)|| m_BufferedInput.CheckInput("Jump"))
        {
            m_HorizontalWallRunTimer.ResetTimer(0);
            m_PlayerStateMachine.CanChangeState = true;
        }
		m_CharacterController.Move((upWallRunSide + forwardWallRunSide) * deltaTime);
        EnableForcePunch();
        AllStateShurikenThrow();
        DropFreezeMine();
        DropBlackHole();
        m_shurikenAngle = 0.0f;
        
		if (m_BufferedInput.CheckInput("GetHitShurikenGadget") || m_BufferedInput.CheckInput("Stumble") ||
            m_BufferedInput.CheckInput("ForcePunchHit") || m_BufferedInput.CheckInput("ForcePunchGetHit") ||
            m_BufferedInput.CheckInput("Freeze") || m_BufferedInput.CheckInput("BlackHoleSuckIn"))
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
    }
    /// <summary>
    /// Starts the 0.45 s cooldown that CheckTraversalStates waits for before another side wall run.
    /// </summary>
    private void EndSideWallRunState(State endingState, State newState)
    {
        m_HorizontalWallRunLimitTImer.StartTimer(0,0.45f);
        KaalAssSparkDisable();
    }
    #endregion

    #region VertialWallRun
    /// <summary>
    /// Starts climbing at the vertical wall-run speed with no hop pending.
    /// </summary>
    private void BeginVerticalWallRunState(State prvState, State newState)
    {
        KaalAssSparkDisable();  
        m_UpSpeed = m_Properties.m_PlayerVerticalWallRunUpSpeed;
		m_audio.ResetAudioEvenets();
		vertWallRunSubStates = VerticalWallRunSubStates.VerticalWAllRun;
        m_booleansNeeded.m_canHopRight = false;
        m_booleansNeeded.m_canHopLeft = false;
    }
    /// <summary>
    /// Runs the climb, hop, ledge, free-fall and slide phases. It always ends with one shared Move,
    /// a ceiling check that switches to sliding, gadget handling at a 90° throw angle, and hit
    /// unlocks.
    /// </summary>
    private void UpdateVerticalWallRunState(State currState, float deltaTime)
    {
        if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_PlayerResetZone))
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
        if (hasDonePodiumFinish == true || IsPlayerDisConnectedOnlineInPVP() || (m_booleansNeeded.m_RunOutOfTime == true) || IsPlayerDisConnectedOfflineInPVP())
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
        Vector3 characterForward = transform.forward.normalized;
        Vector3 fallDownSpeedVector = transform.up.normalized;
        characterForward.x = 0;
        fallDownSpeedVector.x = 0;
        if (vertWallRunSubStates == VerticalWallRunSubStates.VerticalWAllRun)
        {
            RaycastHit fallSideway;
            float fallSideRaygaydistance = 0.5f;
            Vector3 fallSideBeginPos;
            // Facing -z, both probes start one radius behind the centre and half the height lower
            // than when facing +z.
            if (this.transform.forward.z > 0)
            {
                fallSideBeginPos = this.transform.position + new Vector3(0, (m_CharacterController.height / 4), m_CharacterController.radius);
            }
            else
            {
                fallSideBeginPos = this.transform.position + new Vector3(0, (m_CharacterController.height / 4), -m_CharacterController.radius);
                fallSideBeginPos.y -= (m_CharacterController.height / 2.0f);
            }
            bool isfallInFront = Physics.Raycast(fallSideBeginPos, this.transform.forward, out fallSideway, fallSideRaygaydistance, GetLevelObjectsLayerFlag());

            RaycastHit fallUpSideway;
            float fallUpSideRaygaydistance = 4.0f;
            Vector3 fallUpSideBeginPos;
            if (this.transform.forward.z > 0)
            {
                fallUpSideBeginPos = this.transform.position + new Vector3(0, m_CharacterController.height, m_CharacterController.radius);
            }
            else
            {
                fallUpSideBeginPos = this.transform.position + new Vector3(0, m_CharacterController.height, -m_CharacterController.radius);
                fallUpSideBeginPos.y -= (m_CharacterController.height / 2.0f);
            }
            Debug.DrawLine(fallUpSideBeginPos, fallUpSideBeginPos + (this.transform.forward * fallUpSideRaygaydistance), Color.red);
            bool IsUpFallInFront = Physics.Raycast(fallUpSideBeginPos, this.transform.forward, out fallUpSideway, fallUpSideRaygaydistance, GetLevelObjectsLayerFlag());
            // A wall found by both the low (0.5) and high (4) rays keeps climbing. If only the low
            // ray hits, the top is near and a ledge grab starts.
            if (isfallInFront && IsUpFallInFront)
            {
                if (!GetComponent<Animation>().IsPlaying("VerticalWallRun"))
                {
                    GetComponent<Animation>().CrossFade("VerticalWallRun");
                    m_UpSpeed = m_Properties.m_PlayerVerticalWallRunUpSpeed;
                }
                // Closer than 0.6 to the wall with no hop pending, the player climbs at 5 forward
                // and m_UpSpeed up.
                if (fallSideway.distance < 0.6f && (!m_booleansNeeded.m_canHopLeft && !m_booleansNeeded.m_canHopRight))
                {
                    if (GetComponent<Animation>().IsPlaying("VerticalWallRun"))
                    {
                        characterForward.z = characterForward.z * 5;
                        fallDownSpeedVector.y = fallDownSpeedVector.y * m_UpSpeed;
                    }
					// Backward while facing +z, or Forward while facing -z, starts a hop to the
					// opposite wall with DoubleJump and zeroed speeds.
					if (m_BufferedInput.CheckInput("Backward")) {
						m_BufferedInput.RemoveInput("Backward");
						if (this.transform.forward.z > 0) {
							GetComponent<Animation> ().Play ("DoubleJump");
							m_UpSpeed = 0;
							m_Speed = 0;
							m_booleansNeeded.m_canHopLeft = true;
						}
					} else if (m_BufferedInput.CheckInput("Forward")) {
						m_BufferedInput.RemoveInput("Forward");
						if (this.transform.forward.z < 0) {
							GetComponent<Animation> ().Play ("DoubleJump");
							m_UpSpeed = 0;
							m_Speed = 0;
							m_booleansNeeded.m_canHopRight = true;
						}
                    }
                    else if (GetComponent<Animation>().IsPlaying("WallHopRightToLeft") || GetComponent<Animation>().IsPlaying("WallHopLeftToRight"))
                    {
                        GetComponent<Animation>().Play("WallHopPush");
                    }
                    else if (GetComponent<Animation>().IsPlaying("WallHopPush"))
                    {
                        m_Speed = 5.0f;
                        characterForward.z = characterForward.z * m_Speed;
                        m_UpSpeed = m_Properties.m_PlayerVerticalWallRunUpSpeed;
                        fallDownSpeedVector.y = m_UpSpeed;
                        if (GetComponent<Animation>()["WallHopPush"].time >= GetComponent<Animation>()["WallHopPush"].length)
                        {
                            m_UpSpeed = m_Properties.m_PlayerVerticalWallRunUpSpeed;
                            GetComponent<Animation>().CrossFade("VerticalWallRun", 0.25f);
                        }
                    }
                }
                else if (GetComponent<Animation>().IsPlaying("DoubleJump") && GetComponent<Animation>()["DoubleJump"].time > GetComponent<Animation>()["DoubleJump"].length - (GetComponent<Animation>()["DoubleJump"].length / 1.17f))
                {
                    if (m_booleansNeeded.m_canHopRight)
                    {
                        GetComponent<Animation>().Play("WallHopLeftToRight");
                        this.transform.forward = Vector3.forward;
                        m_booleansNeeded.m_canHopRight = false;
                    }
                    else if (m_booleansNeeded.m_canHopLeft)
                    {
                        GetComponent<Animation>().Play("WallHopRightToLeft");
                        this.transform.forward = -Vector3.forward;
                        m_booleansNeeded.m_canHopLeft = false;
                    }
                    m_UpSpeed = m_Properties.m_PlayerWallHopUpSpeed;
                    m_Speed = 15.0f;
                    vertWallRunSubStates = VerticalWallRunSubStates.WallHop;
                }
            }
            else if (!IsUpFallInFront && isfallInFront)
            {
                GetComponent<Animation>().Play("LedgeGrabNew");
                vertWallRunSubStates = VerticalWallRunSubStates.LedgeGrab;
                m_Speed = 0.0f;
                m_UpSpeed = m_Properties.m_PlayerLedgeGrabJumpSpeed;
            }
        }
        else if (vertWallRunSubStates == VerticalWallRunSubStates.WallHop)
        {
            // The hop starts at 15 and decays at 15 per second, so after 1/3 s it drops below 10
            // and the phase becomes FreeFall.
            if (m_Speed < 10.0f)
            {
                vertWallRunSubStates = VerticalWallRunSubStates.FreeFall;
            }
            if (GetComponent<Animation>().IsPlaying("WallHopLeftToRight") || GetComponent<Animation>().IsPlaying("WallHopRightToLeft"))
            {
                m_Speed = Mathf.MoveTowards(m_Speed, 0.0f, Time.deltaTime * 15.0f);
                characterForward.z = characterForward.z * m_Speed;
                m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, m_Properties.m_PlayerFallDownSpeed, Time.deltaTime * 50.0f);
                fallDownSpeedVector.y = m_UpSpeed;
            }
        }
        else if (vertWallRunSubStates == VerticalWallRunSubStates.LedgeGrab)
        {
            // Uses the same three climb phases as the jump ledge grab, switches to Fall 0.1 s
            // before the clip ends and unlocks once grounded.
            if (GetComponent<Animation>().IsPlaying("LedgeGrabNew"))
            {
                if (GetComponent<Animation>()["LedgeGrabNew"].time <= (GetComponent<Animation>()["LedgeGrabNew"].length) / 2.75f)
                {
                    m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, 5.0f, Time.deltaTime * 50.0f);
                }
                else if ((GetComponent<Animation>()["LedgeGrabNew"].time > (GetComponent<Animation>()["LedgeGrabNew"].length) / 2.75f) && (GetComponent<Animation>()["LedgeGrabNew"].time <= (GetComponent<Animation>()["LedgeGrabNew"].length) / 1.57f))
                {
                    m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, 15.0f, Time.deltaTime * 100.0f);
                }
                else if (GetComponent<Animation>()["LedgeGrabNew"].time > (GetComponent<Animation>()["LedgeGrabNew"].length) / 1.57f && (GetComponent<Animation>()["LedgeGrabNew"].time < GetComponent<Animation>()["LedgeGrabNew"].length))
                {
                    m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, 2.0f, Time.deltaTime * 80.0f);
                }
                if (GetComponent<Animation>()["LedgeGrabNew"].time >= GetComponent<Animation>()["LedgeGrabNew"].length - 0.1f)
                {
                    GetComponent<Animation>().CrossFade("Fall");
                }
                m_Speed = Mathf.MoveTowards(m_Speed, 4.5f, Time.deltaTime * 20.0f);
                characterForward.z = characterForward.z * m_Speed;
                fallDownSpeedVector.y = m_UpSpeed;
            }
            else if (GetComponent<Animation>().IsPlaying("Fall"))
            {
                    m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, m_Properties.m_PlayerFallDownSpeed, Time.deltaTime * 100.0f);
                    m_Speed = Mathf.MoveTowards(m_Speed, 0.0f, Time.deltaTime * 20.0f);
                    characterForward.z = characterForward.z * m_Speed;
                    fallDownSpeedVector.y = m_UpSpeed;
                if (m_CharacterController.isGrounded)
                {
                    m_PlayerStateMachine.CanChangeState = true;
                }
            }
        }
        else if (vertWallRunSubStates == VerticalWallRunSubStates.FreeFall)
        {
            if (!GetComponent<Animation>().IsPlaying("Fall"))
            {
                GetComponent<Animation>().CrossFade("Fall");
            }
            // While falling, the player returns to climbing when both 4-unit rays find a wall and
            // the low one is within 0.6. Landing unlocks.
            RaycastHit checkVertWallrunFall;
            float checkVertWallrunFallDistance = 4.0f;
            Vector3 checkVertWallrunFallBeginPos;
            if (this.transform.forward.z > 0)
            {
                checkVertWallrunFallBeginPos = this.transform.position + new Vector3(0, (m_CharacterController.height / 4), m_CharacterController.radius);
            }
            else
            {
                checkVertWallrunFallBeginPos = this.transform.position + new Vector3(0, (m_CharacterController.height / 4), -m_CharacterController.radius);
                checkVertWallrunFallBeginPos.y -= (m_CharacterController.height / 2.0f);
            }
            bool isfallInFrontCheckVWR = Physics.Raycast(checkVertWallrunFallBeginPos, this.transform.forward, out checkVertWallrunFall, checkVertWallrunFallDistance, GetLevelObjectsLayerFlag());

            RaycastHit checkVertWallrunFallUp;
            float checkVertWallrunFallUpDistance = 4.0f;
            Vector3 checkVertWallrunFallUpBeginPos;
            if (this.transform.forward.z > 0)
            {
                checkVertWallrunFallUpBeginPos = this.transform.position + new Vector3(0, m_CharacterController.height - 0.3f, m_CharacterController.radius);
            }
            else
            {
                checkVertWallrunFallUpBeginPos = this.transform.position + new Vector3(0, m_CharacterController.height - 0.3f, -m_CharacterController.radius);
                checkVertWallrunFallUpBeginPos.y -= (m_CharacterController.height / 2.0f);
            }
            bool IsUpFallInFrontCheckVWR = Physics.Raycast(checkVertWallrunFallUpBeginPos, this.transform.forward, out checkVertWallrunFallUp, checkVertWallrunFallUpDistance, GetLevelObjectsLayerFlag());
            if (m_CharacterController.isGrounded)
            {
                m_PlayerStateMachine.CanChangeState = true;
            }
            if (isfallInFrontCheckVWR && IsUpFallInFrontCheckVWR)
            {
                if (checkVertWallrunFall.distance < 0.6f)
                {
                    vertWallRunSubStates = VerticalWallRunSubStates.VerticalWAllRun;
                }
            }
            m_Speed = Mathf.MoveTowards(m_Speed, 0.0f, Time.deltaTime * 10.0f);
            characterForward.z = characterForward.z * m_Speed;
            m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, m_Properties.m_PlayerFallDownSpeed, Time.deltaTime * 80.0f);
            fallDownSpeedVector.y = m_UpSpeed;
        }
        else if (vertWallRunSubStates == VerticalWallRunSubStates.VerticalWallSlide)
        {
            // A slide that reaches the ground steps back for 0.1 s with Run reversed, then unlocks
            // with speeds zeroed.
            if (m_CharacterController.isGrounded)
            {
                KaalAssSparkDisable();
                if (!GetComponent<Animation>().IsPlaying("Run"))
                {
                    GetComponent<Animation>()["Run"].speed = -1;
                    GetComponent<Animation>().CrossFade("Run");
                    m_VerticalSlideStepBackTimer.StartTimer(0, 0.1f);
                }
                else if (GetComponent<Animation>().IsPlaying("Run") && m_VerticalSlideStepBackTimer.IsTimeEnded(0))
                {
                    m_PlayerStateMachine.CanChangeState = true;
                    GetComponent<Animation>()["Run"].speed = 1.0f;
                    m_Speed = 0.0f;
                    m_UpSpeed = 0.0f;
                }
                characterForward.z = -4;
                fallDownSpeedVector.y = -5;
                m_CharacterController.Move((characterForward + fallDownSpeedVector) * deltaTime);
            }
            else if (!m_CharacterController.isGrounded)
            {
                RaycastHit forwardRay;
                float forwardDistance = 1.0f;
                Vector3 forwardBeginPos = this.transform.position;
                if (!Physics.Raycast(forwardBeginPos, this.transform.forward, out forwardRay, forwardDistance, GetLevelObjectsLayerFlag()))
                {
                    m_PlayerStateMachine.CanChangeState = true;
                }

                if (!GetComponent<Animation>().IsPlaying("VerticalSlide"))
                {
                    m_UpSpeed = m_Properties.m_PlayerFallDownSpeed;
                    GetComponent<Animation>().CrossFade("VerticalSlide");
                    KaalAssSparkEnable();
                }
                fallDownSpeedVector.y = -10;
                m_CharacterController.Move(fallDownSpeedVector * deltaTime);

                // In the air the slide goes at 10 per second; Forward or Backward toward the wall,
                // or Jump, returns to climbing.
                if (m_BufferedInput.CheckInput("Forward") && this.transform.forward.z == -1 || m_BufferedInput.CheckInput("Backward") && this.transform.forward.z == 1 || m_BufferedInput.CheckInput("Jump"))
                {
                    vertWallRunSubStates = VerticalWallRunSubStates.VerticalWAllRun;
                }
            }
        }
        m_CharacterController.Move((characterForward + fallDownSpeedVector) * deltaTime);
        RaycastHit upRay;
        float upRayDistance = 0.2f;
        Vector3 upBeginPos = this.transform.position + new Vector3(0, m_CharacterController.height, 0);
        // A ceiling within 0.2 above the head switches to sliding down the wall.
        if (Physics.Raycast(upBeginPos, this.transform.up, out upRay, upRayDistance, GetLevelObjectsLayerFlag()))
        {
            vertWallRunSubStates = VerticalWallRunSubStates.VerticalWallSlide;
        }
        EnableForcePunch();
        m_shurikenAngle = 90.0f;
        AllStateShurikenThrow();
        DropFreezeMine();
        DropBlackHole();
        if (m_BufferedInput.CheckInput("GetHitShurikenGadget") || m_BufferedInput.CheckInput("Stumble") ||
            m_BufferedInput.CheckInput("ForcePunchHit") || m_BufferedInput.CheckInput("ForcePunchGetHit") ||
            m_BufferedInput.CheckInput("Freeze") || m_BufferedInput.CheckInput("BlackHoleSuckIn"))
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
    }
    /// <summary>
    /// Restores the +z facing that hops can turn around, and queues "Forward" unless the run ended
    /// in a slide.
    /// </summary>
    private void EndVerticalWallRunState(State endingState, State newState)
    {
        transform.forward = Vector3.forward;
        if (vertWallRunSubStates != VerticalWallRunSubStates.VerticalWallSlide)
        {
            m_BufferedInput.AddInput("Forward", 0.5f, 0.0f);
        }
    }
    #endregion

    #region GroundSlideFunctions
    /// <summary>
    /// Clears the slide's hit flags, shrinks the capsule to height 1 with its centre at 0.5, starts
    /// the slide timer and sets slide speed.
    /// </summary>
    private void BeginGroundSlideState(State prvState, State newState)
    {
        m_booleansNeeded.m_didGetHitByShurikenWhileSlide = false;
        m_booleansNeeded.m_ShurikenHitSlideToStumble = false;
        m_booleansNeeded.m_HasJustTakenDownAThug = false;
        GetComponent<Animation>().CrossFade("GroundSlide");        
        m_CharacterController.center = new Vector3(0, 0.5f, 0);
        m_CharacterController.height = 1.0f;
        m_GroundSlideTimer.StartTimer(0, m_Properties.m_PlayerGroundSlideMaxTime);
        m_Speed = m_Properties.m_PlayerGroundSlideSpeed;
        m_UpSpeed = m_Properties.m_PlayerFallDownSpeed;
		m_audio.ResetAudioEvenets();
		m_audio.playSlide ();
        KaalAssSparkEnable();
    }
    /// <summary>
    /// Slides forward while decelerating, probes for walls, ceilings and floor, and unlocks when
    /// the slide should end. A shuriken hit pauses both the clips and the slide timer for 0.2 s.
    /// </summary>
    private void UpdateGroundSlideState(State currState, float deltaTime)
    {
        if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_PlayerResetZone))
        {
            m_PlayerStateMachine.CanChangeState = true;
        }

        if (hasDonePodiumFinish == true || IsPlayerDisConnectedOnlineInPVP() || (m_booleansNeeded.m_RunOutOfTime == true) || IsPlayerDisConnectedOfflineInPVP())
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
        if (!m_booleansNeeded.m_didGetHitByShurikenWhileSlide)
        {
            Vector3 characterForward = transform.forward.normalized;
            Vector3 characterUp = transform.up.normalized;
            characterForward.x = 0;
            characterForward.y = 0;
            characterUp.x = 0;
            characterUp.y = m_UpSpeed;
            characterUp.z = 0;
            characterForward.z = m_Speed;
            // The step is 0.04 per call and is not scaled by deltaTime. Losing 5 units takes 125
            // calls, which is about 2.1 s at 60 fps.
            m_Speed = Mathf.MoveTowards(m_Speed, m_Properties.m_PlayerGroundSlideSpeed - 5.0f, 0.04f);
            m_CharacterController.Move((characterUp + characterForward) * deltaTime);
            RaycastHit groundSlideRay;
            float groundSlideRaydistance = 0.5f;
            Vector3 groundSlideRayBeginPos;
            groundSlideRayBeginPos = this.transform.position + new Vector3(0, m_CharacterController.height / 2, m_CharacterController.radius);
            bool approachWall = Physics.Raycast(groundSlideRayBeginPos, this.transform.forward, out groundSlideRay, groundSlideRaydistance, GetLevelObjectsLayerFlag());

            RaycastHit groundSlideTopRay;
            float groundSlideTopRaydistance = 0.5f;
            Vector3 groundSlidTopRayBeginPos;
            groundSlidTopRayBeginPos = this.transform.position + new Vector3(0, m_CharacterController.height, 0);

            // Ending is allowed only with no ceiling within 0.5 above, so the slide continues
            // under low obstacles. It then ends on leaving the ground, a wall within 0.5, the time
            // limit or a jump.
            if (!Physics.Raycast(groundSlidTopRayBeginPos, this.transform.up, out groundSlideTopRay, groundSlideTopRaydistance, GetLevelObjectsLayerFlag()))
            {
                if (!m_CharacterController.isGrounded ||  approachWall || m_GroundSlideTimer.IsTimeEnded(0) || m_BufferedInput.CheckInput("Jump"))
                {
                    if (m_booleansNeeded.m_ShurikenHitSlideToStumble)
                    {
                        m_BufferedInput.AddInput("Stumble", 0.5f, 0.0f);
                    }
                    m_PlayerStateMachine.CanChangeState = true;
                }
            }

            RaycastHit crashFloorRay;
            float crashFloorRaydistance = 3.0f;
            Vector3 crashFloorRayBeginpos;
            crashFloorRayBeginpos = this.transform.position + new Vector3(0, m_CharacterController.height / 2, m_CharacterController.radius*3);

            // True means floor was found within 3 ahead. Without floor, the slide-to-fall clip plays.
            bool isFloorAhead = Physics.Raycast(crashFloorRayBeginpos, - this.transform.up, out crashFloorRay, crashFloorRaydistance, GetLevelObjectsLayerFlag());
            if (!isFloorAhead)
            {
                if (!GetComponent<Animation>().IsPlaying("Ground_Slide_to_Fall"))
                {
                    GetComponent<Animation>().CrossFade("Ground_Slide_to_Fall");
                }
            }
            else if (!GetComponent<Animation>().IsPlaying("GroundSlide"))
            {
                GetComponent<Animation>().Play("GroundSlide");
            }
            else
            {
                // Any tilt of the floor ahead ends the slide. A flat floor has a normal y of 1; a
                // 5° slope gives about 0.996, which is below 1 and unlocks.
                if (crashFloorRay.normal.y < 1.0f)
                {
                    m_PlayerStateMachine.CanChangeState = true;
                }
            }
            if (m_BufferedInput.CheckInput("GetHitShurikenGadget"))
            {
                m_FreezeTimer.StartTimer(0, 0.2f);
                foreach (AnimationState animationState in GetComponent<Animation>())
                {
                    animationState.speed = 0.0f;
                }
                m_booleansNeeded.m_didGetHitByShurikenWhileSlide = true;
                m_booleansNeeded.m_ShurikenHitSlideToStumble = true;
                // Pausing keeps the slide's time limit from running out during the freeze.
                m_GroundSlideTimer.PauseTimer(0);
            }
            m_shurikenAngle = 0.0f;
            EnableForcePunch();
            AllStateShurikenThrow();
            DropFreezeMine();
            DropBlackHole();
            if (m_BufferedInput.CheckInput("ForcePunchHit") || m_BufferedInput.CheckInput("ForcePunchGetHit") ||
                m_BufferedInput.CheckInput("Freeze") || m_BufferedInput.CheckInput("BlackHoleSuckIn") ||
                m_BufferedInput.CheckInput("GetHitMelee") || m_BufferedInput.CheckInput("GroundSlideHit"))
            {
                m_PlayerStateMachine.CanChangeState = true;
            }
        }
        else
        {
            if (m_FreezeTimer.IsTimeEnded(0))
            {
                foreach (AnimationState animationState in GetComponent<Animation>())
                {
                    animationState.speed = 1.0f;
                }
                m_booleansNeeded.m_didGetHitByShurikenWhileSlide = false;
                m_GroundSlideTimer.ResumeTimer(0);
            }
        }
    }
    /// <summary>
    /// Restores the capsule, queues "Forward" to resume running and resets the timer.
    /// </summary>
    private void EndGroundSlideState(State endingState, State newState)
    {
        m_CharacterController.height = m_DefaultCharacterControllerHeight;
        m_CharacterController.center = m_DefaultCharacterControllerCenter;
        m_BufferedInput.AddInput("Forward", 0.5f, 0.0f);
        m_GroundSlideTimer.ResetTimer(0);
        KaalAssSparkDisable();
    }
    #endregion

    #region All States GadgetFunctions
    /// <summary>
    /// Fires with the angle set by the current state's last update and counts the launch.
    /// </summary>
    public void SpawnShurikenGadget()
    {
        m_GadgetManager.parentGameObject = this.gameObject;
        m_GadgetManager.SpawnShuriken(m_shurikenAngle, m_NecessaryNodes.m_ShurikenLaunchNode, Gadgets.EvolutionStage.Stage1);
        m_objectiveStats.ShurikenTotallaunches++ ;
    }
    public void SpawnFreezeMineGadget()
    {
        m_GadgetManager.parentGameObject = this.gameObject;
        m_GadgetManager.SpawnFreezeMine(m_NecessaryNodes.m_ShurikenLaunchNode);
        m_booleansNeeded.m_IsFreezeMineGadgetDeployed = true;
        m_objectiveStats.FreezeMinelaunches++;
    }
    public void SpawnBlackHoleGadget()
    {
        m_booleansNeeded.m_IsBlackHoleGadgetDeployed = true;
        m_GadgetManager.parentGameObject = this.gameObject;
        m_GadgetManager.SpawnBlackHole(m_NecessaryNodes.m_BlackHoleLaunchNode);
        m_objectiveStats.BlackHolelaunches++;
    }
    #endregion

    #region Gadget Hit Gethit functions

    /// <summary>
    /// Counts the hit on this player's stats and a gadget hit for the opponent, and rewards the
    /// first player when the victim is the other one. It then locks the state while GetHit plays.
    /// </summary>
    private void BeginShurikenGadgetHitState(State prvState, State newState)
    {
        KaalAssSparkDisable();
        m_objectiveStats.ShurikenTotalHits++;
        if (!transform.tag.Contains("Player_1"))
        {
            GameGlobals.Get().player1Script.m_playerGratification.CallGratifyEvent("Hit", m_playerXPValue.ShurikenHitXP, false);
        }
        m_otherPlayer.GetComponent<Player>().m_objectiveStats.OpponentGadgetHit++;
        GetComponent<Animation>().Play("GetHit");
        // ClampForever holds the last frame while the clip time keeps advancing past its length,
        // which the "time >= length" tests rely on.
        GetComponent<Animation>()["GetHit"].wrapMode = WrapMode.ClampForever;
        m_Speed = 0.0f;
        m_UpSpeed = 0.0f;
        m_PlayerStateMachine.CanChangeState = false;
        m_booleansNeeded.m_FinishedGethit = false;
        m_booleansNeeded.m_StartRoll = false;
        m_booleansNeeded.m_isRecoveryOver = false;
		m_audio.ResetAudioEvenets();
		m_audio.playShurikenGetHit ();
    }
    /// <summary>
    /// On the ground: wait 0.1 s after GetHit, play the recovery clip, and at two thirds of
    /// recovery unlock and queue "Stumble". In the air: fall fast with a drift of 3 forward after
    /// the delay and stumble on landing.
    /// </summary>
    private void UpdateShurikengetHitState(State currState, float deltaTime)
    {
        if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_PlayerResetZone))
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
        if (m_BufferedInput.CheckInput("GetHitMelee"))
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
        if(m_CharacterController.isGrounded){
			if(GetComponent<Animation>()["GetHit"].time >= GetComponent<Animation>()["GetHit"].length){
				// Lerp clamps t to 1, so for a Roll clip of 1 s or more this sets speed straight
				// to 5.
				m_Speed = Mathf.Lerp(m_Speed, 5.0f, GetComponent<Animation>()["Roll"].length);
				if(m_booleansNeeded.m_FinishedGethit == false)
				{
					m_GadgetGethitTimer.StartTimer(0, 0.1f);
				}
				m_booleansNeeded.m_FinishedGethit = true;
			}
			if(m_booleansNeeded.m_FinishedGethit == true && m_GadgetGethitTimer.IsTimeEnded(0)){
				// With t clamped to 1, this is always 9.
				m_Speed = Mathf.Lerp(5.0f, 9.0f, 4.0f);
				if(m_booleansNeeded.m_isRecoveryOver == false && GetComponent<Animation>().IsPlaying("GetHit_Recovery")==false)
				{
					GetComponent<Animation>()["GetHit_Recovery"].blendMode = AnimationBlendMode.Blend;
					GetComponent<Animation>().Play("GetHit_Recovery");
				}
				if(GetComponent<Animation>()["GetHit_Recovery"].time >= GetComponent<Animation>()["GetHit_Recovery"].length - (GetComponent<Animation>()["GetHit_Recovery"].length / 3.0f)){
					m_booleansNeeded.m_isRecoveryOver = true;
				}
				if(m_booleansNeeded.m_isRecoveryOver){
					m_PlayerStateMachine.CanChangeState = true;
					m_BufferedInput.AddInput("Stumble", 0.5f, 0.0f);
				}
			}
			Vector3 characterForward =transform.forward.normalized*m_Speed;
			Vector3 fallDownSpeedVector = transform.up.normalized*m_Properties.m_PlayerFallDownSpeed;
			fallDownSpeedVector.x = 0;
			characterForward.x = 0;
			m_CharacterController.Move((characterForward+fallDownSpeedVector)* deltaTime);
		}else{
			if (GetComponent<Animation>()["GetHit"].time >= GetComponent<Animation>()["GetHit"].length){
				m_Speed = Mathf.Lerp(m_Speed, 5.0f, GetComponent<Animation>()["Roll"].length);
				if(m_booleansNeeded.m_FinishedGethit == false)
				{
					m_GadgetGethitTimer.StartTimer(0, 0.1f);
				}
				Vector3 characterForward = transform.forward.normalized*m_Speed;
                m_CharacterController.Move(characterForward * deltaTime);
				m_booleansNeeded.m_FinishedGethit = true;
			}
			if(m_booleansNeeded.m_FinishedGethit && m_GadgetGethitTimer.IsTimeEnded(0)){
				if(m_booleansNeeded.m_isRecoveryOver == false && GetComponent<Animation>().IsPlaying("GetHit_Recovery")==false)
				{
					GetComponent<Animation>()["GetHit_Recovery"].wrapMode = WrapMode.ClampForever;
					GetComponent<Animation>().Play("GetHit_Recovery");
				}
				if(GetComponent<Animation>()["GetHit_Recovery"].time >= GetComponent<Animation>()["GetHit_Recovery"].length - (GetComponent<Animation>()["GetHit_Recovery"].length / 3.0f)){
					m_booleansNeeded.m_isRecoveryOver = true;
				}
				if(m_booleansNeeded.m_isRecoveryOver){
					GetComponent<Animation>().CrossFade("Fall");
					 GetComponent<Animation>()["Fall"].blendMode = AnimationBlendMode.Blend;
				}
				Vector3 fallDown = transform.up.normalized*(m_Properties.m_PlayerFallDownSpeed+10.0f);
				Vector3 fallForward = transform.forward.normalized*3;
		        fallDown.x = 0;
				m_CharacterController.Move((fallDown+fallForward)*deltaTime);
				if(m_CharacterController.isGrounded){
					m_booleansNeeded.m_StartRoll = true;
				}
			}
		}
		if(m_booleansNeeded.m_StartRoll){
			m_PlayerStateMachine.CanChangeState = true;
			m_BufferedInput.AddInput("Stumble",0.5f,0);
		}
    }
    private void EndShurikenGetHitState(State endingState, State newState)
    {
        m_GadgetGethitTimer.ResetTimer(0);
    }

    /// <summary>
    /// Queues "Forward" at once, so the next pass can resume running.
    /// </summary>
    private void BeginBulletgetHitState(State prvState, State newState)
    {
        KaalAssSparkDisable();   
        m_BufferedInput.AddInput("Forward", 0.5f, 0.0f);
    }
    private void UpdateBulletgetHitState(State currState, float deltaTime)
    {
        if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_PlayerResetZone))
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
    }
    private void EndBulletgetHitState(State endingState, State newState)
    {

    }

    /// <summary>
    /// Freezes every clip for 0.1 s, then restores them, unlocks and queues "Stumble".
    /// </summary>
    private void BeginMeleegetHitState(State prvState, State newState)
    {
        KaalAssSparkDisable();
        m_PlayerStateMachine.CanChangeState = false;
        m_FreezeTimer.StartTimer(0, 0.1f);
        foreach (AnimationState animationState in GetComponent<Animation>())
        {
            animationState.speed = 0.0f;
        }
    }
    private void UpdateMeleegetHitState(State currState, float deltaTime)
    {
        if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_PlayerResetZone))
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
        if (m_FreezeTimer.IsTimeEnded(0))
        {
            foreach (AnimationState animationState in GetComponent<Animation>())
            {
                animationState.speed = 1.0f;
            }
            m_PlayerStateMachine.CanChangeState = true;
            m_BufferedInput.AddInput("Stumble", 0.5f, 0.0f);
        }
    }
    private void EndMeleegetHitState(State endingState, State newState)
    {
    
    }
    /// <summary>
    /// Plays Stumble blended and locks for up to 0.8 s.
    /// </summary>
    private void BeginStumbleState(State prvState, State newState)
    {
        KaalAssSparkDisable();
        GetComponent<Animation>().CrossFade("Stumble");
        GetComponent<Animation>()["Stumble"].blendMode = AnimationBlendMode.Blend;
        m_stumbleLoopingTimer.StartTimer(0, 0.8f);
        m_PlayerStateMachine.CanChangeState = false;
		m_audio.ResetAudioEvenets();
    }
    private void UpdateStumbleState(State currState, float deltaTime)
    {
        if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_PlayerResetZone))
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
        if (hasDonePodiumFinish == true || IsPlayerDisConnectedOnlineInPVP() || (m_booleansNeeded.m_RunOutOfTime == true) || IsPlayerDisConnectedOfflineInPVP())
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
        RaycastHit stumbleRay;
        float stumbleRayDistance = 0.5f;
        float stumbleRayFactor = m_CharacterController.height / 2.0f;
        // The ray starts 0.5 beyond the capsule's front at a quarter height, so a wall within 1
        // unit plus the radius ends the stumble early.
        Vector3 stumbleRayBeginPos = this.transform.position + new Vector3(0, stumbleRayFactor - (stumbleRayFactor / 2.0f), m_CharacterController.radius+0.5f);
        Debug.DrawLine(stumbleRayBeginPos, stumbleRayBeginPos + this.transform.forward * stumbleRayDistance, Color.red);
        bool wallInFront = Physics.Raycast(stumbleRayBeginPos, this.transform.forward, out stumbleRay, stumbleRayDistance, GetLevelObjectsLayerFlag());

        if (wallInFront)
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
        else if (m_stumbleLoopingTimer.IsTimeEnded(0))
        {            
            m_PlayerStateMachine.CanChangeState = true;          
        }
        // Lerp clamps t to 1, so stumble speed is always 9.
        m_Speed = Mathf.Lerp(5.0f, 9.0f, 2.0f);
		Vector3 characterForward =transform.forward.normalized*m_Speed;
		Vector3 fallDownSpeedVector = transform.up.normalized*m_Properties.m_PlayerFallDownSpeed;
		characterForward.x = 0;
		fallDownSpeedVector.x = 0;
		m_CharacterController.Move((characterForward+fallDownSpeedVector)* deltaTime);
    }
    private void EndStumbleState(State endingState, State newState)
    {
        m_stumbleLoopingTimer.ResetTimer(0);
    }

    /// <summary>
    /// Locks and starts the punch clip, counts the launch, and marks the gadget as this player's
    /// own and deployed until EndForcepunchState.
    /// </summary>
    private void BeginForcepunchState(State prvState, State newState)
    {
        KaalAssSparkDisable();
        m_PlayerStateMachine.CanChangeState = false;
        m_UpSpeed = m_Properties.m_PlayerJumpSpeed;
        m_booleansNeeded.m_pauseForcePunch = false;
        if (!GetComponent<Animation>().IsPlaying("ForcePoseToPunch"))
        {
            GetComponent<Animation>().CrossFade("ForcePoseToPunch");
        }
		m_audio.ResetAudioEvenets();
        m_objectiveStats.ForcePunchlaunches++;
        m_booleansNeeded.m_IsMyGadget = true;
        m_booleansNeeded.m_IsWithinGadget = true;
        m_booleansNeeded.m_IsForcePunchGadgetDeployed = true;
    }

    private void UpdateForcepunchState(State currState, float deltaTime)
    {
        Vector3 characterUp = transform.up.normalized;
        characterUp.x = 0;
        // At length/2.7 the clip is held for 0.12 s; for a 1.35 s clip the hold starts at 0.5 s.
        // The guard flag makes the hold happen once.
        if (GetComponent<Animation>()["ForcePoseToPunch"].time >= GetComponent<Animation>()["ForcePoseToPunch"].length / 2.7f && (m_booleansNeeded.m_pauseForcePunch == false))
        {
            GetComponent<Animation>()["ForcePoseToPunch"].speed = 0.0f;
            m_ForcePunchPoseTimer.ResetTimer(0);
            m_ForcePunchPoseTimer.StartTimer(0, 0.12f);
            m_booleansNeeded.m_pauseForcePunch = true;
        }
        if (m_booleansNeeded.m_pauseForcePunch && m_ForcePunchPoseTimer.IsTimeEnded(0))
        {
            GetComponent<Animation>()["ForcePoseToPunch"].speed = 1.0f;
        }
        // At the clip's end it unlocks and queues "Forward".
        if (GetComponent<Animation>()["ForcePoseToPunch"].time >= GetComponent<Animation>()["ForcePoseToPunch"].length)
        {
            m_PlayerStateMachine.CanChangeState = true;
            m_BufferedInput.AddInput("Forward", 0.5f, 0.0f);
        }
    }
    private void EndForcepunchState(State endingState, State newState)
    {
        m_booleansNeeded.m_IsWithinGadget = false;
        m_booleansNeeded.m_IsMyGadget = false;
        m_booleansNeeded.m_IsForcePunchGadgetDeployed = false;
        m_ForcePunchPoseTimer.ResetTimer(0);
        m_SFXsoundManager.StopSFX(m_SFXsoundManager.m_SfxForcePunchCarry_ac);
    }

    /// <summary>
    /// Counts the hit on this player's stats and a gadget hit for the opponent, and rewards the
    /// first player when the victim is the other one. It starts a rising lift at 10 and locks.
    /// </summary>
    private void BeginForcepunchGetHitState(State prvState, State newState)
    {     
        KaalAssSparkDisable();   
        m_objectiveStats.ForcePunchTotalHits++;
        if (!transform.tag.Contains("Player_1"))
        {
            GameGlobals.Get().player1Script.m_playerGratification.CallGratifyEvent("Hit", m_playerXPValue.ForcePunchXP, false);
        }
        m_otherPlayer.GetComponent<Player>().m_objectiveStats.OpponentGadgetHit++;
        GetComponent<Animation>().CrossFade("GetHit");
        GetComponent<Animation>()["GetHit"].wrapMode = WrapMode.ClampForever;
        m_Speed = 0.0f;
        m_UpSpeed = 10;
        m_PlayerStateMachine.CanChangeState = false;
        m_booleansNeeded.m_FinishedGethit = false;
        m_booleansNeeded.m_StopFollowingPlayer = true;
        m_booleansNeeded.m_canFallDown = false;
        m_audio.ResetAudioEvenets();
    }

    private void UpdateForcepunchGetHitState(State currState, float deltaTime)
    {
        if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_PlayerResetZone))
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
        if (GetComponent<Animation>().IsPlaying("GetHit"))
        {
            if (GetComponent<Animation>()["GetHit"].time >= GetComponent<Animation>()["GetHit"].length)
            {
                if (m_booleansNeeded.m_FinishedGethit == false)
                {
                    m_GadgetGethitTimer.StartTimer(0, 0.4f);              //Speed of the recovery clip
                }

                m_booleansNeeded.m_FinishedGethit = true;
            }
            else
            {
                // While GetHit plays, the player is pulled toward the opponent's wrist bone, 0.8
                // further along z, at 0.5 units per frame.
                Vector3 Temp = m_NecessaryNodes.m_ForcePunchGetHitAnimationSnapNode.position;
                Temp.z += 0.8f;
                MoveTo(transform.position, Temp, 0.5f);
            }
        }
        if (m_booleansNeeded.m_FinishedGethit && m_GadgetGethitTimer.IsTimeEnded(0))
        {
            if (m_booleansNeeded.m_canFallDown == false)
            {
                // The lift eases toward 20 with t = 4 × deltaTime. At 60 fps each frame closes
                // about 6.7% of the gap, so going from 10 to 19 takes about 33 frames. The Move
                // doubles the value.
                if (m_UpSpeed >= 19.0f)
                {
                    m_booleansNeeded.m_canFallDown = true;
                }

                else
                {
                    m_UpSpeed = Mathf.Lerp(m_UpSpeed, 20.0f, Time.deltaTime * 4.0f);
                    m_UpSpeed = Mathf.Clamp(m_UpSpeed, 0.0f, 20.0f);
                    m_Speed = Mathf.Lerp(m_Speed, 9.0f, Time.deltaTime * 10.0f);
                    m_Speed = Mathf.Clamp(m_Speed, 0.0f, 9.0f);
                    Vector3 characterUp1 = transform.up.normalized * m_UpSpeed * 2;
                    characterUp1.x = 0;
                    characterUp1.z = 0;
                    Vector3 characterForward1 = transform.forward.normalized;
                    characterForward1.y = 0;
                    characterForward1.x = 0;
                    characterForward1.z = characterForward1.z * m_Speed;
                    m_CharacterController.Move((characterUp1) * deltaTime);
                }
            }
            else
            {
                // At the top, the player falls with Stumble until grounded, then queues "Forward"
                // and unlocks.
                if (!GetComponent<Animation>().IsPlaying("Stumble"))
                {
                    GetComponent<Animation>().Play("Stumble");
                }
                Vector3 characterUp = transform.up.normalized;
                m_UpSpeed = Mathf.MoveTowards(m_UpSpeed, m_Properties.m_PlayerFallDownSpeed, Time.deltaTime * 50.0f);
                characterUp = characterUp * m_UpSpeed;
                characterUp.x = 0;
                characterUp.z = 0;
                m_CharacterController.Move(characterUp * deltaTime);
                if (m_CharacterController.isGrounded)
                {
                     m_BufferedInput.AddInput("Forward", 0.5f, 0.0f);
                    m_PlayerStateMachine.CanChangeState = true;
                }

            }
        }
    }
    private void EndForcepunchGetHitState(State endingState, State newState)
    {        
    }

    /// <summary>
    /// Counts the hit on this player's stats and a gadget hit for the opponent, rewards the first
    /// player when the victim is the other one, and freezes every clip for m_FreezeTime. The first
    /// player also sees the frost overlay fade in.
    /// </summary>
    private void BeginFreezeState(State prvState, State newState)
    {
        KaalAssSparkDisable();   
        m_objectiveStats.FreezeMineTotalHits++;
        if (!transform.tag.Contains("Player_1"))
        {
            GameGlobals.Get().player1Script.m_playerGratification.CallGratifyEvent("Hit", m_playerXPValue.FreezeMineXP, false);
        }
        m_otherPlayer.GetComponent<Player>().m_objectiveStats.OpponentGadgetHit++;
        m_PlayerStateMachine.CanChangeState = false;
        m_FreezeTimer.StartTimer(0, m_FreezeTime);
        foreach (AnimationState animationState in GetComponent<Animation>())
        {
            animationState.speed = 0.0f;
        }
		m_audio.ResetAudioEvenets();

        if(gameObject.tag == "Player_1")
        {
            HUD_OverlaySize.Instance.gameObject.SetActive(true);
            HUD_OverlaySize.Instance.FadeIn(0.1f);
        }
    }
    private void UpdateFreezeState(State currState, float deltaTime)
    {
        // The overlay fade-out is requested once, since the phase becomes FadeOut afterwards.
        if (gameObject.tag == "Player_1" && HUD_OverlaySize.Instance.phase != OverlayPhase.eOS_FadeOut)
        {
            HUD_OverlaySize.Instance.FadeOut(m_FreezeTime);
        }
        if (m_FreezeTimer.IsTimeEnded(0))
        {
            foreach (AnimationState animationState in GetComponent<Animation>())
            {
                animationState.speed = 1.0f;
            }
            m_PlayerStateMachine.CanChangeState = true;
        }
    }
    private void EndFreezeState(State endingState, State newState)
    {

    }

    /// <summary>
    /// Counts the hit on this player's stats and a gadget hit for the opponent, and rewards the
    /// first player when the victim is the other one. It locks, and a vault or slide is rewound by
    /// playing its clip backwards. From any other state it plays Stumble alone.
    /// </summary>
    private void BeginBlackHoleSuckInState(State prvState, State newState)
    {
        KaalAssSparkDisable();
        m_objectiveStats.BlackHoleTotalHits++;
        if (!transform.tag.Contains("Player_1"))
        {
            GameGlobals.Get().player1Script.m_playerGratification.CallGratifyEvent("Hit", m_playerXPValue.BlackHoleXP, false);
        }
        m_otherPlayer.GetComponent<Player>().m_objectiveStats.OpponentGadgetHit++;
        m_booleansNeeded.m_hasVoidDestroyed = false;
        m_PlayerStateMachine.CanChangeState = false;
        if (prvState.ID == m_AllStates[(int)PlayerStates.ePS_Vault].ID)
        {
            GetComponent<Animation>()["Vault1"].speed = -1;
        }
        else if (prvState.ID == m_AllStates[(int)PlayerStates.ePS_GroundSlide].ID)
        {
            GetComponent<Animation>()["GroundSlide"].speed = -1;
        }
        else
        {
            GetComponent<Animation>().Play("Stumble", PlayMode.StopAll);
        }
    }
    private void UpdateBlackHoleSuckInState(State currState, float deltaTime)
    {
        if (m_PlayerFlag.CheckFlag((uint)PlayerFlags.ePF_PlayerResetZone))
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
        if (GetComponent<Animation>().IsPlaying("Vault1"))
        {
            // When the rewound clip nears its start, LeapForward takes over.
            if (GetComponent<Animation>()["Vault1"].time < 0.1f && GetComponent<Animation>().IsPlaying("LeapForward") == false)
            {
                GetComponent<Animation>().Play("LeapForward", PlayMode.StopAll);
            }
        }
        else if (GetComponent<Animation>().IsPlaying("GroundSlide") && GetComponent<Animation>()["GroundSlide"].time < 0.1f && GetComponent<Animation>().IsPlaying("LeapForward") == false)
        {
            GetComponent<Animation>().Play("LeapForward", PlayMode.StopAll);
        }
        // The player is pulled toward 1.5 below the black hole at 3 units per second until within
        // 1 unit. When m_hasVoidDestroyed is set, the position is cleared and the state unlocks.
        Vector3 Temp = m_blackHolePosition;
        Temp.y -= 1.5f;
        if (Vector3.Distance(this.transform.position, Temp) > 1.0f)
        {
            MoveTo(this.transform.position, Temp, deltaTime * 3);
        }
        if (m_booleansNeeded.m_hasVoidDestroyed == true)
        {
            m_blackHolePosition = Vector3.zero;
            m_PlayerStateMachine.CanChangeState = true;
        }
    }
    private void EndBlackHoleSuckInState(State endingState, State newState)
    {

    }


    #endregion

    #region PartialAnimationSetup

    /// <summary>
    /// Puts the throw, punch-pose, mine and black-hole clips on layer 1, limited to their mixing
    /// bones, so they play over the body motion of layer 0. The black-hole drop reuses the
    /// freeze-mine bone.
    /// </summary>
    public void PartialAnimationSetup()
    {
        AnimationState shurikenthrowPartial = GetComponent<Animation>()["ShurikenThrow"];
        Transform shurikenthrowMixingTransform = m_NecessaryNodes.m_ShurikenLaunchPartialAnimationNode;
        shurikenthrowPartial.AddMixingTransform(shurikenthrowMixingTransform);
        shurikenthrowPartial.layer = 1;
        shurikenthrowPartial.wrapMode = WrapMode.Once;
        shurikenthrowPartial.weight = 0.4f;
        AnimationState shurikenthrowIdlePartial = GetComponent<Animation>()["ShurikenThrow_Idle"];
        Transform shurikenthrowIdleMixingTransform = m_NecessaryNodes.m_ShurikenLaunchIdlePartialAnimationNode;
        shurikenthrowIdlePartial.AddMixingTransform(shurikenthrowIdleMixingTransform);
        shurikenthrowIdlePartial.layer = 1;
        shurikenthrowIdlePartial.wrapMode = WrapMode.Once;
        shurikenthrowIdlePartial.blendMode = AnimationBlendMode.Blend;
        shurikenthrowIdlePartial.weight = 0.4f;

        AnimationState forcepunchPartial = GetComponent<Animation>()["ForcePunchPose"];
        Transform forcepunchMixingTr = m_NecessaryNodes.m_ForcePunchCarryPartialAnimationNode;
        forcepunchPartial.AddMixingTransform(forcepunchMixingTr, true);
        forcepunchPartial.layer = 1;
        forcepunchPartial.blendMode = AnimationBlendMode.Blend;
        forcepunchPartial.wrapMode = WrapMode.Loop;
        forcepunchPartial.weight = 1.0f;

        AnimationState freezeminePartial = GetComponent<Animation>()["FreezeMineDrop"];
        Transform freezeminePartialMixT = m_NecessaryNodes.m_FreezeMineThrowPartialAnimNode;
        freezeminePartial.AddMixingTransform(freezeminePartialMixT, true);
        freezeminePartial.layer = 1;
        freezeminePartial.blendMode = AnimationBlendMode.Blend;
        freezeminePartial.wrapMode = WrapMode.Once;
        freezeminePartial.weight = 1.0f;

        AnimationState BlackHolePartial = GetComponent<Animation>()["BlackHoleDrop"];
        Transform BlackHoleMixT = m_NecessaryNodes.m_FreezeMineThrowPartialAnimNode;
        BlackHolePartial.AddMixingTransform(BlackHoleMixT, true);
        BlackHolePartial.layer = 1;
        BlackHolePartial.blendMode = AnimationBlendMode.Blend;
        BlackHolePartial.wrapMode = WrapMode.Once;
        BlackHolePartial.weight = 1.0f;
    }
    /// <summary>
    /// Finds the opponent from this object's name and the play mode, then stores the opponent's
    /// right-wrist bone as the force-punch snap target. If any bone in the path is missing, the
    /// chain throws a NullReferenceException.
    /// </summary>
    public void NodeSetUps()
    {
        GameObject opponentPlayer =null;
        if (GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvB)
        {
            if (this.gameObject.name.Contains("Player1"))
            {
                opponentPlayer = GameGlobals.Get().player2Script.gameObject;
            }
            else if (this.gameObject.name.Contains("Player2"))
            {
                opponentPlayer = GameGlobals.Get().player1Script.gameObject;
            }
        }
        else if(GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvP)
        {
            if (this.gameObject.name.Contains("Player1"))
            {
                opponentPlayer = GameGlobals.Get().player2Script.gameObject;
            }
            else if (this.gameObject.name.Contains("Player2")|| this.gameObject.name.Contains("P2_Ghost"))
            {
                opponentPlayer = GameGlobals.Get().player1Script.gameObject;
            }
        }
        if (opponentPlayer != null)
        {
            m_NecessaryNodes.m_ForcePunchGetHitAnimationSnapNode = opponentPlayer.transform.Find("Root_J").FindChild("Spline_01_J").FindChild("Spline_02_J").FindChild("Chest_J").FindChild("R_Clavicle_J").FindChild("R_Shoulder_J").FindChild("R_Elbow_J").FindChild("R_Wrist_J");
        }
    }
    #endregion
    /// <summary>
    /// Consumes one throw command. In Idle it plays the idle variant, and elsewhere the running
    /// throw, unless that clip already plays.
    /// </summary>
    public void ThrowShuriken()
    {     
        if (m_BufferedInput.CheckInput("UseShurikenGadget"))
        {
            m_BufferedInput.RemoveInput("UseShurikenGadget");
            if (m_PlayerStateMachine.CurrentState != m_AllStates[(int)PlayerStates.ePS_Idle].ID)
            {
                if (!GetComponent<Animation>().IsPlaying("ShurikenThrow"))
                {
                    GetComponent<Animation>().Play("ShurikenThrow");
                }
            }
            else
            {
                if (!GetComponent<Animation>().IsPlaying("ShurikenThrow_Idle"))
                {
                    GetComponent<Animation>().Play("ShurikenThrow_Idle");
                }
            }
        }
    }
    public void ThrowShurikenLevel2()
    {
        if (m_BufferedInput.CheckInput("UseShurikenGadgetLevel2"))
        {
            m_BufferedInput.RemoveInput("UseShurikenGadgetLevel2");
            if (m_PlayerStateMachine.CurrentState != m_AllStates[(int)PlayerStates.ePS_Idle].ID)
            {
                if (!GetComponent<Animation>().IsPlaying("ShurikenThrowMultiple"))
                {
                    GetComponent<Animation>().Play("ShurikenThrowMultiple");
                }
            }
            else
            {
                if (!GetComponent<Animation>().IsPlaying("ShurikenThrowMultipleIdle"))
                {
                    GetComponent<Animation>().Play("ShurikenThrowMultipleIdle");
                }
            }
        }
    }
    public void ThrowShurikenLevel3()
    {
        if (m_BufferedInput.CheckInput("UseShurikenGadgetLevel3"))
        {
            m_BufferedInput.RemoveInput("UseShurikenGadgetLevel3");
            if (m_PlayerStateMachine.CurrentState != m_AllStates[(int)PlayerStates.ePS_Idle].ID)
            {
                if (!GetComponent<Animation>().IsPlaying("ShurikenThrow"))
                {
                    GetComponent<Animation>().Play("ShurikenThrow");
                }
            }
            else
            {
                if (!GetComponent<Animation>().IsPlaying("ShurikenThrow_Idle"))
                {
                    GetComponent<Animation>().Play("ShurikenThrow_Idle");
                }
            }
        }
    }

    /// <summary>
    /// Only the level-1 throw is handled from states.
    /// </summary>
    public void AllStateShurikenThrow()
    {
        ThrowShuriken();
    }
    /// <summary>
    /// Consumes one mine command and plays the drop clip unless it already plays.
    /// </summary>
    public void DropFreezeMine()
    {
        if (m_BufferedInput.CheckInput("UseFreezeMineGadget"))
        {
            m_BufferedInput.RemoveInput("UseFreezeMineGadget");
            if (!GetComponent<Animation>().IsPlaying("FreezeMineDrop"))
            {
                GetComponent<Animation>().Play("FreezeMineDrop");
            }
        }
    }
    public void DropBlackHole()
    {
        if (m_BufferedInput.CheckInput("UseBlackHoleGadget"))
        {
            m_BufferedInput.RemoveInput("UseBlackHoleGadget");
            if (!GetComponent<Animation>().IsPlaying("BlackHoleDrop"))
            {
                GetComponent<Animation>().Play("BlackHoleDrop");
            }
        }
    }
    /// <summary>
    /// Consumes one punch command and spawns the carried punch. m_CanHitOpponent starts false, and
    /// the carry pose and particle switch on.
    /// </summary>
    public void EnableForcePunch()
    {
        if (m_BufferedInput.CheckInput("Forcepunch"))
        {
            m_BufferedInput.RemoveInput("Forcepunch");
            m_booleansNeeded.m_CanHitOpponent = false;
            m_GadgetManager.parentGameObject = this.gameObject;
            m_GadgetManager.SpawnForcePunch();
            isCarryingForcePunch = true;
            EnableForcePunchParicle();
        }
    }
    public void DisableForcePunch()
    {
        isCarryingForcePunch = false;
        DisableForcePunchParicle();
        GetComponent<Animation>().Stop("ForcePunchPose");
    }

    /// <summary>
    /// The carry pose plays only in Run and not during InclinedSlide; it stops in every other case.
    /// </summary>
    private void ForcePunchParticleAndAnimationHandler()
    {
        if (isCarryingForcePunch)
        {
            if (PlayerCurrentState == (uint)Player.PlayerStates.ePS_Run && GetComponent<Animation>().IsPlaying("InclinedSlide")==false)
            {
                if (!GetComponent<Animation>().IsPlaying("ForcePunchPose"))
                {
                    GetComponent<Animation>().Play("ForcePunchPose", AnimationPlayMode.Mix);
                }
            }
            else
            {
                GetComponent<Animation>().Stop("ForcePunchPose");
            }
        }
    }
    /// <summary>
    /// distance is not a rate. Callers scale it by deltaTime themselves when they need that.
    /// </summary>
    public void MoveTo(Vector3 pos1, Vector3 pos2, float distance)
    {
        // Unity's Normalize leaves a zero vector when both points coincide, so no movement happens
        // then.
        Vector3 direction = pos2 - pos1;
        direction.Normalize();
        m_CharacterController.Move(direction * distance);
    }
	
	/// <summary>
	/// Compares z positions against the opponent's, outside both players' intro and outro, and
	/// counts a pass from behind to ahead. The first player also gets a reward.
	/// </summary>
	private void OverTake(){

		if (m_otherPlayer != null) {
			Player opponent = m_otherPlayer.GetComponent<Player>();
			if(opponent.m_PlayerStateMachine.CurrentState != (uint)PlayerStates.ePS_PlayerIntro && opponent.m_PlayerStateMachine.CurrentState != (uint)PlayerStates.ePS_PlayerOutro){
				float aheadThresholdZ = m_otherPlayer.transform.position.z+m_minimumDistance;
				float behindThresholdZ = m_otherPlayer.transform.position.z-m_minimumDistance;
				
					if(gameObject.transform.position.z >= aheadThresholdZ)
				{
					objectTrackOvertake = Overtake.IsAhead;		
				}
					else if(behindThresholdZ >= gameObject.transform.position.z)
				{
					objectTrackOvertake = Overtake.IsBehind;	
				}
				
				if (prevobjectTrackOvertake == Overtake.IsBehind && objectTrackOvertake == Overtake.IsAhead)
				{
					m_objectiveStats.NumberOfOvertakes++;
					if(transform.tag.Contains("Player_1"))
					{
                        m_playerGratification.CallGratifyEvent("OVERTAKE", m_playerXPValue.OvertakingOpponenetXP, false);
					}
				}
				
				prevobjectTrackOvertake = objectTrackOvertake; 
			}
			}else{
				Debug.LogWarning("Only one player in the scene");
				return;
			}
	}

	private void DistanceRun(){
        // Distance is the z offset from the start marker and may be negative.
        if (m_startPoint != null) {
			m_objectiveStats.DistanceRan = gameObject.transform.position.z - m_startPoint.transform.position.z;
        }
	}
	
	/// <summary>
	/// Only whole seconds count, since the cast applies before % and /. For 125.7 s, the seconds
	/// are 125 % 60 = 5 and the minutes are 125 / 60 = 2.
	/// </summary>
	private void CalculateLevelTime(){
		if (m_timerComponent.raceStart == true) {
			m_LevelTime += Time.deltaTime;
			m_LevelTimeSeconds = (int)m_LevelTime % 60;
			m_LevelTimeMinutes = (int)m_LevelTime / 60;
		}
	}
	
	private void CalculateEnemyTakeDowns(){
		m_objectiveStats.TotalEnemyTakeDowns = m_objectiveStats.TotalEnemyGadgetTakeDowns + m_objectiveStats.TotalEnemyMeleeTakeDowns;
	}


	/// <summary>
	/// Adds overtakes, gadget hits, thug takedowns, wins and losses, each times its XP value from
	/// PlayerXPValue.
	/// </summary>
	private int TotalXPEarnedInLevel(){
		int totalXPEarned = 0;
		totalXPEarned += m_objectiveStats.NumberOfOvertakes*m_playerXPValue.OvertakingOpponenetXP;
		totalXPEarned += GetTotalGadgetXP();
		totalXPEarned += m_objectiveStats.TotalEnemyGadgetTakeDowns*m_playerXPValue.GadgetHitThugXP;
		totalXPEarned += m_objectiveStats.TotalEnemyMeleeTakeDowns*m_playerXPValue.ThugMeleeTakeDownXP;
		totalXPEarned += m_objectiveStats.MatchesWon*m_playerXPValue.WinRace;
		totalXPEarned += m_objectiveStats.MatchesLost*m_playerXPValue.LoseRace;
		return totalXPEarned;
	}
	
	/// <summary>
	/// The hit counts used here are the ones the get-hit Begin methods increment on this same
	/// player.
	/// </summary>
	private int GetTotalGadgetXP(){
		int totalShurikenHitXP = m_objectiveStats.ShurikenTotalHits*m_playerXPValue.ShurikenHitXP;
		int totalForePunchHitXP = m_objectiveStats.ForcePunchTotalHits*m_playerXPValue.ForcePunchXP;
		int totalFreezeMineHitXP = m_objectiveStats.FreezeMineTotalHits*m_playerXPValue.FreezeMineXP;
		int totalBlackHoleXP = m_objectiveStats.BlackHoleTotalHits*m_playerXPValue.BlackHoleXP;
		
		return totalShurikenHitXP+totalForePunchHitXP+totalFreezeMineHitXP+totalBlackHoleXP;
	}
	
	/// <summary>
	/// Zeroes only the counters that feed the XP sums, so crystals, distance and launch counts keep
	/// their values.
	/// </summary>
	private void ResetTotalXPEarnedInLevel(){
		m_objectiveStats.ShurikenTotalHits = 0;
		m_objectiveStats.ForcePunchTotalHits = 0;
		m_objectiveStats.FreezeMineTotalHits = 0;
		m_objectiveStats.BlackHoleTotalHits = 0;
		m_objectiveStats.NumberOfOvertakes = 0;
		m_objectiveStats.OpponentGadgetHit = 0;
		m_objectiveStats.TotalEnemyGadgetTakeDowns = 0;
		m_objectiveStats.TotalEnemyMeleeTakeDowns = 0;
		m_objectiveStats.MatchesWon = 0;
		m_objectiveStats.MatchesLost = 0;
	}
	
	/// <summary>
	/// Uses the first player's level: 3000 × 1.07^(level − 1). Level 1 or below gives 3000, and
	/// level 3 gives 3000 × 1.1449 ≈ 3434.
	/// </summary>
	private int GetCurrentXPlevelValue(){
		float xpValue = 3000.0f;
		float xpFactor = 1.07f;
		int currentPlayerXP_Level = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_XP_Total];
		for (int i = 1; i < currentPlayerXP_Level; i++) {
			xpValue = xpValue * xpFactor;
		}
		return (int)xpValue;
	}

	private void CalculateXP_LevelUP(){
		// m_CalculatedXp gates the whole loop. Once it is true, later calls from the outro only
		// refresh the scorecard fields and never add XP again. The stats are the first player's,
		// so only the Player_1 object adds XP to them.
		int xpEarnedInLevel = TotalXPEarnedInLevel();
		// For example, at level 1 with a bar of 2800 and 500 earned: 3300 ≥ 3000 gives level 2
		// with a bar of 300. The next pass needs 3210, and 300 falls short, so the bar stays at
		// 300 and the loop ends.
		while(m_booleansNeeded.m_CalculatedXp == false && gameObject.tag.Contains ("Player_1")) {
			int currentLevelXPvalue = GetCurrentXPlevelValue ();
			int currentPlayerXP = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_XPBar];
            // Only the first pass adds this race's XP; later passes carry the overflow.
            int tempXPstorage = currentPlayerXP + xpEarnedInLevel;
            xpEarnedInLevel = 0;
            if (tempXPstorage >= currentLevelXPvalue) {
                GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_XP_Total]++;
                int xpRemaining = tempXPstorage - currentLevelXPvalue;
                GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_XPBar] = xpRemaining;
			} else {
                GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_XPBar] = tempXPstorage;
                m_booleansNeeded.m_CalculatedXp = true;
				//sending updated data to the server
				UpdateStatsToServer();
				// Clears the per-race counters once UpdateStatsToServer has used them.
				ResetTotalXPEarnedInLevel();
			}
		}
		//assigns data to scorecard
		m_playerScoreCardData.XPbar = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_XPBar];
		m_playerScoreCardData.XP = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_XP_Total];
	}
	
	/// <summary>
	/// For the first player only, it adds this race to the lifetime, daily and monthly totals,
	/// stamps today as the last played day, sends the scorecard values in multiplayer modes and
	/// saves.
	/// </summary>
	private void UpdateStatsToServer(){

		if (!gameObject.tag.Contains ("Player_1"))
						return;
		Debug.LogWarning (" :: Executing UpdateStatsToServer() function...............................................");
		//calculates total stats
        GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_DistanceRun_Total] += (int)m_objectiveStats.DistanceRan;
        GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_Overtakes_Total] += m_objectiveStats.NumberOfOvertakes;
        GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_MatchesWon_Total] += m_objectiveStats.MatchesWon;
        GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_OpponentsHitWithGadgets_Total] += m_objectiveStats.OpponentGadgetHit;
        GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_AI_Takedowns_Total] += m_objectiveStats.TotalEnemyTakeDowns;
        GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsCollected_Total] += m_objectiveStats.IxvoriaCrystalCollected;
        GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsCollected_Total] += m_objectiveStats.TalviliaCrystalCollected * 2;
        GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total] += m_objectiveStats.IxvoriaCrystalCollected;
        GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total] += m_objectiveStats.TalviliaCrystalCollected * 2;
        GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_MatchesPlayed_Total] += m_objectiveStats.MatchesPlayed;
		
		//calculates daily stats
		if (GameGlobals.Get().lastPlayedDay.CompareTo(System.DateTime.Today) == 0) {
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalDistance_daily] += (int)m_objectiveStats.DistanceRan;
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalOvertakes_daily] += m_objectiveStats.NumberOfOvertakes;
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalMatchesWon_daily] += m_objectiveStats.MatchesWon;
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalOpponentsHit_daily] += m_objectiveStats.OpponentGadgetHit;
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalAITakeDowns_daily] += m_objectiveStats.TotalEnemyTakeDowns;
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalKrystals_daily] += m_objectiveStats.IxvoriaCrystalCollected;
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalKrystals_daily] += m_objectiveStats.TalviliaCrystalCollected * 2;
        } else {
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalDistance_daily] = (int)m_objectiveStats.DistanceRan;
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalOvertakes_daily] = m_objectiveStats.NumberOfOvertakes;
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalMatchesWon_daily] = m_objectiveStats.MatchesWon;
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalOpponentsHit_daily] = m_objectiveStats.OpponentGadgetHit;
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalAITakeDowns_daily] = m_objectiveStats.TotalEnemyTakeDowns;
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalKrystals_daily] = m_objectiveStats.IxvoriaCrystalCollected;
        }

        //calculates monthly stats
        if (GameGlobals.Get().lastPlayedDay.Month == System.DateTime.Today.Month) {
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalDistance_monthly] += (int)m_objectiveStats.DistanceRan;
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalOvertakes_monthly] += m_objectiveStats.NumberOfOvertakes;
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalMatchesWon_monthly] += m_objectiveStats.MatchesWon;
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalOpponentsHit_monthly] += m_objectiveStats.OpponentGadgetHit;
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalAITakeDowns_monthly] += m_objectiveStats.TotalEnemyTakeDowns;
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalKrystals_monthly] += m_objectiveStats.IxvoriaCrystalCollected;
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalKrystals_monthly] += m_objectiveStats.TalviliaCrystalCollected * 2;
        } else {
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalDistance_monthly] = (int)m_objectiveStats.DistanceRan;
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalOvertakes_monthly] = m_objectiveStats.NumberOfOvertakes;
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalMatchesWon_monthly] = m_objectiveStats.MatchesWon;
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalOpponentsHit_monthly] = m_objectiveStats.OpponentGadgetHit;
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalAITakeDowns_monthly] = m_objectiveStats.TotalEnemyTakeDowns;
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_totalKrystals_monthly] = m_objectiveStats.IxvoriaCrystalCollected;
        }

        //updates player last played date
        GameGlobals.Get().lastPlayedDay = System.DateTime.Today;

        Debug.LogWarning(":: Play Mode : " + GameGlobals.Get().PlayMode + " Time taken to finish match :: Mintues : " + m_objectiveStats.TimeTakenTOFinishTrack.minutes + " :: Seconds : " + m_objectiveStats.TimeTakenTOFinishTrack.seconds);
        if (GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvP || GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvB)
        {
            string instanceLogMessage = MultiplayerGameManager.Instance != null ? "Not null." : "Null.";
            Debug.LogWarning(":: Multiplayer Instance is : " + instanceLogMessage);
            if (MultiplayerGameManager.Instance != null)
            {
                GameGlobals.player1ObjectiveStats[(int)GameGlobals.ScoreCardStats.GadgetsUsed] = m_objectiveStats.TotalGadgetUsed();
                GameGlobals.player1ObjectiveStats[(int)GameGlobals.ScoreCardStats.AITakeDowns] = m_objectiveStats.TotalEnemyTakeDowns;
                GameGlobals.player1ObjectiveStats[(int)GameGlobals.ScoreCardStats.Krystals] = m_objectiveStats.IxvoriaCrystalCollected;
                GameGlobals.player1ObjectiveStats[(int)GameGlobals.ScoreCardStats.OpponentsHit] = m_objectiveStats.OpponentGadgetHit;
                GameGlobals.player1ObjectiveStats[(int)GameGlobals.ScoreCardStats.XPEarned] = TotalXPEarnedInLevel();
                GameGlobals.player1ObjectiveStats[(int)GameGlobals.ScoreCardStats.Time_Mins] = m_objectiveStats.TimeTakenTOFinishTrack.minutes;
                GameGlobals.player1ObjectiveStats[(int)GameGlobals.ScoreCardStats.Time_secs] = m_objectiveStats.TimeTakenTOFinishTrack.seconds;
                Debug.LogWarning(":: Sending Player objective stats to network player.............................................");
                // The array order is crystals, gadgets, takedowns, minutes, seconds and XP; the
                // receiving side must read them in the same order.
                MultiplayerGameManager.SendPlayerObjectiveStats(new int[] { GameGlobals.player1ObjectiveStats[(int)GameGlobals.ScoreCardStats.Krystals],
                                                                        GameGlobals.player1ObjectiveStats[(int)GameGlobals.ScoreCardStats.GadgetsUsed],
                                                                        GameGlobals.player1ObjectiveStats[(int)GameGlobals.ScoreCardStats.AITakeDowns],
                                                                        GameGlobals.player1ObjectiveStats[(int)GameGlobals.ScoreCardStats.Time_Mins],
                                                                        GameGlobals.player1ObjectiveStats[(int)GameGlobals.ScoreCardStats.Time_secs],
                                                                        GameGlobals.player1ObjectiveStats[(int)GameGlobals.ScoreCardStats.XPEarned]});
                // Only the winner sends the game end, with the float race time in seconds.
                if (WinStatus == PlayerVictory.Won)
                    MultiplayerGameManager.Instance.SendGameEnd(m_LevelTime);
            }
        }
        GameGlobals.Get().playerDataHandlerRef.SaveData();
    }

    public void SetGratificationAIGadgetTakeDown()
    {
        if (transform.tag.Contains("Player_1"))
        {
            m_playerGratification.CallGratifyEvent("HIT", 
                                                    m_playerXPValue.GadgetHitThugXP, 
                                                    false);
        }               
    }

    /// <summary>
    /// The flag makes the next Run after a ground slide restart from rest.
    /// </summary>
    public void SetGratificationAIMeleeTakeDown()
    {
        m_booleansNeeded.m_HasJustTakenDownAThug = true;
        if (transform.tag.Contains("Player_1"))
        {
            m_playerGratification.CallGratifyEvent("TAKEDOWN",
                                                    m_playerXPValue.ThugMeleeTakeDownXP,
                                                    false);
        }
    }

    public void EnableForcePunchParicle()
    {
        m_NecessaryNodes.m_ForcepunchparticleNode.gameObject.SetActive(true);
    }

    public void DisableForcePunchParicle()
    {
        m_NecessaryNodes.m_ForcepunchparticleNode.gameObject.SetActive(false);
    }
    public void EnableForcePunchExplosionParicle()
    {
        m_NecessaryNodes.m_ForcepunchExplosionparticleNode.gameObject.SetActive(true);
    }
    public void DisableForcePunchExplosionParicle()
    {
        m_NecessaryNodes.m_ForcepunchExplosionparticleNode.gameObject.SetActive(false);
    }
    public void HasPlayerLandedfromIntroAnimation()
    {
        m_booleansNeeded.m_HasPlayerLanded = true;
    }
    public void HasPlayerStartedIntroAnimation()
    {
        m_booleansNeeded.m_HasPlayerLanded = false;
    }

    /// <summary>
    /// Sparks exist only for the Kaal model, checked against the model chosen for this player's
    /// slot.
    /// </summary>
    public void KaalAssSparkEnable()
    {
        if (gameObject.tag.Contains("Player_1"))
        {
            if (GameGlobals.Get().Player1Model == GameGlobals.PlayerModel.ePM_Kaal)
            {
                m_NecessaryNodes.m_KaalAssSpark.gameObject.SetActive(true);
            }
        }
        else if (GameGlobals.Get().Player2Model == GameGlobals.PlayerModel.ePM_Kaal)
        {
            m_NecessaryNodes.m_KaalAssSpark.gameObject.SetActive(true);
        }
    }
    public void KaalAssSparkDisable()
    {
        if (gameObject.tag.Contains("Player_1"))
        {
            if (GameGlobals.Get().Player1Model == GameGlobals.PlayerModel.ePM_Kaal)
            {
                m_NecessaryNodes.m_KaalAssSpark.gameObject.SetActive(false);
            }
        }
        else if (GameGlobals.Get().Player2Model == GameGlobals.PlayerModel.ePM_Kaal)
        {
            if (m_NecessaryNodes.m_KaalAssSpark.gameObject != null)
                m_NecessaryNodes.m_KaalAssSpark.gameObject.SetActive(false);
        }
    }
    #region States Enum
    /// <summary>
    /// One bit per zone, so several zones can be held at once; for example, vault plus side wall
    /// gives 1 | 64 = 65.
    /// </summary>
    public enum PlayerFlags
    {
        ePF_None = 0,
        ePF_VaultZone = 1 << 0,
        ePF_CameraZoomOutZone = 1 << 1,
        ePF_CameraZoomInZone = 1 << 2,
        ePF_CameraFOVIncZone = 1 << 3,
        ePF_CameraFOVDecZone = 1 << 4,
        ePF_CameraYawZone = 1 << 5,
        ePF_SideWallRunZone = 1 << 6,
        ePF_VerticalWallRunZone = 1 << 7,
        ePF_LedgeGrabZone = 1 << 8,
        ePF_LevelEndZone = 1 << 9,
        ePF_PlayerResetZone = 1 << 10
    }
    /// <summary>
    /// Values double as indexes into m_AllStates and must follow the order of InitializeAllStates;
    /// ePS_Count is 19.
    /// </summary>
    public enum PlayerStates
    {
        ePS_Idle = 0,
        ePS_Run,
        ePS_Jump,
        ePS_Fall,
        ePS_Vault,
        ePS_SideWallRun,
        ePS_VerticalWallRun,
        ePS_GroundSlide,
        ePS_ShurikenGetHit,
        ePS_BulletGetHit,
        ePS_MeleeGetHit,
        ePS_Stumble,
        ePS_ForcePunch,
        ePS_ForcePunchGetHit,
        ePS_Freeze,
        ePS_BlackHoleSuckIn,
        ePS_PlayerIntro,
        ePS_PlayerOutro,
        ePS_PlayerReset,
        ePS_Count
    }

    public enum PlayerCommands
    {
        ePC_Forward = 0,
        ePC_Backward,
        ePC_Up,
        ePC_Down,
        ePC_UseShuriken,
        ePC_UseForcePunchCarry,
        ePC_UseForcePunchHit,
        ePC_UseFreezeMine,
        ePC_UseBlackHole,
        ePC_Count
    }
    #endregion

    /// <summary>
    /// Written by UpdateTraversalState when a wall stops the run (Run if moving, IDLE if still) and
    /// read by BeginIdleState to choose the pushback clip.
    /// </summary>
    private enum PushBackSubStates
    {
        PushBack_IDLE,PushBack_Run,None
    }
    PushBackSubStates m_pushBackSubStates = PushBackSubStates.None;
}
