/*
 * Drives the main camera by choosing one of 36 camera states and letting that state place, turn
 * and zoom the camera relative to the player. Update first caches the object tagged Player_1.
 * After that it steps the shake and respawn timers and the StateMachine, whose transition callback
 * CameraStatesHandler picks the next state. The choice comes from trigger and hit flags set
 * through the public properties, the Player's current state, its gadget flags and its playing
 * animation. Most states read one inspector CameraPresets entry and either ease toward its offset,
 * angles and field of view with SmoothDamp, or jitter around them when its DoShake is on. Event
 * states set the machine's CanChangeState to false when chosen and back to true from their own
 * update once their exit condition holds.
 */
using UnityEngine;
using P31.Utils;
using System;

/// <summary>
/// Must sit on an object with a Camera component, because the states call
/// GetComponent&lt;Camera&gt;() to change fieldOfView. The scene also needs an object named
/// StartPoint, read in Start, and an object tagged Player_1 carrying a Player component, looked up
/// in Update.
/// </summary>
public class PlayerMainCamera : MonoBehaviour
{
    #region Private Members
    /// <summary>
    /// Backing store for Instance; it stays null until Instance is first read.
    /// </summary>
    private static PlayerMainCamera myInstance = null;

    /// <summary>
    /// Finds the component lazily with FindObjectOfType on first use and reuses it afterwards.
    /// Unity's overloaded null check also treats a destroyed component as null, so a read after
    /// destruction searches the scene again. If the scene holds no PlayerMainCamera, the property
    /// returns null.
    /// </summary>
    public static PlayerMainCamera Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(PlayerMainCamera)) as PlayerMainCamera;
            }

            return myInstance;
        }
    }

    /// <summary>
    /// Each value is the slot in m_AllStates where InitializeAllStates stores the State built for
    /// it. NoState must stay last, because its value (36) is the array length. A new state has to
    /// be inserted before it and given a matching AddNewState line, or indexing it will fail.
    /// </summary>
    enum CameraStates
    {
        /// <summary>
        /// The explicit 0 makes the values run from 0 to 35 without gaps, which the array indexing
        /// depends on.
        /// </summary>
        NormalState=0,
        DashZoomOutState,
         RunZoomOutState,
        JumpStatePreset,
        DJumpZoomOutState,
        GroundSlideZoomInState,
        VerticalWallRunState,
        VaultZoomInState,
        FaultVault,
        WallHit,
        JumpWallHit,
        InclinedSlideState,
        HorizontalWallRun,
        RunInclined,
        ForcePunchGetHit,
        Stumble,
        Fall,
        BlackHoleSuckInZoomOut,
        BlackHoleSuckInZoomIn,
        BlackHoleDeployed,
        FreezeMineShake,
        FreezeMinGetHit,
        FreezeMineDeployed,
        ForcePunchDeployed,
        ShurikenGetHit,
        EnemyZoomOutEvent,
        EnemyZoomOutEventShootShake,
        EnemyZoomOutEventMeleeShake,
        EnemyZoomOutEventGroundSlideShake,
        ZoomInEvent,
        ZoomOutEvent,
        FOVZoomInEvent,
        FOVZoomOutEvent,
        PlayerIntroState,
        RespawnPlayerState,
        PlayerOutroState,
        NoState,
    }

    #region Inspector_EditorValue
    /// <summary>
    /// Inspector-tuned presets, one per camera situation. Each state's update reads its preset's
    /// DoShake flag, per-axis shake ranges, zoomMultiplier, the three smooth times and the values
    /// from its GetResultant methods. Field names do not always match the state names:
    /// DeclineSlidePreset drives the InclinedSlide state, and LevelEndZoomIn and LevelEndZoomOut
    /// drive the ZoomInEvent and ZoomOutEvent states.
    /// </summary>
    public CameraPresets NormalStatePreset = new CameraPresets();
    public CameraPresets RunStatePreset = new CameraPresets();
    public CameraPresets DashStatePreset = new CameraPresets();
    public CameraPresets JumpStatePreset = new CameraPresets();
    public CameraPresets DJumpStatePreset = new CameraPresets();
    public CameraPresets GroundSlidePreset = new CameraPresets();
    public CameraPresets VerticalWallRunPreset = new CameraPresets();
    public CameraPresets VaultPreset = new CameraPresets();
    public CameraPresets FaultVault = new CameraPresets();
    public CameraPresets WallHit = new CameraPresets();
    public CameraPresets JumpWallHit = new CameraPresets();
    /// <summary>
    /// Shared by the enemy-range state and its three hit-shake variants for bullet, melee and
    /// ground-slide hits; only the jitter size and its timer differ between them.
    /// </summary>
    public CameraPresets EnemyZoomOutPreset = new CameraPresets();
    public CameraPresets DeclineSlidePreset = new CameraPresets();
    public CameraPresets HorizontalWallRunPreset = new CameraPresets();
    public CameraPresets RunInclinedPreset = new CameraPresets();
    public CameraPresets ForcePunchGetHitPreset = new CameraPresets();
    public CameraPresets BlackHoleSuckInZoomOut = new CameraPresets();
    public CameraPresets BlackHoleSuckInZoomIn = new CameraPresets();
    public CameraPresets BlackHoleDeployed = new CameraPresets();
    public CameraPresets FreezeMineShake = new CameraPresets();
    public CameraPresets FreezeMineGetHit = new CameraPresets();
    public CameraPresets FreezeMineDeployed = new CameraPresets();
    public CameraPresets ForcePunchDeployed = new CameraPresets();
    public CameraPresets ShurikenGetHit = new CameraPresets();
    public CameraPresets LevelEndZoomOut = new CameraPresets();
    public CameraPresets LevelEndZoomIn = new CameraPresets();
    public CameraPresets Stumble = new CameraPresets();
    public CameraPresets Fall = new CameraPresets();
    public CameraPresets PlayerIntroPreset = new CameraPresets();
    /// <summary>
    /// Its offset is added to PlayerRespawnPosition, not to the player, once the initial respawn
    /// wait is over and DoShake is off.
    /// </summary>
    public CameraPresets RespawnPreset = new CameraPresets();
    public CameraPresets PlayerOutroPreset = new CameraPresets();
    #endregion


    #region Main_Camera_State_Machine
    /// <summary>
    /// Holds every camera state. Update steps it each frame, and its CanChangeState flag is
    /// switched by CameraStatesHandler and by the event states' updates.
    /// </summary>
    private StateMachine m_cameraStateMachine = new StateMachine();
    /// <summary>
    /// Lookup from a CameraStates value to the State returned by AddNewState. The handler returns
    /// entries from this array, so every slot it names must be filled before the machine is first
    /// stepped.
    /// </summary>
    private State[] m_AllStates;
    private GameObject m_playerGameObject;
    private Player m_Player;
    /// <summary>
    /// Tracked camera angles in degrees, kept apart from the transform so SmoothDamp can ease each
    /// one. They are written back as eulerAngles with pitch on x, yaw on y and roll on z, and Start
    /// seeds them from NormalStatePreset.
    /// </summary>
    private float m_PitchAngle;
    private float m_RollAngle;
    private float m_YawAngle;
    /// <summary>
    /// Velocity passed by ref to every angle and field-of-view SmoothDamp call in every state, so
    /// all of those eases share one running value.
    /// </summary>
    private float cameraRotationSpeed;
    /// <summary>
    /// Jitter range used both for the angles and for the position in the melee-hit state. The
    /// freeze-mine shake and shuriken-hit states use the same range, drawing each random offset
    /// from minus to plus this value.
    /// </summary>
    public float MeleeShakeIntensity;
    /// <summary>
    /// Jitter range for the bullet-hit state. With 0.5, each angle and each position axis gets a
    /// fresh random offset between -0.5 and 0.5 every frame before easing.
    /// </summary>
    public float BulletHitShakeIntensity;
    /// <summary>
    /// Jitter range for the ground-slide hit state, applied the same way as the bullet and melee
    /// ranges.
    /// </summary>
    public float GroundSlideMeleeShakeIntensity;
    /// <summary>
    /// Seconds the respawn state waits after entry before the non-shaking path starts moving toward
    /// the respawn point.
    /// </summary>
    public float m_respawnPlayerInitialWaitTime;
    /// <summary>
    /// Extra hold, in seconds, once the respawn camera has arrived (or, when shaking, once the
    /// first wait is over); after it ends the state allows a change.
    /// </summary>
    public float m_respawnPlayerFinalWaitTime;
    /// <summary>
    /// Set from outside through PlayerInEnemyRange. While it is true, the handler ranks the enemy
    /// zoom-out state above every ordinary movement state.
    /// </summary>
    private bool IsPlayerInEnemyRange;
    /// <summary>
    /// One-slot timers, always used at index 0, that bound how long each hit-shake state runs. Each
    /// is started in the matching Begin callback and stepped in Update.
    /// </summary>
    SimpleTimerArray m_bulletHitShakeTimer = new SimpleTimerArray(1);
    SimpleTimerArray m_MeleeHitShakeTimer = new SimpleTimerArray(1);
    SimpleTimerArray m_GroundSlideShakeTimer = new SimpleTimerArray(1);
    /// <summary>
    /// Seconds spent in the black-hole zoom-out state. It is reset on entering that state and on
    /// leaving the zoom-in state, and the handler compares it with m_BlackHoleZoomOutTime.
    /// </summary>
    private float m_InternalBlackHoleZoomOutTime;
    /// <summary>
    /// Threshold for that comparison: once the elapsed time exceeds it while the player is being
    /// sucked in, the handler switches to the zoom-in preset.
    /// </summary>
    public float m_BlackHoleZoomOutTime;
    private float m_DampTime = 0.1f;
    /// <summary>
    /// Position velocity passed by ref to every Vector3.SmoothDamp call, shared across all states.
    /// </summary>
    private Vector3 m_Velocity = Vector3.zero;
    /// <summary>
    /// Length in seconds of the bullet-hit shake timer, read when that state begins; the melee and
    /// ground-slide times below work the same way.
    /// </summary>
    public float BulletHitShakeTime=1f;
    public float MeleeShakeTime=1f;
    public float GroundSlideMeleeShakeTime=1f;
    /// <summary>
    /// Seconds spent in the freeze-mine shake state. It grows in that state's update and is reset
    /// on entering it and on leaving the freeze-mine hit state.
    /// </summary>
    private float Shaketimer;
    /// <summary>
    /// While the player is frozen, the handler keeps the shake state until Shaketimer exceeds this
    /// value, then uses the freeze-mine hit preset. At 60 frames per second, the default 0.1 lasts
    /// about six or seven frames.
    /// </summary>
    public float m_TimeForShakeToLast=0.1f;
    /// <summary>
    /// Hit flags set through the public properties. Each one makes the handler pick its shake
    /// state, and that state's update clears it when its timer ends or an overriding player state
    /// begins.
    /// </summary>
    private bool DidPlayerGetHitShoot;
    private bool DidPlayerGetHitMelee;
    private bool DidPlayerHitGroundSlide;
    /// <summary>
    /// Trigger flags set through the properties. The handler checks respawn first, then the
    /// level-end zoom-out, then the zoom-in, before looking at any player state.
    /// </summary>
    private bool hasplayerEnteredrespawnTrigger;
    private bool hasplayerEnteredLevelEndZoomOutTrigger;
    private bool hasplayerEnteredLevelEndZoomInTrigger;

    /// <summary>
    /// The first timer holds the respawn camera for m_respawnPlayerInitialWaitTime. The second is
    /// started once the camera is ready and holds it for m_respawnPlayerFinalWaitTime.
    /// </summary>
    SimpleTimerArray m_respawnWaitTimer = new SimpleTimerArray(1);
    SimpleTimerArray m_respawnWaitTimer2 = new SimpleTimerArray(1);
    /// <summary>
    /// Base position the respawn state aims at, plus the preset offset, instead of the player's
    /// position. It is written through PlayerRespawnPosition.
    /// </summary>
    private Vector3 RespawnPosition;
    /// <summary>
    /// Last world position found for the intro car's CamPos1 child; it keeps its previous value,
    /// Vector3.zero at first, when no child matches.
    /// </summary>
    private Vector3 IntroCameraInitialPos=Vector3.zero;
    /// <summary>
    /// Car object found by name when the intro begins, so the intro update can read its child each
    /// frame without another scene search.
    /// </summary>
    private GameObject ManzaCar;
    #endregion
    #endregion

    #region Properties
    /// <summary>
    /// Written by other scripts; CameraStatesHandler reads the backing field to choose the enemy
    /// zoom-out state, and that state's update reads it to decide when it may be left.
    /// </summary>
    public bool PlayerInEnemyRange
    {
        get { return IsPlayerInEnemyRange; }
        set { IsPlayerInEnemyRange = value; }
    }

    /// <summary>
    /// Set true from outside on a ranged hit; the bullet-hit state clears it again when it
    /// finishes.
    /// </summary>
    public bool PlayerGetHitShoot
    {
        get { return DidPlayerGetHitShoot; }
        set { DidPlayerGetHitShoot = value; }
    }

    /// <summary>
    /// Set true from outside on a melee hit; the melee-shake state clears it when its timer ends or
    /// an overriding player state begins.
    /// </summary>
    public bool PlayerGetHitMelee
    {
        get { return DidPlayerGetHitMelee; }
        set { DidPlayerGetHitMelee = value; }
    }

    /// <summary>
    /// Set true from outside on a ground-slide hit; the ground-slide shake state clears it when it
    /// finishes.
    /// </summary>
    public bool PlayerGroundSlideHit
    {
        get { return DidPlayerHitGroundSlide; }
        set { DidPlayerHitGroundSlide = value; }
    }

    /// <summary>
    /// Outranks every other choice in the handler. The respawn state clears it once the camera is
    /// ready to begin its final hold.
    /// </summary>
    public bool PlayerEnteredRespawnTrigger
    {
        get { return hasplayerEnteredrespawnTrigger; }
        set { hasplayerEnteredrespawnTrigger = value; }
    }

    /// <summary>
    /// Second in the handler's priority list. Nothing in this class clears it, so it must be reset
    /// through this setter before the camera can leave the zoom-out state for anything other than
    /// respawn.
    /// </summary>
    public bool PlayerEnteredlevelEndZoomOutTrigger
    {
        get { return hasplayerEnteredLevelEndZoomOutTrigger; }
        set { hasplayerEnteredLevelEndZoomOutTrigger = value; }
    }

    /// <summary>
    /// Read by the handler and by both level-end updates: the zoom-out state allows a change once
    /// this becomes true, and the zoom-in state allows one once it becomes false.
    /// </summary>
    public bool PlayerEnteredlevelEndZoomInTrigger
    {
        get { return hasplayerEnteredLevelEndZoomInTrigger; }
        set { hasplayerEnteredLevelEndZoomInTrigger = value; }
    }

    /// <summary>
    /// Must hold the intended point before the first respawn timer ends. Otherwise the non-shaking
    /// respawn camera heads for whatever was stored earlier, which is Vector3.zero at first.
    /// </summary>
    public Vector3 PlayerRespawnPosition
    {
        get { return RespawnPosition; }
        set { RespawnPosition = value; }
    }
    #endregion

    // Use this for initialization
    void Start()
    {
        // Seeds the tracked angles from the normal preset, so the first easing starts from the
        // preset's angles rather than from zero.
        m_PitchAngle = NormalStatePreset.GetResultant_Pitch_Value();
        m_RollAngle = NormalStatePreset.GetResultant_Roll_Value();
        m_YawAngle = NormalStatePreset.GetResultant_Yaw_Value();
        // This position is replaced a few lines later by the StartPoint position, so only the
        // angles keep the preset's values.
        transform.position = NormalStatePreset.GetResultant_CamPosition_Value();

        // Allocated before InitializeAllStates, which writes one State into each of its 36 slots.
        m_AllStates = new State[(int)CameraStates.NoState];
        InitializeAllStates();
        // Places the camera 7 units along x from the object named StartPoint; the scene must
        // contain an object with that exact name.
        Vector3 pos = GameObject.Find("StartPoint").transform.position;
        pos.x += 7;
        transform.position = pos;
        // Starts the black-hole clock at zero, so the handler's first comparison picks the
        // zoom-out preset.
        m_InternalBlackHoleZoomOutTime = 0f;
}

    // Update is called once per frame
    void Update()
    {
        // While no player is cached, the frame is spent finding the object tagged Player_1 and its
        // Player component. The timers and the state machine only start being stepped on the next
        // frame, so every state update can rely on m_playerGameObject being set.
        if (m_playerGameObject == null)
        {
            m_playerGameObject = GameObject.FindGameObjectWithTag("Player_1");
            m_Player = m_playerGameObject.GetComponent<Player>();
            return;
        }


        // Step order: the bullet and melee timers are stepped before the state machine, while the
        // ground-slide and respawn timers are stepped after it.
        m_bulletHitShakeTimer.Update(Time.deltaTime);
        m_MeleeHitShakeTimer.Update(Time.deltaTime);
        // Steps the camera StateMachine. Its registered transition callback is
        // CameraStatesHandler, and its state callbacks are the Begin, Update and End methods
        // below.
        m_cameraStateMachine.Update(Time.deltaTime);
        m_GroundSlideShakeTimer.Update(Time.deltaTime);
        m_respawnWaitTimer.Update(Time.deltaTime);
        m_respawnWaitTimer2.Update(Time.deltaTime);
    }
    

    /// <summary>
    /// Registers the transition callback first, then one State per CameraStates value with its
    /// Begin, Update and End callbacks. Each result is stored at its enum index so the handler can
    /// return it by value.
    /// </summary>
    private void InitializeAllStates()
    { 
        // Every state choice in this class is made in CameraStatesHandler; the state updates only
        // switch CanChangeState, and none of them names a successor.
        m_cameraStateMachine.AddNewTransition(CameraStatesHandler);
        
        m_AllStates[(int)CameraStates.NormalState] = m_cameraStateMachine.AddNewState("Normal", BeginNormalCameraState,UpdateNormalCameraState,EndNormalCameraState);
        m_AllStates[(int)CameraStates.DashZoomOutState] = m_cameraStateMachine.AddNewState("DashRun", BeginDashZoomOutStateCameraState, UpdateDashZoomOutStateCameraState, EndDashZoomOutStateCameraState);
        m_AllStates[(int)CameraStates.RunZoomOutState] = m_cameraStateMachine.AddNewState("Run", BeginRunZoomOutStateCameraState, UpdateRunZoomOutStateCameraState,EndRunZoomOutStateCameraState );
        m_AllStates[(int)CameraStates.JumpStatePreset] = m_cameraStateMachine.AddNewState("Jump",BeginJumpStateCameraState,  UpdateJumpStateCameraState,  EndJumpStateCameraState);
        m_AllStates[(int)CameraStates.DJumpZoomOutState] = m_cameraStateMachine.AddNewState("DoubleJump", BeginDJumpStateCameraState, UpdateDJumpStateCameraState,  EndDJumpStateCameraState);
        m_AllStates[(int)CameraStates.GroundSlideZoomInState] = m_cameraStateMachine.AddNewState("GroundSlide",BeginGroundSlideCameraState, UpdateGroundSlideCameraState, EndGroundSlideCameraState );
        m_AllStates[(int)CameraStates.VerticalWallRunState] = m_cameraStateMachine.AddNewState("VerticalWallRun", BeginVerticalWallRunCameraState, UpdateVerticalWallRunCameraState, EndVerticalWallRunCameraState);
        m_AllStates[(int)CameraStates.VaultZoomInState] = m_cameraStateMachine.AddNewState("Vault", BeginVaultCameraState, UpdateVaultCameraState, EndVaultCameraState);
        m_AllStates[(int)CameraStates.FaultVault] = m_cameraStateMachine.AddNewState("FaultVault", BeginFaultVaultCameraState, UpdateFaultVaultCameraState, EndFaultVaultCameraState);
        m_AllStates[(int)CameraStates.WallHit] = m_cameraStateMachine.AddNewState("WallHit", BeginWallHitCameraState, UpdateWallHitCameraState, EndWallHitCameraState);
        m_AllStates[(int)CameraStates.JumpWallHit] = m_cameraStateMachine.AddNewState("JumpWallHit", BeginJumpWallHitCameraState, UpdateJumpWallHitCameraState, EndJumpWallHitCameraState);
        m_AllStates[(int)CameraStates.InclinedSlideState] = m_cameraStateMachine.AddNewState("InclinedSlide", BeginInclinedSlideCameraState, UpdateInclinedSlideCameraState, EndInclinedSlideCameraState);
        m_AllStates[(int)CameraStates.HorizontalWallRun] = m_cameraStateMachine.AddNewState("HorizontalWallRun", BeginHorizontalWallRunCameraState, UpdateHorizontalWallRunCameraState, EndHorizontalWallRunCameraState);
        m_AllStates[(int)CameraStates.RunInclined] = m_cameraStateMachine.AddNewState("RunInclined", BeginRunInclinedCameraState, UpdateRunInclinedCameraState, EndRunInclinedCameraState);
        m_AllStates[(int)CameraStates.ForcePunchGetHit] = m_cameraStateMachine.AddNewState("ForcePunchGetHit", BeginForcePunchGetHitCameraState, UpdateForcePunchGetHitCameraState, EndForcePunchGetHitCameraState);
        m_AllStates[(int)CameraStates.Stumble] = m_cameraStateMachine.AddNewState("Stumble", BeginStumbleCameraState, UpdateStumbleCameraState, EndStumbleCameraState);
        m_AllStates[(int)CameraStates.Fall] = m_cameraStateMachine.AddNewState("Fall", BeginFallCameraState, UpdateFallCameraState, EndFallCameraState);
        m_AllStates[(int)CameraStates.BlackHoleSuckInZoomOut] = m_cameraStateMachine.AddNewState("BlackHoleSuckInZoomOut", BeginBlackHoleSuckInZoomOutCameraState, UpdateBlackHoleSuckInZoomOutCameraState, EndBlackHoleSuckInZoomOutCameraState);
        m_AllStates[(int)CameraStates.BlackHoleSuckInZoomIn] = m_cameraStateMachine.AddNewState("BlackHoleSuckInZoomIn",BeginBlackHoleSuckInZoomInCameraState, UpdateBlackHoleSuckInZoomInCameraState, EndBlackHoleSuckInZoomInCameraState);
        m_AllStates[(int)CameraStates.BlackHoleDeployed] = m_cameraStateMachine.AddNewState("BlackHoleDeployed", BeginBlackHoleDeployedCameraState, UpdateBlackHoleDeployedCameraState, EndBlackHoleDeployedCameraState);
        m_AllStates[(int)CameraStates.FreezeMineShake] = m_cameraStateMachine.AddNewState("FreezeMineShake", BeginFreezeMineShakeCameraState, UpdateFreezeMineShakeCameraState, EndFreezeMineShakeCameraState);
        m_AllStates[(int)CameraStates.FreezeMinGetHit] = m_cameraStateMachine.AddNewState("FreezeMineGetHit", BeginFreezeMineGetHitCameraState, UpdateFreezeMineGetHitCameraState, EndFreezeMineGetHitCameraState);
        m_AllStates[(int)CameraStates.FreezeMineDeployed] = m_cameraStateMachine.AddNewState("FreezeMineDeployed", BeginFreezeMineDeployedCameraState, UpdateFreezeMineDeployedCameraState, EndFreezeMineDeployedCameraState);
        m_AllStates[(int)CameraStates.ForcePunchDeployed] = m_cameraStateMachine.AddNewState("ForcePunchDeployed", BeginForcePunchDeployedCameraState, UpdateForcePunchDeployedCameraState, EndForcePunchDeployedCameraState);
        m_AllStates[(int)CameraStates.ShurikenGetHit] = m_cameraStateMachine.AddNewState("ShurikengetHit", BeginShurikenGetHitCameraState, UpdateShurikenGetHitCameraState, EndShurikenGetHitCameraState);
        m_AllStates[(int)CameraStates.EnemyZoomOutEvent] = m_cameraStateMachine.AddNewState("EnemyZoomOut", BeginEnemyZoomOutCameraState, UpdateEnemyZoomOutCameraState, EndEnemyZoomOutCameraState);
        m_AllStates[(int)CameraStates.EnemyZoomOutEventShootShake] = m_cameraStateMachine.AddNewState("EnemyZoomOutShoot", BeginEnemyZoomOutBulletCameraState, UpdateEnemyZoomOutBulletCameraState, EndEnemyZoomOutBulletCameraState);
        m_AllStates[(int)CameraStates.EnemyZoomOutEventMeleeShake] = m_cameraStateMachine.AddNewState("EnemyZoomOutMelee", BeginEnemyZoomOutMeleeCameraState, UpdateEnemyZoomOutMeleeCameraState, EndEnemyZoomOutMeleeCameraState);
        // The ground-slide hit slot uses the GroundSlideMelee callbacks, not the GroundSlide ones
        // registered for the player's own slide.
        m_AllStates[(int)CameraStates.EnemyZoomOutEventGroundSlideShake] = m_cameraStateMachine.AddNewState("EnemyZoomOutGroundSlide", BeginGroundSlideMeleeCameraState, UpdateGroundSlideMeleeCameraState, EndGroundSlideMeleeCameraState);
        m_AllStates[(int)CameraStates.ZoomInEvent] = m_cameraStateMachine.AddNewState("ZoomInEvent", BeginZoomInEventCameraState, UpdateZoomInEventCameraState, EndZoomInEventCameraState);
        m_AllStates[(int)CameraStates.ZoomOutEvent] = m_cameraStateMachine.AddNewState("ZoomOutEvent", BeginZoomOutEventCameraState, UpdateZoomOutEventCameraState, EndZoomOutEventCameraState);
        m_AllStates[(int)CameraStates.FOVZoomInEvent] = m_cameraStateMachine.AddNewState("FovZoomInEvent", BeginFOVZoomInEventCameraState, UpdateFOVZoomInEventCameraState, EndFOVZoomInEventCameraState);
        m_AllStates[(int)CameraStates.FOVZoomOutEvent] = m_cameraStateMachine.AddNewState("FovZoomOutEvent", BeginFOVZoomOutEventCameraState, UpdateFOVZoomOutEventCameraState, EndFOVZoomOutEventCameraState);
        // Its Begin callback moves the camera to the intro car and starts the countdown sound, so
        // entering this state has side effects beyond camera placement.
        m_AllStates[(int)CameraStates.PlayerIntroState] = m_cameraStateMachine.AddNewState("PlayerIntro", BeginPlayerIntroCameraState, UpdatePlayerIntroCameraState, EndPlayerIntroCameraState);
        // Its Begin callback starts the first respawn timer, so the waits count from the moment
        // this state is entered.
        m_AllStates[(int)CameraStates.RespawnPlayerState] = m_cameraStateMachine.AddNewState("PlayerRespawn", BeginPlayerRespawnCameraState, UpdatePlayerRespawnCameraState, EndPlayerRespawnCameraState);
        m_AllStates[(int)CameraStates.PlayerOutroState] = m_cameraStateMachine.AddNewState("PlayerOutro", BeginPlayerOutroCameraState, UpdatePlayerOutroCameraState, EndPlayerOutroCameraState);
    }

    void BeginPlayerRespawnCameraState(State prvState, State newState)
    {
        // Until this timer ends, the non-shaking path only eases rotation and field of view and
        // leaves the position where it was.
        m_respawnWaitTimer.StartTimer(0, m_respawnPlayerInitialWaitTime);
    }


    /// <summary>
    /// Respawn camera with two paths. With DoShake on, it jitters around the player itself. Without
    /// it, it eases to RespawnPreset's angles and field of view, waits for the first timer, then
    /// eases toward the respawn point and holds there for the second timer before allowing a
    /// change.
    /// </summary>
    void UpdatePlayerRespawnCameraState(State currState, float deltaTime)
    {
        if (RespawnPreset.DoShake)
        {
            // Shake target: the preset offset plus a random offset drawn per axis from minus to
            // plus that axis's shake range; a range of 0 leaves that axis steady.
            Vector3 newPos = RespawnPreset.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-RespawnPreset.xShakeRange, RespawnPreset.xShakeRange),
                                                                                           UnityEngine.Random.Range(-RespawnPreset.yShakeRange, RespawnPreset.yShakeRange),
                                                                                           UnityEngine.Random.Range(-RespawnPreset.zShakeRange, RespawnPreset.zShakeRange));
            // Only the x component of the offset is scaled, before the player position is added.
            // For example, an offset x of 3 with player x of 10 and a multiplier of 1.5 gives 14.5.
            newPos.x *= RespawnPreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            // A smooth time of 0 makes SmoothDamp land practically on the jittered target, because
            // Unity clamps the time to a tiny minimum. Each frame therefore shows a fresh random
            // position rather than a glide.
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            // Each angle gets its own random offset within its own range, drawn again on every
            // frame.
            float shakyPitch = RespawnPreset.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-RespawnPreset.pitchShakeRange, RespawnPreset.pitchShakeRange);
            float shakyRoll = RespawnPreset.GetResultant_Roll_Value() + UnityEngine.Random.Range(-RespawnPreset.rollShakeRange, RespawnPreset.rollShakeRange);
            float shakyYaw = RespawnPreset.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-RespawnPreset.yawShakeRange, RespawnPreset.yawShakeRange);
            // The zero smooth time applies to the angles too, so the rotation jumps to the
            // jittered values each frame.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            // Unity's euler order puts pitch on x, yaw on y and roll on z, which is why yaw is the
            // middle argument.
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;

            // In the shake path the camera never travels to RespawnPosition; only the timers and
            // the trigger flag decide when the state may end.
            if (m_respawnWaitTimer.IsTimeEnded(0))
            {
                // Clearing the trigger flag means the final hold is started only once. It also
                // stops CameraStatesHandler from returning the respawn state through its first
                // check.
                if (hasplayerEnteredrespawnTrigger)
                {
                    m_respawnWaitTimer2.StartTimer(0, m_respawnPlayerFinalWaitTime);
                    hasplayerEnteredrespawnTrigger = false;
                }
                // After the final hold, the state allows a change; what comes next is decided by
                // the handler's priority list.
                if (m_respawnWaitTimer2.IsTimeEnded(0))
                {
                    m_cameraStateMachine.CanChangeState = true;
                }
            }
        }
        else
        {
            // The three angles and the field of view below are all eased through
            // cameraRotationSpeed, each with the preset's own smooth time.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, RespawnPreset.GetResultant_Pitch_Value(), ref cameraRotationSpeed, RespawnPreset.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, RespawnPreset.GetResultant_Roll_Value(), ref cameraRotationSpeed, RespawnPreset.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, RespawnPreset.GetResultant_Yaw_Value(), ref cameraRotationSpeed, RespawnPreset.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            // Field of view eases toward the preset during the first wait as well, so the zoom is
            // already settling before the camera starts to move.
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, RespawnPreset.GetResultant_FOV_Value(), ref cameraRotationSpeed, RespawnPreset.CameraFOVChangeSpeed);
        
            // Position stays put until the initial hold ends.
            if (m_respawnWaitTimer.IsTimeEnded(0))
            {
                // Example: a preset offset of (-8, 3, 0) with zoomMultiplier 1.25 and
                // RespawnPosition (100, 5, 0) gives a target of (90, 8, 0).
                Vector3 newPos = RespawnPreset.GetResultant_CamPosition_Value();
                newPos.x *= RespawnPreset.zoomMultiplier;
                newPos += RespawnPosition;

                // Arrival means being within 0.1 units of the target. Only then can the final hold
                // start, so a camera that never gets that close never reaches the code that allows
                // a change.
                if (Vector3.Distance(newPos, transform.position) < 0.1f)
                {
                    // The same one-time start of the final hold as in the shake path, with the
                    // flag cleared so the timer is not restarted every frame.
                    if (hasplayerEnteredrespawnTrigger)
                    {
                        m_respawnWaitTimer2.StartTimer(0, m_respawnPlayerFinalWaitTime);
                        hasplayerEnteredrespawnTrigger = false;
                    }
                    if (m_respawnWaitTimer2.IsTimeEnded(0))
                    {
                        m_cameraStateMachine.CanChangeState = true;
                    }
                }
                else
                {
                    // Moves only while outside that 0.1-unit radius, using the preset's movement
                    // smooth time.
                    transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, RespawnPreset.CameraMovementSpeed);
                }
            }
        }
    }

    void EndPlayerRespawnCameraState(State endingState, State newState)
    {
       
    }

    /// <summary>
    /// The intro needs a scene object named "SellanexManzaCarPrefab" with a child whose name contains
    /// "CamPos1". If several children match, the last one wins; if none match, the camera goes to
    /// the world origin.
    /// </summary>
    void BeginPlayerIntroCameraState(State prvState, State newState)
    {
        GameObject go = GameObject.Find("SellanexManzaCarPrefab");
        foreach (Transform child in go.transform)
        {
            if (child.gameObject.name.Contains("CamPos1"))
            {
                // The position is taken in world space, so the car may be anywhere in the scene.
                IntroCameraInitialPos = child.position;
            }
        }
        transform.position = IntroCameraInitialPos;
        // The same object is found again and kept so that UpdatePlayerIntroCameraState can read
        // its children every frame.
        ManzaCar = GameObject.Find("SellanexManzaCarPrefab");

        // Stops the background music and plays the countdown effect once on entry; the in-game
        // track starts from the update when the race begins.
        BgSoundManager.GetInstance().StopBg();
        SFXsoundManager.m_instance.PlaySFX(SFXsoundManager.m_instance.m_SfxCountDownNo_ac, false);
        // The field of view is set directly to 35. The intro update never changes it, so it holds
        // until a later state's update eases it toward its own preset.
        GetComponent<Camera>().fieldOfView = 35;
           
    }
    /// <summary>
    /// Intro camera: it copies the pose of the car's CamPos1 child each frame instead of easing
    /// toward a preset. It waits for the Player's timer component to report that the race has
    /// started.
    /// </summary>
    void UpdatePlayerIntroCameraState(State currState, float deltaTime)
    {
        // Starts as identity so that, with no CamPos1 child, the camera is set to no rotation.
        Quaternion rot = Quaternion.identity;
        // The child is read again each frame so the camera follows the car if it moves. When
        // several children match, the last one wins, as on entry.
        foreach (Transform child in ManzaCar.transform)
        {
            if (child.gameObject.name.Contains("CamPos1"))
            {
                IntroCameraInitialPos = child.position;
                rot = child.rotation;
            }
        }
        // Position and rotation are set outright, with no smoothing, so the camera stays rigidly
        // attached to that child.
        transform.position = IntroCameraInitialPos;
        transform.rotation = rot;

        // Reads raceStart from the Player's timer component. Once it is true, the state allows a
        // change and starts the in-game track.
        if (m_playerGameObject.GetComponent<Player>().m_timerComponent.raceStart)
        {
            m_cameraStateMachine.CanChangeState = true;
            BgSoundManager.GetInstance().PlayIngameMusicTrack();
        }
    }
    void EndPlayerIntroCameraState(State endingState, State newState)
    {
        
    }

    void BeginPlayerOutroCameraState(State prvState, State newState)
    {

    }

    /// <summary>
    /// Outro camera: it keeps CanChangeState false on every frame, then follows the player with
    /// PlayerOutroPreset, using the same shake-or-ease scheme as the movement states.
    /// </summary>
    void UpdatePlayerOutroCameraState(State currState, float deltaTime)
    {
        // Clearing the flag on every frame, rather than only once on entry, keeps it false for as
        // long as this state runs.
        m_cameraStateMachine.CanChangeState = false;

        // With DoShake on, position and angles snap to jittered values each frame and the field of
        // view is left alone.
        if (PlayerOutroPreset.DoShake)
        {
            // The random part is drawn fresh per axis each frame within the preset's ranges.
            Vector3 newPos = PlayerOutroPreset.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-PlayerOutroPreset.xShakeRange, PlayerOutroPreset.xShakeRange),
                                                                                           UnityEngine.Random.Range(-PlayerOutroPreset.yShakeRange, PlayerOutroPreset.yShakeRange),
                                                                                           UnityEngine.Random.Range(-PlayerOutroPreset.zShakeRange, PlayerOutroPreset.zShakeRange));
            newPos.x *= PlayerOutroPreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            // Zero smooth time: the camera lands at once on the jittered point near the player.
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = PlayerOutroPreset.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-PlayerOutroPreset.pitchShakeRange, PlayerOutroPreset.pitchShakeRange);
            float shakyRoll = PlayerOutroPreset.GetResultant_Roll_Value() + UnityEngine.Random.Range(-PlayerOutroPreset.rollShakeRange, PlayerOutroPreset.rollShakeRange);
            float shakyYaw = PlayerOutroPreset.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-PlayerOutroPreset.yawShakeRange, PlayerOutroPreset.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased path: the angles move toward the preset over about CameraRotationSpeed
            // seconds.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, PlayerOutroPreset.GetResultant_Pitch_Value(), ref cameraRotationSpeed, PlayerOutroPreset.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, PlayerOutroPreset.GetResultant_Roll_Value(), ref cameraRotationSpeed, PlayerOutroPreset.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, PlayerOutroPreset.GetResultant_Yaw_Value(), ref cameraRotationSpeed, PlayerOutroPreset.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            // Field of view is only changed in this eased path.
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, PlayerOutroPreset.GetResultant_FOV_Value(), ref cameraRotationSpeed, PlayerOutroPreset.CameraFOVChangeSpeed);

            // The outro follows the moving player, unlike the non-shaking respawn path, which aims
            // at a stored point.
            Vector3 newPos = PlayerOutroPreset.GetResultant_CamPosition_Value();
            newPos.x *= PlayerOutroPreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            // CameraMovementSpeed works as a smooth time: a larger value makes the camera trail
            // the player further.
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, PlayerOutroPreset.CameraMovementSpeed);
        }
    }

    void EndPlayerOutroCameraState(State endingState, State newState)
    {
        
    }

    void BeginRunInclinedCameraState(State prvState, State newState)
    {
        
    }
    /// <summary>
    /// Camera for running up or down an incline; the handler chooses it while the player runs with
    /// the RunInclined animation playing. With DoShake on, position and angles snap to the preset
    /// plus new random jitter every frame and the field of view is left as it was; otherwise
    /// angles, field of view and position ease toward the preset.
    /// </summary>
    void UpdateRunInclinedCameraState(State currState, float deltaTime)
    {
        // DoShake is read every frame, so switching it in the inspector takes effect at once.
        if(RunInclinedPreset.DoShake)
        {
            // The jitter is added before the x scaling, so an xShakeRange of 0.2 with a
            // zoomMultiplier of 2 can move the camera up to 0.4 units along x.
            Vector3 newPos = RunInclinedPreset.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-RunInclinedPreset.xShakeRange, RunInclinedPreset.xShakeRange),
                                                                                           UnityEngine.Random.Range(-RunInclinedPreset.yShakeRange, RunInclinedPreset.yShakeRange),
                                                                                           UnityEngine.Random.Range(-RunInclinedPreset.zShakeRange, RunInclinedPreset.zShakeRange));
            newPos.x *= RunInclinedPreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            // Zero smooth time means no trailing while shaking: the camera is at the jittered
            // point every frame.
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = RunInclinedPreset.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-RunInclinedPreset.pitchShakeRange, RunInclinedPreset.pitchShakeRange);
            float shakyRoll = RunInclinedPreset.GetResultant_Roll_Value() + UnityEngine.Random.Range(-RunInclinedPreset.rollShakeRange, RunInclinedPreset.rollShakeRange);
            float shakyYaw = RunInclinedPreset.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-RunInclinedPreset.yawShakeRange, RunInclinedPreset.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle,m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // CameraRotationSpeed is a smooth time in seconds, not a speed, so a larger value
            // makes the angles settle more slowly.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, RunInclinedPreset.GetResultant_Pitch_Value(), ref cameraRotationSpeed, RunInclinedPreset.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, RunInclinedPreset.GetResultant_Roll_Value(), ref cameraRotationSpeed, RunInclinedPreset.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, RunInclinedPreset.GetResultant_Yaw_Value(), ref cameraRotationSpeed, RunInclinedPreset.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            // Field of view eases with CameraFOVChangeSpeed as its own smooth time, separate from
            // rotation and movement.
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, RunInclinedPreset.GetResultant_FOV_Value(), ref cameraRotationSpeed, RunInclinedPreset.CameraFOVChangeSpeed);
            
            // Example: an offset of (-6, 2, 0), a zoomMultiplier of 1.5 and the player at (40, 1,
            // 3) give a target of (31, 3, 3).
            Vector3 newPos = RunInclinedPreset.GetResultant_CamPosition_Value();
            newPos.x *= RunInclinedPreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            // The target is rebuilt from the player's current position every frame, so the camera
            // keeps chasing a moving point.
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, RunInclinedPreset.CameraMovementSpeed);
        }

    }

    void EndRunInclinedCameraState(State endingState, State newState)
    {
        
    }

    void BeginInclinedSlideCameraState(State prvState, State newState)
    {

    }
    /// <summary>
    /// Camera for sliding down an incline, driven by DeclineSlidePreset. The handler chooses it
    /// while the player is in ePS_Run with the InclinedSlide animation playing.
    /// </summary>
    void UpdateInclinedSlideCameraState(State currState, float deltaTime)
    {
        // The shake path does not touch the field of view, so a shaking preset keeps whatever
        // field of view the previous state reached.
        if (DeclineSlidePreset.DoShake)
        {
            // Preset offset plus per-axis random jitter, relative to the player; the x component
            // is scaled next.
            Vector3 newPos = DeclineSlidePreset.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-DeclineSlidePreset.xShakeRange, DeclineSlidePreset.xShakeRange),
                                                                                           UnityEngine.Random.Range(-DeclineSlidePreset.yShakeRange, DeclineSlidePreset.yShakeRange),
                                                                                           UnityEngine.Random.Range(-DeclineSlidePreset.zShakeRange, DeclineSlidePreset.zShakeRange));
            newPos.x *= DeclineSlidePreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            // Snaps to the jittered point, because the smooth time is 0.
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = DeclineSlidePreset.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-DeclineSlidePreset.pitchShakeRange, DeclineSlidePreset.pitchShakeRange);
            float shakyRoll = DeclineSlidePreset.GetResultant_Roll_Value() + UnityEngine.Random.Range(-DeclineSlidePreset.rollShakeRange, DeclineSlidePreset.rollShakeRange);
            float shakyYaw = DeclineSlidePreset.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-DeclineSlidePreset.yawShakeRange, DeclineSlidePreset.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle,m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased path: the angles move toward DeclineSlidePreset's values with its rotation
            // smooth time.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, DeclineSlidePreset.GetResultant_Pitch_Value(), ref cameraRotationSpeed, DeclineSlidePreset.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, DeclineSlidePreset.GetResultant_Roll_Value(), ref cameraRotationSpeed, DeclineSlidePreset.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, DeclineSlidePreset.GetResultant_Yaw_Value(), ref cameraRotationSpeed, DeclineSlidePreset.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            // Field of view moves toward the preset at CameraFOVChangeSpeed; this is the only path
            // in this state that changes it.
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, DeclineSlidePreset.GetResultant_FOV_Value(), ref cameraRotationSpeed, DeclineSlidePreset.CameraFOVChangeSpeed);
            
            // Unshaken target: the preset offset, x scaled by zoomMultiplier, then moved to the
            // player's current position.
            Vector3 newPos = DeclineSlidePreset.GetResultant_CamPosition_Value();
            newPos.x *= DeclineSlidePreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            // Trails the player with the preset's movement smooth time.
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, DeclineSlidePreset.CameraMovementSpeed);
        }
        
    }

    void EndInclinedSlideCameraState(State endingState, State newState)
    {
        
    }


    void BeginHorizontalWallRunCameraState(State prvState, State newState)
    {
    }
    /// <summary>
    /// Camera for running along a side wall (player state ePS_SideWallRun), using
    /// HorizontalWallRunPreset with the common shake-or-ease scheme.
    /// </summary>
    void UpdateHorizontalWallRunCameraState(State currState, float deltaTime)
    {
        // DoShake selects between snapping to random jitter every frame and easing to the plain
        // preset.
        if (HorizontalWallRunPreset.DoShake)
        {
            // Jittered offset around the preset, drawn per axis from the preset's own x, y and z
            // ranges.
            Vector3 newPos = HorizontalWallRunPreset.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-HorizontalWallRunPreset.xShakeRange, HorizontalWallRunPreset.xShakeRange),
                                                                                           UnityEngine.Random.Range(-HorizontalWallRunPreset.yShakeRange, HorizontalWallRunPreset.yShakeRange),
                                                                                           UnityEngine.Random.Range(-HorizontalWallRunPreset.zShakeRange, HorizontalWallRunPreset.zShakeRange));
            newPos.x *= HorizontalWallRunPreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            // No easing while shaking: the new point is taken at once.
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = HorizontalWallRunPreset.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-HorizontalWallRunPreset.pitchShakeRange, HorizontalWallRunPreset.pitchShakeRange);
            float shakyRoll = HorizontalWallRunPreset.GetResultant_Roll_Value() + UnityEngine.Random.Range(-HorizontalWallRunPreset.rollShakeRange, HorizontalWallRunPreset.rollShakeRange);
            float shakyYaw = HorizontalWallRunPreset.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-HorizontalWallRunPreset.yawShakeRange, HorizontalWallRunPreset.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Angles ease through the shared cameraRotationSpeed velocity, so any motion left from
            // the previous state carries into this one.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, HorizontalWallRunPreset.GetResultant_Pitch_Value(), ref cameraRotationSpeed, HorizontalWallRunPreset.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, HorizontalWallRunPreset.GetResultant_Roll_Value(), ref cameraRotationSpeed, HorizontalWallRunPreset.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, HorizontalWallRunPreset.GetResultant_Yaw_Value(), ref cameraRotationSpeed, HorizontalWallRunPreset.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            // The field of view is eased only here, not while shaking.
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, HorizontalWallRunPreset.GetResultant_FOV_Value(), ref cameraRotationSpeed, HorizontalWallRunPreset.CameraFOVChangeSpeed);
            
            Vector3 newPos = HorizontalWallRunPreset.GetResultant_CamPosition_Value();
            newPos.x *= HorizontalWallRunPreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            // Follows the player's current position with the preset's movement smooth time.
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, HorizontalWallRunPreset.CameraMovementSpeed);
        }
        
    }
    void EndHorizontalWallRunCameraState(State endingState, State newState)
    {
        
    }


    void BeginNormalCameraState(State prvState, State newState)
    {
    }

    /// <summary>
    /// Fallback camera. The handler returns it whenever no other rule matches, including a run with
    /// none of the Run, Sprint, SprintReady, InclinedSlide or RunInclined animations playing, and
    /// idle without Pushback_Run.
    /// </summary>
    void UpdateNormalCameraState(State currState,float deltaTime)
    {
        // Same shake-or-ease split as the other preset states, driven by NormalStatePreset.
        if (NormalStatePreset.DoShake)
        {
            // Random jitter per axis within NormalStatePreset's ranges, added to its offset before
            // scaling.
            Vector3 newPos = NormalStatePreset.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-NormalStatePreset.xShakeRange, NormalStatePreset.xShakeRange),
                                                                                           UnityEngine.Random.Range(-NormalStatePreset.yShakeRange, NormalStatePreset.yShakeRange),
                                                                                           UnityEngine.Random.Range(-NormalStatePreset.zShakeRange, NormalStatePreset.zShakeRange));
            newPos.x *= NormalStatePreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            // Snaps to the shaken point, because the smooth time is 0.
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            // Shaken pitch: the preset pitch plus up to plus or minus pitchShakeRange, new each
            // frame.
            float shakyPitch = NormalStatePreset.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-NormalStatePreset.pitchShakeRange, NormalStatePreset.pitchShakeRange);
            float shakyRoll = NormalStatePreset.GetResultant_Roll_Value() + UnityEngine.Random.Range(-NormalStatePreset.rollShakeRange, NormalStatePreset.rollShakeRange);
            float shakyYaw = NormalStatePreset.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-NormalStatePreset.yawShakeRange, NormalStatePreset.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased path: pitch, roll and yaw each move toward the preset using its rotation
            // smooth time.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, NormalStatePreset.GetResultant_Pitch_Value(), ref cameraRotationSpeed, NormalStatePreset.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, NormalStatePreset.GetResultant_Roll_Value(), ref cameraRotationSpeed, NormalStatePreset.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, NormalStatePreset.GetResultant_Yaw_Value(), ref cameraRotationSpeed, NormalStatePreset.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            // Field of view eases toward the normal preset with its own smooth time.
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView,NormalStatePreset.GetResultant_FOV_Value(),ref cameraRotationSpeed,NormalStatePreset.CameraFOVChangeSpeed);

            // Target relative to the player, with the offset's x scaled by zoomMultiplier.
            Vector3 newPos = NormalStatePreset.GetResultant_CamPosition_Value();
            newPos.x *= NormalStatePreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            // The target moves with the player every frame, so the camera trails behind by an
            // amount set by CameraMovementSpeed.
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, NormalStatePreset.CameraMovementSpeed);
        }
    }

    void EndNormalCameraState(State endingState, State newState)
    {
        
    }

    void BeginDashZoomOutStateCameraState(State prvState, State newState)
    {
        
    }
    /// <summary>
    /// Camera for sprinting, chosen while the player is in ePS_Run with Sprint or SprintReady
    /// playing; it uses DashStatePreset.
    /// </summary>
    void UpdateDashZoomOutStateCameraState(State currState, float deltaTime)
    {
        // When DashStatePreset shakes, the field of view stays at whatever value the previous
        // state left.
        if (DashStatePreset.DoShake)
        {
            // Jitter is drawn from DashStatePreset's ranges, independently for each axis.
            Vector3 newPos = DashStatePreset.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-DashStatePreset.xShakeRange, DashStatePreset.xShakeRange),
                                                                                           UnityEngine.Random.Range(-DashStatePreset.yShakeRange, DashStatePreset.yShakeRange),
                                                                                           UnityEngine.Random.Range(-DashStatePreset.zShakeRange, DashStatePreset.zShakeRange));
            newPos.x *= DashStatePreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = DashStatePreset.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-DashStatePreset.pitchShakeRange, DashStatePreset.pitchShakeRange);
            float shakyRoll = DashStatePreset.GetResultant_Roll_Value() + UnityEngine.Random.Range(-DashStatePreset.rollShakeRange, DashStatePreset.rollShakeRange);
            float shakyYaw = DashStatePreset.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-DashStatePreset.yawShakeRange, DashStatePreset.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased angles toward the dash preset, moving from wherever the previous state left
            // them.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, DashStatePreset.GetResultant_Pitch_Value(), ref cameraRotationSpeed, DashStatePreset.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, DashStatePreset.GetResultant_Roll_Value(), ref cameraRotationSpeed, DashStatePreset.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, DashStatePreset.GetResultant_Yaw_Value(), ref cameraRotationSpeed, DashStatePreset.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            // A wider or narrower field of view for sprinting comes only from this eased path.
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, DashStatePreset.GetResultant_FOV_Value(), ref cameraRotationSpeed, DashStatePreset.CameraFOVChangeSpeed);

            // Offset relative to the player, x scaled by DashStatePreset.zoomMultiplier.
            Vector3 newPos = DashStatePreset.GetResultant_CamPosition_Value();
            newPos.x *= DashStatePreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            // Trails the sprinting player with DashStatePreset's movement smooth time.
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, DashStatePreset.CameraMovementSpeed);

        }
    }

    void EndDashZoomOutStateCameraState(State endingState, State newState)
    {
        
    }

    void BeginRunZoomOutStateCameraState(State prvState, State newState)
    {
        
    }

    /// <summary>
    /// Camera for plain running. The handler tests the Run animation before Sprint, so if both are
    /// playing, this state wins.
    /// </summary>
    void UpdateRunZoomOutStateCameraState(State currState, float deltaTime)
    {
        
        // Shake or ease, chosen by RunStatePreset.DoShake on every frame.
        if (RunStatePreset.DoShake)
        {
            // Preset offset plus per-axis jitter within RunStatePreset's ranges.
            Vector3 newPos = RunStatePreset.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-RunStatePreset.xShakeRange, RunStatePreset.xShakeRange),
                                                                                           UnityEngine.Random.Range(-RunStatePreset.yShakeRange, RunStatePreset.yShakeRange),
                                                                                           UnityEngine.Random.Range(-RunStatePreset.zShakeRange, RunStatePreset.zShakeRange));
            newPos.x *= RunStatePreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = RunStatePreset.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-RunStatePreset.pitchShakeRange, RunStatePreset.pitchShakeRange);
            float shakyRoll = RunStatePreset.GetResultant_Roll_Value() + UnityEngine.Random.Range(-RunStatePreset.rollShakeRange, RunStatePreset.rollShakeRange);
            float shakyYaw = RunStatePreset.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-RunStatePreset.yawShakeRange, RunStatePreset.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased angles toward the run preset, through the shared angle velocity.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, RunStatePreset.GetResultant_Pitch_Value(), ref cameraRotationSpeed, RunStatePreset.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, RunStatePreset.GetResultant_Roll_Value(), ref cameraRotationSpeed, RunStatePreset.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, RunStatePreset.GetResultant_Yaw_Value(), ref cameraRotationSpeed, RunStatePreset.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            // Field of view eases toward the run preset.
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, RunStatePreset.GetResultant_FOV_Value(), ref cameraRotationSpeed, RunStatePreset.CameraFOVChangeSpeed);

            // The target is rebuilt from the player's position each frame.
            Vector3 newPos = RunStatePreset.GetResultant_CamPosition_Value();
            newPos.x *= RunStatePreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            // Trails the running player using RunStatePreset's movement smooth time.
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, RunStatePreset.CameraMovementSpeed);
        }
    }

    void EndRunZoomOutStateCameraState(State endingState, State newState)
    {
       
    }

    void BeginJumpStateCameraState(State prvState, State newState)
    {
       
    }

    /// <summary>
    /// Plain jump camera. It is chosen in ePS_Jump when the jump sub-state is not WallHit and the
    /// player has not double-jumped.
    /// </summary>
    void UpdateJumpStateCameraState(State currState, float deltaTime)
    {
        
        // Shake or ease, chosen by JumpStatePreset.DoShake.
        if (JumpStatePreset.DoShake)
        {
            // Jitter around the jump offset, drawn per axis.
            Vector3 newPos = JumpStatePreset.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-JumpStatePreset.xShakeRange, JumpStatePreset.xShakeRange),
                                                                                           UnityEngine.Random.Range(-JumpStatePreset.yShakeRange, JumpStatePreset.yShakeRange),
                                                                                           UnityEngine.Random.Range(-JumpStatePreset.zShakeRange, JumpStatePreset.zShakeRange));
            newPos.x *= JumpStatePreset.zoomMultiplier;
            // The player's current height is included, so the target rises and falls with the
            // jump.
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = JumpStatePreset.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-JumpStatePreset.pitchShakeRange, JumpStatePreset.pitchShakeRange);
            float shakyRoll = JumpStatePreset.GetResultant_Roll_Value() + UnityEngine.Random.Range(-JumpStatePreset.rollShakeRange, JumpStatePreset.rollShakeRange);
            float shakyYaw = JumpStatePreset.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-JumpStatePreset.yawShakeRange, JumpStatePreset.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased angles toward the jump preset.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, JumpStatePreset.GetResultant_Pitch_Value(), ref cameraRotationSpeed, JumpStatePreset.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, JumpStatePreset.GetResultant_Roll_Value(), ref cameraRotationSpeed, JumpStatePreset.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, JumpStatePreset.GetResultant_Yaw_Value(), ref cameraRotationSpeed, JumpStatePreset.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, JumpStatePreset.GetResultant_FOV_Value(), ref cameraRotationSpeed, JumpStatePreset.CameraFOVChangeSpeed);

            // Jump offset with x scaled, added to the player's position just below.
            Vector3 newPos = JumpStatePreset.GetResultant_CamPosition_Value();
            newPos.x *= JumpStatePreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            // The movement smooth time decides how closely the camera follows the arc of the jump.
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, JumpStatePreset.CameraMovementSpeed);
        }
        
    }

    void EndJumpStateCameraState(State endingState, State newState)
    {
        
    }

    void BeginDJumpStateCameraState(State prvState, State newState)
    {
        
    }

    /// <summary>
    /// Camera after a double jump, chosen in ePS_Jump unless the jump sub-state is WallHit, which
    /// the handler checks first.
    /// </summary>
    void UpdateDJumpStateCameraState(State currState, float deltaTime)
    {
        // Shake or ease, chosen by DJumpStatePreset.DoShake.
        if (DJumpStatePreset.DoShake)
        {
            // Random jitter around the double-jump offset, drawn per axis.
            Vector3 newPos = DJumpStatePreset.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-DJumpStatePreset.xShakeRange, DJumpStatePreset.xShakeRange),
                                                                                           UnityEngine.Random.Range(-DJumpStatePreset.yShakeRange, DJumpStatePreset.yShakeRange),
                                                                                           UnityEngine.Random.Range(-DJumpStatePreset.zShakeRange, DJumpStatePreset.zShakeRange));
            newPos.x *= DJumpStatePreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = DJumpStatePreset.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-DJumpStatePreset.pitchShakeRange, DJumpStatePreset.pitchShakeRange);
            float shakyRoll = DJumpStatePreset.GetResultant_Roll_Value() + UnityEngine.Random.Range(-DJumpStatePreset.rollShakeRange, DJumpStatePreset.rollShakeRange);
            float shakyYaw = DJumpStatePreset.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-DJumpStatePreset.yawShakeRange, DJumpStatePreset.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased angles toward the double-jump preset.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, DJumpStatePreset.GetResultant_Pitch_Value(), ref cameraRotationSpeed, DJumpStatePreset.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, DJumpStatePreset.GetResultant_Roll_Value(), ref cameraRotationSpeed, DJumpStatePreset.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, DJumpStatePreset.GetResultant_Yaw_Value(), ref cameraRotationSpeed, DJumpStatePreset.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, DJumpStatePreset.GetResultant_FOV_Value(), ref cameraRotationSpeed, DJumpStatePreset.CameraFOVChangeSpeed);

            // Double-jump offset, x scaled by its own zoomMultiplier.
            Vector3 newPos = DJumpStatePreset.GetResultant_CamPosition_Value();
            newPos.x *= DJumpStatePreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            // Trails the player with the double-jump preset's movement smooth time.
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, DJumpStatePreset.CameraMovementSpeed);
        }
    }

    void EndDJumpStateCameraState(State endingState, State newState)
    {
        
    }

    void BeginGroundSlideCameraState(State prvState, State newState)
    {
        
    }

    /// <summary>
    /// Camera for the player's own ground slide (ePS_GroundSlide). It is distinct from the
    /// ground-slide hit shake further down, which uses EnemyZoomOutPreset.
    /// </summary>
    void UpdateGroundSlideCameraState(State currState, float deltaTime)
    {
       
        // Shake or ease, chosen by GroundSlidePreset.DoShake.
        if (GroundSlidePreset.DoShake)
        {
            // Jittered offset around the slide preset, drawn per axis.
            Vector3 newPos = GroundSlidePreset.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-GroundSlidePreset.xShakeRange, GroundSlidePreset.xShakeRange),
                                                                                           UnityEngine.Random.Range(-GroundSlidePreset.yShakeRange, GroundSlidePreset.yShakeRange),
                                                                                           UnityEngine.Random.Range(-GroundSlidePreset.zShakeRange, GroundSlidePreset.zShakeRange));
            newPos.x *= GroundSlidePreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = GroundSlidePreset.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-GroundSlidePreset.pitchShakeRange, GroundSlidePreset.pitchShakeRange);
            float shakyRoll = GroundSlidePreset.GetResultant_Roll_Value() + UnityEngine.Random.Range(-GroundSlidePreset.rollShakeRange, GroundSlidePreset.rollShakeRange);
            float shakyYaw = GroundSlidePreset.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-GroundSlidePreset.yawShakeRange, GroundSlidePreset.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased angles toward the slide preset.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, GroundSlidePreset.GetResultant_Pitch_Value(), ref cameraRotationSpeed, GroundSlidePreset.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, GroundSlidePreset.GetResultant_Roll_Value(), ref cameraRotationSpeed, GroundSlidePreset.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, GroundSlidePreset.GetResultant_Yaw_Value(), ref cameraRotationSpeed, GroundSlidePreset.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, GroundSlidePreset.GetResultant_FOV_Value(), ref cameraRotationSpeed, GroundSlidePreset.CameraFOVChangeSpeed);
            
            // Slide offset with x scaled, made relative to the player below.
            Vector3 newPos = GroundSlidePreset.GetResultant_CamPosition_Value();
            newPos.x *= GroundSlidePreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            // Follows the sliding player with the preset's movement smooth time.
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, GroundSlidePreset.CameraMovementSpeed);
        }
        
    }

    void EndGroundSlideCameraState(State endingState, State newState)
    {
        
    }

    void BeginVerticalWallRunCameraState(State prvState, State newState)
    {
        
    }
    /// <summary>
    /// Camera for running up a wall (ePS_VerticalWallRun), using VerticalWallRunPreset.
    /// </summary>
    void UpdateVerticalWallRunCameraState(State currState, float deltaTime)
    {
        
        // Shake or ease, chosen by VerticalWallRunPreset.DoShake.
        if (VerticalWallRunPreset.DoShake)
        {
            // Jitter per axis around the wall-run offset.
            Vector3 newPos = VerticalWallRunPreset.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-VerticalWallRunPreset.xShakeRange, VerticalWallRunPreset.xShakeRange),
                                                                                           UnityEngine.Random.Range(-VerticalWallRunPreset.yShakeRange, VerticalWallRunPreset.yShakeRange),
                                                                                           UnityEngine.Random.Range(-VerticalWallRunPreset.zShakeRange, VerticalWallRunPreset.zShakeRange));
            newPos.x *= VerticalWallRunPreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = VerticalWallRunPreset.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-VerticalWallRunPreset.pitchShakeRange, VerticalWallRunPreset.pitchShakeRange);
            float shakyRoll = VerticalWallRunPreset.GetResultant_Roll_Value() + UnityEngine.Random.Range(-VerticalWallRunPreset.rollShakeRange, VerticalWallRunPreset.rollShakeRange);
            float shakyYaw = VerticalWallRunPreset.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-VerticalWallRunPreset.yawShakeRange, VerticalWallRunPreset.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased angles toward the wall-run preset.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, VerticalWallRunPreset.GetResultant_Pitch_Value(), ref cameraRotationSpeed, VerticalWallRunPreset.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, VerticalWallRunPreset.GetResultant_Roll_Value(), ref cameraRotationSpeed, VerticalWallRunPreset.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, VerticalWallRunPreset.GetResultant_Yaw_Value(), ref cameraRotationSpeed, VerticalWallRunPreset.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, VerticalWallRunPreset.GetResultant_FOV_Value(), ref cameraRotationSpeed, VerticalWallRunPreset.CameraFOVChangeSpeed);
            
            // Wall-run offset, x scaled by zoomMultiplier.
            Vector3 newPos = VerticalWallRunPreset.GetResultant_CamPosition_Value();
            newPos.x *= VerticalWallRunPreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            // The player's climbing height feeds straight into the target each frame.
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, VerticalWallRunPreset.CameraMovementSpeed);
        }
        
    }

    void EndVerticalWallRunCameraState(State endingState, State newState)
    {
        
    }

    void BeginVaultCameraState(State prvState, State newState)
    {
        
    }
    /// <summary>
    /// Camera for a vault, chosen in ePS_Vault unless the Fault_Vault animation is playing.
    /// </summary>
    void UpdateVaultCameraState(State currState, float deltaTime)
    {
       
        // Shake or ease, chosen by VaultPreset.DoShake.
        if (VaultPreset.DoShake)
        {
            // Jittered offset around VaultPreset, drawn per axis.
            Vector3 newPos = VaultPreset.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-VaultPreset.xShakeRange, VaultPreset.xShakeRange),
                                                                                           UnityEngine.Random.Range(-VaultPreset.yShakeRange, VaultPreset.yShakeRange),
                                                                                           UnityEngine.Random.Range(-VaultPreset.zShakeRange, VaultPreset.zShakeRange));
            newPos.x *= VaultPreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = VaultPreset.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-VaultPreset.pitchShakeRange, VaultPreset.pitchShakeRange);
            float shakyRoll = VaultPreset.GetResultant_Roll_Value() + UnityEngine.Random.Range(-VaultPreset.rollShakeRange, VaultPreset.rollShakeRange);
            float shakyYaw = VaultPreset.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-VaultPreset.yawShakeRange, VaultPreset.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased angles toward the vault preset.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, VaultPreset.GetResultant_Pitch_Value(), ref cameraRotationSpeed, VaultPreset.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, VaultPreset.GetResultant_Roll_Value(), ref cameraRotationSpeed, VaultPreset.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, VaultPreset.GetResultant_Yaw_Value(), ref cameraRotationSpeed, VaultPreset.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, VaultPreset.GetResultant_FOV_Value(), ref cameraRotationSpeed, VaultPreset.CameraFOVChangeSpeed);
            
            // Vault offset relative to the player, x scaled.
            Vector3 newPos = VaultPreset.GetResultant_CamPosition_Value();
            newPos.x *= VaultPreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, VaultPreset.CameraMovementSpeed);
        }
        
    }
    void EndVaultCameraState(State endingState, State newState)
    {
        
    }


    void BeginFaultVaultCameraState(State prvState, State newState)
    {

    }
    /// <summary>
    /// Camera for a vault while the Fault_Vault animation plays; the preset field here has the same
    /// name as the enum value.
    /// </summary>
    void UpdateFaultVaultCameraState(State currState, float deltaTime)
    {

        // Shake or ease, chosen by FaultVault.DoShake.
        if (FaultVault.DoShake)
        {
            // Per-axis jitter around the FaultVault offset.
            Vector3 newPos = FaultVault.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-FaultVault.xShakeRange, FaultVault.xShakeRange),
                                                                                           UnityEngine.Random.Range(-FaultVault.yShakeRange, FaultVault.yShakeRange),
                                                                                           UnityEngine.Random.Range(-FaultVault.zShakeRange, FaultVault.zShakeRange));
            newPos.x *= FaultVault.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = FaultVault.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-FaultVault.pitchShakeRange, FaultVault.pitchShakeRange);
            float shakyRoll = FaultVault.GetResultant_Roll_Value() + UnityEngine.Random.Range(-FaultVault.rollShakeRange, FaultVault.rollShakeRange);
            float shakyYaw = FaultVault.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-FaultVault.yawShakeRange, FaultVault.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased angles toward the FaultVault preset.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, FaultVault.GetResultant_Pitch_Value(), ref cameraRotationSpeed, FaultVault.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, FaultVault.GetResultant_Roll_Value(), ref cameraRotationSpeed, FaultVault.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, FaultVault.GetResultant_Yaw_Value(), ref cameraRotationSpeed, FaultVault.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, FaultVault.GetResultant_FOV_Value(), ref cameraRotationSpeed, FaultVault.CameraFOVChangeSpeed);

            // FaultVault offset relative to the player, x scaled.
            Vector3 newPos = FaultVault.GetResultant_CamPosition_Value();
            newPos.x *= FaultVault.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, FaultVault.CameraMovementSpeed);
        }

    }
    void EndFaultVaultCameraState(State endingState, State newState)
    {

    }


    /// <summary>
    /// Arms the one-time shake. The countdown stored on the WallHit preset restarts at
    /// ShakeOnceTime on every entry.
    /// </summary>
    void BeginWallHitCameraState(State prvState, State newState)
    {
        WallHit.ShakeOnceTimer = WallHit.ShakeOnceTime;
    }
    /// <summary>
    /// Camera for bumping into a wall while idle, when the Pushback_Run animation plays. Unlike the
    /// other DoShake states, it shakes only for a limited time after entry and then eases to the
    /// preset.
    /// </summary>
    void UpdateWallHitCameraState(State currState, float deltaTime)
    {
        // Shake window: the countdown must lie between 0 and ShakeOnceTime. With a ShakeOnceTime
        // of 0.3 at 60 frames per second, the countdown falls by about 0.0167 per frame, so the
        // shake lasts roughly 18 frames.
        if (WallHit.DoShake && WallHit.ShakeOnceTimer <= WallHit.ShakeOnceTime && WallHit.ShakeOnceTimer >= 0)
        {
            // Jittered offset around the wall-hit preset, drawn per axis.
            Vector3 newPos = WallHit.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-WallHit.xShakeRange, WallHit.xShakeRange),
                                                                                UnityEngine.Random.Range(-WallHit.yShakeRange, WallHit.yShakeRange),
                                                                                UnityEngine.Random.Range(-WallHit.zShakeRange, WallHit.zShakeRange));
            newPos.x *= WallHit.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = WallHit.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-WallHit.pitchShakeRange, WallHit.pitchShakeRange);
            float shakyRoll = WallHit.GetResultant_Roll_Value() + UnityEngine.Random.Range(-WallHit.rollShakeRange, WallHit.rollShakeRange);
            float shakyYaw = WallHit.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-WallHit.yawShakeRange, WallHit.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // After the window, or with DoShake off, the camera eases to the wall-hit preset.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, WallHit.GetResultant_Pitch_Value(), ref cameraRotationSpeed, WallHit.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, WallHit.GetResultant_Roll_Value(), ref cameraRotationSpeed, WallHit.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, WallHit.GetResultant_Yaw_Value(), ref cameraRotationSpeed, WallHit.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, WallHit.GetResultant_FOV_Value(), ref cameraRotationSpeed, WallHit.CameraFOVChangeSpeed);
            
            // Wall-hit offset relative to the player, x scaled.
            Vector3 newPos = WallHit.GetResultant_CamPosition_Value();
            newPos.x *= WallHit.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, WallHit.CameraMovementSpeed);
        }
        // Counts down with Time.deltaTime only while positive. Once it drops below zero, the
        // window check fails and the eased path takes over.
        if (WallHit.ShakeOnceTimer > 0)
        {
            WallHit.ShakeOnceTimer -= Time.deltaTime;
        }
    }
    void EndWallHitCameraState(State endingState, State newState)
    {
        
    }

    void BeginJumpWallHitCameraState(State prvState, State newState)
    {
        
    }
    /// <summary>
    /// Camera for hitting a wall during a jump, chosen in ePS_Jump when the jump sub-state is
    /// WallHit. It shakes for as long as DoShake is on, with no countdown like the idle wall-hit
    /// state.
    /// </summary>
    void UpdateJumpWallHitCameraState(State currState, float deltaTime)
    {
        
        // Shake or ease, chosen by JumpWallHit.DoShake on every frame.
        if (JumpWallHit.DoShake)
        {
            // Per-axis jitter around the jump-wall-hit offset.
            Vector3 newPos = JumpWallHit.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-JumpWallHit.xShakeRange, JumpWallHit.xShakeRange),
                                                                                           UnityEngine.Random.Range(-JumpWallHit.yShakeRange, JumpWallHit.yShakeRange),
                                                                                           UnityEngine.Random.Range(-JumpWallHit.zShakeRange, JumpWallHit.zShakeRange));
            newPos.x *= JumpWallHit.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = JumpWallHit.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-JumpWallHit.pitchShakeRange, JumpWallHit.pitchShakeRange);
            float shakyRoll = JumpWallHit.GetResultant_Roll_Value() + UnityEngine.Random.Range(-JumpWallHit.rollShakeRange, JumpWallHit.rollShakeRange);
            float shakyYaw = JumpWallHit.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-JumpWallHit.yawShakeRange, JumpWallHit.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased angles toward the jump-wall-hit preset.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, JumpWallHit.GetResultant_Pitch_Value(), ref cameraRotationSpeed, JumpWallHit.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, JumpWallHit.GetResultant_Roll_Value(), ref cameraRotationSpeed, JumpWallHit.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, JumpWallHit.GetResultant_Yaw_Value(), ref cameraRotationSpeed, JumpWallHit.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, JumpWallHit.GetResultant_FOV_Value(), ref cameraRotationSpeed, JumpWallHit.CameraFOVChangeSpeed);
            
            // Offset relative to the player, x scaled by this preset's multiplier.
            Vector3 newPos = JumpWallHit.GetResultant_CamPosition_Value();
            newPos.x *= JumpWallHit.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, JumpWallHit.CameraMovementSpeed);
        }
        
    }
    void EndJumpWallHitCameraState(State endingState, State newState)
    {
        
    }

    void BeginForcePunchGetHitCameraState(State prvState, State newState)
    {
        
    }
    /// <summary>
    /// Camera while the player is hit by a force punch. It changes only the rotation and, in the
    /// eased path, the field of view. The position is never written, so the camera stays where the
    /// previous state left it.
    /// </summary>
    void UpdateForcePunchGetHitCameraState(State currState, float deltaTime)
    {

        // With DoShake on, only the angles jitter.
        if (ForcePunchGetHitPreset.DoShake)
        {
            // Each angle is the preset value plus its own random offset, drawn fresh every frame.
            float shakyPitch = ForcePunchGetHitPreset.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-ForcePunchGetHitPreset.pitchShakeRange, ForcePunchGetHitPreset.pitchShakeRange);
            float shakyRoll = ForcePunchGetHitPreset.GetResultant_Roll_Value() + UnityEngine.Random.Range(-ForcePunchGetHitPreset.rollShakeRange, ForcePunchGetHitPreset.rollShakeRange);
            float shakyYaw = ForcePunchGetHitPreset.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-ForcePunchGetHitPreset.yawShakeRange, ForcePunchGetHitPreset.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            // The angles are applied as pitch, yaw and roll on x, y and z.
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased path: the angles settle on the preset over about CameraRotationSpeed seconds.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, ForcePunchGetHitPreset.GetResultant_Pitch_Value(), ref cameraRotationSpeed, ForcePunchGetHitPreset.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, ForcePunchGetHitPreset.GetResultant_Roll_Value(), ref cameraRotationSpeed, ForcePunchGetHitPreset.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, ForcePunchGetHitPreset.GetResultant_Yaw_Value(), ref cameraRotationSpeed, ForcePunchGetHitPreset.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            // Field of view eases toward the force-punch preset; the position stays unchanged here
            // too.
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, ForcePunchGetHitPreset.GetResultant_FOV_Value(), ref cameraRotationSpeed, ForcePunchGetHitPreset.CameraFOVChangeSpeed);
        }
    }
    void EndForcePunchGetHitCameraState(State endingState, State newState)
    {
        
    }

    /// <summary>
    /// Resets the elapsed time on entry, so each suck-in starts with the zoom-out preset for the
    /// full m_BlackHoleZoomOutTime.
    /// </summary>
    void BeginBlackHoleSuckInZoomOutCameraState(State prvState, State newState)
    {
        m_InternalBlackHoleZoomOutTime = 0f;
    }
    /// <summary>
    /// First phase of the black-hole suck-in. The time added at the end of each update is what
    /// eventually moves the handler to the zoom-in phase.
    /// </summary>
    void UpdateBlackHoleSuckInZoomOutCameraState(State currState, float deltaTime)
    {

        // Shake or ease, chosen by BlackHoleSuckInZoomOut.DoShake.
        if (BlackHoleSuckInZoomOut.DoShake)
        {
            // Per-axis jitter around the zoom-out offset.
            Vector3 newPos = BlackHoleSuckInZoomOut.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-BlackHoleSuckInZoomOut.xShakeRange, BlackHoleSuckInZoomOut.xShakeRange),
                                                                                           UnityEngine.Random.Range(-BlackHoleSuckInZoomOut.yShakeRange, BlackHoleSuckInZoomOut.yShakeRange),
                                                                                           UnityEngine.Random.Range(-BlackHoleSuckInZoomOut.zShakeRange, BlackHoleSuckInZoomOut.zShakeRange));
            newPos.x *= BlackHoleSuckInZoomOut.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = BlackHoleSuckInZoomOut.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-BlackHoleSuckInZoomOut.pitchShakeRange, BlackHoleSuckInZoomOut.pitchShakeRange);
            float shakyRoll = BlackHoleSuckInZoomOut.GetResultant_Roll_Value() + UnityEngine.Random.Range(-BlackHoleSuckInZoomOut.rollShakeRange, BlackHoleSuckInZoomOut.rollShakeRange);
            float shakyYaw = BlackHoleSuckInZoomOut.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-BlackHoleSuckInZoomOut.yawShakeRange, BlackHoleSuckInZoomOut.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased angles toward the zoom-out preset.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, BlackHoleSuckInZoomOut.GetResultant_Pitch_Value(), ref cameraRotationSpeed, BlackHoleSuckInZoomOut.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, BlackHoleSuckInZoomOut.GetResultant_Roll_Value(), ref cameraRotationSpeed, BlackHoleSuckInZoomOut.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, BlackHoleSuckInZoomOut.GetResultant_Yaw_Value(), ref cameraRotationSpeed, BlackHoleSuckInZoomOut.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, BlackHoleSuckInZoomOut.GetResultant_FOV_Value(), ref cameraRotationSpeed, BlackHoleSuckInZoomOut.CameraFOVChangeSpeed);

            // Zoom-out offset relative to the player, x scaled by this preset's multiplier.
            Vector3 newPos = BlackHoleSuckInZoomOut.GetResultant_CamPosition_Value();
            newPos.x *= BlackHoleSuckInZoomOut.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, BlackHoleSuckInZoomOut.CameraMovementSpeed);
        }

        // Example: with m_BlackHoleZoomOutTime at 1.5, the handler switches to zoom-in on its
        // first check after more than 1.5 s here. This state's End callback does not reset the
        // time, so zoom-in stays chosen afterwards.
        m_InternalBlackHoleZoomOutTime += Time.deltaTime;
    }

    void EndBlackHoleSuckInZoomOutCameraState(State endingState, State newState)
    {
        
    }

    void BeginBlackHoleSuckInZoomInCameraState(State prvState, State newState)
    {
        
    }
    /// <summary>
    /// Second phase of the suck-in, kept by the handler while the player stays in
    /// ePS_BlackHoleSuckIn and the elapsed time stays above the threshold.
    /// </summary>
    void UpdateBlackHoleSuckInZoomInCameraState(State currState, float deltaTime)
    {


        // Shake or ease, chosen by BlackHoleSuckInZoomIn.DoShake.
        if (BlackHoleSuckInZoomIn.DoShake)
        {
            Vector3 newPos = BlackHoleSuckInZoomIn.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-BlackHoleSuckInZoomIn.xShakeRange, BlackHoleSuckInZoomIn.xShakeRange),
                                                                                           UnityEngine.Random.Range(-BlackHoleSuckInZoomIn.yShakeRange, BlackHoleSuckInZoomIn.yShakeRange),
                                                                                           UnityEngine.Random.Range(-BlackHoleSuckInZoomIn.zShakeRange, BlackHoleSuckInZoomIn.zShakeRange));
            newPos.x *= NormalStatePreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = BlackHoleSuckInZoomIn.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-BlackHoleSuckInZoomIn.pitchShakeRange, BlackHoleSuckInZoomIn.pitchShakeRange);
            float shakyRoll = BlackHoleSuckInZoomIn.GetResultant_Roll_Value() + UnityEngine.Random.Range(-BlackHoleSuckInZoomIn.rollShakeRange, BlackHoleSuckInZoomIn.rollShakeRange);
            float shakyYaw = BlackHoleSuckInZoomIn.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-BlackHoleSuckInZoomIn.yawShakeRange, BlackHoleSuckInZoomIn.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased angles toward the zoom-in preset.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, BlackHoleSuckInZoomIn.GetResultant_Pitch_Value(), ref cameraRotationSpeed, BlackHoleSuckInZoomIn.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, BlackHoleSuckInZoomIn.GetResultant_Roll_Value(), ref cameraRotationSpeed, BlackHoleSuckInZoomIn.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, BlackHoleSuckInZoomIn.GetResultant_Yaw_Value(), ref cameraRotationSpeed, BlackHoleSuckInZoomIn.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, BlackHoleSuckInZoomIn.GetResultant_FOV_Value(), ref cameraRotationSpeed, BlackHoleSuckInZoomIn.CameraFOVChangeSpeed);

            // Zoom-in offset relative to the player, x scaled by this preset's multiplier.
            Vector3 newPos = BlackHoleSuckInZoomIn.GetResultant_CamPosition_Value();
            newPos.x *= BlackHoleSuckInZoomIn.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, BlackHoleSuckInZoomIn.CameraMovementSpeed);
        }

    }
    void EndBlackHoleSuckInZoomInCameraState(State endingState, State newState)
    {
        // Clearing the elapsed time here, along with the reset on zoom-out entry, makes the next
        // suck-in start again with the zoom-out phase.
        m_InternalBlackHoleZoomOutTime = 0f;
    }

    void BeginBlackHoleDeployedCameraState(State prvState, State newState)
    {
        
    }
    /// <summary>
    /// Camera while the player is inside their own deployed black-hole gadget. The handler checks
    /// this after the fall and suck-in rules.
    /// </summary>
    void UpdateBlackHoleDeployedCameraState(State currState, float deltaTime)
    {


        // Shake or ease, chosen by BlackHoleDeployed.DoShake.
        if (BlackHoleDeployed.DoShake)
        {
            // Per-axis jitter around the deployed-gadget offset.
            Vector3 newPos = BlackHoleDeployed.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-BlackHoleDeployed.xShakeRange, BlackHoleDeployed.xShakeRange),
                                                                                           UnityEngine.Random.Range(-BlackHoleDeployed.yShakeRange, BlackHoleDeployed.yShakeRange),
                                                                                           UnityEngine.Random.Range(-BlackHoleDeployed.zShakeRange, BlackHoleDeployed.zShakeRange));
            newPos.x *= BlackHoleDeployed.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = BlackHoleDeployed.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-BlackHoleDeployed.pitchShakeRange, BlackHoleDeployed.pitchShakeRange);
            float shakyRoll = BlackHoleDeployed.GetResultant_Roll_Value() + UnityEngine.Random.Range(-BlackHoleDeployed.rollShakeRange, BlackHoleDeployed.rollShakeRange);
            float shakyYaw = BlackHoleDeployed.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-BlackHoleDeployed.yawShakeRange, BlackHoleDeployed.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased angles toward the deployed black-hole preset.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, BlackHoleDeployed.GetResultant_Pitch_Value(), ref cameraRotationSpeed, BlackHoleDeployed.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, BlackHoleDeployed.GetResultant_Roll_Value(), ref cameraRotationSpeed, BlackHoleDeployed.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, BlackHoleDeployed.GetResultant_Yaw_Value(), ref cameraRotationSpeed, BlackHoleDeployed.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, BlackHoleDeployed.GetResultant_FOV_Value(), ref cameraRotationSpeed, BlackHoleDeployed.CameraFOVChangeSpeed);

            // Offset relative to the player, x scaled.
            Vector3 newPos = BlackHoleDeployed.GetResultant_CamPosition_Value();
            newPos.x *= BlackHoleDeployed.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, BlackHoleDeployed.CameraMovementSpeed);
        }

    }
    void EndBlackHoleDeployedCameraState(State endingState, State newState)
    {
        
    }

    void BeginFreezeMineShakeCameraState(State prvState, State newState)
    {
        // Restarts the shake clock that the handler compares with m_TimeForShakeToLast.
        Shaketimer = 0f;
    }
    /// <summary>
    /// Short first phase after the player is frozen. It always shakes, whatever
    /// FreezeMineShake.DoShake says, using MeleeShakeIntensity as the range for every angle and
    /// position axis.
    /// </summary>
    void UpdateFreezeMineShakeCameraState(State currState, float deltaTime)
    {

        // Counts time in this state. Once it passes m_TimeForShakeToLast, the handler moves to the
        // freeze-mine hit preset.
        Shaketimer += Time.deltaTime;
        // The jitter range comes from MeleeShakeIntensity, not from the preset's own shake ranges.
        float shakyPitch = FreezeMineShake.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-MeleeShakeIntensity, MeleeShakeIntensity);
        float shakyRoll = FreezeMineShake.GetResultant_Roll_Value() + UnityEngine.Random.Range(-MeleeShakeIntensity, MeleeShakeIntensity);
        float shakyYaw = FreezeMineShake.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-MeleeShakeIntensity, MeleeShakeIntensity);
        // Unlike the DoShake paths, the jittered targets are eased with the preset's smooth times
        // instead of snapped to, which softens the shake.
        m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, FreezeMineShake.CameraRotationSpeed);
        m_RollAngle = Mathf.SmoothDamp(m_RollAngle, shakyRoll, ref cameraRotationSpeed, FreezeMineShake.CameraRotationSpeed);
        m_YawAngle = Mathf.SmoothDamp(m_YawAngle, shakyYaw, ref cameraRotationSpeed, FreezeMineShake.CameraRotationSpeed);
        Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
        transform.eulerAngles = temp;

        // Position jitter uses the same MeleeShakeIntensity on all three axes.
        Vector3 newPos = FreezeMineShake.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-MeleeShakeIntensity, MeleeShakeIntensity),
                                                                                       UnityEngine.Random.Range(-MeleeShakeIntensity, MeleeShakeIntensity),
                                                                                       UnityEngine.Random.Range(-MeleeShakeIntensity, MeleeShakeIntensity));
        newPos.x *= FreezeMineShake.zoomMultiplier;
        newPos += m_playerGameObject.gameObject.transform.position;
        // The field of view is not changed in this state.
        transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, FreezeMineShake.CameraMovementSpeed);
    }
    void EndFreezeMineShakeCameraState(State endingState, State newState)
    {
        
    }
    void BeginFreezeMineGetHitCameraState(State prvState, State newState)
    {
        
    }
    /// <summary>
    /// Second phase of being frozen, reached once the shake clock has run out. It uses the common
    /// shake-or-ease scheme with FreezeMineGetHit.
    /// </summary>
    void UpdateFreezeMineGetHitCameraState(State currState, float deltaTime)
    {

        // Shake or ease, chosen by FreezeMineGetHit.DoShake.
        if (FreezeMineGetHit.DoShake)
        {
            Vector3 newPos = FreezeMineGetHit.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-FreezeMineGetHit.xShakeRange, FreezeMineGetHit.xShakeRange),
                                                                                           UnityEngine.Random.Range(-FreezeMineGetHit.yShakeRange, FreezeMineGetHit.yShakeRange),
                                                                                           UnityEngine.Random.Range(-FreezeMineGetHit.zShakeRange, FreezeMineGetHit.zShakeRange));
            newPos.x *= FreezeMineGetHit.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = FreezeMineGetHit.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-FreezeMineGetHit.pitchShakeRange, FreezeMineGetHit.pitchShakeRange);
            float shakyRoll = FreezeMineGetHit.GetResultant_Roll_Value() + UnityEngine.Random.Range(-FreezeMineGetHit.rollShakeRange, FreezeMineGetHit.rollShakeRange);
            float shakyYaw = FreezeMineGetHit.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-FreezeMineGetHit.yawShakeRange, FreezeMineGetHit.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased angles toward the freeze-mine hit preset.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, FreezeMineGetHit.GetResultant_Pitch_Value(), ref cameraRotationSpeed, FreezeMineGetHit.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, FreezeMineGetHit.GetResultant_Roll_Value(), ref cameraRotationSpeed, FreezeMineGetHit.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, FreezeMineGetHit.GetResultant_Yaw_Value(), ref cameraRotationSpeed, FreezeMineGetHit.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, FreezeMineGetHit.GetResultant_FOV_Value(), ref cameraRotationSpeed, FreezeMineGetHit.CameraFOVChangeSpeed);

            // Offset relative to the player, x scaled.
            Vector3 newPos = FreezeMineGetHit.GetResultant_CamPosition_Value();
            newPos.x *= FreezeMineGetHit.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, FreezeMineGetHit.CameraMovementSpeed);
        }

    }
    void EndFreezeMineGetHitCameraState(State endingState, State newState)
    {
        // Resetting the clock on exit lets the next freeze begin with the shake phase again.
        Shaketimer = 0f;
    }
    void BeginFreezeMineDeployedCameraState(State prvState, State newState)
    {
        
    }
    /// <summary>
    /// Camera while the player stands in their own deployed freeze mine. It is reached only when
    /// the black-hole deployed flag is not set, because the handler tests that flag first.
    /// </summary>
    void UpdateFreezeMineDeployedCameraState(State currState, float deltaTime)
    {

        // Shake or ease, chosen by FreezeMineDeployed.DoShake.
        if (FreezeMineDeployed.DoShake)
        {
            Vector3 newPos = FreezeMineDeployed.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-FreezeMineDeployed.xShakeRange, FreezeMineDeployed.xShakeRange),
                                                                                           UnityEngine.Random.Range(-FreezeMineDeployed.yShakeRange, FreezeMineDeployed.yShakeRange),
                                                                                           UnityEngine.Random.Range(-FreezeMineDeployed.zShakeRange, FreezeMineDeployed.zShakeRange));
            newPos.x *= FreezeMineDeployed.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = FreezeMineDeployed.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-FreezeMineDeployed.pitchShakeRange, FreezeMineDeployed.pitchShakeRange);
            float shakyRoll = FreezeMineDeployed.GetResultant_Roll_Value() + UnityEngine.Random.Range(-FreezeMineDeployed.rollShakeRange, FreezeMineDeployed.rollShakeRange);
            float shakyYaw = FreezeMineDeployed.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-FreezeMineDeployed.yawShakeRange, FreezeMineDeployed.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased angles toward the deployed freeze-mine preset.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, FreezeMineDeployed.GetResultant_Pitch_Value(), ref cameraRotationSpeed, FreezeMineDeployed.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, FreezeMineDeployed.GetResultant_Roll_Value(), ref cameraRotationSpeed, FreezeMineDeployed.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, FreezeMineDeployed.GetResultant_Yaw_Value(), ref cameraRotationSpeed, FreezeMineDeployed.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, FreezeMineDeployed.GetResultant_FOV_Value(), ref cameraRotationSpeed, FreezeMineDeployed.CameraFOVChangeSpeed);

            // Offset relative to the player, x scaled.
            Vector3 newPos = FreezeMineDeployed.GetResultant_CamPosition_Value();
            newPos.x *= FreezeMineDeployed.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, FreezeMineDeployed.CameraMovementSpeed);
        }

    }
    void EndFreezeMineDeployedCameraState(State endingState, State newState)
    {
        
    }

    void BeginForcePunchDeployedCameraState(State prvState, State newState)
    {
        
    }
    /// <summary>
    /// Camera while the player's own force-punch gadget is deployed. It is the last of the three
    /// gadget choices the handler tests.
    /// </summary>
    void UpdateForcePunchDeployedCameraState(State currState, float deltaTime)
    {

        // Shake or ease, chosen by ForcePunchDeployed.DoShake.
        if (ForcePunchDeployed.DoShake)
        {
            Vector3 newPos = ForcePunchDeployed.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-ForcePunchDeployed.xShakeRange, ForcePunchDeployed.xShakeRange),
                                                                                           UnityEngine.Random.Range(-ForcePunchDeployed.yShakeRange, ForcePunchDeployed.yShakeRange),
                                                                                           UnityEngine.Random.Range(-ForcePunchDeployed.zShakeRange, ForcePunchDeployed.zShakeRange));
            newPos.x *= ForcePunchDeployed.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = ForcePunchDeployed.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-ForcePunchDeployed.pitchShakeRange, ForcePunchDeployed.pitchShakeRange);
            float shakyRoll = ForcePunchDeployed.GetResultant_Roll_Value() + UnityEngine.Random.Range(-ForcePunchDeployed.rollShakeRange, ForcePunchDeployed.rollShakeRange);
            float shakyYaw = ForcePunchDeployed.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-ForcePunchDeployed.yawShakeRange, ForcePunchDeployed.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased angles toward the deployed force-punch preset.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, ForcePunchDeployed.GetResultant_Pitch_Value(), ref cameraRotationSpeed, ForcePunchDeployed.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, ForcePunchDeployed.GetResultant_Roll_Value(), ref cameraRotationSpeed, ForcePunchDeployed.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, ForcePunchDeployed.GetResultant_Yaw_Value(), ref cameraRotationSpeed, ForcePunchDeployed.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, ForcePunchDeployed.GetResultant_FOV_Value(), ref cameraRotationSpeed, ForcePunchDeployed.CameraFOVChangeSpeed);

            // Offset relative to the player, x scaled.
            Vector3 newPos = ForcePunchDeployed.GetResultant_CamPosition_Value();
            newPos.x *= ForcePunchDeployed.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, ForcePunchDeployed.CameraMovementSpeed);
        }

    }
    void EndForcePunchDeployedCameraState(State endingState, State newState)
    {
        
    }

    void BeginShurikenGetHitCameraState(State prvState, State newState)
    {
        
    }
    /// <summary>
    /// Camera while a shuriken hit is in effect. It always shakes with MeleeShakeIntensity around
    /// ShurikenGetHit and eases toward the jitter, with no timer of its own; the handler chooses it
    /// for as long as the player stays in ePS_ShurikenGetHit.
    /// </summary>
    void UpdateShurikenGetHitCameraState(State currState, float deltaTime)
    {

        // Angle jitter reuses the melee range rather than ShurikenGetHit's own shake ranges.
        float shakyPitch = ShurikenGetHit.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-MeleeShakeIntensity, MeleeShakeIntensity);
        float shakyRoll = ShurikenGetHit.GetResultant_Roll_Value() + UnityEngine.Random.Range(-MeleeShakeIntensity, MeleeShakeIntensity);
        float shakyYaw = ShurikenGetHit.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-MeleeShakeIntensity, MeleeShakeIntensity);
        // Eased with the preset's rotation smooth time, so the shake is softened rather than
        // snapped.
        m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, ShurikenGetHit.CameraRotationSpeed);
        m_RollAngle = Mathf.SmoothDamp(m_RollAngle, shakyRoll, ref cameraRotationSpeed, ShurikenGetHit.CameraRotationSpeed);
        m_YawAngle = Mathf.SmoothDamp(m_YawAngle, shakyYaw, ref cameraRotationSpeed, ShurikenGetHit.CameraRotationSpeed);
        Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);

        transform.eulerAngles = temp;

        // Position jitter drawn within the melee range on each axis.
        Vector3 newPos = ShurikenGetHit.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-MeleeShakeIntensity, MeleeShakeIntensity),
                                                                                        UnityEngine.Random.Range(-MeleeShakeIntensity, MeleeShakeIntensity),
                                                                                        UnityEngine.Random.Range(-MeleeShakeIntensity, MeleeShakeIntensity));
        newPos.x *= ShurikenGetHit.zoomMultiplier;
        newPos += m_playerGameObject.gameObject.transform.position;
        // The field of view is not changed in this state.
        transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, ShurikenGetHit.CameraMovementSpeed);

    }
    void EndShurikenGetHitCameraState(State endingState, State newState)
    {
        
    }
    
    void BeginStumbleCameraState(State prvState, State newState)
    {
        
    }
    /// <summary>
    /// Camera for a stumble (ePS_Stumble), using the Stumble preset with the common shake-or-ease
    /// scheme.
    /// </summary>
    void UpdateStumbleCameraState(State currState, float deltaTime)
    {

        // Shake or ease, chosen by Stumble.DoShake.
        if (Stumble.DoShake)
        {
            Vector3 newPos = Stumble.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-Stumble.xShakeRange, Stumble.xShakeRange),
                                                                                           UnityEngine.Random.Range(-Stumble.yShakeRange, Stumble.yShakeRange),
                                                                                           UnityEngine.Random.Range(-Stumble.zShakeRange, Stumble.zShakeRange));
            newPos.x *= Stumble.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = Stumble.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-Stumble.pitchShakeRange, Stumble.pitchShakeRange);
            float shakyRoll = Stumble.GetResultant_Roll_Value() + UnityEngine.Random.Range(-Stumble.rollShakeRange, Stumble.rollShakeRange);
            float shakyYaw = Stumble.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-Stumble.yawShakeRange, Stumble.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased angles toward the stumble preset.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, Stumble.GetResultant_Pitch_Value(), ref cameraRotationSpeed, Stumble.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, Stumble.GetResultant_Roll_Value(), ref cameraRotationSpeed, Stumble.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, Stumble.GetResultant_Yaw_Value(), ref cameraRotationSpeed, Stumble.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, Stumble.GetResultant_FOV_Value(), ref cameraRotationSpeed, Stumble.CameraFOVChangeSpeed);

            // Offset relative to the player, x scaled.
            Vector3 newPos = Stumble.GetResultant_CamPosition_Value();
            newPos.x *= Stumble.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, Stumble.CameraMovementSpeed);
        }

    }

    void EndStumbleCameraState(State endingState, State newState)
    {
        
    }

    void BeginFallCameraState(State prvState, State newState)
    {
       
    }
    /// <summary>
    /// Camera for falling. Fall is the first player-state rule in the handler, so once the trigger
    /// flags are clear it outranks suck-in, gadgets and enemy events.
    /// </summary>
    void UpdateFallCameraState(State currState, float deltaTime)
    {

        // Shake or ease, chosen by Fall.DoShake.
        if (Fall.DoShake)
        {
            Vector3 newPos = Fall.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-Fall.xShakeRange, Fall.xShakeRange),
                                                                                           UnityEngine.Random.Range(-Fall.yShakeRange, Fall.yShakeRange),
                                                                                           UnityEngine.Random.Range(-Fall.zShakeRange, Fall.zShakeRange));
            newPos.x *= Fall.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = Fall.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-Fall.pitchShakeRange, Fall.pitchShakeRange);
            float shakyRoll = Fall.GetResultant_Roll_Value() + UnityEngine.Random.Range(-Fall.rollShakeRange, Fall.rollShakeRange);
            float shakyYaw = Fall.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-Fall.yawShakeRange, Fall.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased angles toward the fall preset.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, Fall.GetResultant_Pitch_Value(), ref cameraRotationSpeed, Fall.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, Fall.GetResultant_Roll_Value(), ref cameraRotationSpeed, Fall.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, Fall.GetResultant_Yaw_Value(), ref cameraRotationSpeed, Fall.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, Fall.GetResultant_FOV_Value(), ref cameraRotationSpeed, Fall.CameraFOVChangeSpeed);

            // The target drops with the player, since the player's position is read every frame.
            Vector3 newPos = Fall.GetResultant_CamPosition_Value();
            newPos.x *= Fall.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, Fall.CameraMovementSpeed);
        }

    }
    void EndFallCameraState(State endingState, State newState)
    {
        
    }

    #region Enemy Zoomout Camera Functions
    void BeginEnemyZoomOutCameraState(State prvState, State newState)
    {

    }
    /// <summary>
    /// Camera while the player is near an enemy. The handler sets CanChangeState to false when it
    /// picks this state. This update sets it back to true when the player leaves range, when an
    /// overriding player state begins, or when a melee or ranged hit flag is set.
    /// </summary>
    void UpdateEnemyZoomOutCameraState(State currState, float deltaTime)
    {
        // Exit conditions: out of enemy range, being sucked in, frozen, force-punched, hit by a
        // shuriken, or using the player's own gadget.
        if (!IsPlayerInEnemyRange || m_playerGameObject.GetComponent<Player>().PlayerCurrentState==(int)Player.PlayerStates.ePS_BlackHoleSuckIn || 
                                    m_playerGameObject.GetComponent<Player>().PlayerCurrentState == (int)Player.PlayerStates.ePS_Freeze || 
                                    m_playerGameObject.GetComponent<Player>().PlayerCurrentState == (int)Player.PlayerStates.ePS_ForcePunchGetHit ||
                                    m_playerGameObject.GetComponent<Player>().PlayerCurrentState == (int)Player.PlayerStates.ePS_ShurikenGetHit ||
                                    m_playerGameObject.GetComponent<Player>().m_booleansNeeded.m_IsMyGadget)
        {
            m_cameraStateMachine.CanChangeState = true;
        }
        
        // Shake or ease, chosen by EnemyZoomOutPreset.DoShake.
        if (EnemyZoomOutPreset.DoShake)
        {
            Vector3 newPos = EnemyZoomOutPreset.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-EnemyZoomOutPreset.xShakeRange, EnemyZoomOutPreset.xShakeRange),
                                                                                           UnityEngine.Random.Range(-EnemyZoomOutPreset.yShakeRange, EnemyZoomOutPreset.yShakeRange),
                                                                                           UnityEngine.Random.Range(-EnemyZoomOutPreset.zShakeRange, EnemyZoomOutPreset.zShakeRange));
            newPos.x *= EnemyZoomOutPreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = EnemyZoomOutPreset.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-EnemyZoomOutPreset.pitchShakeRange, EnemyZoomOutPreset.pitchShakeRange);
            float shakyRoll = EnemyZoomOutPreset.GetResultant_Roll_Value() + UnityEngine.Random.Range(-EnemyZoomOutPreset.rollShakeRange, EnemyZoomOutPreset.rollShakeRange);
            float shakyYaw = EnemyZoomOutPreset.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-EnemyZoomOutPreset.yawShakeRange, EnemyZoomOutPreset.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased angles toward the enemy zoom-out preset.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, EnemyZoomOutPreset.GetResultant_Pitch_Value(), ref cameraRotationSpeed, EnemyZoomOutPreset.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, EnemyZoomOutPreset.GetResultant_Roll_Value(), ref cameraRotationSpeed, EnemyZoomOutPreset.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, EnemyZoomOutPreset.GetResultant_Yaw_Value(), ref cameraRotationSpeed, EnemyZoomOutPreset.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, EnemyZoomOutPreset.GetResultant_FOV_Value(), ref cameraRotationSpeed, EnemyZoomOutPreset.CameraFOVChangeSpeed);

            // Offset relative to the player, x scaled.
            Vector3 newPos = EnemyZoomOutPreset.GetResultant_CamPosition_Value();
            newPos.x *= EnemyZoomOutPreset.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, EnemyZoomOutPreset.CameraMovementSpeed);
        }
        // A new melee or ranged hit also allows a change, so the handler can pick the matching
        // shake state, which it ranks above plain enemy range.
        if (DidPlayerGetHitMelee || DidPlayerGetHitShoot || m_playerGameObject.GetComponent<Player>().PlayerCurrentState == (int)Player.PlayerStates.ePS_BlackHoleSuckIn ||
                                    m_playerGameObject.GetComponent<Player>().PlayerCurrentState == (int)Player.PlayerStates.ePS_Freeze ||
                                    m_playerGameObject.GetComponent<Player>().PlayerCurrentState == (int)Player.PlayerStates.ePS_ForcePunchGetHit ||
                                    m_playerGameObject.GetComponent<Player>().PlayerCurrentState == (int)Player.PlayerStates.ePS_ShurikenGetHit ||
                                    m_playerGameObject.GetComponent<Player>().m_booleansNeeded.m_IsMyGadget)
        {
            m_cameraStateMachine.CanChangeState = true;
        }
    }
    void EndEnemyZoomOutCameraState(State endingState, State newState)
    {
        
    }

    void BeginEnemyZoomOutBulletCameraState(State prvState, State newState)
    {
        // Starts the bullet shake for BulletHitShakeTime seconds, counted from entry into this
        // state.
        m_bulletHitShakeTimer.StartTimer(0, BulletHitShakeTime);
    }
    /// <summary>
    /// Shake around the enemy zoom-out preset after a ranged hit. The jitter comes from
    /// BulletHitShakeIntensity and is eased with the preset's smooth times instead of snapped to.
    /// </summary>
    void UpdateEnemyZoomOutBulletCameraState(State currState, float deltaTime)
    {
        // All three angles draw jitter from the same bullet range.
        float shakyPitch = EnemyZoomOutPreset.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-BulletHitShakeIntensity, BulletHitShakeIntensity);
        float shakyRoll  = EnemyZoomOutPreset.GetResultant_Roll_Value() + UnityEngine.Random.Range(-BulletHitShakeIntensity, BulletHitShakeIntensity);
        float shakyYaw   = EnemyZoomOutPreset.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-BulletHitShakeIntensity, BulletHitShakeIntensity);
        m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, EnemyZoomOutPreset.CameraRotationSpeed);
        m_RollAngle  = Mathf.SmoothDamp(m_RollAngle, shakyRoll, ref cameraRotationSpeed, EnemyZoomOutPreset.CameraRotationSpeed);
        m_YawAngle   = Mathf.SmoothDamp(m_YawAngle, shakyYaw, ref cameraRotationSpeed, EnemyZoomOutPreset.CameraRotationSpeed);
        Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
        transform.eulerAngles = temp;

        // Position jitter uses the same range, added before the x scaling.
        Vector3 newPos = EnemyZoomOutPreset.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-BulletHitShakeIntensity, BulletHitShakeIntensity),
                                                                                           UnityEngine.Random.Range(-BulletHitShakeIntensity, BulletHitShakeIntensity),
                                                                                           UnityEngine.Random.Range(-BulletHitShakeIntensity, BulletHitShakeIntensity));
        newPos.x *= EnemyZoomOutPreset.zoomMultiplier;
        newPos += m_playerGameObject.gameObject.transform.position;
        transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, EnemyZoomOutPreset.CameraMovementSpeed);

        // Ends when the timer runs out or an overriding player state takes over.
        if (m_bulletHitShakeTimer.IsTimeEnded(0) || m_playerGameObject.GetComponent<Player>().PlayerCurrentState == (int)Player.PlayerStates.ePS_BlackHoleSuckIn ||
                                    m_playerGameObject.GetComponent<Player>().PlayerCurrentState == (int)Player.PlayerStates.ePS_Freeze ||
                                    m_playerGameObject.GetComponent<Player>().PlayerCurrentState == (int)Player.PlayerStates.ePS_ForcePunchGetHit ||
                                    m_playerGameObject.GetComponent<Player>().PlayerCurrentState == (int)Player.PlayerStates.ePS_ShurikenGetHit ||
                                    m_playerGameObject.GetComponent<Player>().m_booleansNeeded.m_IsMyGadget)
        {
            // Clearing the flag is required, because the handler checks it before enemy range;
            // without it, the handler would keep returning this state.
            DidPlayerGetHitShoot = false;
            m_cameraStateMachine.CanChangeState = true;
        }
    }
    void EndEnemyZoomOutBulletCameraState(State endingState, State newState)
    {
        
    }

    void BeginEnemyZoomOutMeleeCameraState(State prvState, State newState)
    {
        // Starts the melee shake for MeleeShakeTime seconds on each entry.
        m_MeleeHitShakeTimer.StartTimer(0, MeleeShakeTime);
    }
    /// <summary>
    /// Shake around the enemy zoom-out preset after a melee hit, with jitter from
    /// MeleeShakeIntensity, eased rather than snapped.
    /// </summary>
    void UpdateEnemyZoomOutMeleeCameraState(State currState, float deltaTime)
    {
        // Melee jitter range for each angle.
        float shakyPitch = EnemyZoomOutPreset.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-MeleeShakeIntensity, MeleeShakeIntensity);
        float shakyRoll = EnemyZoomOutPreset.GetResultant_Roll_Value() + UnityEngine.Random.Range(-MeleeShakeIntensity, MeleeShakeIntensity);
        float shakyYaw = EnemyZoomOutPreset.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-MeleeShakeIntensity, MeleeShakeIntensity);
        m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, EnemyZoomOutPreset.CameraRotationSpeed);
        m_RollAngle = Mathf.SmoothDamp(m_RollAngle, shakyRoll, ref cameraRotationSpeed, EnemyZoomOutPreset.CameraRotationSpeed);
        m_YawAngle = Mathf.SmoothDamp(m_YawAngle, shakyYaw, ref cameraRotationSpeed, EnemyZoomOutPreset.CameraRotationSpeed);
        Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);

        transform.eulerAngles = temp;

        // Position jitter within the melee range on each axis.
        Vector3 newPos = EnemyZoomOutPreset.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-MeleeShakeIntensity, MeleeShakeIntensity),
                                                                                       UnityEngine.Random.Range(-MeleeShakeIntensity, MeleeShakeIntensity),
                                                                                       UnityEngine.Random.Range(-MeleeShakeIntensity, MeleeShakeIntensity));
        newPos.x *= EnemyZoomOutPreset.zoomMultiplier;
        newPos += m_playerGameObject.gameObject.transform.position;
        transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, EnemyZoomOutPreset.CameraMovementSpeed);

        // Ends when the melee timer runs out or an overriding player state takes over.
        if (m_MeleeHitShakeTimer.IsTimeEnded(0) || m_playerGameObject.GetComponent<Player>().PlayerCurrentState == (int)Player.PlayerStates.ePS_BlackHoleSuckIn ||
                                    m_playerGameObject.GetComponent<Player>().PlayerCurrentState == (int)Player.PlayerStates.ePS_Freeze ||
                                    m_playerGameObject.GetComponent<Player>().PlayerCurrentState == (int)Player.PlayerStates.ePS_ForcePunchGetHit ||
                                    m_playerGameObject.GetComponent<Player>().PlayerCurrentState == (int)Player.PlayerStates.ePS_ShurikenGetHit ||
                                    m_playerGameObject.GetComponent<Player>().m_booleansNeeded.m_IsMyGadget)
        {
            // Clearing the melee flag lets the handler fall through to a pending ranged hit or to
            // enemy range on its next choice.
            DidPlayerGetHitMelee = false;
            m_cameraStateMachine.CanChangeState = true;
        }
    }
    void EndEnemyZoomOutMeleeCameraState(State endingState, State newState)
    {
        
    }

    void BeginGroundSlideMeleeCameraState(State prvState, State newState)
    {
        // Starts the ground-slide hit shake for GroundSlideMeleeShakeTime seconds.
        m_GroundSlideShakeTimer.StartTimer(0, GroundSlideMeleeShakeTime);
    }
    /// <summary>
    /// Shake around the enemy zoom-out preset after a ground-slide hit, with jitter from
    /// GroundSlideMeleeShakeIntensity, eased rather than snapped.
    /// </summary>
    void UpdateGroundSlideMeleeCameraState(State currState, float deltaTime)
    {
        // Jitter range specific to the ground-slide hit.
        float shakyPitch = EnemyZoomOutPreset.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-GroundSlideMeleeShakeIntensity, GroundSlideMeleeShakeIntensity);
        float shakyRoll = EnemyZoomOutPreset.GetResultant_Roll_Value() + UnityEngine.Random.Range(-GroundSlideMeleeShakeIntensity, GroundSlideMeleeShakeIntensity);
        float shakyYaw = EnemyZoomOutPreset.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-GroundSlideMeleeShakeIntensity, GroundSlideMeleeShakeIntensity);
        m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, EnemyZoomOutPreset.CameraRotationSpeed);
        m_RollAngle = Mathf.SmoothDamp(m_RollAngle, shakyRoll, ref cameraRotationSpeed, EnemyZoomOutPreset.CameraRotationSpeed);
        m_YawAngle = Mathf.SmoothDamp(m_YawAngle, shakyYaw, ref cameraRotationSpeed, EnemyZoomOutPreset.CameraRotationSpeed);
        Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);

        transform.eulerAngles = temp;

        // Position jitter within the ground-slide range on each axis.
        Vector3 newPos = EnemyZoomOutPreset.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-GroundSlideMeleeShakeIntensity, GroundSlideMeleeShakeIntensity),
                                                                                       UnityEngine.Random.Range(-GroundSlideMeleeShakeIntensity, GroundSlideMeleeShakeIntensity),
                                                                                       UnityEngine.Random.Range(-GroundSlideMeleeShakeIntensity, GroundSlideMeleeShakeIntensity));
        newPos.x *= EnemyZoomOutPreset.zoomMultiplier;
        newPos += m_playerGameObject.gameObject.transform.position;
        transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, EnemyZoomOutPreset.CameraMovementSpeed);

        // Ends when the ground-slide timer runs out or an overriding player state takes over.
        if (m_GroundSlideShakeTimer.IsTimeEnded(0) || m_playerGameObject.GetComponent<Player>().PlayerCurrentState == (int)Player.PlayerStates.ePS_BlackHoleSuckIn ||
                                    m_playerGameObject.GetComponent<Player>().PlayerCurrentState == (int)Player.PlayerStates.ePS_Freeze ||
                                    m_playerGameObject.GetComponent<Player>().PlayerCurrentState == (int)Player.PlayerStates.ePS_ForcePunchGetHit ||
                                    m_playerGameObject.GetComponent<Player>().PlayerCurrentState == (int)Player.PlayerStates.ePS_ShurikenGetHit ||
                                    m_playerGameObject.GetComponent<Player>().m_booleansNeeded.m_IsMyGadget)
        {
            // Clearing the flag stops the handler, which ranks this hit first among the three,
            // from choosing this state again.
            DidPlayerHitGroundSlide = false;
            m_cameraStateMachine.CanChangeState = true;
        }
    }
    void EndGroundSlideMeleeCameraState(State endingState, State newState)
    {
        
    }
    #endregion

    #region ZoomInOutEventCamera
    void BeginZoomInEventCameraState(State prvState, State newState)
    {

    }
    /// <summary>
    /// Level-end zoom-in camera using LevelEndZoomIn. It allows a change once the zoom-in trigger
    /// flag has been cleared.
    /// </summary>
    void UpdateZoomInEventCameraState(State currState, float deltaTime)
    {

        // Shake or ease, chosen by LevelEndZoomIn.DoShake.
        if (LevelEndZoomIn.DoShake)
        {
            Vector3 newPos = LevelEndZoomIn.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-LevelEndZoomIn.xShakeRange, LevelEndZoomIn.xShakeRange),
                                                                                           UnityEngine.Random.Range(-LevelEndZoomIn.yShakeRange, LevelEndZoomIn.yShakeRange),
                                                                                           UnityEngine.Random.Range(-LevelEndZoomIn.zShakeRange, LevelEndZoomIn.zShakeRange));
            newPos.x *= LevelEndZoomIn.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = LevelEndZoomIn.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-LevelEndZoomIn.pitchShakeRange, LevelEndZoomIn.pitchShakeRange);
            float shakyRoll = LevelEndZoomIn.GetResultant_Roll_Value() + UnityEngine.Random.Range(-LevelEndZoomIn.rollShakeRange, LevelEndZoomIn.rollShakeRange);
            float shakyYaw = LevelEndZoomIn.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-LevelEndZoomIn.yawShakeRange, LevelEndZoomIn.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased angles toward the level-end zoom-in preset.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, LevelEndZoomIn.GetResultant_Pitch_Value(), ref cameraRotationSpeed, LevelEndZoomIn.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, LevelEndZoomIn.GetResultant_Roll_Value(), ref cameraRotationSpeed, LevelEndZoomIn.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, LevelEndZoomIn.GetResultant_Yaw_Value(), ref cameraRotationSpeed, LevelEndZoomIn.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, LevelEndZoomIn.GetResultant_FOV_Value(), ref cameraRotationSpeed, LevelEndZoomIn.CameraFOVChangeSpeed);

            Vector3 newPos = LevelEndZoomIn.GetResultant_CamPosition_Value();
            newPos.x *= LevelEndZoomIn.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, LevelEndZoomIn.CameraMovementSpeed);
        }

        // The state only gives way after the zoom-in flag is cleared through its property.
        if (!PlayerEnteredlevelEndZoomInTrigger)
        {
            m_cameraStateMachine.CanChangeState = true;
        }
    }

    void EndZoomInEventCameraState(State endingState, State newState)
    {
        
    }

    void BeginZoomOutEventCameraState(State prvState, State newState)
    {
       
    }
    /// <summary>
    /// Level-end zoom-out camera using LevelEndZoomOut. It allows a change once the zoom-in trigger
    /// is set.
    /// </summary>
    void UpdateZoomOutEventCameraState(State currState, float deltaTime)
    {

        // Shake or ease, chosen by LevelEndZoomOut.DoShake.
        if (LevelEndZoomOut.DoShake)
        {
            Vector3 newPos = LevelEndZoomOut.GetResultant_CamPosition_Value() + new Vector3(UnityEngine.Random.Range(-LevelEndZoomOut.xShakeRange, LevelEndZoomOut.xShakeRange),
                                                                                           UnityEngine.Random.Range(-LevelEndZoomOut.yShakeRange, LevelEndZoomOut.yShakeRange),
                                                                                           UnityEngine.Random.Range(-LevelEndZoomOut.zShakeRange, LevelEndZoomOut.zShakeRange));
            newPos.x *= LevelEndZoomOut.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, 0f);

            float shakyPitch = LevelEndZoomOut.GetResultant_Pitch_Value() + UnityEngine.Random.Range(-LevelEndZoomOut.pitchShakeRange, LevelEndZoomOut.pitchShakeRange);
            float shakyRoll = LevelEndZoomOut.GetResultant_Roll_Value() + UnityEngine.Random.Range(-LevelEndZoomOut.rollShakeRange, LevelEndZoomOut.rollShakeRange);
            float shakyYaw = LevelEndZoomOut.GetResultant_Yaw_Value() + UnityEngine.Random.Range(-LevelEndZoomOut.yawShakeRange, LevelEndZoomOut.yawShakeRange);
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, shakyPitch, ref cameraRotationSpeed, 0f);
            m_RollAngle = Mathf.SmoothDamp(m_PitchAngle, shakyRoll, ref cameraRotationSpeed, 0f);
            m_YawAngle = Mathf.SmoothDamp(m_PitchAngle, shakyYaw, ref cameraRotationSpeed, 0f);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
        }
        else
        {
            // Eased angles toward the level-end zoom-out preset.
            m_PitchAngle = Mathf.SmoothDamp(m_PitchAngle, LevelEndZoomOut.GetResultant_Pitch_Value(), ref cameraRotationSpeed, LevelEndZoomOut.CameraRotationSpeed);
            m_RollAngle = Mathf.SmoothDamp(m_RollAngle, LevelEndZoomOut.GetResultant_Roll_Value(), ref cameraRotationSpeed, LevelEndZoomOut.CameraRotationSpeed);
            m_YawAngle = Mathf.SmoothDamp(m_YawAngle, LevelEndZoomOut.GetResultant_Yaw_Value(), ref cameraRotationSpeed, LevelEndZoomOut.CameraRotationSpeed);
            Vector3 temp = new Vector3(m_PitchAngle, m_YawAngle, m_RollAngle);
            transform.eulerAngles = temp;
            GetComponent<Camera>().fieldOfView = Mathf.SmoothDamp(GetComponent<Camera>().fieldOfView, LevelEndZoomOut.GetResultant_FOV_Value(), ref cameraRotationSpeed, LevelEndZoomOut.CameraFOVChangeSpeed);

            Vector3 newPos = LevelEndZoomOut.GetResultant_CamPosition_Value();
            newPos.x *= LevelEndZoomOut.zoomMultiplier;
            newPos += m_playerGameObject.gameObject.transform.position;
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref m_Velocity, LevelEndZoomOut.CameraMovementSpeed);
        }

        // Allowing a change here lets the handler move on. Because the handler tests the zoom-out
        // flag first, the zoom-in state is reached only once PlayerEnteredlevelEndZoomOutTrigger
        // is false.
        if (PlayerEnteredlevelEndZoomInTrigger )
        {
            m_cameraStateMachine.CanChangeState = true;
        }
    }

    void EndZoomOutEventCameraState(State endingState, State newState)
    {
        
    }

    #endregion

    #region FOVInOutEventCamera
    void BeginFOVZoomInEventCameraState(State prvState, State newState)
    {

    }
    void UpdateFOVZoomInEventCameraState(State currState, float deltaTime)
    {
    }
    void EndFOVZoomInEventCameraState(State endingState, State newState)
    {
        
    }

    void BeginFOVZoomOutEventCameraState(State prvState, State newState)
    {
       
    }
    void UpdateFOVZoomOutEventCameraState(State currState, float deltaTime)
    {
    }

    void EndFOVZoomOutEventCameraState(State endingState, State newState)
    {
        
    }
    #endregion

    /// <summary>
    /// Chooses the next camera state from a fixed priority list: the respawn trigger, the level-end
    /// zoom-out and zoom-in triggers, then the Player's state, gadget flags, hit flags, enemy range
    /// and playing animations, with NormalState as the fallback. Trigger, hit and enemy-range
    /// choices also set CanChangeState to false, so the chosen event state controls when it may be
    /// left.
    /// </summary>
    State CameraStatesHandler(State currState)
    {
        // Respawn outranks everything, including the level-end triggers.
        if (hasplayerEnteredrespawnTrigger)
        {
            m_cameraStateMachine.CanChangeState = false;
            return m_AllStates[(int)CameraStates.RespawnPlayerState];
        }

        // The zoom-out trigger is tested before the zoom-in one, so with both set, the zoom-out
        // state is returned.
        if (PlayerEnteredlevelEndZoomOutTrigger)
        {
            m_cameraStateMachine.CanChangeState = false;
            return m_AllStates[(int)CameraStates.ZoomOutEvent];
        }

        // Checked only when neither the respawn nor the zoom-out trigger is set.
        if (PlayerEnteredlevelEndZoomInTrigger)
        {
            m_cameraStateMachine.CanChangeState = false;
            return m_AllStates[(int)CameraStates.ZoomInEvent];
        }

        // Reads the Player component from the cached object; Update only steps the machine after
        // that object has been found.
        Player player = m_playerGameObject.GetComponent<Player>();
        if (player.PlayerCurrentState == (int)Player.PlayerStates.ePS_Fall)
        {
            return m_AllStates[(int)CameraStates.Fall];
        }
        else if (player.PlayerCurrentState == (int)Player.PlayerStates.ePS_BlackHoleSuckIn)
        {
                 // Example: with m_BlackHoleZoomOutTime at 1.5 and 1.6 s spent in the zoom-out
                 // state, the zoom-in state is returned; at 1.4 s the zoom-out state is kept.
                 if (m_InternalBlackHoleZoomOutTime > m_BlackHoleZoomOutTime)
                {
            
                    return m_AllStates[(int)CameraStates.BlackHoleSuckInZoomIn];
                }
            
            return m_AllStates[(int)CameraStates.BlackHoleSuckInZoomOut];
        }
        else if (player.m_booleansNeeded.m_IsWithinGadget && player.m_booleansNeeded.m_IsMyGadget)
        {
            // Reached only when the player is inside their own gadget. If none of the three
            // deployed flags is set, no later rule in the chain is tried and Normal is returned.
            if (player.m_booleansNeeded.m_IsBlackHoleGadgetDeployed)
            {
                return m_AllStates[(int)CameraStates.BlackHoleDeployed];
            }
            else if (player.m_booleansNeeded.m_IsFreezeMineGadgetDeployed)
            {
                return m_AllStates[(int)CameraStates.FreezeMineDeployed];
            }
            else if (player.m_booleansNeeded.m_IsForcePunchGadgetDeployed)
            {
                return m_AllStates[(int)CameraStates.ForcePunchDeployed];
            }
        }
        else if (player.PlayerCurrentState == (int)Player.PlayerStates.ePS_Freeze)
        {
            // Example with the default m_TimeForShakeToLast of 0.1: after 0.05 s frozen the shake
            // state is kept, and after 0.12 s the hit state is returned.
            if (Shaketimer > m_TimeForShakeToLast)
            {
                return m_AllStates[(int)CameraStates.FreezeMinGetHit];
            }
            return m_AllStates[(int)CameraStates.FreezeMineShake];
        }
        else if (player.PlayerCurrentState == (int)Player.PlayerStates.ePS_ShurikenGetHit)
        {
            return m_AllStates[(int)CameraStates.ShurikenGetHit];
        }
        else 
        if (DidPlayerHitGroundSlide)
        {
            // The hit flags are ranked ground slide, melee, then shoot. With both melee and shoot
            // set, the melee shake runs first, and the shoot shake follows if its flag is still
            // set after melee clears its own.
            m_cameraStateMachine.CanChangeState = false;
            return m_AllStates[(int)CameraStates.EnemyZoomOutEventGroundSlideShake];
        }
        else if (DidPlayerGetHitMelee)
        {
            m_cameraStateMachine.CanChangeState = false;
            return m_AllStates[(int)CameraStates.EnemyZoomOutEventMeleeShake];
        }
        else if (DidPlayerGetHitShoot)
        {
            m_cameraStateMachine.CanChangeState = false;
            return m_AllStates[(int)CameraStates.EnemyZoomOutEventShootShake];
        }

        else if (IsPlayerInEnemyRange)
        {
            // Lowest of the event rules. While the player is in enemy range, every player state
            // tested after this one, such as run or jump, is ignored.
            m_cameraStateMachine.CanChangeState = false;
            return m_AllStates[(int)CameraStates.EnemyZoomOutEvent];
        }

        else if (player.PlayerCurrentState == (int)Player.PlayerStates.ePS_Run)
        {
            // Inside ePS_Run the camera depends on the playing animation; if none of the four
            // names is playing, the chain ends and Normal is returned.
            if (player.GetComponent<Animation>().IsPlaying("Run"))
            {
                return m_AllStates[(int)CameraStates.RunZoomOutState];
            }
            else if (player.GetComponent<Animation>().IsPlaying("Sprint") || player.GetComponent<Animation>().IsPlaying("SprintReady"))
            {
                // Sprint and SprintReady share the dash camera.
                return m_AllStates[(int)CameraStates.DashZoomOutState];
            }
            else if (player.GetComponent<Animation>().IsPlaying("InclinedSlide"))
            {
                // Inclined sliding counts as part of ePS_Run here and is told apart only by its
                // animation.
                return m_AllStates[(int)CameraStates.InclinedSlideState];
            }
            else if (player.GetComponent<Animation>().IsPlaying("RunInclined"))
            {
                return m_AllStates[(int)CameraStates.RunInclined];
            }
        }
        else if (player.PlayerCurrentState == (int)Player.PlayerStates.ePS_GroundSlide)
        {

            // The player's own slide always uses the slide camera, with no animation check.
            return m_AllStates[(int)CameraStates.GroundSlideZoomInState];
        }
        else if (player.PlayerCurrentState == (int)Player.PlayerStates.ePS_Jump)
        {
            
            // The WallHit sub-state outranks a double jump.
            if (player.GetJumpSubState()== Player.JumpSubStates.WallHit)
            {
                return m_AllStates[(int)CameraStates.JumpWallHit];
            }
            else if (player.DidDoubleJump())
            {
                return m_AllStates[(int)CameraStates.DJumpZoomOutState];
            }
            else 
            {
                return m_AllStates[(int)CameraStates.JumpStatePreset];
            }
        }
        else if (player.PlayerCurrentState == (int)Player.PlayerStates.ePS_VerticalWallRun)
        {
            return m_AllStates[(int)CameraStates.VerticalWallRunState];
        }
        else if (player.PlayerCurrentState == (int)Player.PlayerStates.ePS_SideWallRun)
        {
            return m_AllStates[(int)CameraStates.HorizontalWallRun];
        }
        else if (player.PlayerCurrentState == (int)Player.PlayerStates.ePS_Vault)
        {
            // Vault uses the plain vault camera unless the Fault_Vault animation is playing.
            if (!player.GetComponent<Animation>().IsPlaying("Fault_Vault"))
            {
                return m_AllStates[(int)CameraStates.VaultZoomInState];
            }
            return m_AllStates[(int)CameraStates.FaultVault];
            
        }
        else if (player.PlayerCurrentState == (int)Player.PlayerStates.ePS_PlayerIntro)
        {  
            // The intro state is returned while the Player reports ePS_PlayerIntro; its update
            // allows a change once the race starts.
            return m_AllStates[(int)CameraStates.PlayerIntroState];
        }
        else if (player.PlayerCurrentState == (int)Player.PlayerStates.ePS_PlayerOutro)
        {
            // The outro state keeps CanChangeState false itself, so once chosen it stays active.
            return m_AllStates[(int)CameraStates.PlayerOutroState];
        }
        else if (player.PlayerCurrentState == (int)Player.PlayerStates.ePS_ForcePunchGetHit)
        {
            // The force-punch hit is ranked below the movement states, but the Player can report
            // only one current state at a time.
            return m_AllStates[(int)CameraStates.ForcePunchGetHit];
        }
        else if (player.PlayerCurrentState == (int)Player.PlayerStates.ePS_Stumble)
        {
            return m_AllStates[(int)CameraStates.Stumble];
        }
        else if (player.PlayerCurrentState == (int)Player.PlayerStates.ePS_Idle)
        {
            // Idle shows the wall-hit camera only while Pushback_Run plays; plain idle uses
            // Normal.
            if (player.GetComponent<Animation>().IsPlaying("Pushback_Run"))
            {
                return m_AllStates[(int)CameraStates.WallHit];
            }
        }
        
        // Fallback for every path above that returns nothing, including the gadget, run and idle
        // cases with no matching sub-rule.
        return m_AllStates[(int)CameraStates.NormalState];
    }
}
