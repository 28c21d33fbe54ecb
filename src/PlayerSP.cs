/*
 * Runs the single-player character. Each frame, Update ticks a StateMachine. Its transition checks
 * read named, time-limited inputs from a BufferedInput component and pick one of the PlayerStates:
 * idle, run, slides, jumps, wall runs, glide, kicks, combos, block and counter, shuriken throws
 * and combat movement. Each state is a Begin/Update/End trio that plays legacy Animation clips,
 * pushes velocities and character flags into the Character base, and usually holds CanChangeState
 * false until its clip or a physics condition ends. It often then queues a short input such as
 * "JumpTransit" for a transition check to consume. Shared data includes m_ForwardValue (the facing
 * sign), a player flag bitset, a SimpleTimerArray of cooldowns and raycasts against the
 * "CanRayCheck" layer. Awake must build the states before Start and Update run.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSP : Character
{
    /// Debug Code Starts
    public bool m_DebugPrintCurrState = false;
    public bool m_DebugPrintStateOnlyChangeState = false;
    public bool m_DebugPrintAnimEventAnimFinished = false;
    public bool m_DebugPrintAnimPlaying = false;
    /// <summary>
    /// State ID saved at the end of each Update, so the next Update can tell whether the state
    /// changed when only changes should be logged.
    /// </summary>
    private uint m_DebugPrvState;
    //////// Debug Code Ends

    // Data Members
    public PlayerPropertiesSP m_Properties;
    /// <summary>
    /// Holds every registered state and transition check; Update advances it once per frame with
    /// Time.deltaTime.
    /// </summary>
    private StateMachine m_PlayerStateMachine = new StateMachine();
    /// <summary>
    /// Shared queue of named inputs, each added with a duration and a value. Controllers write to
    /// it, and the states also write to it to hand requests to the transition checks. Awake takes
    /// it from the same GameObject and pauses the editor if it is missing.
    /// </summary>
    private BufferedInput m_BufferedInput;
    /// <summary>
    /// Index into m_Properties.m_AttackComboAnimationDetails of the light-attack clip now in use;
    /// FindNextSuitableAttack advances it.
    /// </summary>
    private int m_CurrAttackComboAnimIndex;
    /// <summary>
    /// Index into m_Properties.m_HeavyAttackComboAnimationDetails of the kick clip now in use;
    /// FindNextSuitableHeavyAttack moves it.
    /// </summary>
    private int m_CurrHeavyAttackComboIndex;
    /// <summary>
    /// Index into m_Properties.m_BackAttackComboAnimationDetails, drawn at random by
    /// ShuffleBackAttack each time a back attack starts.
    /// </summary>
    private int m_CurrBackAttackComboIndex;
    /// <summary>
    /// Seconds left in which a new attack continues the combo instead of restarting it. Update
    /// counts it down and stops it at 0; attack and kick states refill it to m_MaxComboAttackTimer
    /// when they finish.
    /// </summary>
    private float m_AttackComboTimer;
    /// <summary>
    /// Entry of m_Properties.m_AttackComboAnimationSets being walked while an enemy is ahead;
    /// m_CurrentAttackSetAnimIndex is the next position inside that set's indexArray.
    /// </summary>
    private int m_CurrentAttackSet;
    private int m_CurrentAttackSetAnimIndex;
    /// <summary>
    /// Only stored and returned through CameraZoomZone; nothing else in this class reads it.
    /// </summary>
    private bool m_hasEnteredZoomArea = false;
    
    // Private Data
    private SimpleTimerArray m_Timers = new SimpleTimerArray((uint)PlayerTimers.ePT_Count);
    /// <summary>
    /// Alternated through index 0 and 1 by m_CurrFrontWallRunAnim, so consecutive front wall run
    /// hops switch sides.
    /// </summary>
    private readonly string[] m_FrontWallRunAnims = { "FrontWallRunRight", "FrontWallRunLeft" };
    /// <summary>
    /// Indexed by PlayerStates and filled by InitializeAllStates. Transition checks compare
    /// currState.ID with entries of this array to identify the current state.
    /// </summary>
    private State[] m_AllStates;
    private Animation m_Animation;
    /// <summary>
    /// Direction along world z that the player wants to face. Only its sign steers turning, ray
    /// directions and GetRightLeftForward. Start sets it to plus or minus 1 from the facing, and
    /// later code overwrites it with the last MoveForward axis value.
    /// </summary>
    private float m_ForwardValue;
    /// <summary>
    /// Facing saved when the SlideStop clip begins; UpdateIdleState writes it back each frame while
    /// that clip plays, so input cannot turn the player mid-stop.
    /// </summary>
    private float m_ForwardSlide;
    private int m_CurrFrontWallRunAnim;
    /// <summary>
    /// True once the air jump has been used, and also after falling away from a side wall run.
    /// UpdateJumpState then drops Jump inputs so no second DoubleJumpStart can be queued.
    /// </summary>
    private bool m_DoubleJumpCompleted;
    /// <summary>
    /// Height at which the current downward press in a fall began. UpdateJumpState moves it with
    /// the player whenever down is not held, so only the drop made while holding down counts
    /// towards m_MaxHeightforShockwave.
    /// </summary>
    private float m_ShockwaveStartHeight = 0.0f;
    /// <summary>
    /// Set when a landing turns into the shockwave land. Cleared when that clip ends, and also when
    /// the player is hit.
    /// </summary>
    private bool m_ShockwaveStarted;
    /// <summary>
    /// Set when a glide kick touches ground, so the Land state plays GlideKickLand; cleared when
    /// that clip ends.
    /// </summary>
    private bool m_GlideLand;
    /// <summary>
    /// Ground normal from the one-unit probe shared by CanInclinedSlide and CanPlankRun; whichever
    /// of them ran last wrote it. The slide direction is derived from it.
    /// </summary>
    private Vector3 m_InclinedPlaneNormalForSlide = Vector3.up;
    /// <summary>
    /// Ground normal from the shorter 0.5 probe in IsForwardInclinedPlane; running follows the
    /// surface along it.
    /// </summary>
    private Vector3 m_InclinedPlaneNormal = Vector3.up;
    /// <summary>
    /// True while a side wall run holds the player at a fixed height. It stays false during the
    /// upward hop when the wall run starts from Run.
    /// </summary>
    private bool m_SideWallRunGravityDisabled = false;
    /// <summary>
    /// Origin for the ledge probes; when it is unassigned, LedgeGrabIntersection and
    /// LedgeGrabPosition always report no hit.
    /// </summary>
    public Transform m_LedgeGrabCheckBone;
    /// <summary>
    /// Controller height and center y recorded in Start and restored by EndSlideState after the
    /// slide shrinks the capsule.
    /// </summary>
    private float m_ActualHeight = 0.0f;
    private float m_ActualYOffset;
    /// <summary>
    /// Clip name the idle logic treats as current. It is compared with IsPlaying and clip time to
    /// decide when to pick the next idle.
    /// </summary>
    private string m_CurrIdleAnim = "Idle";
    /// <summary>
    /// Whether the upward push of the current jump has been given. RunJumpReady uses it to split
    /// into a crouch phase and a takeoff phase.
    /// </summary>
    private bool m_JumpUpForceApplied = false;
    /// <summary>
    /// Forward speed taken from animation event translation speed, signed by facing; it becomes the
    /// z part of jump pushes and is zeroed in idle and combat moves.
    /// </summary>
    private float m_TargetForwardJumpSpeed = 0.0f;
    /// <summary>
    /// Height where the current fall began; CheckMoveStates compares the drop against
    /// m_MaxHeightStartRoll to choose Roll.
    /// </summary>
    private float m_FallStartHeight = 0.0f;
    /// <summary>
    /// Total z velocity at the moment a fall touched ground; a fast enough landing together with a
    /// high enough drop starts Roll.
    /// </summary>
    private float m_SpeedAtLand = 0.0f;
    private string m_CurrFallAnimation;
    /// <summary>
    /// True while the idle was entered by walking into a wall close ahead, so BumpBack plays
    /// instead of a normal idle.
    /// </summary>
    private bool m_BumpBackIdle;
    /// <summary>
    /// Set when a vertical wall run ends with interact released, so the following Jump begin skips
    /// its upward push; EndJumpState clears it.
    /// </summary>
    private bool m_JumpDontApplyUpForce = false;
    /// <summary>
    /// True while running is blocked (forward speed zero). On the first frame of movement after
    /// that, the slide and action timers restart. BeginIdleState also skips the SlideStop clip
    /// while it is set.
    /// </summary>
    private bool m_LastFrameCollideStopInMoveState;
    private bool m_RunAnimationJustStarted;
    /// <summary>
    /// Index 0 or 1 into m_ShurikenThrowAnims; advanced after each ground throw so the throwing
    /// hand alternates. m_CurrentShurikenThrowAnimAir does the same for the air clips.
    /// </summary>
    private int m_CurrentShurikenThrowAnim;
    private int m_CurrentShurikenThrowAnimAir;
    private readonly string[] m_ShurikenThrowAnims = { "ShurikenThrowLeft", "ShurikenThrowRight" };
    private readonly string[] m_ShurikenThrowAnimsAir = { "ShurikenThrowLeftAir", "ShurikenThrowRightAir" };
    /// <summary>
    /// Weighted picker over IdleAnimations values (80 and 20 in Start); the picked value indexes
    /// m_IdleAnimationsString to get a clip name.
    /// </summary>
    private ProbabilityGroup<int> m_IdleAnimations;
    private string[] m_IdleAnimationsString;
    /// <summary>
    /// Whether the throw now playing used the ground clip list, so UpdateShurikenThrowState checks
    /// the right clip and advances the right index.
    /// </summary>
    private bool m_CurrShurikenAnimGround = true;
    /// <summary>
    /// Enemy picked as the target of a glide kick. Once it is set, the search stops for the rest of
    /// the glide and the kick path is fixed.
    /// </summary>
    private Enemy m_GlideKickEnemy;
    private bool m_OnGlideKick;
    /// <summary>
    /// Velocity captured when the glide kick starts and given back by EndGlideState.
    /// </summary>
    private Vector3 m_VelocityBeforeGlideKick = Vector3.zero;
    /// <summary>
    /// Attack and block types copied from the latest PlayerAnimEventData and reported to other
    /// actors through GetCurrentAttackType and GetCurrentBlockType.
    /// </summary>
    private GameAttackType.AttackType m_AttackType;
    private GameBlockType.BlockType m_BlockType;
    /// <summary>
    /// Bitset of PlayerFlags values.
    /// </summary>
    private Flag m_PlayerFlags = new Flag();
    private float m_CurrentAttackComboSpeed = 1.0f;
    /// <summary>
    /// Health left, kept between 0 and m_Properties.m_Health when damage is applied.
    /// </summary>
    private float m_CurrHealth;
    /// <summary>
    /// Block clip per block type. An empty entry means no block clip, so the Block state ends on
    /// its first update.
    /// </summary>
    private string[] m_BlockAnimations = new string[(int)GameBlockType.BlockType.eBT_Count];
    private string m_CurrentBlockAnimation = "Block0";
    /// <summary>
    /// Counter attack clip per block type, chosen together with the block clip in
    /// CheckCounterAttackState.
    /// </summary>
    private string[] m_CounterAttackAnimations = new string[(int)GameBlockType.BlockType.eBT_Count];
    private string m_CurrentCounterAnimation = "Kick0";
    /// <summary>
    /// Nearest enemies in front of and behind the player, refreshed at the end of every Update;
    /// either being set marks the player as in a combat zone.
    /// </summary>
    private Enemy m_ClosestEnemy;
    private Enemy m_ClosestEnemyBack;
    /// <summary>
    /// Per-call displacement chosen the first time AdjustingStandingLocation runs and reused until
    /// StopAdjustingStandingLocation.
    /// </summary>
    private Vector3 m_AdjustLocationVelocity;
    /// <summary>
    /// Projectile hits counted so that only every fourth one plays bullet audio.
    /// </summary>
    private int m_CountOfBulletsReceived;
    /// <summary>
    /// Playback speed applied to every light-attack clip at once, held between 0.1 and 1.5.
    /// </summary>
    private float m_CurrentAttackComboAnimationSpeed = 1.0f;

    // Audio
    public AudioClip[] m_FootStepAudio;
    /// <summary>
    /// Hit reaction and impact sounds are played together, one random clip from each list, for
    /// non-projectile hits.
    /// </summary>
    public AudioClip[] m_HitReactionAudio;
    public AudioClip[] m_HitImpactAudio;
    public AudioClip m_LandImpactAudio;
    public AudioClip[] m_ShockWaveImpactAudio;
    public AudioClip[] m_BulletHitAudio;
    public AudioClip m_SlideAudio;

    // Combat Traversal
    private string m_CurrentCombatTraversalAnimation = "DiveRoll";
    /// <summary>
    /// Combat walk clip chosen by CheckMoveStates just before it returns CombatWalk.
    /// </summary>
    private string m_CurrentCombatWalkAnimation = "WalkBack";

    // Game Events
    private bool m_ReachedLevelEnd;
    private bool m_CanInclinedSlideMode = false;
    private int m_InclidedSlideFalseCnt = 0;
    /// <summary>
    /// Set through InSlideTrigger. While true, an airborne player on an inclined slide stays in
    /// InclinedSlide instead of switching to Fall.
    /// </summary>
    private bool m_IsInSlideTrg = false;

    // Enums
    private enum PlayerFlags
    {
        /// <summary>
        /// Single-bit values so that several can be set in m_PlayerFlags at once.
        /// </summary>
        ePF_None,
        ePF_InCombatZone = 1 << 0,
        ePF_BlockSuccessful = 1 << 1,
        ePF_CameraShake = 1 << 2,
        ePF_AdjustingLocation = 1 << 3,
    };
    /// <summary>
    /// Each value indexes m_AllStates and ePS_Count sizes it, so a new state must sit before
    /// ePS_Count and be registered in InitializeAllStates.
    /// </summary>
    public enum PlayerStates
    {
        ePS_Idle,
        ePS_Run,
        ePS_InclinedSlide,
        ePS_Slide,
        ePS_AttackCombo,
        ePS_Attacked,
        ePS_JumpReady,
        ePS_RunJumpReady,
        ePS_Jump,
        ePS_DoubleJump,
        ePS_Fall,
        ePS_Land,
        ePS_Roll,
        ePS_SideWallRun,
        ePS_FrontWallRun,
        ePS_VerticalWallRun,
        ePS_LedgeGrab,
        ePS_Glide,
        ePS_Kick,
        ePS_FlyingKick,
        ePS_ShurikenThrow,
        ePS_Block,
        ePS_CounterAttack,
        ePS_BackAttack,
        ePS_CombatTraversal,
        ePS_CombatWalk,
        ePS_Count,
    };
    /// <summary>
    /// Slots of m_Timers; ePT_Count gives the number of timers.
    /// </summary>
    private enum PlayerTimers
    {
        ePT_SlideTimer,
		ePT_NextTimeToSlideTimer,
        ePT_RunningTimerForAction,
        ePT_WallRunHorizontalStayTimer,
		ePT_MinTimeForNextWallRun,
        ePT_FlyingKickDurationTimer,
        ePT_NextFlyingKickStartTimer,
        ePT_Count,
    };

    /// <summary>
    /// Values handed to m_IdleAnimations and used as indices into m_IdleAnimationsString.
    /// </summary>
    private enum IdleAnimations
    {
        eIA_Idle0,
        eIA_Idle1,
        eIA_Count,
    };

    /// <summary>
    /// Ray directions for the probe helpers: Side casts along world x toward the wall beside the
    /// player, Front along the facing on z, Down straight down.
    /// </summary>
    private enum IntersectionCheckDir
    {
        eICD_Side,
        eICD_Front,
        eICD_Down,
    };

    // Properties
    public bool CameraZoomZone
    {
        get { return m_hasEnteredZoomArea; }
        set { m_hasEnteredZoomArea = value; }
    }

    /// <summary>
    /// The medium kick entry stays empty, so blocking a medium kick plays no block clip and the
    /// state ends at once, while the counter still uses Kick0.
    /// </summary>
    private void InitBlockAnimations()
    {
        m_BlockAnimations[(uint)GameBlockType.BlockType.eBT_MedKick] = string.Empty;
        m_BlockAnimations[(uint)GameBlockType.BlockType.eBT_HighKick] = "Block1";
        m_BlockAnimations[(uint)GameBlockType.BlockType.eBT_HighPunch] = "Block0";
    }
    private void InitCounterAnimations()
    {
        m_CounterAttackAnimations[(uint)GameBlockType.BlockType.eBT_MedKick] = "Kick0";
        m_CounterAttackAnimations[(uint)GameBlockType.BlockType.eBT_HighKick] = "CounterAttack1";
        m_CounterAttackAnimations[(uint)GameBlockType.BlockType.eBT_HighPunch] = "CounterAttack0";
    }
	
	/// <summary>
	/// Runs before Start, so the states exist and health is set before any Update.
	/// </summary>
	protected void Awake()
	{
        // Ragdoll bodies are kept from colliding with the player layer and the enemy layer.
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Ragdoll"), LayerMask.NameToLayer("Krish"));
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Ragdoll"), LayerMask.NameToLayer("Enemy"));
        m_BufferedInput = GetComponent<BufferedInput>();
        if (m_BufferedInput == null)
        {
            Debug.Log("No buffered input added to the game object '" + gameObject.name + "'");
            Debug.Break();
        }

        // The AudioSource, when present, follows the global sound-effects setting at spawn only.
        if (gameObject.GetComponent<AudioSource>() != null)
        {
            if (GameGlobals.Get().m_SfxOn)
                GetComponent<AudioSource>().mute = false;
            else
                GetComponent<AudioSource>().mute = true;
        }

        m_Animation = GetComponent<Animation>();
        // The array is sized before InitializeAllStates writes each state into it.
        m_AllStates = new State[(uint)PlayerStates.ePS_Count];
        InitializeAllStates();

        SetCharacterFlag(CharacterFlag.eCF_ClampXAxis);
        m_DoubleJumpCompleted = false;
        m_SideWallRunGravityDisabled = false;
        m_JumpUpForceApplied = false;
        m_FallStartHeight = transform.position.y;
        m_LastFrameCollideStopInMoveState = false;
        // Starts at full health from the properties asset.
        m_CurrHealth = m_Properties.m_Health;
        InitBlockAnimations();
        InitCounterAnimations();
        m_GlideKickEnemy = null;
        m_ReachedLevelEnd = false;
    }
	
	// Use this for initialization
	protected override void Start ()
    {
        // Base setup runs first; the controller height and center read below are recorded after
        // it.
        base.Start();
        m_CurrAttackComboAnimIndex = 0;
        m_CurrHeavyAttackComboIndex = 0;
        m_CurrBackAttackComboIndex = 0;
        
        // Two idle clips, weighted 80 and 20, so the first is picked far more often.
        m_IdleAnimationsString = new string[(int)IdleAnimations.eIA_Count];
        m_IdleAnimationsString[(int)IdleAnimations.eIA_Idle0] = "Idle";
        m_IdleAnimationsString[(int)IdleAnimations.eIA_Idle1] = "Idle1";
        m_IdleAnimations = new ProbabilityGroup<int>();
        m_IdleAnimations.AddObject((int)IdleAnimations.eIA_Idle0, 80f);
        m_IdleAnimations.AddObject((int)IdleAnimations.eIA_Idle1, 20f);
        m_IdleAnimations.GenerateProbabilityData();

        // Starts full so that an attack made soon after spawn counts as a continuing combo.
        m_AttackComboTimer = m_Properties.m_MaxComboAttackTimer;
        // Both cooldowns start at spawn, so neither a wall run nor a flying kick can start until
        // they elapse.
        m_Timers.StartTimer((uint)PlayerTimers.ePT_MinTimeForNextWallRun, m_Properties.m_MinTimeForNextWallRun);
        m_CurrFrontWallRunAnim = 0;
        m_Timers.StartTimer((uint)PlayerTimers.ePT_NextFlyingKickStartTimer, m_Properties.m_TimeIntervalFlyingKick);
        m_ActualHeight = m_CharacterController.height;
        m_ActualYOffset = m_CharacterController.center.y;
        // Facing sign becomes plus or minus 1 from the model's current z direction.
        m_ForwardValue = Mathf.Sign(transform.forward.z) * 1f;
        m_LastFrameCollideStopInMoveState = false;
        m_CurrentShurikenThrowAnim = 0;
        m_CurrentShurikenThrowAnimAir = 0;
        m_CurrShurikenAnimGround = true;
        m_OnGlideKick = false;
        MaxHorizontalSpeed = m_Properties.m_MaxPlayerHorizontalSpeed;
        MaxVerticalSpeed = m_Properties.m_MaxPlayerVerticalSpeed;
        // Needs m_Animation from Awake because it sets clip speeds.
        ResetAttackComboSpeed();
        m_ReachedLevelEnd = false;
        m_CountOfBulletsReceived = 0;
    }
	
	// Update is called once per frame
	protected override void Update ()
    {
        // The state machine runs before the enemy search below, so this frame's transition checks
        // use the enemies and combat flag found in the previous frame.
        base.Update();
        m_PlayerStateMachine.Update(Time.deltaTime);
        // Counts the combo window down and stops it at zero.
        m_AttackComboTimer -= Time.deltaTime;
        if (m_AttackComboTimer < 0.0f)
        {
            m_AttackComboTimer = 0.0f;
        }
        m_Timers.Update(Time.deltaTime);

        if (m_DebugPrintCurrState)
        {
            // Logs every frame, or only frames where the state differs from the one saved at the
            // end of the last Update.
            if (!m_DebugPrintStateOnlyChangeState || (m_DebugPrintStateOnlyChangeState && m_DebugPrvState != m_PlayerStateMachine.CurrentState))
                Debug.Log("Curr state : " + m_AllStates[m_PlayerStateMachine.CurrentState].Name);
        }
        if (m_DebugPrintAnimEventAnimFinished)
        {
            Debug.Log("Animation finished : " + m_AnimEventData.m_AnimationEnd);
        }
        if (m_DebugPrintAnimPlaying)
        {
            int i = 0;
            // Logs the position and name of every clip currently playing.
            foreach (AnimationState state in m_Animation)
            {
                if (m_Animation.IsPlaying(state.name))
                {
                    Debug.Log("Animation playing index : " + i + ", name : " + state.name);
                }
                ++i;
            }
        }

        // The combat zone flag is true exactly when an enemy was found in front or behind.
        m_ClosestEnemy = GetClosestEnemyForward();
        m_ClosestEnemyBack = GetClosestEnemyBackward();
        if (m_ClosestEnemy || m_ClosestEnemyBack)
        {
            m_PlayerFlags.SetFlag((uint)PlayerFlags.ePF_InCombatZone);
        }
        else
        {
            m_PlayerFlags.ClearFlag((uint)PlayerFlags.ePF_InCombatZone);
        }

        // Saved after logging so the next frame can detect a change.
        m_DebugPrvState = m_PlayerStateMachine.CurrentState;
    }

    /// <summary>
    /// Only actors tagged "Enemy" may hit the player. During a flying kick the state is also
    /// unlocked, so that a hit can interrupt it.
    /// </summary>
    public override bool CanAttack(Actor attacker)
    {
        if (attacker.tag == "Enemy")
        {
            if (m_PlayerStateMachine.CurrentState == (uint)PlayerStates.ePS_FlyingKick)
            {
                m_PlayerStateMachine.CanChangeState = true;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Pending attack, kick and shoot inputs are dropped first, so a hit cancels queued attacks
    /// even when no damage is taken.
    /// </summary>
    public override bool Attacked(Actor attacker, Attacker attackerBody, Defender bodyPartGotHit, float damage)
    {
        m_BufferedInput.RemoveInput("AttackCombo");
        m_BufferedInput.RemoveInput("Kick");
        m_BufferedInput.RemoveInput("Shoot");
        // A hit on the elbow counts as a successful block: the flag is set for UpdateBlockState,
        // the elbow triggers are disabled and false is returned. Every other path returns true.
        if (bodyPartGotHit.GetType() == typeof(DefenderElbow))
        {
            m_PlayerFlags.SetFlag((uint)PlayerFlags.ePF_BlockSuccessful);
            SetEnableActorTriggerBase(typeof(DefenderElbow), false);
            return false;
        }

        // In BackAttack, CombatTraversal and CounterAttack the hit has no effect: no blink, sound
        // or damage.
        if (GetCurrentState() != (uint)PlayerStates.ePS_BackAttack &&
            GetCurrentState() != (uint)PlayerStates.ePS_CombatTraversal &&
            GetCurrentState() != (uint)PlayerStates.ePS_CounterAttack)
        {
            CharacterRedBlink();

            // Melee hits play reaction and impact sounds; projectile hits are counted instead.
            if (attacker.GetType() != typeof(Projectile))
            {
                if (m_HitReactionAudio.Length > 0)
                {
                    int index = Random.Range(0, m_HitReactionAudio.Length);
                    GetComponent<AudioSource>().PlayOneShot(m_HitReactionAudio[index]);
                }
                if (m_HitImpactAudio.Length > 0)
                {
                    int index = Random.Range(0, m_HitImpactAudio.Length);
                    GetComponent<AudioSource>().PlayOneShot(m_HitImpactAudio[index]);
                }
            }
            else
            {
                // Example: projectile hits 1 to 3 stay silent, the 4th plays a bullet sound, then
                // the 8th, and so on.
                m_CountOfBulletsReceived++;
                if (m_CountOfBulletsReceived % 4 == 0 && m_BulletHitAudio.Length > 0)
                {
                    int index = Random.Range(0, m_BulletHitAudio.Length);
                    GetComponent<AudioSource>().PlayOneShot(m_BulletHitAudio[index]);
                }
            }

            m_PlayerFlags.ClearFlag((uint)PlayerFlags.ePF_BlockSuccessful);
            // Bullets do not queue "Attacked", so they cause damage without the hit reaction
            // state. Other hits queue it for 0.05 and unlock the current state so
            // CheckAttackedState can take over.
            if (attackerBody.GetType() != typeof(Bullet))
            {
                m_BufferedInput.AddInput("Attacked", 0.05f, 0.0f);
                m_PlayerStateMachine.CanChangeState = true;
            }
            m_ShockwaveStarted = false;
            // Damage is scaled by the body part's percent. Example: 20 damage on a part taking 50
            // percent removes 10 health, and the result is clamped to 0 to m_Health.
            m_CurrHealth -= damage * bodyPartGotHit.m_PercentOfDamageReceive / 100.0f;
            m_CurrHealth = Mathf.Clamp(m_CurrHealth, 0.0f, m_Properties.m_Health);
        }
        return true;
    }

    public override void CurrentAttackBlocked(Actor defender, Defender bodyPartGotHit)
    {
    }

    /// <summary>
    /// The flag stays set until another component calls ClearCameraShakeFlag.
    /// </summary>
    public override void CurrentAttackConnected(Actor defender, Defender bodyPartGotHit)
    {
        m_PlayerFlags.SetFlag((uint)PlayerFlags.ePF_CameraShake);
    }

    /// <summary>
    /// Gliding multiplies damage by 100, so a glide kick defeats enemies in one hit.
    /// </summary>
    public override float GetDamageMultiplier()
    {
        if (m_PlayerStateMachine.CurrentState == (uint)PlayerStates.ePS_Glide)
        {
            return 100.0f;
        }
        return base.GetDamageMultiplier();
    }

    /// <summary>
    /// Passes the event straight to OnAnimEvent.
    /// </summary>
    public void THIS_IS_TEMP_HACK(AnimEventData data)
    {
        OnAnimEvent(data);
    }

    /// <summary>
    /// Base handling runs first. Then player event data can restart an upward push, toggle movement
    /// in the air and record the current attack and block types.
    /// </summary>
    public override void OnAnimEvent(AnimEventData data)
    {
        base.OnAnimEvent(data);
        if (data.GetType() == typeof(PlayerAnimEventData))
        {
            PlayerAnimEventData playerData = (PlayerAnimEventData)data;
            if (playerData.m_ProjectUp == PlayerAnimEventData.EventDataState.eEDS_Start)
            {
                // The running jump is stopped before the new upward push, so the push replaces it
                // rather than adding to it.
                StopJump();
                StartJump(new Vector3(0.0f, playerData.m_UpSpeed, 0.0f));
            }
            else if (playerData.m_ProjectUp == PlayerAnimEventData.EventDataState.eEDS_Stop)
            {
                StopJump();
            }

            if (playerData.m_TranslateInAir == PlayerAnimEventData.EventDataState.eEDS_Start)
            {
                SetCharacterFlag(CharacterFlag.eCF_TranslateInAir);
            }
            else if (playerData.m_TranslateInAir == PlayerAnimEventData.EventDataState.eEDS_Stop)
            {
                ClearCharacterFlag(CharacterFlag.eCF_TranslateInAir);
            }
            // Overwritten by every player event, so an event without these values resets them to
            // the event's defaults.
            m_AttackType = playerData.m_AttackType;
            m_BlockType = playerData.m_BlockType;
        }
        else
        {
            Debug.Log("AnimEventData not supported in Player " + data.m_CurrentState);
        }
    }

    public override uint GetCurrentAttackType()
    {
        return (uint)m_AttackType;
    }

    public override uint GetCurrentBlockType()
    {
        return (uint)m_BlockType;
    }

    public override string GetCurrStateString()
    {
        return m_AllStates[m_PlayerStateMachine.CurrentState].Name;
    }

    public uint GetCurrentState()
    {
        return m_PlayerStateMachine.CurrentState;
    }

    public uint GetPreviousState()
    {
        return m_PlayerStateMachine.PreviousState;
    }

    public override void OnInteractingObject(InteractiveObject intObject)
    {
    }

    // State related functions
    private void InitializeAllStates()
    {
        // Transition checks are added in this order, starting with being hit and ending with
        // ground movement. Each returns a target State, or null when it wants no change;
        // CheckMoveStates maps a null current state to Idle.
        m_PlayerStateMachine.AddNewTransition(CheckAttackedState);
        m_PlayerStateMachine.AddNewTransition(CheckCounterAttackState);
        m_PlayerStateMachine.AddNewTransition(CheckLedgeGrab);
        m_PlayerStateMachine.AddNewTransition(CheckWallRun);
        m_PlayerStateMachine.AddNewTransition(CheckJumpStates);
        m_PlayerStateMachine.AddNewTransition(CheckAttackState);
        m_PlayerStateMachine.AddNewTransition(CheckMoveStates);

        // Several states share handlers that branch on the state ID: Run and InclinedSlide share
        // the move handlers, the six jump-related states share the jump handlers, the three wall
        // runs share one set, and Kick shares with FlyingKick.
        m_AllStates[(uint)PlayerStates.ePS_Idle] = m_PlayerStateMachine.AddNewState( "Idle", BeginIdleState, UpdateIdleState, EndIdleState );
        m_AllStates[(uint)PlayerStates.ePS_Run] = m_PlayerStateMachine.AddNewState( "Run", BeginMoveState, UpdateMoveState, EndMoveState );
        m_AllStates[(uint)PlayerStates.ePS_InclinedSlide] = m_PlayerStateMachine.AddNewState("InclinedSlide", BeginMoveState, UpdateMoveState, EndMoveState);
        m_AllStates[(uint)PlayerStates.ePS_Slide] = m_PlayerStateMachine.AddNewState( "Slide", BeginSlideState, UpdateSlideState, EndSlideState );
        m_AllStates[(uint)PlayerStates.ePS_AttackCombo] = m_PlayerStateMachine.AddNewState( "AttackCombo", BeginAttackComboState, UpdateAttackComboState, null );
        m_AllStates[(uint)PlayerStates.ePS_Attacked] = m_PlayerStateMachine.AddNewState( "Attacked", BeginAttackedState, UpdateAttackedState, null );
        m_AllStates[(uint)PlayerStates.ePS_JumpReady] = m_PlayerStateMachine.AddNewState( "JumpReady", BeginJumpState, UpdateJumpState, EndJumpState );
        m_AllStates[(uint)PlayerStates.ePS_RunJumpReady] = m_PlayerStateMachine.AddNewState( "RunJumpReady", BeginJumpState, UpdateJumpState, EndJumpState );
        m_AllStates[(uint)PlayerStates.ePS_Jump] = m_PlayerStateMachine.AddNewState( "Jump", BeginJumpState, UpdateJumpState, EndJumpState );
        m_AllStates[(uint)PlayerStates.ePS_DoubleJump] = m_PlayerStateMachine.AddNewState( "DoubleJump", BeginJumpState, UpdateJumpState, EndJumpState );
        m_AllStates[(uint)PlayerStates.ePS_Fall] = m_PlayerStateMachine.AddNewState( "Fall", BeginJumpState, UpdateJumpState, EndJumpState );
        m_AllStates[(uint)PlayerStates.ePS_Land] = m_PlayerStateMachine.AddNewState( "Land", BeginJumpState, UpdateJumpState, EndJumpState );
        m_AllStates[(uint)PlayerStates.ePS_Roll] = m_PlayerStateMachine.AddNewState( "Roll", BeginRollState, UpdateRollState, EndRollState );
        m_AllStates[(uint)PlayerStates.ePS_SideWallRun] = m_PlayerStateMachine.AddNewState( "SideWallRun", BeginWallRunState, UpdateWallRunState, EndWallRunState );
        m_AllStates[(uint)PlayerStates.ePS_FrontWallRun] = m_PlayerStateMachine.AddNewState( "FrontWallRun", BeginWallRunState, UpdateWallRunState, EndWallRunState );
        m_AllStates[(uint)PlayerStates.ePS_VerticalWallRun] = m_PlayerStateMachine.AddNewState( "VerticalWallRun", BeginWallRunState, UpdateWallRunState, EndWallRunState );
        m_AllStates[(uint)PlayerStates.ePS_LedgeGrab] = m_PlayerStateMachine.AddNewState( "LedgeGrab", BeginLedgeGrabState, UpdateLedgeGrabState, EndLedgeGrabState );
        m_AllStates[(uint)PlayerStates.ePS_Glide] = m_PlayerStateMachine.AddNewState( "Glide", BeginGlideState, UpdateGlideState, EndGlideState );
        m_AllStates[(uint)PlayerStates.ePS_Kick] = m_PlayerStateMachine.AddNewState("Kick", BeginKickState, UpdateKickState, EndKickState);
        m_AllStates[(uint)PlayerStates.ePS_FlyingKick] = m_PlayerStateMachine.AddNewState("FlyingKick", BeginKickState, UpdateKickState, EndKickState);
        m_AllStates[(uint)PlayerStates.ePS_ShurikenThrow] = m_PlayerStateMachine.AddNewState("ShurikenThrow", BeginShurikenThrowState, UpdateShurikenThrowState, EndShurikenThrowState);
        m_AllStates[(uint)PlayerStates.ePS_Block] = m_PlayerStateMachine.AddNewState("Block", BeginBlockState, UpdateBlockState, EndBlockState);
        m_AllStates[(uint)PlayerStates.ePS_CounterAttack] = m_PlayerStateMachine.AddNewState("CounterAttack", BeginCounterAttackState, UpdateCounterAttackState, EndCounterAttackState);
        m_AllStates[(uint)PlayerStates.ePS_BackAttack] = m_PlayerStateMachine.AddNewState("BackAttack", BeginBackAttackState, UpdateBackAttackState, EndBackAttackState);
        m_AllStates[(uint)PlayerStates.ePS_CombatTraversal] = m_PlayerStateMachine.AddNewState("CombatTraversal", BeginCombatTraversalState, UpdateCombatTraversalState, EndCombatTraversalState);
        m_AllStates[(uint)PlayerStates.ePS_CombatWalk] = m_PlayerStateMachine.AddNewState("CombatWalk", BeginCombatWalkState, UpdateCombatWalkState, EndCombatWalkState);
    }
	/// <summary>
	/// Asks for LedgeGrab whenever a "LedgeGrabStart" input is pending and a current state exists.
	/// </summary>
	private State CheckLedgeGrab(State currState)
    {
        bool ledgeGrab = m_BufferedInput.CheckInput( "LedgeGrabStart" );
        if (currState != null && ledgeGrab)
        {
            return m_AllStates[(uint)PlayerStates.ePS_LedgeGrab];
        }
        return null;
    }
	/// <summary>
	/// Ground movement decision, made after all other checks. It picks vertical wall run, bump into
	/// a wall, inclined slide, roll, slide, combat walk, run or idle, and it consumes MoveForward.
	/// </summary>
	private State CheckMoveStates(State currState)
    {
        float forward;
        // forward is the signed axis value. moveForward only says whether the input is pending.
        bool moveForward = m_BufferedInput.CheckInput( "MoveForward", out forward );

        if (currState == null)
        {
            return m_AllStates[(uint)PlayerStates.ePS_Idle];
        }
        else
        {
            if ( m_BufferedInput != null )  
            {
                bool interact = m_BufferedInput.CheckInput( "Interact" ) | m_BufferedInput.CheckInput("InteractContinue");
                // Vertical wall run needs interact, input in the facing direction and a wall ahead
                // both at foot level and at m_MinWallHeightForFrontWallJump. Mathf.Sign(0) is 1,
                // so no input while facing plus z also counts as matching. Interact becomes
                // InteractContinue and Jump is dropped even in a combat zone, where the check then
                // falls through.
                if (interact && 
                    Mathf.Sign(m_ForwardValue) == Mathf.Sign(forward) &&
                    WallRunIntersection( 0.0f, 0.0f, m_Properties.m_FwdDistCastFrontWallRun, IntersectionCheckDir.eICD_Front ) &&
                    WallRunIntersection( 0.0f, m_Properties.m_MinWallHeightForFrontWallJump, m_Properties.m_FwdDistCastFrontWallRun, IntersectionCheckDir.eICD_Front ))
                {
                    m_BufferedInput.RemoveInput( "Interact" );
                    m_BufferedInput.AddInput( "InteractContinue", 0.1f, 0.0f );
                    m_BufferedInput.RemoveInput("Jump");
                    if(!m_PlayerFlags.CheckFlag((uint)PlayerFlags.ePF_InCombatZone))               
                    {
                        return m_AllStates[(uint)PlayerStates.ePS_VerticalWallRun];
                    }
                }

                // Pushing into a wall within 0.2 of the capsule front, half a unit up, gives Idle;
                // BeginIdleState sees the same wall and plays BumpBack.
                if ( moveForward && 
                    Mathf.Sign(forward) == Mathf.Sign(m_ForwardValue)&&
                    WallRunIntersection( m_CharacterController.radius, 0.5f, 0.2f, IntersectionCheckDir.eICD_Front ))
                {
                    m_BufferedInput.RemoveInput( "MoveForward" );
                    return m_AllStates[(uint)PlayerStates.ePS_Idle];
                }

                if(IsGrounded() && CanInclinedSlide())
                {
                    return m_AllStates[(uint)PlayerStates.ePS_InclinedSlide];
                }

                float up;
                bool moveUp = m_BufferedInput.CheckInput("MoveUp", out up);
                // MoveForward is consumed here; the local forward and moveForward keep its values
                // for the rest of the check.
                m_BufferedInput.RemoveInput( "MoveForward" );

                // Example: a fall that began at y 9 and landed at y 3 drops 6. Roll is chosen if 6
                // is at least m_MaxHeightStartRoll and the landing z speed is at least
                // m_MaxSpeedStartRoll.
                float fallHeight = m_FallStartHeight - transform.position.y;
                if (currState.ID == m_AllStates[(uint)PlayerStates.ePS_Fall].ID && fallHeight >= m_Properties.m_MaxHeightStartRoll && Mathf.Abs(m_SpeedAtLand) >= m_Properties.m_MaxSpeedStartRoll)
                {
                    return m_AllStates[(uint)PlayerStates.ePS_Roll];
                }
                else if (currState.ID == m_AllStates[(uint)PlayerStates.ePS_Run].ID && 
                         moveUp && up < -m_Properties.m_ShockwaveLandUpEpsilon && 
                         m_Timers.IsTimerRunning((uint)PlayerTimers.ePT_NextTimeToSlideTimer) && 
                         m_Timers.IsTimeEnded((uint)PlayerTimers.ePT_NextTimeToSlideTimer) &&
                         !CanPlankRun())
                {                 
                    if (currState.ID == m_AllStates[(uint)PlayerStates.ePS_Run].ID)
                    {
                        return m_AllStates[(uint)PlayerStates.ePS_Slide];
                    }
                }
                else if(moveForward)
                {
                    // In a combat zone, forward input either turns the player or selects a combat
                    // walk clip instead of Run.
                    if (m_PlayerFlags.CheckFlag((uint)PlayerFlags.ePF_InCombatZone))
                    {
                        if (Mathf.Abs(forward) > 0)
                        {
                            // With enemies on both sides, input only sets the facing, and the
                            // check ends in Idle below, where the turn happens.
                            if (m_ClosestEnemy && m_ClosestEnemyBack)
                            {
                                m_ForwardValue = forward;
                            }
                            else if (m_ClosestEnemyBack)
                            {
                                // With only an enemy behind: pressing toward the side it stands on
                                // adopts that facing, which ends in Idle and turns; pressing away
                                // keeps the facing and walks forward fast.
                                if (forward < 0)
                                {
                                    if (m_ClosestEnemyBack.transform.position.z < transform.position.z)
                                    {
                                        m_ForwardValue = forward;
                                    }
                                    else
                                    {
                                        m_CurrentCombatWalkAnimation = "WalkFrontFast";
                                        return m_AllStates[(uint)PlayerStates.ePS_CombatWalk];
                                    }
                                }
                                else
                                {
                                    if (m_ClosestEnemyBack.transform.position.z > transform.position.z)
                                    {
                                        m_ForwardValue = forward;
                                    }
                                    else
                                    {
                                        m_CurrentCombatWalkAnimation = "WalkFrontFast";
                                        return m_AllStates[(uint)PlayerStates.ePS_CombatWalk];
                                    }
                                }
                            }
                            else if (m_ClosestEnemy)
                            {
                                // With only an enemy ahead, facing never changes: input that
                                // matches the facing sign plays WalkFrontFast, and input against
                                // it plays WalkBack.
                                if (forward < 0)
                                {
                                    if (m_ForwardValue < 0)
                                    {
                                        m_CurrentCombatWalkAnimation = "WalkFrontFast";
                                    }
                                    else
                                    {
                                        m_CurrentCombatWalkAnimation = "WalkBack";
                                    }
                                }
                                else
                                {
                                    if (m_ForwardValue < 0)
                                    {
                                        m_CurrentCombatWalkAnimation = "WalkBack";
                                    }
                                    else
                                    {
                                        m_CurrentCombatWalkAnimation = "WalkFrontFast";
                                    }
                                }
                                return m_AllStates[(uint)PlayerStates.ePS_CombatWalk];
                            }
                        }
                    }
                    else
                    {
                        // Outside combat a non-zero axis becomes the new facing, and any forward
                        // input runs.
                        if (Mathf.Abs(forward) > 0)
                        {
                            m_ForwardValue = forward;
                        }
                        return m_AllStates[(uint)PlayerStates.ePS_Run];
                    }
                }
                else
                {
                    return m_AllStates[(uint)PlayerStates.ePS_Idle];
                }
            }
            // Also reached after a combat-zone input that only changed facing.
            return m_AllStates[(uint)PlayerStates.ePS_Idle];
        }
    }

    /// <summary>
    /// World plus z or minus z from the facing sign; a zero m_ForwardValue gives plus z because
    /// Mathf.Sign(0) is 1.
    /// </summary>
    Vector3 GetRightLeftForward()
    {
        Vector3 forward = Vector3.forward;
        if (Mathf.Sign(m_ForwardValue) < 0)
        {
            forward = -forward;
        }
        return forward;
    }
    /// <summary>
    /// Casts 0.5 down from the feet. On any hit it sets TranslateDirection to the facing projected
    /// onto the surface. It returns true only when the ground is tilted more than about 2.6 degrees
    /// (up dot below 0.999) and its normal leans toward the facing, meaning the ground drops away
    /// ahead.
    /// </summary>
    bool IsForwardInclinedPlane()
    {
        Vector3 pos = transform.position;
        Debug.DrawLine(pos, pos - Vector3.up * 0.5f, Color.red);
        RaycastHit hitInfo;
        if (Physics.Raycast(pos, -Vector3.up, out hitInfo, 0.5f, GetRayCastLayerFlag()))
        {
            // Crossing the normal with the facing and then with the normal again gives the facing
            // minus its normal part. Example: on flat ground with facing plus z the result stays
            // plus z.
            Vector3 right = Vector3.Cross(hitInfo.normal, GetRightLeftForward());
            right = Vector3.Cross(right, hitInfo.normal);
            right.Normalize();
            TranslateDirection = right;

            float dotYValue = Vector3.Dot(hitInfo.normal, Vector3.up);
            
            m_InclinedPlaneNormal = hitInfo.normal;
            if (dotYValue >=0.0f && dotYValue < 0.999f)
            {
                float dotValueZ = Vector3.Dot(hitInfo.normal, GetRightLeftForward());
                if (dotValueZ >= 0.0f)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Casts from half a unit above the feet down one unit. It records the normal in
    /// m_InclinedPlaneNormalForSlide and reports a downhill slope ahead steeper than about 20
    /// degrees (up dot below 0.94).
    /// </summary>
    bool CanInclinedSlide()
    {
        RaycastHit hitInfo;
        float dist;

        dist = 1.0f;
        Vector3 pos = transform.position + Vector3.up * dist * 0.5f;
        Debug.DrawLine(pos, pos - Vector3.up * dist, Color.red);
        if (Physics.Raycast(pos, -Vector3.up, out hitInfo, dist, GetRayCastLayerFlag()))
        {
            float dotYValue = Vector3.Dot(hitInfo.normal, Vector3.up);
            m_InclinedPlaneNormalForSlide = hitInfo.normal;
            if (dotYValue >= 0.0f&& dotYValue < 0.94f)
            {
                float dotValueZ = Vector3.Dot(hitInfo.normal, GetRightLeftForward());
                if (dotValueZ >= 0.0f)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same probe as CanInclinedSlide, but it reports an uphill slope ahead, with the normal
    /// leaning away from the facing, steeper than about 26 degrees (up dot below 0.90). It also
    /// overwrites m_InclinedPlaneNormalForSlide.
    /// </summary>
    bool CanPlankRun()
    {
        RaycastHit hitInfo;
        float dist;

        dist = 1.0f;
        Vector3 pos = transform.position + Vector3.up * dist * 0.5f;
        Debug.DrawLine(pos, pos - Vector3.up * dist, Color.red);
        if (Physics.Raycast(pos, -Vector3.up, out hitInfo, dist, GetRayCastLayerFlag()))
        {
            float dotYValue = Vector3.Dot(hitInfo.normal, Vector3.up);
            m_InclinedPlaneNormalForSlide = hitInfo.normal;
            if (dotYValue >= 0.0f && dotYValue < 0.90f)
            {
                float dotValueZ = Vector3.Dot(hitInfo.normal, GetRightLeftForward());
                if (dotValueZ <= 0.0f)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Handles every air transition and jump start. Jump and JumpTransit are read once at the top;
    /// they are removed from the buffer in several branches, but the locals keep the values read
    /// here.
    /// </summary>
    private State CheckJumpStates( State currState )
    {
        bool jump = m_BufferedInput.CheckInput( "Jump" );
        bool transitJump = m_BufferedInput.CheckInput("JumpTransit");

        // In a combat zone a grounded jump becomes a combat traversal, entered only once, and all
        // other jump inputs are discarded, so ordinary jumps never start while enemies are near.
        if (m_PlayerFlags.CheckFlag((uint)PlayerFlags.ePF_InCombatZone))
        {
            if (jump && IsGrounded())
            {
                if(currState.ID != m_AllStates[(uint)PlayerStates.ePS_CombatTraversal].ID)
                {
                    return m_AllStates[(uint)PlayerStates.ePS_CombatTraversal];
                }
                else
                {
                    return null;
                }
            }
            m_BufferedInput.RemoveInput( "Jump" );
            m_BufferedInput.RemoveInput( "JumpTransit" );
        }

        if ( currState != null )
        {
            // On a vertical wall run only JumpVertWallRun, queued by UpdateWallRunState when the
            // climb ends, leads to Jump.
            if ( currState.ID == m_AllStates[(uint)PlayerStates.ePS_VerticalWallRun].ID )
            {
                bool jumpOffVerWallRun = m_BufferedInput.CheckInput("JumpVertWallRun");
                if ( jumpOffVerWallRun )
                {
                    m_BufferedInput.RemoveInput( "JumpVertWallRun" );
                    return m_AllStates[(uint)PlayerStates.ePS_Jump];
                }
            }
            else
            {
                m_BufferedInput.RemoveInput("Jump");
                m_BufferedInput.RemoveInput("JumpTransit");
                // Transition check should be above the
                // Normal Jump or double Jumps check
                if (currState.ID == m_AllStates[(uint)PlayerStates.ePS_SideWallRun].ID)
                {
                    // A jump during a side wall run leaves the wall straight into Jump.
                    if (jump)
                    {
                        m_BufferedInput.RemoveInput("Jump");
                        return m_AllStates[(uint)PlayerStates.ePS_Jump];
                    }
                }
                else
                {
                    // GlideStart is queued by UpdateJumpState. While gliding, a Glide input lands
                    // the player if a glide kick has reached the ground; otherwise the glide
                    // continues while kicking or while no ground lies within m_MinHeightForGlide.
                    if (m_BufferedInput.CheckInput("GlideStart"))
                    {
                        m_BufferedInput.RemoveInput("GlideStart");
                        return m_AllStates[(uint)PlayerStates.ePS_Glide];
                    }
                    else if(currState.ID == m_AllStates[(uint)PlayerStates.ePS_Glide].ID)
                    {
                        if(m_BufferedInput.CheckInput("Glide"))
                        {
                            m_BufferedInput.RemoveInput("Glide");
                            if (m_OnGlideKick && IsGrounded())
                            {
                                m_GlideLand = true;
                                return m_AllStates[(uint)PlayerStates.ePS_Land];
                            }
                            else if ((m_OnGlideKick && IsGrounded() == false) ||
                                (WallRunIntersection(0.0f, 0.0f, m_Properties.m_MinHeightForGlide, IntersectionCheckDir.eICD_Down) == false))
                            {
                                return m_AllStates[(uint)PlayerStates.ePS_Glide];
                            }
                        }
                    }
                }
            }
        }

        // Flying kick and double jump requests from UpdateJumpState are cleared every time
        // execution reaches here; a flying kick wins if both are pending.
        bool doubleJump = m_BufferedInput.CheckInput( "DoubleJumpStart" );
        bool flyingKick = m_BufferedInput.CheckInput( "FlyingKickStart" );
        m_BufferedInput.RemoveInput( "DoubleJumpStart" );
        m_BufferedInput.RemoveInput( "FlyingKickStart" );

        if ( flyingKick )
        {
            return m_AllStates[(uint)PlayerStates.ePS_FlyingKick];
        }
        else if ( doubleJump )
        {
            return m_AllStates[(uint)PlayerStates.ePS_DoubleJump];
        }

        // While airborne, a shuriken throw is taken if the ground is far enough below. An inclined
        // slide inside a slide trigger is kept. Anything else that reaches here becomes Fall.
        if ( IsGrounded() == false )
        {
            if ( m_BufferedInput.CheckInput("Shoot") && 
                WallRunIntersection(0.0f, 0.0f, m_Properties.m_ShurykenThrowMinHeight, IntersectionCheckDir.eICD_Down) == false)
            {
                m_BufferedInput.RemoveInput("Shoot");
                return m_AllStates[(uint)PlayerStates.ePS_ShurikenThrow];
            }
            else if (currState != null && currState.Name == "InclinedSlide" && m_IsInSlideTrg == true)
            {
                return m_AllStates[(uint)PlayerStates.ePS_InclinedSlide];
            }
            return m_AllStates[(uint)PlayerStates.ePS_Fall];
        }
        else
        {
            if ( jump || transitJump)
            {
                m_BufferedInput.RemoveInput( "Jump" );
                m_BufferedInput.RemoveInput( "JumpTransit" );
                // A grounded Fall with a pending transit ends in Land, or in the shockwave land if
                // the drop made while holding down exceeds m_MaxHeightforShockwave. Example:
                // holding down from y 12 to y 2 gives 10.
                if ( currState.ID == m_AllStates[(uint)PlayerStates.ePS_Fall].ID )
                {
                    float shockWaveFallDist = m_ShockwaveStartHeight - transform.position.y;
                    if ( m_ShockwaveStarted == false && shockWaveFallDist > m_Properties.m_MaxHeightforShockwave )
                    {
                        m_ShockwaveStarted = true;
                        return m_AllStates[(uint)PlayerStates.ePS_Land];
                    }
                    else
                    {
                        float forward;
                        bool moveForward = m_BufferedInput.CheckInput("MoveForward", out forward);

                        // Returning the inclined slide or null keeps the landing out of Land. Null
                        // leaves the choice to the later checks, such as Roll or Run in
                        // CheckMoveStates, when the player still pushes in the facing direction or
                        // landed fast.
                        if (IsGrounded() && CanInclinedSlide())
                        {
                            return m_AllStates[(uint)PlayerStates.ePS_InclinedSlide];
                        }
                        else if (Mathf.Abs(forward) != 0 && Mathf.Sign(forward) == Mathf.Sign(m_ForwardValue))
                        {
                            if (moveForward || Mathf.Abs(m_SpeedAtLand) >= m_Properties.m_MaxSpeedStartRoll)
                            {
                                return null;
                            }
                        }
                    }
                    return m_AllStates[(uint)PlayerStates.ePS_Land];
                }
                else if(currState.ID == m_AllStates[(uint)PlayerStates.ePS_Jump].ID)
                {
                    return m_AllStates[(uint)PlayerStates.ePS_Fall];
                }
                else if ( currState.ID == m_AllStates[(uint)PlayerStates.ePS_JumpReady].ID )
                {
                    return m_AllStates[(uint)PlayerStates.ePS_Jump];
                }
                else if ( currState.ID == m_AllStates[(uint)PlayerStates.ePS_RunJumpReady].ID )
                {
                    return m_AllStates[(uint)PlayerStates.ePS_Jump];
                }
                else if ( currState.ID == m_AllStates[(uint)PlayerStates.ePS_Run].ID || currState.ID == m_AllStates[(uint)PlayerStates.ePS_InclinedSlide].ID)
                {
                    return m_AllStates[(uint)PlayerStates.ePS_RunJumpReady];
                }
                else
                {
                    return m_AllStates[(uint)PlayerStates.ePS_JumpReady];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// A pending "Attacked" input, queued by Attacked, always switches to the hit reaction and is
    /// consumed.
    /// </summary>
    private State CheckAttackedState( State currState )
    {
        bool attacked = m_BufferedInput.CheckInput("Attacked");
        if ( attacked )
        {
            m_BufferedInput.RemoveInput( "Attacked" );
            return m_AllStates[(uint)PlayerStates.ePS_Attacked];
        }
        return null;
    }
    private void OnGUI()
    {
    }
    /// <summary>
    /// Returns nothing when there is no state, or when a requested attack has no clips configured.
    /// Otherwise a kick is taken from any state, while light attacks and throws are refused during
    /// jumps, falls, landing and hit reactions.
    /// </summary>
    private State CheckAttackState(State currState)
    {
        if(currState == null || (m_BufferedInput.CheckInput("AttackCombo") && m_Properties.m_AttackComboAnimationDetails.Length == 0)
                            || (m_BufferedInput.CheckInput("Kick") && m_Properties.m_HeavyAttackComboAnimationDetails.Length == 0))
        {
            return null;
        }
        if (m_BufferedInput.CheckInput("Kick"))
        {
            m_BufferedInput.RemoveInput("Kick");
            return m_AllStates[(uint)PlayerStates.ePS_Kick];
        }

        // AttackCombo and Shoot are only honoured outside the airborne, landing and hit states
        // listed here.
        if(currState != null && currState.ID != m_AllStates[(uint)PlayerStates.ePS_Jump].ID &&
                                currState.ID != m_AllStates[(uint)PlayerStates.ePS_Fall].ID &&
                                currState.ID != m_AllStates[(uint)PlayerStates.ePS_Land].ID &&
                                currState.ID != m_AllStates[(uint)PlayerStates.ePS_JumpReady].ID &&
                                currState.ID != m_AllStates[(uint)PlayerStates.ePS_DoubleJump].ID &&
                                currState.ID != m_AllStates[(uint)PlayerStates.ePS_Attacked].ID)
        {
            if(m_BufferedInput.CheckInput( "AttackCombo" ))
            {
                m_BufferedInput.RemoveInput( "AttackCombo" );
                float forward;
                bool isForwardPressed = m_BufferedInput.CheckInput("MoveForward", out forward );
                if (isForwardPressed)
                {
                    // Holding against the facing with an enemy behind starts a back attack. The
                    // facing test needs z exactly 1 or minus 1, so it only passes once any turn
                    // has finished; otherwise the normal combo starts.
                    m_ForwardValue = forward;
                    if (forward < 0)
                    {
                        if (transform.forward.z >= 1.0f && m_ClosestEnemyBack)
                        {
                            return m_AllStates[(uint)PlayerStates.ePS_BackAttack];
                        }
                    }
                    else
                    {
                        if (transform.forward.z <= -1.0f && m_ClosestEnemyBack)
                        {
                            return m_AllStates[(uint)PlayerStates.ePS_BackAttack];
                        }
                    }
                }
                return m_AllStates[(uint)PlayerStates.ePS_AttackCombo];
            }
            if (m_BufferedInput.CheckInput("Shoot"))
            {                
                m_BufferedInput.RemoveInput("Shoot");
                return m_AllStates[(uint)PlayerStates.ePS_ShurikenThrow];
            }
        }
        return null;
    }
    /// <summary>
    /// A CounterAttack input, queued by EndBlockState after a successful block, starts the counter.
    /// A Block input is consumed even when no block starts, and Block needs an enemy ahead inside
    /// the combat zone.
    /// </summary>
    private State CheckCounterAttackState(State currState )
    {
        if(currState != null)
        {
            if (m_BufferedInput.CheckInput("CounterAttack"))
            {
                m_BufferedInput.RemoveInput("CounterAttack");
                return m_AllStates[(uint)PlayerStates.ePS_CounterAttack];
            }
            else if(m_BufferedInput.CheckInput("Block") && currState.ID != m_AllStates[(uint)PlayerStates.ePS_Block].ID)
            {
                m_BufferedInput.RemoveInput("Block");
                if(m_ClosestEnemy && IsInCombatZone())
                {
                    // The enemy's current attack type picks both clips: high punch, high kick, or
                    // anything else, which maps to the medium kick pair with no block clip.
                    if(m_ClosestEnemy.GetCurrentAttackType() == (uint)GameAttackType.AttackType.eAT_High_Punch)
                    {
                        m_CurrentBlockAnimation = m_BlockAnimations[(uint)GameBlockType.BlockType.eBT_HighPunch];
                        m_CurrentCounterAnimation = m_CounterAttackAnimations[(uint)GameBlockType.BlockType.eBT_HighPunch];
                    }
                    else if(m_ClosestEnemy.GetCurrentAttackType() == (uint)GameAttackType.AttackType.eAT_High_Kick)
                    {
                        m_CurrentBlockAnimation = m_BlockAnimations[(uint)GameBlockType.BlockType.eBT_HighKick];
                        m_CurrentCounterAnimation = m_CounterAttackAnimations[(uint)GameBlockType.BlockType.eBT_HighKick];
                    }
                    else
                    {
                        m_CurrentBlockAnimation = m_BlockAnimations[(uint)GameBlockType.BlockType.eBT_MedKick];
                        m_CurrentCounterAnimation = m_CounterAttackAnimations[(uint)GameBlockType.BlockType.eBT_MedKick];
                    }
                    return m_AllStates[(uint)PlayerStates.ePS_Block];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// No wall runs in combat. Start requests queued by UpdateJumpState are taken first; note that
    /// FrontWallRunStart leads to VerticalWallRun.
    /// </summary>
    private State CheckWallRun(State currState)
    {
        if ( m_PlayerFlags.CheckFlag( (uint)PlayerFlags.ePF_InCombatZone ) )
        {
            return null;
        }
        bool sideWallRun = m_BufferedInput.CheckInput( "SideWallRunStart" );
        bool frontWallRun = m_BufferedInput.CheckInput("FrontWallRunStart");
        if ( sideWallRun )
        {
            m_BufferedInput.RemoveInput( "SideWallRunStart" );
            if ( currState == null )
            {
                return null;
            }
            return m_AllStates[(uint)PlayerStates.ePS_SideWallRun];
        }
        else if(frontWallRun)
        {
            m_BufferedInput.RemoveInput( "FrontWallRunStart" );
            if ( currState == null )
            {
                return null;
            }
            return m_AllStates[(uint)PlayerStates.ePS_VerticalWallRun];
        }
        else if ( currState != null && ( currState.ID == m_AllStates[(uint)PlayerStates.ePS_Run].ID || currState.ID == m_AllStates[(uint)PlayerStates.ePS_InclinedSlide].ID))
        {
            bool interact = m_BufferedInput.CheckInput( "Interact" );
            bool interactContinue = m_BufferedInput.CheckInput("InteractContinue");
            // From Run or InclinedSlide a side wall run needs all of these: enough z speed; a
            // Move-state action timer that is running and elapsed, meaning at least 0.25 s of
            // running; interact; the wall-run cooldown over; wall beside at the feet, further
            // forward and at wall height; and no wall ahead at foot or head height.
            if ( Mathf.Abs(CurrentTotalVelocity.z) >= m_Properties.m_MinForwardSpeedToWallRunGlide 
                && m_Timers.IsTimerRunning((uint)PlayerTimers.ePT_RunningTimerForAction)
                && m_Timers.IsTimeEnded((uint)PlayerTimers.ePT_RunningTimerForAction)
                && (interact == true || interactContinue == true)
                && m_Timers.IsTimeEnded( (uint)PlayerTimers.ePT_MinTimeForNextWallRun )
                && WallRunIntersection( 0.0f, 0.0f, m_Properties.m_DistRayCastSideWallRun, IntersectionCheckDir.eICD_Side )
                && WallRunIntersection( m_Properties.m_DistFwdRayCastSideWallRun, 0.0f, m_Properties.m_DistRayCastSideWallRun, IntersectionCheckDir.eICD_Side )
                && WallRunIntersection( 0.0f, m_Properties.m_WallHeightForSideWallRun, m_Properties.m_DistRayCastSideWallRun, IntersectionCheckDir.eICD_Side )
                && WallRunIntersection( 0.0f, 0.0f, m_Properties.m_FrontWallTestDistSideWallRun, IntersectionCheckDir.eICD_Front ) == false
                && WallRunIntersection( 0.0f, m_Properties.m_PlayerHeight, m_Properties.m_FrontWallTestDistSideWallRun, IntersectionCheckDir.eICD_Front ) == false )
            {
                // Interact turns into InteractContinue, which UpdateWallRunState needs to keep the
                // run going.
                m_BufferedInput.AddInput( "InteractContinue", 0.1f, 0.0f );
                m_BufferedInput.RemoveInput("Jump");
                m_BufferedInput.RemoveInput("Interact");
                return m_AllStates[(uint)PlayerStates.ePS_SideWallRun];
            }
        }
        return null;
    }
    /// <summary>
    /// Chooses the idle entry clip. SlideStop plays after a long enough run, BumpBack after walking
    /// into a wall, then in order of preference the inclined idle on an uphill plank, the combat
    /// idle, or a random idle.
    /// </summary>
    private void BeginIdleState(State prvState, State newState)
    {
        bool isPlankRun = CanPlankRun();
        // -- BumpBackIdle state starts when idle state is started
        // -- after walking into a wall we are starting idle state of our own choice
        m_BumpBackIdle = false;
        // Same wall probe as the bump test in CheckMoveStates.
        if (WallRunIntersection(m_CharacterController.radius, 0.5f, 0.2f, IntersectionCheckDir.eICD_Front))
        {
            m_BumpBackIdle = true;
        }

        // SlideStop needs a stop from Run that lasted at least the 0.25 s action timer, with no
        // blocked run, bump or uphill slope. It locks the state until the clip's end event and
        // saves the facing.
        if ( m_LastFrameCollideStopInMoveState == false && m_BumpBackIdle == false && isPlankRun == false &&
            prvState != null && prvState.ID == m_AllStates[(uint)PlayerStates.ePS_Run].ID &&
            m_Timers.IsTimerRunning((uint)PlayerTimers.ePT_RunningTimerForAction) &&
            m_Timers.IsTimeEnded((uint)PlayerTimers.ePT_RunningTimerForAction ) )
        {
            m_Animation.CrossFade("SlideStop", 0.25f);
            m_PlayerStateMachine.CanChangeState = false;
            m_ForwardSlide = m_ForwardValue;
        }
        else
        {
            // Cleared so an end event from an earlier clip cannot end this idle early.
            m_AnimEventData = null;
            if (m_BumpBackIdle)
            {
                m_CurrIdleAnim = "BumpBack";
                m_Animation.CrossFade(m_CurrIdleAnim, 0.25f, PlayMode.StopSameLayer);
            }
            else
            {
                float transitionTime = 0.25f;
                if (prvState != null && prvState.ID == (uint)PlayerStates.ePS_Roll)
                {
                    transitionTime = 0.25f;
                }

                if (isPlankRun)
                {
                    m_CurrIdleAnim = "IdleInclined";
                    m_Animation.CrossFade(m_CurrIdleAnim, transitionTime, PlayMode.StopSameLayer);
                }
                else if (m_PlayerFlags.CheckFlag((uint)PlayerFlags.ePF_InCombatZone))
                {
                    transitionTime = 0.8f;
                    m_CurrIdleAnim = "CombatIdle";
                    m_Animation.CrossFade(m_CurrIdleAnim, transitionTime, PlayMode.StopSameLayer);
                }
                else
                {
                    m_CurrIdleAnim = m_IdleAnimationsString[m_IdleAnimations.GetRandomObject()];
                    m_Animation.CrossFade(m_CurrIdleAnim, transitionTime, PlayMode.StopSameLayer);
                }
            }
        }

        // Leaving or entering idle always resets the action timer, so a wall run needs a fresh
        // 0.25 s of running.
        m_Timers.ResetTimer( (uint)PlayerTimers.ePT_RunningTimerForAction );
        SetCharacterFlag(CharacterFlag.eCF_ResetMoveSpeedAfterUse);
        m_TargetForwardJumpSpeed = 0.0f;
    }
    /// <summary>
    /// While SlideStop plays, the saved facing is enforced and the clip's end event unlocks the
    /// state. Otherwise the player turns toward m_ForwardValue and idle clips cycle; a facing of
    /// exactly 0 skips both branches.
    /// </summary>
    private void UpdateIdleState( State currState, float deltaTime )
    {
        if(m_Animation.IsPlaying("SlideStop"))
        {
            m_ForwardValue = m_ForwardSlide;
            // Only the animation end event ends SlideStop; clip time is not checked.
            if (m_AnimEventData != null && m_AnimEventData.m_AnimationEnd == true)
            {
                m_CurrIdleAnim = m_IdleAnimationsString[m_IdleAnimations.GetRandomObject()];
                m_Animation.CrossFade(m_CurrIdleAnim, 0.25f, PlayMode.StopSameLayer);
                m_PlayerStateMachine.CanChangeState = true;
            }
        }
        else
        {
            bool isPlankRun = CanPlankRun();
            if (m_ForwardValue > 0.0f)
            {
                // Run plays whenever TurnLeftRight returns false for this direction, and a fresh
                // idle is picked for afterwards.
                if (TurnLeftRight(true, m_Properties.m_TurnAngle, deltaTime) == false )
                {
                    if (m_Animation.IsPlaying("Run") == false)
                    {
                        m_Animation.CrossFade("Run", 0.25f, PlayMode.StopSameLayer);
                        m_CurrIdleAnim = m_IdleAnimationsString[m_IdleAnimations.GetRandomObject()];
                    }
                }
                else if (isPlankRun)
                {
                    m_CurrIdleAnim = "IdleInclined";
                    if (m_Animation.IsPlaying(m_CurrIdleAnim) == false)
                    {
                        m_Animation.CrossFade(m_CurrIdleAnim, 0.075f, PlayMode.StopSameLayer);
                    }
                }
                else if (m_PlayerFlags.CheckFlag((uint)PlayerFlags.ePF_InCombatZone))
                {
                    m_CurrIdleAnim = "CombatIdle";
                    if (m_Animation.IsPlaying(m_CurrIdleAnim) == false)
                    {
                        m_Animation.CrossFade(m_CurrIdleAnim, 0.8f, PlayMode.StopSameLayer);
                    }
                }
                else if (m_BumpBackIdle)
                {
                    // Once BumpBack stops or reaches its length, a normal idle name is picked; the
                    // branch below starts that clip on the next frame, because it is not playing
                    // yet.
                    if (m_Animation.IsPlaying(m_CurrIdleAnim) == false ||
                        m_Animation[m_CurrIdleAnim].time >= m_Animation[m_CurrIdleAnim].length)
                    {
                        m_BumpBackIdle = false;
                        m_CurrIdleAnim = m_IdleAnimationsString[m_IdleAnimations.GetRandomObject()];
                    }
                }
                else if(m_Animation.IsPlaying(m_CurrIdleAnim) == false ||
                        m_Animation[m_CurrIdleAnim].time >= m_Animation[m_CurrIdleAnim].length)
                {
                    string nextIdleAnim = m_IdleAnimationsString[m_IdleAnimations.GetRandomObject()];
                    if(m_CurrIdleAnim == nextIdleAnim)
                    {
                        m_Animation.Rewind(m_CurrIdleAnim);
                    }
                    else
                    {
                        m_CurrIdleAnim = nextIdleAnim;
                        float blendingTime = 0.15f;
                        if (m_Animation.IsPlaying("Run"))
                        {
                            blendingTime = 0.1f;
                        }

                        m_Animation.CrossFade( m_CurrIdleAnim, blendingTime, PlayMode.StopSameLayer );
                    }
                }
            }
            else if (m_ForwardValue < 0.0f)
            {
                if (TurnLeftRight(false, m_Properties.m_TurnAngle, deltaTime) == false)
                {
                    if (m_Animation.IsPlaying("Run") == false)
                    {
                        m_Animation.CrossFade("Run", 0.25f, PlayMode.StopSameLayer);
                        m_CurrIdleAnim = m_IdleAnimationsString[m_IdleAnimations.GetRandomObject()];
                    }
                }
                else if (isPlankRun)
                {
                    m_CurrIdleAnim = "IdleInclined";
                    if (m_Animation.IsPlaying(m_CurrIdleAnim) == false)
                    {
                        m_Animation.CrossFade(m_CurrIdleAnim, 0.075f, PlayMode.StopSameLayer);
                    }
                }
                else if (m_PlayerFlags.CheckFlag((uint)PlayerFlags.ePF_InCombatZone))
                {
                    m_CurrIdleAnim = "CombatIdle";
                    if (m_Animation.IsPlaying(m_CurrIdleAnim) == false)
                    {
                        m_Animation.CrossFade(m_CurrIdleAnim, 0.8f, PlayMode.StopSameLayer);
                    }
                }
                else if (m_BumpBackIdle)
                {
                    if (m_Animation.IsPlaying(m_CurrIdleAnim) == false ||
                        m_Animation[m_CurrIdleAnim].time >= m_Animation[m_CurrIdleAnim].length)
                    {
                        m_BumpBackIdle = false;
                        m_CurrIdleAnim = m_IdleAnimationsString[m_IdleAnimations.GetRandomObject()];
                    }
                }
                else if(m_Animation.IsPlaying(m_CurrIdleAnim) == false ||
                        m_Animation[m_CurrIdleAnim].time >= m_Animation[m_CurrIdleAnim].length)
                {
                    string nextIdleAnim = m_IdleAnimationsString[m_IdleAnimations.GetRandomObject()];
                    if (m_CurrIdleAnim == nextIdleAnim)
                    {
                        m_Animation.Rewind( m_CurrIdleAnim );
                    }
                    else
                    {
                        m_CurrIdleAnim = nextIdleAnim;
                        float blendingTime = 0.15f;
                        if (m_Animation.IsPlaying("Run"))
                        {
                            blendingTime = 0.1f;
                        }

                        m_Animation.CrossFade( m_CurrIdleAnim, blendingTime, PlayMode.StopSameLayer );
                    }
                }
            }
            // Dropped every frame outside SlideStop, so idle clips' events are never kept.
            m_AnimEventData = null;
        }

        // Hack: Fix this in animation
        m_TargetForwardJumpSpeed = 0.0f;
        // Each frame the velocity is replaced by the base's small grounded vertical speed, with no
        // horizontal part.
        CurrentVelocity = new Vector3(0.0f, m_UpSpeedOnGrouond, 0.0f);
    }
    /// <summary>
    /// Clears what BeginIdleState set and resets the action timer again.
    /// </summary>
    private void EndIdleState( State endingState, State newState )
    {
        ClearCharacterFlag( CharacterFlag.eCF_ResetMoveSpeedAfterUse );
        m_Timers.ResetTimer((uint)PlayerTimers.ePT_RunningTimerForAction);
        m_BumpBackIdle = false;
    }
    /// <summary>
    /// Run crossfades in 0.1, 0.25 after Slide or Roll, and 0.5 after Land, the later test
    /// overriding. InclinedSlide instead locks the state and aims movement down the slope.
    /// </summary>
    private void BeginMoveState( State prvState, State newState )
    {
        m_RunAnimationJustStarted = false;
        if(newState.ID == (uint)PlayerStates.ePS_Run)
        {
            float blendingTime = 0.1f;
            if ( prvState.ID == m_AllStates[(uint)PlayerStates.ePS_Slide].ID || 
                prvState.ID == m_AllStates[(uint)PlayerStates.ePS_Roll].ID ||
                prvState.ID == m_AllStates[(uint)PlayerStates.ePS_Land].ID)
            {
                blendingTime = 0.25f;
            }

            if ( prvState.ID == m_AllStates[(uint)PlayerStates.ePS_Land].ID)
            {
                blendingTime = 0.5f;
            }
            
            m_Animation.CrossFade("Run", blendingTime, PlayMode.StopSameLayer);
            m_RunAnimationJustStarted = true;
        }
        else
        {
            // Called only to refresh m_InclinedPlaneNormalForSlide before the slope direction is
            // computed from it.
            CanInclinedSlide();
            m_AnimEventData = null;
            m_Animation.CrossFade("InclinedSlide", 0.1f);
            m_PlayerStateMachine.CanChangeState = false;       
            SetCharacterFlag(CharacterFlag.eCF_TranslateTowardsDirection);
            // Facing projected onto the slope surface, the same construction as in
            // IsForwardInclinedPlane.
            Vector3 right = Vector3.Cross(m_InclinedPlaneNormalForSlide, GetRightLeftForward());
            right = Vector3.Cross(right, m_InclinedPlaneNormalForSlide);
            right.Normalize();
            TranslateDirection = right;
            Vector3 currVelocity = CurrentVelocity;
            // z velocity is removed and a small downward speed set, so the slope direction alone
            // drives movement.
            currVelocity.z = 0.0f;
            currVelocity.y = -1.0f;
            CurrentVelocity = currVelocity;
        }
        
        SetCharacterFlag( CharacterFlag.eCF_ResetMoveSpeedAfterUse );
        // A slide can follow again after m_MaxTimeToSlideAgain when coming from a slide, otherwise
        // after m_SlideStartTimeAfterRun of running.
        if ( prvState.ID == m_AllStates[(uint)PlayerStates.ePS_Slide].ID )
        {
            m_Timers.StartTimer( (uint)PlayerTimers.ePT_NextTimeToSlideTimer, m_Properties.m_MaxTimeToSlideAgain );
        }
        else
        {
            m_Timers.StartTimer( (uint)PlayerTimers.ePT_NextTimeToSlideTimer, m_Properties.m_SlideStartTimeAfterRun );
        }
        m_LastFrameCollideStopInMoveState = false;
        // Measures 0.25 s of continuous running; slide stop and wall runs wait for it.
        m_Timers.StartTimer( (uint)PlayerTimers.ePT_RunningTimerForAction, 0.25f );
    }
    /// <summary>
    /// Turns toward the facing every frame, then handles a blocked run or normal running and
    /// sliding.
    /// </summary>
    private void UpdateMoveState(State currState, float deltaTime)
    {
        if(m_ForwardValue < 0.0f)
        {
            TurnLeftRight( false, m_Properties.m_TurnAngle, deltaTime );
        }
        else
        {
            TurnLeftRight( true, m_Properties.m_TurnAngle, deltaTime );
        }

        if (IsForwardSpeedZero())
        {
            // A blocked run plays BumpBack once, then Idle after BumpBack reaches its length.
            bool isSlideStop = m_Animation.IsPlaying("BumpBack");
            if (isSlideStop)
            {
                // Hack : Fix this in animator
                if (m_Animation["BumpBack"].time >= m_Animation["BumpBack"].length)
                {
                    // play idle state animations
                    m_Animation.CrossFade("Idle", 0.1f, PlayMode.StopSameLayer);
                }
            }
            else if(m_RunAnimationJustStarted == false && isSlideStop == false)
            {
                m_Animation.CrossFade("BumpBack", 0.1f, PlayMode.StopSameLayer);
                m_RunAnimationJustStarted = true;
            }
            else
            {
                m_Animation.CrossFade("Idle", 0.1f, PlayMode.StopSameLayer);
            }

            // Blocking resets both timers, so slide and wall run need a fresh wait after moving
            // again.
            m_Timers.ResetTimer((uint)PlayerTimers.ePT_NextTimeToSlideTimer);
            m_Timers.ResetTimer((uint)PlayerTimers.ePT_RunningTimerForAction);
            m_LastFrameCollideStopInMoveState = true;

            // Hack: Bouncy player
            if (Mathf.Abs(m_TargetForwardJumpSpeed) > 0.0f)
            {
                // While blocked, the stored forward jump speed is scaled up by its own size times
                // 30 per second. Example: 4 with facing 1 and a delta time of 0.02 becomes 6.4; it
                // is zeroed once its sign opposes the facing.
                float delta = m_TargetForwardJumpSpeed;
                if (delta != 0.0f && Mathf.Abs(m_ForwardValue) > 0.5f)
                {
                    delta /= Mathf.Abs(m_ForwardValue);
                    m_TargetForwardJumpSpeed += delta * 30.0f * deltaTime;
                }
            }
            if ((Mathf.Abs(m_TargetForwardJumpSpeed) > 0.0f && Mathf.Sign(m_TargetForwardJumpSpeed) != Mathf.Sign(m_ForwardValue)))
            {
                m_TargetForwardJumpSpeed = 0.0f;
            }
        }
        else
        {
            m_RunAnimationJustStarted = false;
            // The very first frame of movement
            if ( m_LastFrameCollideStopInMoveState == true )
            {
                // First moving frame after a block restarts the slide delay and the action timer.
                if ( m_PlayerStateMachine.PreviousState != (uint)PlayerStates.ePS_Slide )
                {
                    m_Timers.StartTimer( (uint)PlayerTimers.ePT_NextTimeToSlideTimer, m_Properties.m_SlideStartTimeAfterRun );
                }
                else
                {
                    m_Timers.StartTimer( (uint)PlayerTimers.ePT_NextTimeToSlideTimer, m_Properties.m_MaxTimeToSlideAgain );
                }
                m_Timers.StartTimer( (uint)PlayerTimers.ePT_RunningTimerForAction, 0.25f );
                m_LastFrameCollideStopInMoveState = false;
            }

            if(currState.ID == m_AllStates[(uint)PlayerStates.ePS_Run].ID)
            {

                // On a downhill ahead the player moves along the surface; elsewhere the base
                // resumes normal movement.
                if(IsForwardInclinedPlane())
                {
                    Vector3 right = Vector3.Cross(m_InclinedPlaneNormal, GetRightLeftForward());
                    right = Vector3.Cross(right, m_InclinedPlaneNormal);
                    right.Normalize();
                    TranslateDirection = right;
                    SetCharacterFlag(CharacterFlag.eCF_TranslateTowardsDirection);
                }
                else
                {
                    ClearCharacterFlag(CharacterFlag.eCF_TranslateTowardsDirection);
                }

                if (CanPlankRun())
                {
                    if (m_Animation.IsPlaying("PlankRun") == false)
                    {
                        m_Animation.CrossFade("PlankRun", 0.5f, PlayMode.StopSameLayer);
                    }
                }
                else if (m_Animation.IsPlaying("Run") == false)
                {
                    m_Animation.CrossFade("Run", 0.25f, PlayMode.StopSameLayer);
                }

                // On a slope steep enough for sliding, z speed is dropped; CheckMoveStates
                // switches to InclinedSlide when grounded.
                if (CanInclinedSlide())
                {
                    m_AnimEventData = null;
                    Vector3 currVelocity = CurrentVelocity;
                    currVelocity.z = 0.0f;
                    currVelocity.y = -1.0f;
                    CurrentVelocity = currVelocity;
                }
            }
            else
            {
                if (m_Animation.IsPlaying("InclinedSlide") == false)
                {
                    m_Animation.CrossFade("InclinedSlide", 0.1f);
                }
                float forward;
                bool moveForward = m_BufferedInput.CheckInput("MoveForward", out forward);
                Vector3 right = Vector3.Cross(m_InclinedPlaneNormalForSlide, GetRightLeftForward());
                right = Vector3.Cross(right, m_InclinedPlaneNormalForSlide);
                right.Normalize();
                TranslateDirection = right;
                bool interact = m_BufferedInput.CheckInput("Interact") | m_BufferedInput.CheckInput("InteractContinue");
                bool jump = m_BufferedInput.CheckInput("Jump");
                
                // The slope has ended: the state unlocks and all inputs are cleared. A Jump
                // (outside combat) and an interact are queued again for 0.1, so presses made
                // during the slide reach the next state.
                if (!CanInclinedSlide())
                {
                    ClearCharacterFlag(CharacterFlag.eCF_TranslateTowardsDirection);
                    m_PlayerStateMachine.CanChangeState = true;
                    m_BufferedInput.ClearAllInputs();
                    if (jump)
                    {
                        if(m_PlayerFlags.CheckFlag((uint)PlayerFlags.ePF_InCombatZone))
                        {
                            m_BufferedInput.RemoveInput("Jump");
                        }
                        else
                        {
                            m_BufferedInput.AddInput("Jump", 0.1f, 0.0f);
                        }
                    }
                    if (interact)
                    {
                        m_BufferedInput.AddInput("Interact", 0.1f, 0.0f);
                    }
                }
            }

            // Hack
            if (m_AnimEventData != null)
            {
                // Moves the stored forward jump speed toward the animation's translation speed,
                // signed by facing, at 30 per second. Example: from 0 toward 6 with a delta time
                // of 0.02 it climbs 0.6 per frame and stops once within 0.5.
                float delta = Mathf.Sign(transform.forward.z) * m_AnimEventData.m_TranslationSpeed - m_TargetForwardJumpSpeed;
                if (Mathf.Abs(delta) > 0.5f)
                {
                    delta /= Mathf.Abs(delta);
                    m_TargetForwardJumpSpeed += delta * 30.0f * deltaTime;
                }
            }
        }

        m_RunAnimationJustStarted = false;
        // The very first frame of movement
        if (m_LastFrameCollideStopInMoveState == true)
        {
            // After either branch above, the timers restart whenever the blocked flag is set, and
            // the flag clears.
            if (m_PlayerStateMachine.PreviousState != (uint)PlayerStates.ePS_Slide)
            {
                m_Timers.StartTimer((uint)PlayerTimers.ePT_NextTimeToSlideTimer, m_Properties.m_SlideStartTimeAfterRun);
            }
            else
            {
                m_Timers.StartTimer((uint)PlayerTimers.ePT_NextTimeToSlideTimer, m_Properties.m_MaxTimeToSlideAgain);
            }
            m_Timers.StartTimer((uint)PlayerTimers.ePT_RunningTimerForAction, 0.25f);
            m_LastFrameCollideStopInMoveState = false;
        }

        if (currState.ID == m_AllStates[(uint)PlayerStates.ePS_Run].ID)
        {

            // Same slope-following and clip choice as in the moving branch, applied each frame
            // after it.
            if (IsForwardInclinedPlane())
            {
                Vector3 right = Vector3.Cross(m_InclinedPlaneNormal, GetRightLeftForward());
                right = Vector3.Cross(right, m_InclinedPlaneNormal);
                right.Normalize();
                TranslateDirection = right;
                SetCharacterFlag(CharacterFlag.eCF_TranslateTowardsDirection);
            }
            else
            {
                ClearCharacterFlag(CharacterFlag.eCF_TranslateTowardsDirection);
            }

            if (CanPlankRun())
            {
                if (m_Animation.IsPlaying("PlankRun") == false)
                {
                    m_Animation.CrossFade("PlankRun", 0.5f, PlayMode.StopSameLayer);
                }
            }
            else if (m_Animation.IsPlaying("Run") == false)
            {
                m_Animation.CrossFade("Run", 0.25f, PlayMode.StopSameLayer);
            }

            if (CanInclinedSlide())
            {
                m_AnimEventData = null;
                Vector3 currVelocity = CurrentVelocity;
                currVelocity.z = 0.0f;
                currVelocity.y = -1.0f;
                CurrentVelocity = currVelocity;
            }
        }
        else
        {
            // Same slope-slide handling as above, including unlocking and requeuing Jump and
            // Interact once the slope ends.
            if (m_Animation.IsPlaying("InclinedSlide") == false)
            {
                m_Animation.CrossFade("InclinedSlide", 0.1f);
            }
            float forward;
            bool moveForward = m_BufferedInput.CheckInput("MoveForward", out forward);
            Vector3 right = Vector3.Cross(m_InclinedPlaneNormalForSlide, GetRightLeftForward());
            right = Vector3.Cross(right, m_InclinedPlaneNormalForSlide);
            right.Normalize();
            TranslateDirection = right;
            bool interact = m_BufferedInput.CheckInput("Interact") | m_BufferedInput.CheckInput("InteractContinue");
            bool jump = m_BufferedInput.CheckInput("Jump");

            if (!CanInclinedSlide())
            {
                ClearCharacterFlag(CharacterFlag.eCF_TranslateTowardsDirection);
                m_PlayerStateMachine.CanChangeState = true;
                m_BufferedInput.ClearAllInputs();
                if (jump)
                {
                    if (m_PlayerFlags.CheckFlag((uint)PlayerFlags.ePF_InCombatZone))
                    {
                        m_BufferedInput.RemoveInput("Jump");
                    }
                    else
                    {
                        m_BufferedInput.AddInput("Jump", 0.1f, 0.0f);
                    }
                }
                if (interact)
                {
                    m_BufferedInput.AddInput("Interact", 0.1f, 0.0f);
                }
            }
        }

        // Hack
        if (m_AnimEventData != null)
        {
            // Same step toward the animation translation speed as above.
            float delta = Mathf.Sign(transform.forward.z) * m_AnimEventData.m_TranslationSpeed - m_TargetForwardJumpSpeed;
            if (Mathf.Abs(delta) > 0.5f)
            {
                delta /= Mathf.Abs(delta);
                m_TargetForwardJumpSpeed += delta * 30.0f * deltaTime;
            }
        }
    }
    /// <summary>
    /// Undoes the move-state flags and restores full forward speed damping.
    /// </summary>
    private void EndMoveState(State endingState, State newState)
    {
        ClearCharacterFlag(CharacterFlag.eCF_TranslateTowardsDirection);
        ClearCharacterFlag(CharacterFlag.eCF_ResetMoveSpeedAfterUse);
        ForwardSpeedDamping = 1.0f;
    }
    /// <summary>
    /// Shrinks the capsule to height 1 with center y 0.49 so the player fits under low gaps. The
    /// slide lasts at most m_MaxSlideTime.
    /// </summary>
    private void BeginSlideState(State prvState, State newState)
    {
        m_Animation.CrossFade("Slide", 0.25f);
        m_PlayerStateMachine.CanChangeState = false;
        m_CharacterController.height = 1.0f;
        Vector3 centerPos = m_CharacterController.center;
        centerPos.y = 0.49f;
        m_CharacterController.center = centerPos;
        SetCharacterFlag(CharacterFlag.eCF_ResetMoveSpeedAfterUse);
        m_Timers.ResetTimer((uint)PlayerTimers.ePT_SlideTimer);
        m_Timers.ResetTimer((uint)PlayerTimers.ePT_NextTimeToSlideTimer);
        m_Timers.StartTimer( (uint)PlayerTimers.ePT_SlideTimer, m_Properties.m_MaxSlideTime );
        if (m_SlideAudio != null)
        {
            GetComponent<AudioSource>().PlayOneShot(m_SlideAudio);
        }
    }
    /// <summary>
    /// Probes 0.75 ahead at shin height for an obstacle and 0.25 down, 0.75 in front of the
    /// capsule, for ground. The obstacle ray uses the default layer mask, not the CanRayCheck mask.
    /// </summary>
    private void UpdateSlideState(State currState, float deltaTime)
    {
        Vector3 obstacleStartPos = transform.position + Vector3.up * m_CharacterController.height * 0.1f + transform.forward * m_CharacterController.radius;
        Vector3 groundCheckStartPos = transform.position + transform.forward * (m_CharacterController.radius + 0.75f);
        Vector3 obstacleDir = transform.forward;
        float obstacleDist = 0.75f;
        Vector3 groundDir = -Vector3.up;
        float groundDist = 0.25f;

        Debug.DrawLine( obstacleStartPos, obstacleStartPos + obstacleDir * obstacleDist, Color.red );
        Debug.DrawLine( groundCheckStartPos, groundCheckStartPos + groundDir * groundDist, Color.red );

        bool obstacleHit = Physics.Raycast(obstacleStartPos, obstacleDir, obstacleDist);
        bool isGround = Physics.Raycast( groundCheckStartPos, groundDir, groundDist, GetRayCastLayerFlag() );

        // Check to see if the slide state is still playable
        if ( m_Timers.IsTimeEnded( (uint)PlayerTimers.ePT_SlideTimer ) || obstacleHit == true || isGround == false )
        {
            // When the slide should end, three rays go 0.5 up from the crouched top: behind, in
            // front and at the centre.
            float topToStand = 0.5f;
            Vector3 topToStandFrontStart = transform.position + Vector3.up * m_CharacterController.height - transform.forward * m_CharacterController.radius * 1.5f;
            Vector3 topToStandBackStart = transform.position + Vector3.up * m_CharacterController.height + transform.forward * m_CharacterController.radius * 1.5f;
            Vector3 topToStandMiddleStart = transform.position + Vector3.up * m_CharacterController.height;
            Vector3 topToStandDir = Vector3.up;

            Debug.DrawLine( topToStandFrontStart, topToStandFrontStart + topToStandDir * topToStand, Color.red );
            Debug.DrawLine( topToStandBackStart, topToStandBackStart + topToStandDir * topToStand, Color.red );
            Debug.DrawLine( topToStandMiddleStart, topToStandMiddleStart + topToStandDir * topToStand, Color.red );

            bool topFrontHit = Physics.Raycast( topToStandFrontStart, topToStandDir, topToStand, GetRayCastLayerFlag() );
            bool topBackHit = Physics.Raycast( topToStandBackStart, topToStandDir, topToStand, GetRayCastLayerFlag() );
            bool topMidHit = Physics.Raycast( topToStandMiddleStart, topToStandDir, topToStand, GetRayCastLayerFlag() );

            // The slide ends when there is headroom to stand, or at once on an obstacle or missing
            // ground. With a low ceiling and ground ahead it keeps going after the timer.
            if ( ( topFrontHit == false && topBackHit == false && topMidHit == false ) || ( obstacleHit == true ) || ( isGround == false ) )
            {
                m_AnimEventData = null;
                m_PlayerStateMachine.CanChangeState = true;
                m_Timers.ResetTimer( (uint)PlayerTimers.ePT_SlideTimer );
                m_Timers.StartTimer( (uint)PlayerTimers.ePT_NextTimeToSlideTimer, m_Properties.m_MaxTimeToSlideAgain );
            }
        }
        if (m_AnimEventData != null)
        {
            // Slide speed follows the animation event while one is held.
            m_TargetForwardJumpSpeed = Mathf.Sign(transform.forward.z) * m_AnimEventData.m_TranslationSpeed;
        }
    }
    /// <summary>
    /// Restores the capsule height and center recorded in Start, and trigger states changed during
    /// the slide.
    /// </summary>
    private void EndSlideState(State endingState, State newState)
    {
        m_AllActorTriggerBaseSetToDefault = false;
        SetToDefaultEnabledAllActorTriggerBase();
        m_AnimEventData = null;
        Vector3 centerPos = m_CharacterController.center;
        centerPos.y = m_ActualYOffset;
        m_CharacterController.height = m_ActualHeight;
        m_CharacterController.center = centerPos;
    }
    /// <summary>
    /// Each jump-related state starts here; each case sets its clip and any push, and most lock the
    /// state until UpdateJumpState releases it.
    /// </summary>
    private void BeginJumpState(State prvState, State newState)
    {
        Vector3 pushVelocity = transform.forward;
        switch ( newState.ID )
        {
            case (uint)PlayerStates.ePS_JumpReady:
            {
                // No push yet: UpdateJumpState gives the upward push when the JumpReady clip ends.
                m_JumpUpForceApplied = false;
                m_Animation.CrossFade("JumpReady", 0.1f, PlayMode.StopSameLayer);
                m_PlayerStateMachine.CanChangeState = false;
                m_AnimEventData = null;
            }
            break;

            case (uint)PlayerStates.ePS_RunJumpReady:
            {
                m_JumpUpForceApplied = false;
                m_AnimEventData = null;
                m_Animation.CrossFade("RunJumpReady0", 0.1f, PlayMode.StopSameLayer);
                m_PlayerStateMachine.CanChangeState = false;
                m_DoubleJumpCompleted = false;
            }
            break;

            case (uint)PlayerStates.ePS_Jump:
            {
                m_PlayerStateMachine.CanChangeState = false;
                // Leaving a side wall run pushes up and forward with the stored speed after
                // zeroing velocity, so no leftover wall motion mixes in.
                if (prvState.ID == m_AllStates[(uint)PlayerStates.ePS_SideWallRun].ID)
                {
                    m_JumpUpForceApplied = true;
                    pushVelocity.x = 0.0f;
                    pushVelocity.y = m_Properties.m_JumpUpSpeed;
                    pushVelocity.z = m_TargetForwardJumpSpeed;
                    // No hop from wall Dancing
                    CurrentVelocity = Vector3.zero;
                    StopJump();
                    StartJump( pushVelocity );
                    m_Animation.CrossFade("Jump", 0.25f, PlayMode.StopSameLayer);
                }
                else if ( prvState.ID == m_AllStates[(uint)PlayerStates.ePS_VerticalWallRun].ID )
                {
                    // Leaving a vertical wall run pushes away at m_WallBlockJumpFrontSpeed, or at
                    // m_SpeedJumpOffVerticalWallRun in the direction of any held input; the push
                    // is skipped after a released climb.
                    float forward;
                    bool moveForward = m_BufferedInput.CheckInput("MoveForward", out forward);
                    float multiplier = m_Properties.m_WallBlockJumpFrontSpeed;
                    if(moveForward)
                    {
                        multiplier = m_Properties.m_SpeedJumpOffVerticalWallRun;
                        m_ForwardValue = forward;
                    }

                    m_JumpUpForceApplied = true;
                    if(m_JumpDontApplyUpForce == false)
                    {
                        pushVelocity.x = 0.0f;
                        pushVelocity.y = m_Properties.m_JumpUpSpeed;
                        pushVelocity.z = multiplier * Mathf.Sign(m_ForwardValue);
                        CurrentVelocity = new Vector3(0.0f, 0.0f, 0.0f);
                        StopJump();
                        StartJump(pushVelocity);
                    }
                    m_Animation.CrossFade("Jump", 0.25f, PlayMode.StopSameLayer);
                }
                m_DoubleJumpCompleted = false;
            }
            break;

            case (uint)PlayerStates.ePS_DoubleJump:
            {
                float forward;
                // The air jump is purely vertical and marks the double jump as used; held input
                // may flip the facing first.
                bool moveForward = m_BufferedInput.CheckInput("MoveForward", out forward);
                if (moveForward)
                {
                    m_ForwardValue = forward;
                }
                m_DoubleJumpCompleted = true;
                m_Animation.CrossFade( "DoubleJump", 0.25f, PlayMode.StopSameLayer );
                m_PlayerStateMachine.CanChangeState = false;
                pushVelocity.x = 0.0f;
                pushVelocity.y = m_Properties.m_DoubleJumpUpSpeed;
                pushVelocity.z = 0.0f;
                StopJump();
                StartJump( pushVelocity );
            }
            break;

            case (uint)PlayerStates.ePS_Fall:
            {
                // After a double jump or a side wall run the air jump counts as spent. Leaving a
                // side wall run carries the stored forward speed, because the sign of the zeroed z
                // is 1.
                bool wasDoubleJump = false;
                m_FallStartHeight = transform.position.y;
                if ( prvState.ID == m_AllStates[(uint)PlayerStates.ePS_DoubleJump].ID )
                {
                    wasDoubleJump = true;
                }

                float currForwardVelocity = CurrentVelocity.z;
                
                pushVelocity.x = 0.0f;
                pushVelocity.y = 0.0f;
                pushVelocity.z = 0.0f;
                if ( prvState.ID == m_AllStates[(uint)PlayerStates.ePS_SideWallRun].ID )
                {
                    wasDoubleJump = true;
                    pushVelocity.z = Mathf.Sign(pushVelocity.z) * m_TargetForwardJumpSpeed;
                }
                else if (prvState.ID == m_AllStates[(uint)PlayerStates.ePS_VerticalWallRun].ID)
                {
                    m_JumpUpForceApplied = true;
                }

                // Hack
                StopJump();
                StartJump( pushVelocity );
                m_DoubleJumpCompleted = wasDoubleJump;

                float transitionTime = 0.4f;
                m_CurrFallAnimation = "Fall";
                // FallFast plays when the z speed at the start of the fall exceeds
                // m_MaxSpeedStartRoll.
                if (Mathf.Abs(currForwardVelocity) > m_Properties.m_MaxSpeedStartRoll)
                {
                    m_CurrFallAnimation = "FallFast";
                }
                m_Animation.CrossFade(m_CurrFallAnimation, transitionTime, PlayMode.StopSameLayer);
                m_PlayerStateMachine.CanChangeState = false;
                m_ShockwaveStartHeight = transform.position.y;
            }
            break;

            case (uint)PlayerStates.ePS_Land:
            {
                // The landing clip is GlideKickLand, ShockwaveLand (with sound outside cutscenes)
                // or plain Land; all of them stop the jump and horizontal speed.
                if (m_GlideLand)
                {
                    m_Animation.CrossFade("GlideKickLand", 0.5f, PlayMode.StopSameLayer);
                }
                else if(m_ShockwaveStarted)
                {
                    m_Animation.CrossFade("ShockwaveLand", 0.1f, PlayMode.StopSameLayer);
                    if(m_ShockWaveImpactAudio.Length > 0 && CutSceneManager.Get().IsCutScene == false)
                    {
                        int index = Random.Range(0, m_ShockWaveImpactAudio.Length);
                        GetComponent<AudioSource>().PlayOneShot( m_ShockWaveImpactAudio[index] );
                    }
                }
                else
                {
                    m_Animation.CrossFade( "Land", 0.1f, PlayMode.StopSameLayer );
                    if (m_LandImpactAudio != null)
                    {
                        GetComponent<AudioSource>().PlayOneShot( m_LandImpactAudio );
                    }
                }
                StopJump();
                CurrentVelocity = new Vector3(0.0f, m_UpSpeedOnGrouond, 0.0f);
                m_AnimEventData = null;
                CurrentMoveSpeed = 0.0f;
                m_PlayerStateMachine.CanChangeState = false;
            }
            break;

            default:
            {
                Debug.LogError("Wrong state in BeginJumpState : " + newState.Name);
                Debug.Break();
            }
            break;
        }

        SetCharacterFlag( CharacterFlag.eCF_ResetMoveSpeedAfterUse );
    }

    
    /// <summary>
    /// Per-frame logic for the six jump-related states: turning, wall-blocked pushes, each state's
    /// release condition, limited air control and air actions.
    /// </summary>
    private void UpdateJumpState(State currState, float deltaTime)
    {
        float forward;
        bool moveForward = m_BufferedInput.CheckInput("MoveForward", out forward);
        if (m_ForwardValue > 0.0f)
        {
            if (TurnLeftRight(true, m_Properties.m_TurnAngle, deltaTime) == false)
            {
            }
        }
        else if (m_ForwardValue < 0.0f)
        {
            if (TurnLeftRight(false, m_Properties.m_TurnAngle, deltaTime) == false)
            {
            }
        }

        // With a wall within 0.75 ahead and no input against the facing, z speed is set to
        // m_WallBlockJumpFrontSpeed in the facing direction.
        if ((moveForward && Mathf.Sign(m_ForwardValue) == Mathf.Sign(forward)) || moveForward == false)
        {
            if (WallRunIntersection(0.0f, 0.0f, 0.75f, IntersectionCheckDir.eICD_Front))
            {
                Vector3 velocity = CurrentVelocity;
                velocity.z = Mathf.Sign(m_ForwardValue) * m_Properties.m_WallBlockJumpFrontSpeed;
                CurrentVelocity = velocity;
            }
        }

        if ( currState.ID == m_AllStates[(uint)PlayerStates.ePS_JumpReady].ID )
        {
            // JumpReady finishes on its end event or clip end. The upward push then starts with
            // the stored forward speed, and JumpTransit lets CheckJumpStates move to Jump.
            if ( ( m_AnimEventData != null && m_AnimEventData.m_AnimationEnd ==  true ) || m_Animation.IsPlaying("JumpReady") == false || m_Animation["JumpReady"].length <= m_Animation["JumpReady"].time )
            {
                m_PlayerStateMachine.CanChangeState = true;
                m_BufferedInput.AddInput( "JumpTransit", 0.1f, 0.0f );
                m_Animation.CrossFade("Jump", 0.25f, PlayMode.StopSameLayer);
                Vector3 pushVelocity = transform.forward;
                pushVelocity.x = 0.0f;
                pushVelocity.y = m_Properties.m_JumpUpSpeed;
                pushVelocity.z = m_TargetForwardJumpSpeed;
                Vector3 velocity = CurrentVelocity;
                velocity.z = 0.0f;
                CurrentVelocity = velocity;
                StartJump( pushVelocity );
                m_JumpUpForceApplied = true;
                m_AnimEventData = null;
            }
        }
        else if ( currState.ID == m_AllStates[(uint)PlayerStates.ePS_RunJumpReady].ID )
        {
            // RunJumpReady runs in two phases. When the first clip ends, the second starts and the
            // push is given; when the second clip ends, the state unlocks into Jump playing Vault.
            if ( m_JumpUpForceApplied == false )
            {
                if ( m_Animation.IsPlaying("RunJumpReady0") == false || m_Animation["RunJumpReady0"].length <= m_Animation["RunJumpReady0"].time )
                {
                    m_Animation.CrossFade( "RunJumpReady1", 0.25f, PlayMode.StopSameLayer );
                    Vector3 pushVelocity = transform.forward;
                    pushVelocity.x = 0.0f;
                    pushVelocity.y = m_Properties.m_JumpUpSpeed;
                    pushVelocity.z = m_TargetForwardJumpSpeed;
                    Vector3 velocity = CurrentVelocity;
                    velocity.z = 0.0f;
                    CurrentVelocity = velocity;
                    StartJump( pushVelocity );
                    m_JumpUpForceApplied = true;
                }
            }
            else
            {
                if ( m_Animation.IsPlaying("RunJumpReady1") == false || m_Animation["RunJumpReady1"].length <= m_Animation["RunJumpReady1"].time )
                {
                    m_PlayerStateMachine.CanChangeState = true;
                    m_BufferedInput.AddInput( "JumpTransit", 0.1f, 0.0f );
                    m_Animation.CrossFade( "Vault", 0.4f, PlayMode.StopSameLayer );
                }
            }
        }
        else if ( currState.ID == m_AllStates[(uint)PlayerStates.ePS_Jump].ID )
        {
            Vector3 velocity = CurrentVelocity;
            // Jump releases at its apex, when vertical velocity stops rising; CheckJumpStates then
            // changes to Fall.
            if ( velocity.y <= 0.0f )
            {
                m_PlayerStateMachine.CanChangeState = true;
                m_BufferedInput.AddInput( "JumpTransit", 0.1f, 0.0f );
            }
        }
        else if ( currState.ID == m_AllStates[(uint)PlayerStates.ePS_DoubleJump].ID )
        {
            Vector3 velocity = CurrentVelocity;

            AnimationState doubleJump = m_Animation["DoubleJump"];
            if ( doubleJump.time >= doubleJump.length ||
                velocity.y <= 0.0f )
            {
                m_PlayerStateMachine.CanChangeState = true;
                m_BufferedInput.AddInput( "JumpTransit", 0.1f, 0.0f );
            }
        }
        else if (currState.ID == m_AllStates[(uint)PlayerStates.ePS_Fall].ID)
        {
            float up;
            bool moveUp = m_BufferedInput.CheckInput("MoveUp", out up);
            // If we are coming down and have any up movement
            // We will shockwave land and be back to the normal mode
            if (moveUp && up < -m_Properties.m_ShockwaveLandUpEpsilon)
            {
                // Holding down past the epsilon raises gravity to 7.5 for a shockwave drop.
                // Otherwise gravity is 3 and the shockwave start height follows the player.
                CurrentGravityScale = 7.5f;
            }
            else
            {
                CurrentGravityScale = 3.0f;
                m_ShockwaveStartHeight = transform.position.y;
            }

            // Land when we collide with something on the ground
            if (IsGrounded())
            {
				// On touchdown the z speed is kept for the Roll test. The state then unlocks and
				// JumpTransit lets CheckJumpStates choose Land, Roll or the inclined slide.
				m_SpeedAtLand = CurrentTotalVelocity.z;
                StopJump();
                CurrentVelocity = new Vector3(0.0f, m_UpSpeedOnGrouond, 0.0f);
                m_PlayerStateMachine.CanChangeState = true;
                m_BufferedInput.AddInput("JumpTransit", 0.1f, 0.0f);
            }
        }
        else if(m_GlideLand)
        {
            // Each landing variant unlocks at its clip end and discards a pending Jump, so a press
            // made during landing is not replayed.
            if (m_Animation["GlideKickLand"].length <= m_Animation["GlideKickLand"].time)
            {
                m_AnimEventData = null;
                m_PlayerStateMachine.CanChangeState = true;
                m_BufferedInput.RemoveInput("Jump");
                m_ShockwaveStarted = false;
                m_GlideLand = false;
                CurrentVelocity = new Vector3(0.0f, m_UpSpeedOnGrouond, 0.0f);
            }
        }
        else if ( m_ShockwaveStarted == true )
        {
            if ( m_Animation.IsPlaying("ShockwaveLand") == false || 
                    ( m_Animation.IsPlaying("ShockwaveLand") == true && m_Animation["ShockwaveLand"].length <= m_Animation["ShockwaveLand"].time ) )
            {
                m_AnimEventData = null;
                m_PlayerStateMachine.CanChangeState = true;
                m_BufferedInput.RemoveInput( "Jump" );
                m_ShockwaveStarted = false;
                CurrentVelocity = new Vector3(0.0f, m_UpSpeedOnGrouond, 0.0f);
            }
        }
        else if ( m_Animation.IsPlaying("Land") == false ||
                    ( ( m_AnimEventData != null && m_AnimEventData.m_AnimationEnd == true ) || 
                        ( m_Animation.IsPlaying("Land") == true && m_Animation["Land"].length <= m_Animation["Land"].time ) ) )
        {
            m_AnimEventData = null;
            m_PlayerStateMachine.CanChangeState = true;
            m_BufferedInput.RemoveInput( "Jump" );
        }

        if (currState.ID == m_AllStates[(uint)PlayerStates.ePS_RunJumpReady].ID ||
            currState.ID == m_AllStates[(uint)PlayerStates.ePS_Jump].ID ||
            currState.ID == m_AllStates[(uint)PlayerStates.ePS_Fall].ID ||
            currState.ID == m_AllStates[(uint)PlayerStates.ePS_DoubleJump].ID)
        {
            Vector3 velocity = CurrentVelocity;
            if (moveForward)
            {
                // Air control: below m_MinJumpFwdSpeedIncInIdleJump, input adds 15 per second up
                // to that cap. Example: cap 3, z 2.9, input 1 and delta time 0.02 gives 3.2,
                // clamped to 3. Above the cap only input against the facing changes speed.
                if (Mathf.Abs(velocity.z) <= m_Properties.m_MinJumpFwdSpeedIncInIdleJump)
                {                    
                    velocity.z += forward * deltaTime * 15.0f;
                    if (Mathf.Abs(velocity.z) > m_Properties.m_MinJumpFwdSpeedIncInIdleJump)
                    {
                        velocity.z = Mathf.Sign(forward) * m_Properties.m_MinJumpFwdSpeedIncInIdleJump;
                    }
                    CurrentVelocity = velocity;
                }
                else if (Mathf.Sign(forward) != Mathf.Sign(transform.forward.z))
                {
                    velocity.z += forward * deltaTime * 15.0f;
                    CurrentVelocity = velocity;
                }
                m_BufferedInput.RemoveInput("MoveForward");
            }

            if (currState.ID != m_AllStates[(uint)PlayerStates.ePS_RunJumpReady].ID && currState.ID != m_AllStates[(uint)PlayerStates.ePS_DoubleJump].ID)
            {
                // A throw from Jump or Fall is handed back as a Shoot input for CheckJumpStates,
                // once the ground is far enough below.
                bool shurigenThrowStart = m_BufferedInput.CheckInput("Shoot");
                if (shurigenThrowStart && WallRunIntersection(0.0f, 0.0f, m_Properties.m_ShurykenThrowMinHeight, IntersectionCheckDir.eICD_Down) == false)
                {
                    m_PlayerStateMachine.CanChangeState = true;
                    m_BufferedInput.AddInput("Shoot", 0.1f, 0.0f);
                }
            }
        }

        if ( currState.ID != m_AllStates[(uint)PlayerStates.ePS_JumpReady].ID && currState.ID != m_AllStates[(uint)PlayerStates.ePS_Land].ID )
        {
            bool jump = m_BufferedInput.CheckInput( "Jump" );
            bool kick = m_BufferedInput.CheckInput("Kick");
            // A spent double jump swallows Jump, and light attacks are never buffered in the air.
            if ( m_DoubleJumpCompleted == true )
            {
                m_BufferedInput.RemoveInput( "Jump" );
            }   
            m_BufferedInput.RemoveInput( "AttackCombo" );
            // A flying kick needs Kick, the flying kick cooldown over and enough height; it takes
            // priority over a double jump.
            if (kick && m_Timers.IsTimeEnded( (uint)PlayerTimers.ePT_NextFlyingKickStartTimer ) && WallRunIntersection(0.0f, 0.0f, m_Properties.m_MinFlyingKickHeight, IntersectionCheckDir.eICD_Down) == false)
            {
               m_BufferedInput.RemoveInput("JumpTransit");
               m_BufferedInput.RemoveInput("Jump");
               m_BufferedInput.AddInput("FlyingKickStart", 0.1f, 0.0f);
               m_PlayerStateMachine.CanChangeState = true;
            }
            else if (m_DoubleJumpCompleted == false && jump && WallRunIntersection(0.0f, 0.0f, m_Properties.m_MinDoubleJumpHeight, IntersectionCheckDir.eICD_Down) == false)
            {
                m_BufferedInput.RemoveInput("JumpTransit");
                m_BufferedInput.AddInput("DoubleJumpStart", 0.1f, 0.0f);
                m_PlayerStateMachine.CanChangeState = true;
            }
            else
            {
                bool interact = m_BufferedInput.CheckInput("Interact");
                bool glide = m_BufferedInput.CheckInput("Glide");
                Vector3 velocity = CurrentTotalVelocity;
                bool wallOrGlide = false;

                // Check for wallrun begin
                if ( 
                    m_Timers.IsTimerRunning( (uint)PlayerTimers.ePT_RunningTimerForAction ) &&
                    m_Timers.IsTimeEnded( (uint)PlayerTimers.ePT_RunningTimerForAction ) &&
                    interact &&
                    Mathf.Abs(velocity.z) >= m_Properties.m_MinForwardSpeedToWallRunGlide &&
                    m_Timers.IsTimeEnded( (uint)PlayerTimers.ePT_MinTimeForNextWallRun ) &&
                        WallRunIntersection( 0.0f, 0.0f, m_Properties.m_DistRayCastSideWallRun, IntersectionCheckDir.eICD_Side ) &&
                        WallRunIntersection( m_Properties.m_DistFwdRayCastSideWallRun, 0.0f, m_Properties.m_DistRayCastSideWallRun, IntersectionCheckDir.eICD_Side ) && 
                        WallRunIntersection( 0.0f, m_Properties.m_WallHeightForSideWallRun, m_Properties.m_DistRayCastSideWallRun, IntersectionCheckDir.eICD_Side ) && 
                        WallRunIntersection( 0.0f, 0.0f, m_Properties.m_MinHeightForWallRun, IntersectionCheckDir.eICD_Down ) == false &&
                        WallRunIntersection( 0.0f, 0.0f, m_Properties.m_FrontWallTestDistSideWallRun, IntersectionCheckDir.eICD_Front ) == false &&
                        WallRunIntersection( 0.0f, m_Properties.m_PlayerHeight, m_Properties.m_FrontWallTestDistSideWallRun, IntersectionCheckDir.eICD_Front ) == false )
                {
                    // Mid-air side wall run needs the same tests as from Run, plus enough height.
                    // Its action timer is the one started by the Move state and not reset since by
                    // Idle, AttackCombo or Kick.
                    wallOrGlide = true;
                    m_BufferedInput.ClearAllInputs();
                    m_BufferedInput.AddInput( "SideWallRunStart", 0.06f, 0.0f );
                    m_PlayerStateMachine.CanChangeState = true;
                }
                // Front wall climb from the air: input matching the facing, interact, a tall wall
                // ahead and enough height queue FrontWallRunStart.
                if ( wallOrGlide == false && Mathf.Sign(m_ForwardValue) == Mathf.Sign(forward))
                {
                    if (m_BufferedInput.CheckInput("Interact") || m_BufferedInput.CheckInput("InteractContinue"))
                    {
                        if (WallRunIntersection(0.0f, 0.0f, m_Properties.m_FwdDistCastFrontWallRun, IntersectionCheckDir.eICD_Front) &&
                            WallRunIntersection(0.0f, m_Properties.m_MinWallHeightForFrontWallJump, m_Properties.m_FwdDistCastFrontWallRun, IntersectionCheckDir.eICD_Front) &&
                            WallRunIntersection(0.0f, 0.0f, m_Properties.m_MinHeightForWallRun, IntersectionCheckDir.eICD_Down) == false)
                        {
                             m_BufferedInput.ClearAllInputs();
                            m_BufferedInput.AddInput("FrontWallRunStart", 0.06f, 0.0f);
                            m_PlayerStateMachine.CanChangeState = true;
                        }
                       
                    }
                }

                // Check for glide start
                if ( wallOrGlide == false && 
                        glide && 
                        Mathf.Abs(velocity.z) >= m_Properties.m_MinForwardSpeedToWallRunGlide && 
                        Mathf.Sign(velocity.z) == Mathf.Sign(m_ForwardValue) && 
                        currState.ID != m_AllStates[(uint)PlayerStates.ePS_Jump].ID && 
                        WallRunIntersection(0.0f, 0.0f, m_Properties.m_MinHeightForGlide, IntersectionCheckDir.eICD_Down) == false &&
                        WallRunIntersection( 0.0f, 0.0f, m_Properties.m_FrontWallTestDistSideWallRun, IntersectionCheckDir.eICD_Front ) == false &&
                        WallRunIntersection( 0.0f, m_Properties.m_PlayerHeight, m_Properties.m_FrontWallTestDistSideWallRun, IntersectionCheckDir.eICD_Front ) == false)
                {
                    // Glide needs a Glide input, speed in the facing direction, a state other than
                    // Jump, enough height and no wall ahead. Clearing inputs here also removes a
                    // front wall request made in the same frame, so glide wins.
                    m_BufferedInput.ClearAllInputs();
                    m_BufferedInput.AddInput( "GlideStart", 0.1f, 0.0f );
                    m_PlayerStateMachine.CanChangeState = true;
                }
            }
        }
    }
    /// <summary>
    /// The jump keeps going across JumpReady, Jump, Fall and Land and is stopped for any other next
    /// state. Gravity, flags and triggers are always restored.
    /// </summary>
    private void EndJumpState(State endingState, State newState)
    {
        if (newState.ID != m_AllStates[(uint)PlayerStates.ePS_JumpReady].ID &&
            newState.ID != m_AllStates[(uint)PlayerStates.ePS_Jump].ID && 
            newState.ID != m_AllStates[(uint)PlayerStates.ePS_Fall].ID &&
            newState.ID != m_AllStates[(uint)PlayerStates.ePS_Land].ID)
        {
            StopJump();
        }
        CurrentGravityScale = 1.0f;
        ClearCharacterFlag(CharacterFlag.eCF_ResetMoveSpeedAfterUse);
        m_AllActorTriggerBaseSetToDefault = false;
        SetToDefaultEnabledAllActorTriggerBase();
        m_JumpDontApplyUpForce = false;
    }
    /// <summary>
    /// Locks until the Roll clip stops or reaches its length.
    /// </summary>
    private void BeginRollState(State prvState, State newState)
    {
        m_PlayerStateMachine.CanChangeState = false;
        m_Animation.CrossFade("Roll", 0.25f);
    }
    private void UpdateRollState(State currState, float deltaTime)
    {
        if ( m_Animation.IsPlaying("Roll") == false ||
            ( m_Animation.IsPlaying("Roll") == true && m_Animation["Roll"].length <= m_Animation["Roll"].time ) )
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
    }
    private void EndRollState(State endingState, State newState)
    {
    }

    /// <summary>
    /// Any back-attack entry may be chosen, including the previous one.
    /// </summary>
    private void ShuffleBackAttack()
    {
        m_CurrBackAttackComboIndex = Random.Range(0, m_Properties.m_BackAttackComboAnimationDetails.Length);
    }

    /// <summary>
    /// Advances the light-attack index by one. At the end of the list it wraps to 0, closes the
    /// combo window, unlocks and drops event data. With an enemy ahead the index comes from the
    /// current attack set, and a new random set is drawn once the current one runs out.
    /// </summary>
    private void FindNextSuitableAttack(bool startingAttack)
    {
        int currIndex = m_CurrAttackComboAnimIndex;
        currIndex++;
        if (currIndex >= m_Properties.m_AttackComboAnimationDetails.Length)
        {
            currIndex = 0;
            m_AttackComboTimer = 0.0f; // Reset the combo
            m_PlayerStateMachine.CanChangeState = true;
            m_AnimEventData = null; // Remove the last combo's anim event data
        }

        if (m_ClosestEnemy)
        {
            if (m_CurrentAttackSetAnimIndex >= m_Properties.m_AttackComboAnimationSets[m_CurrentAttackSet].indexArray.Length)
            {
                m_CurrentAttackSetAnimIndex = 0;
                m_CurrentAttackSet = Random.Range(0, m_Properties.m_AttackComboAnimationSets.Length);
            }
            currIndex = m_Properties.m_AttackComboAnimationSets[m_CurrentAttackSet].indexArray[m_CurrentAttackSetAnimIndex];
            ++m_CurrentAttackSetAnimIndex;
        }

        m_CurrAttackComboAnimIndex = currIndex;
    }
    private void BeginAttackComboState(State prvState, State newState)
    {
        // If the combo delay is finished then reset the combo back to the beginning
        if(m_AttackComboTimer <= 0.0f)
        {
            // An expired combo window restarts the list. Because FindNextSuitableAttack advances
            // first, the first clip played without an enemy is index 1. Example with 3 clips: 1,
            // 2, then 0.
            ResetAttackComboSpeed();
            m_CurrAttackComboAnimIndex = 0;
        }

        // A random attack set is drawn on every entry, so with an enemy ahead the first clip is
        // that set's first entry.
        m_CurrentAttackSetAnimIndex = 0;
        m_CurrentAttackSet = Random.Range(0, m_Properties.m_AttackComboAnimationSets.Length);    
        FindNextSuitableAttack(false);

        if (m_CurrAttackComboAnimIndex >= m_Properties.m_AttackComboAnimationDetails.Length)
        {
            m_CurrAttackComboAnimIndex = 0;
        }

        m_Animation.CrossFade(m_Properties.m_AttackComboAnimationDetails[m_CurrAttackComboAnimIndex].m_AttackComboAnims);
        m_PlayerStateMachine.CanChangeState = false;
    }
    /// <summary>
    /// Turns toward the facing, unlocks on a hit, a kick or a reversal toward an enemy behind, and
    /// pulls the player to attack range. It chains the next clip only when an AttackCombo is
    /// pending as the current clip's end event arrives.
    /// </summary>
    private void UpdateAttackComboState(State currState, float deltaTime)
    {
        if (m_ForwardValue < 0.0f)
        {
            TurnLeftRight(false, m_Properties.m_TurnAngle, deltaTime);
        }
        else
        {
            TurnLeftRight(true, m_Properties.m_TurnAngle, deltaTime);
        }

        if (m_BufferedInput.CheckInput("Attacked") ||
            m_BufferedInput.CheckInput("Kick"))
        {
            m_PlayerStateMachine.CanChangeState = true;
            m_AttackComboTimer = m_Properties.m_MaxComboAttackTimer;
            m_AnimEventData = null; // Remove the last combo's anim event data
            ResetAttackComboSpeed();
        }

        float forward;
        bool moveForward = m_BufferedInput.CheckInput("MoveForward", out forward);
        if(moveForward)
        {
            m_ForwardValue = forward;
            if(forward < 0)
            {
                // Reversing toward an enemy behind unlocks so CheckAttackState can start a back
                // attack; other reversals are ignored.
                if (transform.forward.z > 0.0f && m_ClosestEnemyBack)
                {
                    m_PlayerStateMachine.CanChangeState = true;
                    m_AttackComboTimer = m_Properties.m_MaxComboAttackTimer;
                    m_AnimEventData = null; // Remove the last combo's anim event data
                }
                else
                {
                    m_BufferedInput.RemoveInput("MoveForward");
                }
            }
            else
            {
                if (transform.forward.z < 0.0f && m_ClosestEnemyBack)
                {
                    m_PlayerStateMachine.CanChangeState = true;
                    m_AttackComboTimer = m_Properties.m_MaxComboAttackTimer;
                    m_AnimEventData = null; // Remove the last combo's anim event data
                }
                else
                {
                    m_BufferedInput.RemoveInput("MoveForward");
                }
            } 
        }

        SnapToEnemy();
        if ( m_AnimEventData != null && m_AnimEventData.m_AnimationEnd == true && m_BufferedInput.CheckInput( "AttackCombo" ) && m_ClosestEnemy)
        {
            FindNextSuitableAttack(false);
            m_Animation.CrossFade( m_Properties.m_AttackComboAnimationDetails[m_CurrAttackComboAnimIndex].m_AttackComboAnims, 0.3f);
            m_BufferedInput.RemoveInput( "AttackCombo" );
            m_AnimEventData = null; // Remove the last combo's anim event data
        }

        // A clip that stopped or ran past its length ends the combo step and reopens the combo
        // window.
        if ( m_Animation[ m_Properties.m_AttackComboAnimationDetails[m_CurrAttackComboAnimIndex].m_AttackComboAnims ].time > m_Animation[ m_Properties.m_AttackComboAnimationDetails[m_CurrAttackComboAnimIndex].m_AttackComboAnims ].length )
        {
            m_PlayerStateMachine.CanChangeState = true;
            m_AttackComboTimer = m_Properties.m_MaxComboAttackTimer;
            m_AnimEventData = null; // Remove the last combo's anim event data
            ResetAttackComboSpeed();
        }
        
        if ( m_Animation.IsPlaying( m_Properties.m_AttackComboAnimationDetails[m_CurrAttackComboAnimIndex].m_AttackComboAnims ) == false)
        {
            m_PlayerStateMachine.CanChangeState = true;
            m_AttackComboTimer = m_Properties.m_MaxComboAttackTimer;
            m_AnimEventData = null; // Remove the last combo's anim event data
            ResetAttackComboSpeed();
        }
    }
    private void EndAttackComboState(State endingState, State newState)
    {
        m_Timers.ResetTimer( (uint)PlayerTimers.ePT_RunningTimerForAction );
        ResetAttackComboSpeed();
    }    
    /// <summary>
    /// Locks until the AttackedReaction0 clip stops playing.
    /// </summary>
    private void BeginAttackedState(State prvState, State newState)
    {
        m_Animation.CrossFade( "AttackedReaction0" );
        m_PlayerStateMachine.CanChangeState = false;
    }
    private void UpdateAttackedState(State currState, float deltaTime)
    {
        if ( m_Animation.IsPlaying( "AttackedReaction0" ) == false )
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
    }
    
    /// <summary>
    /// Side wall run: rolls the body toward the wall side. Entered from Run, it hops up at 8 with
    /// gravity on; from the air, velocity is frozen with gravity off for
    /// m_SideWallRunHorizontalTimeToStay. Front and vertical runs push or move upward instead.
    /// </summary>
    private void BeginWallRunState(State prvState, State newState)
    {
        m_PlayerStateMachine.CanChangeState = false;
        if ( newState.ID == m_AllStates[(uint)PlayerStates.ePS_SideWallRun].ID )
        {
            SetCharacterFlag( CharacterFlag.eCF_TranslateInAir );
            float rotationAngle = m_Properties.m_SideWallRunRotationAngle;
            if ( CurrentFacingRight )
            {
                m_Animation.CrossFade("SideWallRunRight");
                rotationAngle *= -1.0f;
            }
            else
            {
                m_Animation.CrossFade("SideWallRunLeft");
            }

            // The roll angle is negated when facing right, so the body tilts toward the wall on
            // either side.
            StartRoll( rotationAngle );
            m_BufferedInput.RemoveInput( "Jump" );

            if ( prvState.ID == m_AllStates[(uint)PlayerStates.ePS_Run].ID )
            {
                StopJump();
                StartJump( new Vector3( 0.0f, 8.0f, 0.0f ) );
                m_SideWallRunGravityDisabled = false;
            }
            else
            {
                CurrentVelocity = new Vector3( 0.0f, 0.0f, 0.0f );
                SetCharacterFlag( CharacterFlag.eCF_DisableGravity );
                m_SideWallRunGravityDisabled = true;
                m_Timers.StartTimer( (uint)PlayerTimers.ePT_WallRunHorizontalStayTimer, m_Properties.m_SideWallRunHorizontalTimeToStay );
            }
        }
        else if ( newState.ID == m_AllStates[(uint)PlayerStates.ePS_FrontWallRun].ID )
        {
            m_Animation.CrossFade( m_FrontWallRunAnims[m_CurrFrontWallRunAnim], 0.05f, PlayMode.StopSameLayer );
            m_BufferedInput.RemoveInput( "Jump" );
            StopJump();
            StartJump( new Vector3( 0.0f, m_Properties.m_FrontWallRunJumpUpSpeed, 0.0f ) );
        }
        else
        {
            m_Animation.CrossFade("VerticalWallRun", 0.25f, PlayMode.StopSameLayer);
            m_BufferedInput.RemoveInput("Jump");
            SetCharacterFlag( CharacterFlag.eCF_TranslateVertical );
            if ( m_AnimEventData != null )
            {
                // Vertical climb speed comes from the animation event when one is held.
                FixedYVelocity = m_AnimEventData.m_TranslationSpeed;
            }
        }
    }
    /// <summary>
    /// Per-frame wall run logic. A side run continues while held against a valid wall, a front run
    /// hops on each Jump, and a vertical climb follows its animation speed until the wall ends.
    /// </summary>
    private void UpdateWallRunState(State currState, float deltaTime)
    {
        if(currState.ID == m_AllStates[(uint)PlayerStates.ePS_SideWallRun].ID)
        {
            // Hack: TargetVel
            // Need to change the targetVelocity when the animation changes
            if ( m_AnimEventData != null )
            {
                // Forward speed follows the animation while on the wall.
                m_TargetForwardJumpSpeed = Mathf.Sign(transform.forward.z) * m_AnimEventData.m_TranslationSpeed;
            }

            Vector3 pos = Vector3.zero;
            bool posValid = true;
            Vector3 velocity = CurrentVelocity;
            
            // Check for Side Wall Run termination
            bool jump = m_BufferedInput.CheckInput("Jump");
            bool interactContinue = m_BufferedInput.CheckInput("InteractContinue");
            // posValid false means "keep running": interact held, no jump, no wall ahead, a wall
            // still beside further forward, and a wall hit point found.
            if (jump == false && m_BufferedInput.CheckInput("InteractContinue") == true &&
                WallRunIntersection( 0.0f, 0.0f, m_Properties.m_FrontWallTestDistSideWallRun, IntersectionCheckDir.eICD_Front ) == false &&
                WallRunIntersection( 0.0f, m_Properties.m_PlayerHeight, m_Properties.m_FrontWallTestDistSideWallRun, IntersectionCheckDir.eICD_Front ) == false &&
                WallRunIntersection( m_Properties.m_DistFwdRayCastSideWallRun, 0.0f, m_Properties.m_DistRayCastSideWallRun, IntersectionCheckDir.eICD_Side ) == true &&
                SideWallRunPos( out pos ) )
            {
                posValid = false;
            }

            // Check for reaching ground while wallrun
            if ( velocity.y < 0.0f &&
                WallRunIntersection( 0.0f, 0.0f, m_Properties.m_SideWallRunBottomClearance, IntersectionCheckDir.eICD_Down ) == true )
            {
                // Descending close to the ground ends the run.
                posValid = true;
                Debug.Log("Finish state 1");
            }

            if ( interactContinue == false || posValid == true || jump == true )
            {
                if(interactContinue == false)
                {
                    Debug.Log("Finish state 2");
                }
                // On termination the state unlocks and interact is released; EndWallRunState
                // clears the flags set here.
                StopJump();
                m_PlayerStateMachine.CanChangeState = true;
                m_BufferedInput.RemoveInput("InteractContinue");
                SetCharacterFlag( CharacterFlag.eCF_DisableGravity );
                SetCharacterFlag(CharacterFlag.eCF_TranslateInAir);
            }
            else
            {
                if ( m_SideWallRunGravityDisabled == false )
                {
                    // The upward hop from Run becomes a level run once rising stops or the wall
                    // top falls below m_WallHeightForSideWallRun; gravity returns when the stay
                    // timer ends.
                    if ( velocity.y <= 0.0f ||
                        WallRunIntersection( 0.0f, m_Properties.m_WallHeightForSideWallRun, m_Properties.m_DistRayCastSideWallRun, IntersectionCheckDir.eICD_Side ) == false )
                    {
                        Vector3 currVelocity = CurrentVelocity;
                        currVelocity.y = 0.0f;
                        CurrentVelocity = currVelocity;
                        m_SideWallRunGravityDisabled = true;
                        SetCharacterFlag( CharacterFlag.eCF_DisableGravity );
                        m_Timers.StartTimer( (uint)PlayerTimers.ePT_WallRunHorizontalStayTimer, m_Properties.m_SideWallRunHorizontalTimeToStay );
                    }
                }

                if ( m_Timers.IsTimerRunning( (uint)PlayerTimers.ePT_WallRunHorizontalStayTimer ) == true && m_Timers.IsTimeEnded( (uint)PlayerTimers.ePT_WallRunHorizontalStayTimer ) == true )
                {
                    ClearCharacterFlag( CharacterFlag.eCF_DisableGravity );
                }

                // The x clamp keeps the player m_SideWallRunDistFromWallAdjust short of the wall.
                // Example: a hit at x 3.0 with an adjust of 0.5 clamps to 2.5, and minus 3.0 to
                // minus 2.5.
                float sign = Mathf.Sign(pos.x);
                pos.x = (Mathf.Abs(pos.x) - m_Properties.m_SideWallRunDistFromWallAdjust) * sign;
                ClampSpecificXAxisXValue = pos.x;
            }
        }
        else if(currState.ID == m_AllStates[(uint)PlayerStates.ePS_FrontWallRun].ID)
        {
            AnimationState runFrontAnim = m_Animation[ m_FrontWallRunAnims[m_CurrFrontWallRunAnim] ];
            if (m_Animation.IsPlaying(m_FrontWallRunAnims[m_CurrFrontWallRunAnim]) == false || 
                (m_Animation.IsPlaying(m_FrontWallRunAnims[m_CurrFrontWallRunAnim]) == true && runFrontAnim.time >= runFrontAnim.length) )
            {
                if ( m_BufferedInput.CheckInput( "Jump" ) )
                {
                    if (WallRunIntersection(0.0f, 0.0f, m_Properties.m_FwdDistCastFrontWallRun, IntersectionCheckDir.eICD_Front) &&
                        WallRunIntersection(0.0f, m_Properties.m_MinWallHeightForFrontWallJump, m_Properties.m_FwdDistCastFrontWallRun, IntersectionCheckDir.eICD_Front) &&
                        WallRunIntersection(0.0f, 0.0f, m_Properties.m_MinHeightForWallRun, IntersectionCheckDir.eICD_Down) == false )
                    {
                        // Index alternates 0, 1, 0 so each hop uses the other clip.
                        m_CurrFrontWallRunAnim = ++m_CurrFrontWallRunAnim % 2;
                        m_Animation.CrossFade( m_FrontWallRunAnims[m_CurrFrontWallRunAnim], 0.05f, PlayMode.StopSameLayer );
                        StopJump();
                        StartJump( new Vector3( 0.0f, m_Properties.m_FrontWallRunJumpUpSpeed, 0.0f ) );
                        m_BufferedInput.RemoveInput( "Jump" );
                    }
                }
                else
                {
                    m_PlayerStateMachine.CanChangeState = true;
                    m_CurrFrontWallRunAnim = ++m_CurrFrontWallRunAnim % 2;
				}
			}
        }
        else
        {
            // Hack: FixedYVelocity
            // Need to change the FixedYVelocity when the animation changes
            if ( m_AnimEventData != null )
            {
                FixedYVelocity = m_AnimEventData.m_TranslationSpeed;
            }

            bool isColliding = true;
            bool jump = m_BufferedInput.CheckInput("Jump");
            bool interactContinue = m_BufferedInput.CheckInput("InteractContinue");
            // The climb continues while a wall exists ahead at the feet and 4 units up and no Jump
            // is held.
            if (jump == false && 
                WallRunIntersection(0.0f, 0.0f, m_Properties.m_FwdDistCastFrontWallRun, IntersectionCheckDir.eICD_Front) &&
                WallRunIntersection(0.0f, 4.0f, m_Properties.m_FwdDistCastFrontWallRun, IntersectionCheckDir.eICD_Front) )
            {
                isColliding = false;
            }
            // When the climb ends with interact held, JumpVertWallRun is queued to push off. When
            // interact was released, vertical speed drops to a quarter and the next jump gives no
            // upward push.
            if ( isColliding == true || interactContinue == false )
            {
                m_PlayerStateMachine.CanChangeState = true;
                if(interactContinue)
                {
                    m_BufferedInput.AddInput("JumpVertWallRun", 0.25f, 0.0f);
                }
                else
                {
                    m_JumpDontApplyUpForce = true;
                    Vector3 velocity = CurrentVelocity;
                    velocity.y *= 0.25f;
                    velocity.z = 0.0f;
                    CurrentVelocity = velocity;
                    FixedYVelocity = 0.0f;
                }
                m_BufferedInput.RemoveInput("Jump");
                m_BufferedInput.RemoveInput("InteractContinue");
                CurrentMoveSpeed = 0.0f;
            }
            // Removed every frame, so the climb lasts only while something supplies
            // InteractContinue again each frame.
            m_BufferedInput.RemoveInput("InteractContinue");
        }
    }
    /// <summary>
    /// Restores gravity, flags, lane clamp and roll, and restarts the wall-run cooldown so another
    /// run waits m_MinTimeForNextWallRun.
    /// </summary>
    private void EndWallRunState(State endingState, State newState)
    {
        ClearCharacterFlag( CharacterFlag.eCF_DisableGravity );
        ClearCharacterFlag(CharacterFlag.eCF_TranslateInAir);
        ClearCharacterFlag(CharacterFlag.eCF_TranslateVertical);
        ClampSpecificXAxisXValue = StartXAxisValue;
        StopRoll();
        m_Timers.ResetTimer( (uint)PlayerTimers.ePT_MinTimeForNextWallRun );
        m_Timers.StartTimer( (uint)PlayerTimers.ePT_MinTimeForNextWallRun, m_Properties.m_MinTimeForNextWallRun );
        m_Timers.ResetTimer( (uint)PlayerTimers.ePT_WallRunHorizontalStayTimer );
        m_SideWallRunGravityDisabled = false;  
        m_AnimEventData = null;
        FixedYVelocity = 0.0f;
    }
    
    /// <summary>
    /// Casts one ray on the CanRayCheck layer from the player's position with x snapped to
    /// StartXAxisValue, shifted forward and up. Side flattens the right vector to world x, flipped
    /// when facing right; Front flattens the facing to z; Down goes straight down.
    /// </summary>
    private bool WallRunIntersection( float forwardOffset, float upOffset, float dist, IntersectionCheckDir intCheckDir = IntersectionCheckDir.eICD_Side )
    {
        Vector3 pos = transform.position;
        pos.x = StartXAxisValue;
        Vector3 startPos = pos + transform.forward * forwardOffset + Vector3.up * upOffset;
       

        Vector3 intVector = transform.forward;
        switch(intCheckDir)
        {
            case IntersectionCheckDir.eICD_Side:
                intVector = transform.right;
                if ( CurrentFacingRight )
                {
                    intVector.x *= -1.0f;
                }
                intVector.z = 0.0f;
                intVector.y = 0.0f;
                intVector.Normalize();
                Debug.DrawLine(startPos, startPos + intVector * dist, Color.red);
                return Physics.Raycast( startPos, intVector, dist, GetRayCastLayerFlag() );

            case IntersectionCheckDir.eICD_Front:
                intVector = transform.forward;
                intVector.x = 0.0f;
                intVector.y = 0.0f;
                intVector.Normalize();
                break;

            case IntersectionCheckDir.eICD_Down:
                intVector = -Vector3.up;
                break;
        }

        Debug.DrawLine( startPos, startPos + intVector * dist, Color.red);
        return Physics.Raycast( startPos, intVector, dist, GetRayCastLayerFlag() );
    }

    void OnTriggerEnter()
    {
    }

    /// <summary>
    /// Like WallRunIntersection, but casts from points both ahead of and behind the player on the
    /// Enemy layer and reports a hit from either.
    /// </summary>
    private bool EnemyIntersection(float forwardOffset, float upOffset, float dist, IntersectionCheckDir intCheckDir = IntersectionCheckDir.eICD_Side)
    {
        Vector3 pos = transform.position;
        pos.x = StartXAxisValue;
        Vector3 currStartPos = pos + transform.forward * forwardOffset + Vector3.up * upOffset;
        Vector3 backStartPos = pos - transform.forward * forwardOffset + Vector3.up * upOffset;

        Vector3 intVector = transform.forward;
        switch (intCheckDir)
        {
            case IntersectionCheckDir.eICD_Side:
                intVector = transform.right;
                if (CurrentFacingRight)
                {
                    intVector.x *= -1.0f;
                }
                intVector.z = 0.0f;
                intVector.y = 0.0f;
                intVector.Normalize();
                Debug.DrawLine(currStartPos, currStartPos + intVector * dist, Color.red);
                Debug.DrawLine(backStartPos, backStartPos + intVector * dist, Color.red);
                return Physics.Raycast(currStartPos, intVector, dist, GetEnemyLayerFlag()) || Physics.Raycast(backStartPos, intVector, dist, GetEnemyLayerFlag());

            case IntersectionCheckDir.eICD_Front:
                intVector = transform.forward;
                intVector.x = 0.0f;
                intVector.y = 0.0f;
                intVector.Normalize();
                break;

            case IntersectionCheckDir.eICD_Down:
                intVector = -Vector3.up;
                break;
        }

        Debug.DrawLine(currStartPos, currStartPos + intVector * dist, Color.red);
        Debug.DrawLine(backStartPos, backStartPos + intVector * dist, Color.red);
        return Physics.Raycast(currStartPos, intVector, dist, GetEnemyLayerFlag()) || Physics.Raycast(backStartPos, intVector, dist, GetEnemyLayerFlag());
    }

    /// <summary>
    /// Side ray from the lane position; returns the wall hit point for the x clamp, or zero and
    /// false when no wall lies within m_DistRayCastSideWallRun.
    /// </summary>
    private bool SideWallRunPos( out Vector3 pos )
    {
        pos = Vector3.zero;
        RaycastHit hitInfo;
        Vector3 startPos = transform.position;
        startPos.x = StartXAxisValue;
        Vector3 intVector = transform.right;
        if ( CurrentFacingRight )
        {
            intVector.x *= -1.0f;
        }
        intVector.z = 0.0f;
        intVector.y = 0.0f;
        intVector.Normalize();

        Debug.DrawLine( startPos, startPos + intVector*m_Properties.m_DistRayCastSideWallRun, Color.red );
        if ( Physics.Raycast( startPos, intVector, out hitInfo, m_Properties.m_DistRayCastSideWallRun, GetRayCastLayerFlag() ) )
        {            
            pos = hitInfo.point;
            return true;
        }
        return false;
    }

    private void BeginLedgeGrabState(State prvState, State newState)
    {
        // Locks the state with gravity off.
        m_PlayerStateMachine.CanChangeState = false;
        m_Animation.CrossFade("LedgeGrab", 0.25f);
        SetCharacterFlag( CharacterFlag.eCF_DisableGravity );
        Debug.Break();
    }
    private void UpdateLedgeGrabState( State currState, float deltaTime )
    {
        CheckLedgeGrab();
    }
    private void EndLedgeGrabState(State endingState, State newState)
    {
    }
    /// <summary>
    /// Reports a ledge when nothing blocks 0.5 ahead of the bone, a surface lies below a point 0.75
    /// ahead, and LedgeGrabPosition finds that surface.
    /// </summary>
    private bool CheckLedgeGrab()
    {
        if ( LedgeGrabIntersection( 0.25f, 0.5f, 0.5f, IntersectionCheckDir.eICD_Front ) == false &&
            LedgeGrabIntersection( 0.75f, 0.5f, 0.5f, IntersectionCheckDir.eICD_Down ) == true )
        {
            Vector3 pos = Vector3.zero;
            if ( LedgeGrabPosition( out pos ) == true )
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Casts 0.5 down from 0.75 ahead and 0.5 above the check bone and returns the hit point.
    /// </summary>
    private bool LedgeGrabPosition( out Vector3 wallGrabPos )
    {
        wallGrabPos = Vector3.zero;
        if ( m_LedgeGrabCheckBone != null )
        {
            RaycastHit hitInfo;
            Vector3 startPos = m_LedgeGrabCheckBone.position + transform.forward * 0.75f + Vector3.up * 0.5f;
            Debug.DrawLine( startPos, startPos - Vector3.up * 0.75f, Color.red );
            if ( Physics.Raycast( startPos, -Vector3.up, out hitInfo, 0.5f, GetRayCastLayerFlag() ) )
            {
                wallGrabPos = hitInfo.point;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same direction handling as WallRunIntersection, but starting at the ledge check bone instead
    /// of the lane position.
    /// </summary>
    bool LedgeGrabIntersection( float forwardOffset, float upOffset, float dist, IntersectionCheckDir intCheckDir = IntersectionCheckDir.eICD_Side )
    {
        if ( m_LedgeGrabCheckBone != null )
        {
            Vector3 startPos = m_LedgeGrabCheckBone.position + transform.forward * forwardOffset + Vector3.up * upOffset;

            Vector3 intVector = m_LedgeGrabCheckBone.forward;
            switch ( intCheckDir )
            {
                case IntersectionCheckDir.eICD_Side:
                    {
                        intVector = transform.right;
                        if ( CurrentFacingRight )
                        {
                            intVector.x *= -1.0f;
                        }
                        intVector.z = 0.0f;
                        intVector.y = 0.0f;
                        intVector.Normalize();
                        Debug.DrawLine( startPos, startPos + intVector * dist, Color.red );
                        RaycastHit hitInfo;
                        return Physics.Raycast( startPos, intVector, out hitInfo, dist, GetRayCastLayerFlag() );
                    }

                case IntersectionCheckDir.eICD_Front:
                    {
                        intVector = transform.forward;
                        intVector.x = 0.0f;
                        intVector.y = 0.0f;
                        intVector.Normalize();
                    }
                    break;

                case IntersectionCheckDir.eICD_Down:
                    {
                        intVector = -Vector3.up;
                    }
                    break;
            }

            Debug.DrawLine( startPos, startPos + intVector * dist, Color.red );
            RaycastHit intHit;
            return Physics.Raycast( startPos, intVector, out intHit, dist, GetRayCastLayerFlag() );
        }
        return false;
    }

    /// <summary>
    /// Gravity is replaced by a fixed descent of 5 per second, vertical velocity is zeroed and all
    /// glide kick state is reset.
    /// </summary>
    private void BeginGlideState(State prvState, State newState)
    {
        m_Animation.CrossFade("Glide", 0.4f);
        SetCharacterFlag(CharacterFlag.eCF_DisableGravity);
        SetCharacterFlag(CharacterFlag.eCF_TranslateVertical);
        FixedYVelocity = -5.0f;
        Vector3 currVelocity = CurrentVelocity;
        currVelocity.y = 0.0f;
        CurrentVelocity = currVelocity;
        m_GlideKickEnemy = null;
        m_OnGlideKick = false;
        m_VelocityBeforeGlideKick = Vector3.zero;
        m_GlideLand = false;
    }
    /// <summary>
    /// Until a target is found, five search windows are tried from nearest to farthest below and
    /// ahead, each with its own aim height multiplier, and lean inputs pick lean clips. Once a
    /// target exists, the dive is set up once.
    /// </summary>
    private void UpdateGlideState( State currState, float deltaTime )
    {
        if(m_GlideKickEnemy == null)
        {
            float offsetMultiplier = 1.75f;
            m_GlideKickEnemy = CanGlideKick(6.5f, 5.5f, 2.5f, 9.5f);
            if(m_GlideKickEnemy == null)
            {
                offsetMultiplier = 1.75f;
                m_GlideKickEnemy = CanGlideKick(8.0f, 10.0f, 2.0f, 5.0f);
                if (m_GlideKickEnemy == null)
                {
                    offsetMultiplier = 1.75f;
                    m_GlideKickEnemy = CanGlideKick(9.5f, 11.5f, 2.0f, 4.5f);
                    if (m_GlideKickEnemy == null)
                    {
                        offsetMultiplier = 1.5f;
                        m_GlideKickEnemy = CanGlideKick(10.5f, 13.5f, 2.0f, 4.5f);
                        if (m_GlideKickEnemy == null)
                        {
                            offsetMultiplier = 2.25f;
                            m_GlideKickEnemy = CanGlideKick(12.0f, 16.0f, 2.0f, 4.0f);
                        }
                    }
                }
            }

            bool moveLeft = m_BufferedInput.CheckInput("LeanLeft");
            bool moveRight = m_BufferedInput.CheckInput("LeanRight");
            if(moveLeft)
            {
                m_Animation.CrossFade("GlideLeanLeft", 0.25f);
            }
            else if(moveRight)
            {
                m_Animation.CrossFade("GlideLeanRight", 0.25f);
            }
            else
            {
                AnimationState leanLeft = m_Animation["GlideLeanLeft"];
                AnimationState leanRight = m_Animation["GlideLeanRight"];
                if (m_Animation.IsPlaying("GlideLeanLeft"))
                {
                    if (leanLeft.length <= leanLeft.time)
                    {
                        m_Animation.CrossFade("Glide", 0.25f);
                    }
                }
                else if(m_Animation.IsPlaying("GlideLeanRight"))
                {
                    if (leanRight.length <= leanRight.time)
                    {
                        m_Animation.CrossFade("Glide", 0.25f);
                    }
                }
            }

            // The dive takes as long as the current z speed needs to cover the gap, aiming above
            // the enemy at Height times the multiplier, at 1.25 times the needed speed. Example:
            // 10 ahead at 5 gives 2 s; a path (0, -6, 10) of 11.66 gives 7.29.
            if (m_GlideKickEnemy != null)
            {
                Vector3 velocity = CurrentTotalVelocity;
                float zVelocity = Mathf.Abs(velocity.z);
                float deltaZ = Mathf.Abs(m_GlideKickEnemy.transform.position.z - transform.position.z);
                float targetTime = deltaZ / zVelocity;

                Vector3 height = new Vector3(0.0f, m_GlideKickEnemy.Height * offsetMultiplier, 0.0f);
                Vector3 delta = (m_GlideKickEnemy.transform.position + height - transform.position);
                delta.x = 0.0f;

                float distToTarget = delta.magnitude;
                float moveSpeed = distToTarget / targetTime;
                SetCharacterFlag(CharacterFlag.eCF_TranslateTowardsDirection);
                SetCharacterFlag(CharacterFlag.eCF_CurrentMoveSpeedFromCode);
                SetCharacterFlag(CharacterFlag.eCF_TranslateInAir);

                delta.Normalize();
                TranslateDirection = delta;
                CurrentMoveSpeed = moveSpeed * 1.25f;

                // velocity cutting
                m_VelocityBeforeGlideKick = CurrentVelocity;
                CurrentVelocity = new Vector3(0.0f, 0.0f, 0.0f);

                // Calculating angle between the translate direction and its horizontal direction
                Vector3 targetDir = delta;
                targetDir.y = 0.0f;
                targetDir.Normalize();
                // The pitch is the angle between the path and the horizontal, converted from
                // radians to degrees. Example: the path above gives about 31 degrees, and the
                // negative cross x gives StartPitch(1).
                float totalDot = Vector3.Dot(TranslateDirection, targetDir);
                totalDot = Mathf.Clamp(totalDot, -1.0f, 1.0f);
                float angle = 57.29578f * Mathf.Acos(totalDot);

                // Calculating that angle is positive or negative
                // Cross vector in our forward and down direction.
                Vector3 cross = Vector3.Cross(delta, targetDir);
                if(cross.x >= 0.0f)
                {
                    StartPitch(-angle - 30.0f);
                }
                else
                {
                    StartPitch(angle - 30.0f);
                }
                m_OnGlideKick = true;
            }
        }

        if (m_GlideKickEnemy != null)
        {
            Vector3 deltaGlide = m_GlideKickEnemy.transform.position - transform.position;
            float distToEnemy = deltaGlide.magnitude;
            // Within 7 units of the target, with ground less than 10 below, the pitch stops and
            // GlideKick plays.
            if (distToEnemy <= 7.0f && WallRunIntersection(0.0f, 0.0f, 10.0f, IntersectionCheckDir.eICD_Down))
            {
                StopPitch();
                m_Animation.CrossFade("GlideKick");
            }
        }
    }
    /// <summary>
    /// Restores flags and pitch, and gives back the velocity captured when a glide kick began.
    /// </summary>
    private void EndGlideState(State endingState, State newState)
    {
        ClearCharacterFlag(CharacterFlag.eCF_TranslateTowardsDirection);
        ClearCharacterFlag(CharacterFlag.eCF_CurrentMoveSpeedFromCode);
        ClearCharacterFlag(CharacterFlag.eCF_TranslateInAir);
        ClearCharacterFlag(CharacterFlag.eCF_DisableGravity);
        ClearCharacterFlag(CharacterFlag.eCF_TranslateVertical);
        if (m_OnGlideKick)
        {
            CurrentVelocity = m_VelocityBeforeGlideKick;
        }
        m_OnGlideKick = false;
        ClearCharacterFlag(CharacterFlag.eCF_DisableGravity);
        FixedYVelocity = 0.0f;
        StopPitch();
    }

    /// <summary>
    /// For a first kick the index is kept; otherwise it advances, wrapping to 0, which also closes
    /// the combo window and unlocks. With an enemy ahead the index is random.
    /// </summary>
    private void FindNextSuitableHeavyAttack(bool startingAttack)
    {
        int currIndex = m_CurrHeavyAttackComboIndex;
        if (!startingAttack)
        {
            currIndex++;
            if (currIndex >= m_Properties.m_HeavyAttackComboAnimationDetails.Length)
            {
                currIndex = 0;
                m_AttackComboTimer = 0.0f; // Reset the combo
                m_PlayerStateMachine.CanChangeState = true;
                m_AnimEventData = null; // Remove the last combo's anim event data
            }
        }

        if (m_ClosestEnemy)
        {
            currIndex = Random.Range(0, m_Properties.m_HeavyAttackComboAnimationDetails.Length);
        }

        m_CurrHeavyAttackComboIndex = currIndex;
    }

    /// <summary>
    /// Kick restarts at index 0 once the combo window has closed. FlyingKick starts its duration
    /// timer and raises gravity to 4.
    /// </summary>
    private void BeginKickState(State prvState, State newState)
    {
        if(newState.ID == m_AllStates[(uint)PlayerStates.ePS_Kick].ID)
        {
            m_AnimEventData = null;
            if (m_AttackComboTimer <= 0.0f)
            {
                m_CurrHeavyAttackComboIndex = 0;
            }
            FindNextSuitableHeavyAttack(true);

            if (m_CurrHeavyAttackComboIndex >= m_Properties.m_HeavyAttackComboAnimationDetails.Length)
            {
                m_CurrHeavyAttackComboIndex = 0;
            }

            m_Animation.CrossFade(m_Properties.m_HeavyAttackComboAnimationDetails[m_CurrHeavyAttackComboIndex].m_AttackComboAnims);
        }
        else if(newState.ID == m_AllStates[(uint)PlayerStates.ePS_FlyingKick].ID)
        {
            m_Timers.StartTimer((uint)PlayerTimers.ePT_FlyingKickDurationTimer, m_Properties.m_FlyingKickDuration);
            m_Animation.CrossFade("FlyingKick", 0.25f);
            CurrentGravityScale = 4.0f;
            SetCharacterFlag(CharacterFlag.eCF_TranslateInAir);
        }
        else
        {
            m_Animation.CrossFade("GlideKick", 0.05f);
        }
        m_PlayerStateMachine.CanChangeState = false;
    }
    /// <summary>
    /// Reversing input unlocks a kick without any enemy check, unlike the combo. A Kick chains only
    /// if pending when the clip's end event arrives; presses earlier in the clip are discarded.
    /// </summary>
    private void UpdateKickState(State currState, float deltaTime)
    {
        float forward;
        bool moveForward = m_BufferedInput.CheckInput("MoveForward", out forward);
        if (moveForward)
        {
            m_ForwardValue = forward;
            if (forward < 0)
            {
                if (transform.forward.z > 0.0f)
                {
                    m_PlayerStateMachine.CanChangeState = true;
                    m_AttackComboTimer = m_Properties.m_MaxComboAttackTimer;
                    m_AnimEventData = null; // Remove the last combo's anim event data
                }
                else
                {
                    m_BufferedInput.RemoveInput("MoveForward");
                }
            }
            else
            {
                if (transform.forward.z < 0.0f)
                {
                    m_PlayerStateMachine.CanChangeState = true;
                    m_AttackComboTimer = m_Properties.m_MaxComboAttackTimer;
                    m_AnimEventData = null; // Remove the last combo's anim event data
                }
                else
                {
                    m_BufferedInput.RemoveInput("MoveForward");
                }
            }
        }

        if (currState.ID == m_AllStates[(uint)PlayerStates.ePS_Kick].ID)
        {
            if (m_AnimEventData != null && m_AnimEventData.m_AnimationEnd == true)
            {
                FindNextSuitableHeavyAttack(false);
                if (m_BufferedInput.CheckInput("Kick"))
                {
                    m_AnimEventData = null; // Remove the last combo's anim event data
                    m_Animation.CrossFade(m_Properties.m_HeavyAttackComboAnimationDetails[m_CurrHeavyAttackComboIndex].m_AttackComboAnims);
                    m_BufferedInput.RemoveInput("Kick");
                }
                else
                {
                    m_AnimEventData = null; // Remove the last combo's anim event data
                    m_PlayerStateMachine.CanChangeState = true;
                    m_AttackComboTimer = m_Properties.m_MaxComboAttackTimer;
                }
            }
            else
            {
                m_BufferedInput.RemoveInput("Kick");
            }

            if (m_Animation[m_Properties.m_HeavyAttackComboAnimationDetails[m_CurrHeavyAttackComboIndex].m_AttackComboAnims].time > m_Animation[m_Properties.m_HeavyAttackComboAnimationDetails[m_CurrHeavyAttackComboIndex].m_AttackComboAnims].length)
            {
                m_AnimEventData = null; // Remove the last combo's anim event data
                m_PlayerStateMachine.CanChangeState = true;
                m_AttackComboTimer = m_Properties.m_MaxComboAttackTimer;
            }

            if (m_Animation.IsPlaying(m_Properties.m_HeavyAttackComboAnimationDetails[m_CurrHeavyAttackComboIndex].m_AttackComboAnims) == false)
            {
                m_AnimEventData = null; // Remove the last combo's anim event data
                m_PlayerStateMachine.CanChangeState = true;
                m_AttackComboTimer = m_Properties.m_MaxComboAttackTimer;
            }
        }
        else if(currState.ID == m_AllStates[(uint)PlayerStates.ePS_FlyingKick].ID)
        {
            // A flying kick ends on its timer or when ground comes within m_StopFlyingKickHeight,
            // restoring normal gravity.
            if (m_Timers.IsTimeEnded((uint)PlayerTimers.ePT_FlyingKickDurationTimer) ||
                WallRunIntersection(0.0f, 0.0f, m_Properties.m_StopFlyingKickHeight, IntersectionCheckDir.eICD_Down))
            {
                m_PlayerStateMachine.CanChangeState = true;
                CurrentGravityScale = 1.0f;
                ClearCharacterFlag(CharacterFlag.eCF_TranslateInAir);

            }
        }
        else if (m_Animation.IsPlaying("GlideKick") == false || (m_Animation["GlideKick"].time >= m_Animation["GlideKick"].length))
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
    }
    /// <summary>
    /// Every kick restarts the flying kick cooldown; a ground kick also resets the action timer.
    /// </summary>
    private void EndKickState(State endingState, State newState)
    {
        m_AllActorTriggerBaseSetToDefault = false;
        SetToDefaultEnabledAllActorTriggerBase();
        m_Timers.StartTimer((uint)PlayerTimers.ePT_NextFlyingKickStartTimer, m_Properties.m_TimeIntervalFlyingKick);
        if (endingState.ID == m_AllStates[(uint)PlayerStates.ePS_Kick].ID)
        {
            m_Timers.ResetTimer((uint)PlayerTimers.ePT_RunningTimerForAction);
        }
        m_AnimEventData = null;
    }

    /// <summary>
    /// A missing or empty block clip skips the crossfade, and UpdateBlockState then releases at
    /// once.
    /// </summary>
    private void BeginBlockState(State prvState, State newState)
    {
        if (newState.ID == m_AllStates[(uint)PlayerStates.ePS_Block].ID)
        {
            if(m_CurrentBlockAnimation != null && m_CurrentBlockAnimation != string.Empty)
            {
                m_AnimEventData = null;
                m_Animation.CrossFade(m_CurrentBlockAnimation, 0.02f);
            }
        }
        m_PlayerStateMachine.CanChangeState = false;

        SetEnableActorTriggerBase( typeof(Torso), true );
    }
    /// <summary>
    /// A successful block unlocks, and it triggers slow motion at 0.2 when the enemy ahead has a
    /// shoot animation and none is running.
    /// </summary>
    private void UpdateBlockState(State currState, float deltaTime)
    {
		if(m_PlayerFlags.CheckFlag((uint)PlayerFlags.ePF_BlockSuccessful))
        {
            if ( SlowMotionManager.Get().IsInSlowMotion() == false && m_ClosestEnemy && m_ClosestEnemy.HasShootAnimation == true )
            {
                SlowMotionManager.Get().StartSlowMotion(0.2f);
            }   
            m_PlayerStateMachine.CanChangeState = true;
        }

        if(m_CurrentBlockAnimation != null && m_CurrentBlockAnimation != string.Empty)
        {
            // Hack: if end emitted the drop through
            if(m_AnimEventData != null && m_AnimEventData.m_AnimationEnd == true)
            {
                m_PlayerStateMachine.CanChangeState = true;
            }

            if(m_Animation.IsPlaying(m_CurrentBlockAnimation) == false)
            {
                m_PlayerStateMachine.CanChangeState = true;
            }
        }
        else
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
    }
    /// <summary>
    /// A successful block queues CounterAttack for 0.5; CheckCounterAttackState then starts the
    /// counter.
    /// </summary>
    private void EndBlockState(State endingState, State newState)
    {
        m_AnimEventData = null;
        if(m_PlayerFlags.CheckFlag( (uint)PlayerFlags.ePF_BlockSuccessful ))
        {
            m_BufferedInput.AddInput("CounterAttack", 0.5f, 0.0f);
        }
        m_PlayerFlags.ClearFlag( (uint)PlayerFlags.ePF_BlockSuccessful );
        SetEnableActorTriggerBase( typeof(Torso), true );
    }

    /// <summary>
    /// Plays the counter clip chosen with the block and locks until it stops.
    /// </summary>
    private void BeginCounterAttackState(State prvState, State newState)
    {
        if (newState.ID == m_AllStates[(uint)PlayerStates.ePS_CounterAttack].ID)
        {
            if (m_CurrentCounterAnimation != null && m_CurrentCounterAnimation != string.Empty)
            {
                m_AnimEventData = null;
                m_Animation.CrossFade(m_CurrentCounterAnimation, 0.02f);
            }
        }
        m_PlayerStateMachine.CanChangeState = false;
    }
    private void UpdateCounterAttackState(State currState, float deltaTime)
    {
        if (m_CurrentCounterAnimation != null && m_CurrentCounterAnimation != string.Empty)
        {
            if (m_Animation.IsPlaying(m_CurrentCounterAnimation) == false)
            {
                m_PlayerStateMachine.CanChangeState = true;
            }
        }
        else
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
    }
    private void EndCounterAttackState(State endingState, State newState)
    {
        m_AnimEventData = null;
    }
    /// <summary>
    /// Looks for enemies in a box placed horzOffset ahead and vertOffset below, of depth vertDist
    /// and length horzDist, and takes the first enemy the CombatManager lists. The Bounds is built
    /// only for the debug drawing.
    /// </summary>
    private Enemy CanGlideKick(float horzOffset, float vertOffset, float horzDist, float vertDist)
    {
        CombatManager cManager = CombatManager.Get();
        if (cManager != null)
        {
            Vector3 forward = transform.forward;
            forward.y = 0.0f;
            forward.x = 0.0f;
            forward.Normalize();

            Vector3 currPos = transform.position + forward * horzOffset - Vector3.up * vertOffset;
            List<Enemy> enemyList = cManager.GetEnemyListBelowFront(currPos, forward, vertDist, horzDist);
            float sign = Mathf.Sign(m_ForwardValue);
            Bounds bound = new Bounds(currPos, Vector3.zero);
            bound.SetMinMax(currPos + new Vector3(0.0f, -vertDist, 0.0f), currPos + new Vector3(0.0f, 0.0f, horzDist * sign));
            DebugDraw.DrawBound(bound, Color.cyan);
            if (enemyList != null && enemyList.Count > 0)
            {
                return enemyList[0];
            }
        }
        return null;
    }
    /// <summary>
    /// Chooses the ground or air throw clip by IsGrounded and remembers which list was used.
    /// </summary>
    private void BeginShurikenThrowState(State prvState, State newState)
    {
        bool isGround = IsGrounded();
        m_PlayerStateMachine.CanChangeState = false;
        if (isGround)
        {
            m_Animation.CrossFade(m_ShurikenThrowAnims[m_CurrentShurikenThrowAnim], 0.15f, PlayMode.StopSameLayer);
            m_CurrShurikenAnimGround = true;
        }
        else
        {
            m_Animation.CrossFade(m_ShurikenThrowAnimsAir[m_CurrentShurikenThrowAnimAir], 0.15f, PlayMode.StopSameLayer);
            m_CurrShurikenAnimGround = false;
        }
    }
    /// <summary>
    /// At the clip end a pending Shoot throws again with the other hand, in the air only while high
    /// enough. Each throw stops the jump, pausing vertical motion. Without Shoot the state unlocks
    /// and the index advances for next time.
    /// </summary>
    private void UpdateShurikenThrowState(State currState, float deltaTime)
    {
        string currAnimName = m_ShurikenThrowAnims[m_CurrentShurikenThrowAnim];
        if (m_CurrShurikenAnimGround == false)
        {
            currAnimName = m_ShurikenThrowAnimsAir[m_CurrentShurikenThrowAnimAir];
        }
        if (m_Animation[currAnimName].time >= m_Animation[currAnimName].length)
        {
            bool isGround = IsGrounded();
            if (m_BufferedInput.CheckInput("Shoot"))
            {
                if (isGround)
                {
                    StopJump();
                    m_CurrentShurikenThrowAnim = ++m_CurrentShurikenThrowAnim % 2;
                    m_Animation.CrossFade(m_ShurikenThrowAnims[m_CurrentShurikenThrowAnim], 0.15f, PlayMode.StopSameLayer);
                    m_CurrShurikenAnimGround = true;
                }
                else
                {
                    if (WallRunIntersection(0.0f, 0.0f, m_Properties.m_ShurykenThrowMinHeight, IntersectionCheckDir.eICD_Down) == false)
                    {
                        StopJump();
                        m_CurrentShurikenThrowAnimAir = ++m_CurrentShurikenThrowAnimAir % 2;
                        m_Animation.CrossFade(m_ShurikenThrowAnimsAir[m_CurrentShurikenThrowAnimAir], 0.15f, PlayMode.StopSameLayer);
                    }
                    else
                    {
                        m_PlayerStateMachine.CanChangeState = true;
                        if (m_CurrShurikenAnimGround)
                        {
                            m_CurrentShurikenThrowAnim = ++m_CurrentShurikenThrowAnim % 2;
                        }
                        else
                        {
                            m_CurrentShurikenThrowAnimAir = ++m_CurrentShurikenThrowAnimAir % 2;
                        }
                    }
                    m_CurrShurikenAnimGround = false;
                }
            }
            else
            {
                m_PlayerStateMachine.CanChangeState = true;
                if (m_CurrShurikenAnimGround)
                {
                    m_CurrentShurikenThrowAnim = ++m_CurrentShurikenThrowAnim % 2;
                }
                else
                {
                    m_CurrentShurikenThrowAnimAir = ++m_CurrentShurikenThrowAnimAir % 2;
                }
            }
        }
    }
    private void EndShurikenThrowState(State endingState, State newState)
    {

    }

    /// <summary>
    /// Picks a random back attack clip and locks until it ends.
    /// </summary>
    private void BeginBackAttackState(State prvState, State newState)
    {
        ShuffleBackAttack();
        m_PlayerStateMachine.CanChangeState = false;
        string animName = m_Properties.m_BackAttackComboAnimationDetails[m_CurrBackAttackComboIndex].m_AttackComboAnims;
        m_Animation.CrossFade(animName, 0.2f);
    }
    private void UpdateBackAttackState(State currState, float deltaTime)
    {
        // Requested again every frame with a 0.2 blend; it unlocks on the end event, a clip past
        // its length or a stopped clip.
        string animName = m_Properties.m_BackAttackComboAnimationDetails[m_CurrBackAttackComboIndex].m_AttackComboAnims;
        m_Animation.CrossFade(animName, 0.2f);
        if((m_AnimEventData != null && m_AnimEventData.m_AnimationEnd == true) || 
            (m_Animation[animName].time > m_Animation[animName].length) ||
            m_Animation.IsPlaying(animName) == false)
        {
            m_PlayerStateMachine.CanChangeState = true;
        }
    }
    private void EndBackAttackState(State endingState, State newState)
    {

    }

    /// <summary>
    /// Vault over the enemy ahead unless the standing position is being adjusted; with no enemy
    /// ahead, dive roll.
    /// </summary>
    private void BeginCombatTraversalState(State prvState, State newState)
    {
        m_PlayerStateMachine.CanChangeState = false;
        if(m_ClosestEnemy)
        {
            if(m_PlayerFlags.CheckFlag((uint)PlayerFlags.ePF_AdjustingLocation))
            {
                m_CurrentCombatTraversalAnimation = "DiveRoll";
            }
            else
            {
                m_CurrentCombatTraversalAnimation = "Vault";
            }
        }
        else
        {
            m_CurrentCombatTraversalAnimation = "DiveRoll";
        }
        m_Animation.CrossFade(m_CurrentCombatTraversalAnimation, 0.2f);
        m_TargetForwardJumpSpeed = 0.0f; 
    }
    /// <summary>
    /// Jump inputs are swallowed during the move so no jump follows it, and the state unlocks when
    /// the clip ends.
    /// </summary>
    private void UpdateCombatTraversalState(State currState, float deltaTime)
    {
        if (m_ForwardValue < 0.0f)
        {
            TurnLeftRight(false, m_Properties.m_TurnAngle, deltaTime);
        }
        else
        {
            TurnLeftRight(true, m_Properties.m_TurnAngle, deltaTime);
        }

        if(m_BufferedInput.CheckInput("Jump"))
        {
            m_BufferedInput.RemoveInput("Jump");
        }
       
        if(m_BufferedInput.CheckInput("JumpTransit"))
        {
            m_BufferedInput.RemoveInput("JumpTransit");
        }
        if ((m_AnimEventData != null && m_AnimEventData.m_AnimationEnd == true) ||
        (m_Animation[m_CurrentCombatTraversalAnimation].time > m_Animation[m_CurrentCombatTraversalAnimation].length) ||
        m_Animation.IsPlaying(m_CurrentCombatTraversalAnimation) == false)
        {
            m_PlayerStateMachine.CanChangeState = true;
            m_AnimEventData = null;
        }
    }
    private void EndCombatTraversalState(State endingState, State newState)
    {
        m_AnimEventData = null;
    }

    /// <summary>
    /// Never locks, so the transition checks can end it on any frame; the update only restarts the
    /// clip when it stops.
    /// </summary>
    private void BeginCombatWalkState(State prvState, State newState)
    {
        m_TargetForwardJumpSpeed = 0.0f;
        m_Animation.CrossFade(m_CurrentCombatWalkAnimation);
    }
    private void UpdateCombatWalkState(State currState, float deltaTime)
    {
        if (m_Animation.IsPlaying(m_CurrentCombatWalkAnimation) == false)
        {
            m_Animation.CrossFade(m_CurrentCombatWalkAnimation);
        }
    }
    private void EndCombatWalkState(State endingState, State newState)
    {
        m_AnimEventData = null;
    }

    /// <summary>
    /// Turns the facing by turnAngleSpeed times deltaTime degrees around up, left for TurnLeft and
    /// right for TurnRight, and consumes both inputs.
    /// </summary>
    private bool Rotate( float turnAngleSpeed, float deltaTime )
    {
        bool turn = false;
        if ( m_BufferedInput.CheckInput( "TurnLeft" ) )
        {
            Quaternion quaternion = Quaternion.AngleAxis( turnAngleSpeed * deltaTime, -Vector3.up );
            Vector3 target = quaternion * transform.forward;
            target.y = 0.0f;
            target.Normalize();
            transform.forward = target;
            m_BufferedInput.RemoveInput( "TurnLeft" );
            m_BufferedInput.RemoveInput( "TurnRight" );
            turn = true;
        }
        else if ( m_BufferedInput.CheckInput( "TurnRight" ) )
        {
            Quaternion quaternion = Quaternion.AngleAxis( turnAngleSpeed * deltaTime, Vector3.up );
            Vector3 target = quaternion * transform.forward;
            target.y = 0.0f;
            target.Normalize();
            transform.forward = target;
            m_BufferedInput.RemoveInput( "TurnLeft" );
            m_BufferedInput.RemoveInput( "TurnRight" );
            turn = true;
        }

        return turn;
    }

    /// <summary>
    /// Sets z velocity toward the enemy ahead in proportion to the distance beyond attack range.
    /// Example: distance 5, far range 3, combat area 10, snap 8 and facing 1 give 1.6. Within near
    /// range or without an enemy, z velocity is zeroed.
    /// </summary>
    private void SnapToEnemy()
    {
        if(m_ClosestEnemy)
        {
            float distToEnemy = Mathf.Abs(m_ClosestEnemy.transform.position.z - transform.position.z);
            if(distToEnemy > m_Properties.m_FarAttackrange)
            {
                float velocityRatio = (distToEnemy - m_Properties.m_FarAttackrange) / m_Properties.m_CombatZoneArea[0];
                velocityRatio *= m_ForwardValue * m_Properties.m_SnapVelocity;
                CurrentVelocity = new Vector3(CurrentVelocity.x, CurrentVelocity.y, velocityRatio);
            }
            else if(distToEnemy > m_Properties.m_NearAttackRange)
            {
                float velocityRatio = (distToEnemy - m_Properties.m_NearAttackRange) / m_Properties.m_CombatZoneArea[0];
                velocityRatio *= m_ForwardValue * m_Properties.m_SnapVelocity;
                CurrentVelocity = new Vector3(CurrentVelocity.x, CurrentVelocity.y, velocityRatio);
            }
            else
            {
                CurrentVelocity = new Vector3(CurrentVelocity.x, CurrentVelocity.y, 0.0f);
            }
        }
        else
        {
            CurrentVelocity = new Vector3(CurrentVelocity.x, CurrentVelocity.y, 0.0f);
        }
    }

    /// <summary>
    /// Takes CombatManager's enemies in front within the combat area and returns the one nearest in
    /// 3D distance; a single result is returned directly.
    /// </summary>
    public Enemy GetClosestEnemyForward()
    {
        CombatManager cManager = CombatManager.Get();
        List<Enemy> targetEnemy = cManager.GetEnemyListBelowFront(transform.position, transform.forward, m_Properties.m_CombatZoneArea.y, m_Properties.m_CombatZoneArea.x);
        if (targetEnemy != null && targetEnemy.Count > 0)
        {
            if (targetEnemy.Count == 1)
            {
                return targetEnemy[0];
            }

            int startIndex = 0;
            float minDist = Vector3.Distance(targetEnemy[startIndex].transform.position, transform.position);
            for (int i = 0; i < targetEnemy.Count - 1; ++i)
            {
                float distance = Vector3.Distance(targetEnemy[i + 1].transform.position, transform.position);
                if (distance < minDist)
                {
                    minDist = distance;
                    startIndex = i + 1;
                }
            }
            return targetEnemy[startIndex];
        }
        return null;
    }

    /// <summary>
    /// Same nearest-enemy search as GetClosestEnemyForward, but looking behind.
    /// </summary>
    public Enemy GetClosestEnemyBackward()
    {
        CombatManager cManager = CombatManager.Get();
        List<Enemy> targetEnemy = cManager.GetEnemyListBelowFront(transform.position, -transform.forward, m_Properties.m_CombatZoneArea.y, m_Properties.m_CombatZoneArea.x);
        if (targetEnemy != null && targetEnemy.Count > 0)
        {
            if (targetEnemy.Count == 1)
            {
                return targetEnemy[0];
            }

            int startIndex = 0;
            float minDist = Vector3.Distance(targetEnemy[startIndex].transform.position, transform.position);
            for (int i = 0; i < targetEnemy.Count - 1; ++i)
            {
                float distance = Vector3.Distance(targetEnemy[i + 1].transform.position, transform.position);
                if (distance < minDist)
                {
                    minDist = distance;
                    startIndex = i + 1;
                }
            }

            return targetEnemy[startIndex];
        }
        return null;
    }
    public bool ShockwaveStarted
    {
        get
        {
            return m_ShockwaveStarted;
        }
    }

    /// <summary>
    /// Layer index turned into a one-bit mask for Physics.Raycast.
    /// </summary>
    private int GetRayCastLayerFlag()
    {
        return 1 << LayerMask.NameToLayer("CanRayCheck");
    }

    private int GetEnemyLayerFlag()
    {
        return 1 << LayerMask.NameToLayer("Enemy");
    }

    public bool OnGlideKick
    {
        get { return m_OnGlideKick; }
    }

    public float CurrHealth
    {
        get
        {
            return m_CurrHealth;
        }
        set
        {
            m_CurrHealth = value;
        }
    }
    public float Health
    {
        get
        {
            return m_Properties.m_Health;
        }
    }

    public bool ReachedLevelEnd
    {
        get { return m_ReachedLevelEnd; }
        set { m_ReachedLevelEnd = value; }
    }
    public bool IsInCombatZone()
    {
        return m_PlayerFlags.CheckFlag( (uint)PlayerFlags.ePF_InCombatZone );
    }
    /// <summary>
    /// Puts every light-attack clip back to normal speed.
    /// </summary>
    void ResetAttackComboSpeed()
    {
        m_CurrentAttackComboAnimationSpeed = 1.0f;
        for(int i = 0;i < m_Properties.m_AttackComboAnimationDetails.Length;++i)
        {
            m_Animation[m_Properties.m_AttackComboAnimationDetails[i].m_AttackComboAnims].speed = m_CurrentAttackComboAnimationSpeed;
        }
    }

    /// <summary>
    /// Example: a request of 2.0 is clamped to 1.5 and applied to every light-attack clip.
    /// </summary>
    void SetCurrentAttackComboAnimationSpeed(float speed)
    {
        m_CurrentAttackComboAnimationSpeed = Mathf.Clamp(speed, 0.1f, 1.5f);
        for (int i = 0; i < m_Properties.m_AttackComboAnimationDetails.Length; ++i)
        {
            m_Animation[m_Properties.m_AttackComboAnimationDetails[i].m_AttackComboAnims].speed = m_CurrentAttackComboAnimationSpeed;
        }
    }

    public void ClearCameraShakeFlag()
    {
        m_PlayerFlags.ClearFlag((uint)PlayerFlags.ePF_CameraShake);
    }

    public bool CameraShakeFlag
    {
        get
        {
            return m_PlayerFlags.CheckFlag((uint)PlayerFlags.ePF_CameraShake);
        }
    }

    /// <summary>
    /// Each call nudges the player 0.2 along the facing, or away from a wall within one radius
    /// ahead, and moves down 1 to stay grounded. The direction is chosen on the first call and kept
    /// until StopAdjustingStandingLocation. Calls during traversal, jumps and falls do nothing.
    /// </summary>
    public void AdjustingStandingLocation()
    {
        if (m_PlayerStateMachine.CurrentState != m_AllStates[(uint)PlayerStates.ePS_CombatTraversal].ID &&
            GetCurrentState() != m_AllStates[(uint)PlayerStates.ePS_RunJumpReady].ID &&
            GetCurrentState() != m_AllStates[(uint)PlayerStates.ePS_JumpReady].ID &&
            GetCurrentState() != m_AllStates[(uint)PlayerStates.ePS_Jump].ID &&
            GetCurrentState() != m_AllStates[(uint)PlayerStates.ePS_Fall].ID)
        {
            if (m_PlayerFlags.CheckFlag((uint)PlayerFlags.ePF_AdjustingLocation) == false)
            {
                m_PlayerFlags.SetFlag((uint)PlayerFlags.ePF_AdjustingLocation);
                if (WallRunIntersection(m_CharacterController.radius, 0.0f, m_CharacterController.radius, IntersectionCheckDir.eICD_Front))
                {
                    m_AdjustLocationVelocity = -transform.forward.normalized / 5.0f;
                }
                else
                {
                    m_AdjustLocationVelocity = transform.forward.normalized / 5.0f;
                }
            }

            m_CharacterController.Move(m_AdjustLocationVelocity);
            m_CharacterController.Move(-transform.up);
        }
    }

    /// <summary>
    /// Clearing the flag makes the next adjustment choose its direction again.
    /// </summary>
    public void StopAdjustingStandingLocation()
    {
        m_PlayerFlags.ClearFlag((uint)PlayerFlags.ePF_AdjustingLocation);
    }

    /// <summary>
    /// Needs at least two clips: 0 for left == 0, clip 1 otherwise; with fewer clips nothing plays.
    /// </summary>
    void PlayFootstepAudio(int left)
    {
        if (m_FootStepAudio.Length > 1)
        {
            if (left == 0)
            {
                GetComponent<AudioSource>().PlayOneShot(m_FootStepAudio[0]);
            }
            else
            {
                GetComponent<AudioSource>().PlayOneShot(m_FootStepAudio[1]);
            }
        }
    }

    /// <summary>
    /// True only with enemies both in front and behind.
    /// </summary>
    public bool InBattle()
    {
        if(m_ClosestEnemy && m_ClosestEnemyBack)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True only while blocking after a block landed on the elbow.
    /// </summary>
    public bool SuccessfulBlock()
    {
        if(GetCurrentState() == m_AllStates[(uint)PlayerStates.ePS_Block].ID)
        {
            return m_PlayerFlags.CheckFlag((uint)PlayerFlags.ePF_BlockSuccessful);
        }
        return false;
    }

    /// <summary>
    /// Lets other components queue a named input with a duration and value.
    /// </summary>
    public void GiveInput(string inputString, float duration, float val = 1.0f)
    {
        m_BufferedInput.AddInput(inputString, duration, val);
    }

    /// <summary>
    /// Starts the slow blink on a child characterBlink component, or logs that none was found.
    /// </summary>
    public void CharacterRedBlink()
    {
        characterBlink script = (characterBlink)GetComponentInChildren(typeof(characterBlink));
        if (script)
        {
            script.Blink(characterBlink.BlinkType.eCB_BlinkSlow);
        }
        else
        {
            Debug.Log("CHAR BLINK NOT FOUND");
        }
    }

    /// <summary>
    /// Stores the flag read by CheckJumpStates to keep an airborne inclined slide.
    /// </summary>
    void InSlideTrigger(bool val)
    {
        m_IsInSlideTrg = val;
    }
}
