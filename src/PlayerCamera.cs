/*
 * Drives a third-person follow camera for the PlayerSP found on m_playerTransform. It picks a
 * framing from the player's movement or combat state and eases the camera toward it. FixedUpdate
 * ticks a three-state machine (idle, traversal, combat). The Check methods choose the state, and
 * the state Update methods write the shared fields m_OffsetPos2Player, m_lookAtOffset and
 * m_PositionInterpolate, then call UpdateCameraPositionAndLookat to move and aim the camera.
 * Update runs separately each frame: it consumes the player's shake request and jitters the camera
 * while shake intensity remains. Other scripts use the public methods to start or restart the
 * attached AudioSource and to set, test or clear camera flags such as the takedown camera.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour 
{

    /// <summary>
    /// Used as indices into m_AllStates. eES_Count sizes that array, so a new camera state must be
    /// added before it and registered in InitializeAllStates.
    /// </summary>
    public enum CameraStates
    {
        eES_Cam_Idle,           //character is standing idle or playing idle animation
        eES_Cam_Traversal,      //character is moving across the level
        eES_Cam_Combat,         //character is in combat
        eES_Count,
    }

    /// <summary>
    /// Values are passed as uint to SetFlag, CheckFlag and ClearFlag. ePCF_TakedownCamera is read
    /// by CheckIdleState and UpdateCamIdleState.
    /// </summary>
    public enum PlayerCameraFlag
    {
        ePCF_None = 0,
        ePCF_TakedownCamera = 1
        
    }
    /// <summary>
    /// Blend factor for each Mathf.Lerp step in UpdateCameraPositionAndLookat. Every state update
    /// method overwrites it on each tick, so a value set in the inspector only lasts until the
    /// first state update.
    /// </summary>
    public float m_PositionInterpolate;

    /// <summary>
    /// Extra world-space shift added to the camera's movement on every step while the player
    /// reports CameraZoomZone.
    /// </summary>
    public Vector3 m_CamMyOffset;
    //--------------------------------------------------------------------
    // camera effect globals

    private Vector3 m_lookAtOffset;

    // shake camera globals
    private float m_shakeDecay;
    /// <summary>
    /// Remaining jitter radius. Shake sets it to 0.02 and Update lowers it by m_shakeDecay each
    /// frame until it is no longer positive.
    /// </summary>
    private float m_shakeIntensity;
    /// <summary>
    /// Offset from the player to the target camera position, chosen by the state update methods.
    /// Its z is mirrored when the player faces world -z.
    /// </summary>
    private Vector3 m_OffsetPos2Player;
    /// <summary>
    /// Smoothed aim point kept across ticks. Each UpdateCameraPositionAndLookat call moves it part
    /// of the way toward the player's position plus m_lookAtOffset.
    /// </summary>
    private Vector3 m_currentLookAt;
    /// <summary>
    /// Holds flags that other scripts set through SetFlag. Only ePCF_TakedownCamera is read in this
    /// class.
    /// </summary>
    private Flag m_Flag = new Flag();

    /// <summary>
    /// Must be assigned in the inspector. Start takes the PlayerSP from it, and the check and
    /// update methods read its CharacterController.
    /// </summary>
    public Transform m_playerTransform = null;
    private PlayerSP m_player;
    /// <summary>
    /// Tunable presets. Each state branch adds a preset's _position and _lookAt to hard-coded base
    /// offsets, draws jitter from its _shakeIntensity and uses its _cameraCatchUpSpeed as the blend
    /// factor.
    /// </summary>
    public CameraPresetsSP _idleCamera = new CameraPresetsSP();
    public CameraPresetsSP _takeDownCamera = new CameraPresetsSP();
    public CameraPresetsSP _combatCamera = new CameraPresetsSP();
    public CameraPresetsSP _runStatePreset = new CameraPresetsSP();
    public CameraPresetsSP _sideWallRunPreset = new CameraPresetsSP();
    public CameraPresetsSP _verticalRunPreset = new CameraPresetsSP();
    public CameraPresetsSP _staticJumpPreset = new CameraPresetsSP();
    public CameraPresetsSP _staticDoubleJumpPreset = new CameraPresetsSP();
    public CameraPresetsSP _staticFallPreset = new CameraPresetsSP();
    public CameraPresetsSP _jumpStatePreset = new CameraPresetsSP();
    public CameraPresetsSP _doubleJumpPreset = new CameraPresetsSP();
    public CameraPresetsSP _fallStatePreset = new CameraPresetsSP();
    public CameraPresetsSP _glideStatePreset = new CameraPresetsSP();
    public CameraPresetsSP _slideStatePreset = new CameraPresetsSP();
    public CameraPresetsSP _staticShurikenPreset = new CameraPresetsSP();
    public CameraPresetsSP _runAndShurikenPreset = new CameraPresetsSP();
    public CameraPresetsSP _shockWaveCamPreset = new CameraPresetsSP();

    private float m_CurrentPlayerHealth;
    /// <summary>
    /// Ticked from FixedUpdate. Its transitions and states are registered by InitializeAllStates
    /// during Awake.
    /// </summary>
    private StateMachine m_CameraStateMachine = new StateMachine();
    private bool m_FishEyeEffect = false;
    private bool m_fishEyeInc = false;

    /// <summary>
    /// Holds the State objects returned by AddNewState, indexed by CameraStates, so the check
    /// methods can return them as transition targets.
    /// </summary>
    private State[] m_AllStates;

    private GrayscaleEffect m_GrayscaleEffect;
    bool m_GrayscaleEffectVariant = true;

    protected void Awake()
    {
        //initialize state array , max is eES_Count
        // its a one time task, constant cost
        m_AllStates = new State[(int)CameraStates.eES_Count];
        // Runs in Awake so transitions and states exist before the first FixedUpdate tick. The
        // array must be allocated first because InitializeAllStates writes into it.
        InitializeAllStates();
    }

	void Start () 
    {        
        // Requires m_playerTransform to be assigned and to carry a component named PlayerSP. The
        // next line dereferences the result immediately.
        m_player = (PlayerSP)m_playerTransform.GetComponent("PlayerSP");

        //set camera position to player's back
        transform.position = m_player.transform.position + new Vector3(8, 2, -0.5f);
        // No state has begun yet, so m_lookAtOffset still holds its default zero and the first aim
        // point is the player's position itself.
        m_currentLookAt = m_player.transform.position + m_lookAtOffset;
        m_CurrentPlayerHealth = m_player.CurrHealth;
        m_GrayscaleEffect = (GrayscaleEffect)this.GetComponent("GrayscaleEffect");

        // Stops the attached AudioSource at startup, so sound plays only after StartBG or
        // ReStartBG is called. Without an AudioSource nothing happens.
        if (GetComponent<AudioSource>())
        {
            GetComponent<AudioSource>().Stop();
        }
    }

	void Update () 
    {
        if (m_player.CurrHealth > 0f && m_player.ReachedLevelEnd)
        {
            
        }
        
        m_CurrentPlayerHealth = m_player.CurrHealth;

        // The player raises CameraShakeFlag. Calling Shake and then clearing the flag makes each
        // request start one shake rather than restarting it on every frame.
        if (m_player.CameraShakeFlag)
        {
            Shake();
            m_player.ClearCameraShakeFlag();
        }

        // do the global camera shake every frame
        if (m_shakeIntensity > 0)
        {
            // Moves the camera by up to m_shakeIntensity in a random direction. This shift is not
            // undone here; the next FixedUpdate lerp starts from the shaken position and pulls it
            // back gradually.
            transform.position += Random.insideUnitSphere * m_shakeIntensity;
            // Adds up to ±0.2×intensity to each raw quaternion component. The jitter lasts only
            // until LookAt in UpdateCameraPositionAndLookat replaces the whole rotation.
            transform.rotation = new Quaternion(
            transform.rotation.x + Random.Range(-m_shakeIntensity, m_shakeIntensity) * .2f,
            transform.rotation.y + Random.Range(-m_shakeIntensity, m_shakeIntensity) * .2f,
            transform.rotation.z + Random.Range(-m_shakeIntensity, m_shakeIntensity) * .2f,
            transform.rotation.w + Random.Range(-m_shakeIntensity, m_shakeIntensity) * .2f);
            // With Shake's values, 0.02 drops by 0.001 per frame, so jitter lasts about 20 frames.
            // Float rounding can leave a tiny positive remainder for one more frame.
            m_shakeIntensity -= m_shakeDecay;
        }

        
    }
    /// <summary>
    /// Plays the attached AudioSource only when it is not already playing, so repeated calls never
    /// restart the track. Without an AudioSource it does nothing.
    /// </summary>
    public void StartBG()
    {    
        if (GetComponent<AudioSource>())
        {
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Play();
            }
        }    
    }

    /// <summary>
    /// Always ends with playback starting from the beginning: a playing source is stopped and
    /// played again, and a stopped one is simply played.
    /// </summary>
    public void ReStartBG()
    {
        if (GetComponent<AudioSource>())
        {
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Play();
            }
            else
            {
                GetComponent<AudioSource>().Stop();
                GetComponent<AudioSource>().Play();
            }
        }
    }

    /// <summary>
    /// Overwrites rather than adds, so calling it during an active shake restarts the shake at full
    /// intensity instead of stacking.
    /// </summary>
    public void Shake()
    {
        // Set up screen shake
        m_shakeIntensity = 0.02f;
        m_shakeDecay = 0.001f;
    }
    private void FixedUpdate()
    {
        // Unity's bool test on an Object is false for a missing or destroyed player, so the state
        // machine is not ticked without a player to follow.
        if (!m_player)
        {
            return;
        }   
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the camera states
        // advance at the physics rate rather than the frame rate.
        m_CameraStateMachine.Update(Time.deltaTime);

        
    }

    /// <summary>
    /// Moves the camera part of the way toward the player plus m_OffsetPos2Player and aims it at a
    /// smoothed look-at point. Every state update method calls it last, after setting the three
    /// shared fields.
    /// </summary>
    private void UpdateCameraPositionAndLookat()
    {
        Vector3 offset;

        Vector3 playerPostition = m_player.transform.position;
        Vector3 newPos = Vector3.zero;

        newPos = playerPostition + m_OffsetPos2Player;
        // A player facing world -z (forward dot +z below zero) has the z of both offsets mirrored,
        // so the framing follows the facing. The x and y components are never mirrored.
        if (Vector3.Dot(m_player.transform.forward, Vector3.forward) < 0)
        {
            Vector3 temp = m_OffsetPos2Player;
            temp.z = -temp.z;
            newPos = playerPostition + temp;

            Vector3 mirroredLookAt;
            mirroredLookAt.x = m_player.transform.position.x + m_lookAtOffset.x;
            mirroredLookAt.y = m_player.transform.position.y + m_lookAtOffset.y;
            mirroredLookAt.z = m_player.transform.position.z - m_lookAtOffset.z;

            float newLookAtX = Mathf.Lerp(m_currentLookAt.x, mirroredLookAt.x, m_PositionInterpolate);
            // Height blends four times faster than x and z. With m_PositionInterpolate at 0.008,
            // the aim height closes 3.2% of its gap per call, against 0.8% horizontally.
            // Mathf.Lerp clamps t to 1, so from 0.25 upward the height snaps immediately.
            float newLookAtY = Mathf.Lerp(m_currentLookAt.y, mirroredLookAt.y, m_PositionInterpolate * 4.0f);
            float newLookAtZ = Mathf.Lerp(m_currentLookAt.z, mirroredLookAt.z, m_PositionInterpolate);

            m_currentLookAt = new Vector3(newLookAtX, newLookAtY, newLookAtZ);
        }
        else
        {
            Vector3 lookAt = m_player.transform.position + m_lookAtOffset;

            float newLookAtX = Mathf.Lerp(m_currentLookAt.x, lookAt.x, m_PositionInterpolate);
            float newLookAtY = Mathf.Lerp(m_currentLookAt.y, lookAt.y, m_PositionInterpolate * 4.0f);
            float newLookAtZ = Mathf.Lerp(m_currentLookAt.z, lookAt.z, m_PositionInterpolate);

            m_currentLookAt = new Vector3(newLookAtX, newLookAtY, newLookAtZ);
        }
        

        // Worked step: camera x 0, target x 10 and factor 0.05 give 0.5, so the camera covers 5%
        // of the remaining gap per call and approaches the target exponentially.
        float newPosX = Mathf.Lerp(transform.position.x, newPos.x, m_PositionInterpolate);
        float newPosY = Mathf.Lerp(transform.position.y, newPos.y, m_PositionInterpolate);
        float newPosZ = Mathf.Lerp(transform.position.z, newPos.z, m_PositionInterpolate);
        offset = new Vector3(newPosX, newPosY, newPosZ);
        // Converting the lerped position to a delta lets the zoom-zone offset be added before the
        // single Translate call.
        offset = offset - transform.position;

        if (m_player.CameraZoomZone)
        {
            // Added on every call. With a still player, the lerp pull and this push balance where
            // factor×(target−position) equals −m_CamMyOffset. For example, factor 0.05 and an
            // offset of 1 settle the camera 20 units past the target along that axis.
            offset += m_CamMyOffset;
        }

        transform.Translate(offset, Space.World);

        // Replaces the rotation completely each call, which also discards any rotation jitter that
        // Update added.
        transform.LookAt(m_currentLookAt);
    }

    /// <summary>
    /// Registers the three transition checks in idle, traversal, combat order. It then adds the
    /// three states with their begin, update and end callbacks, storing each returned State at its
    /// CameraStates index.
    /// </summary>
    private void InitializeAllStates()
    {
        m_CameraStateMachine.AddNewTransition(CheckIdleState);
        m_CameraStateMachine.AddNewTransition(CheckTraversalState);
        m_CameraStateMachine.AddNewTransition(CheckCombatState);


        m_AllStates[(int)CameraStates.eES_Cam_Idle] =
            m_CameraStateMachine.AddNewState("CamIdle", BeginCamIdleState, UpdateCamIdleState, EndCamIdleState);

        m_AllStates[(int)CameraStates.eES_Cam_Traversal] =
            m_CameraStateMachine.AddNewState("CamTraversal", BeginCamTraversalState, UpdateCamTraversalState, EndCamTraversalState);

        m_AllStates[(int)CameraStates.eES_Cam_Combat] =
            m_CameraStateMachine.AddNewState("CamCombat", BeginCamCombatState, UpdateCamCombatState, EndCamCombatState);


    }

    /// <summary>
    /// Returns null in a combat zone. Otherwise it returns the idle state when the player's state
    /// is idle, the controller has no velocity, or the takedown flag is set; a magnitude can't be
    /// negative, so &lt;= 0 means exactly zero. In all other cases it returns null.
    /// </summary>
    public State CheckIdleState(State currState)
    {
        CharacterController m_Controller;
        // Looked up by type name on every call, so the player object must carry a
        // CharacterController.
        m_Controller = (CharacterController)this.m_playerTransform.GetComponent("CharacterController");

        if (m_player.IsInCombatZone())
        {
            return null;
        }

        if (m_player.GetCurrentState() == (uint)CharacterState.CE_Idle || m_Controller.velocity.magnitude <= 0 ||
            m_Flag.CheckFlag((uint)PlayerCameraFlag.ePCF_TakedownCamera))
        {
            return m_AllStates[(int)CameraStates.eES_Cam_Idle];
        }

        return null;
    }
    /// <summary>
    /// Gliding returns traversal before the combat-zone test, so a gliding player keeps the
    /// traversal camera inside a combat zone. The other listed movement states return traversal
    /// only outside combat zones.
    /// </summary>
    public State CheckTraversalState(State currState)
    {
        uint currentState = m_player.GetCurrentState();

        if (currentState == (uint)CharacterState.CE_Gliding)
        {
            return m_AllStates[(int)CameraStates.eES_Cam_Traversal];
        }

        if (m_player.IsInCombatZone())
        {
            return null;
        }

        if (currentState == (uint)CharacterState.CE_Running ||
             currentState == (uint)CharacterState.CE_Sliding ||
             currentState == (uint)CharacterState.CE_SideMove ||
             currentState == (uint)CharacterState.CE_Jumping ||
             currentState == (uint)CharacterState.CE_DoubleJumping ||
             currentState == (uint)CharacterState.CE_Falling ||
             currentState == (uint)CharacterState.CE_Landing ||
             currentState == (uint)CharacterState.CE_SideWallRunning ||
             currentState == (uint)CharacterState.CE_Shooting ||
             currentState == (uint)CharacterState.CE_DeathState ||
             currentState == (uint)CharacterState.CE_Gliding ||
             currentState == (uint)CharacterState.CE_Sliding ||
             currentState == (uint)CharacterState.CE_Walking ||
             currentState == (uint)CharacterState.CE_VerticalWallRunState
            )
        {
            return m_AllStates[(int)CameraStates.eES_Cam_Traversal];
        }

      
        return null;
    }
    /// <summary>
    /// Returns the combat state whenever the player is in a combat zone. There, the idle check and
    /// the non-gliding traversal checks return null.
    /// </summary>
    public State CheckCombatState(State currState)
    {
        if (m_player.IsInCombatZone())
        {
            return m_AllStates[(int)CameraStates.eES_Cam_Combat];
        }
        return null;
    }

    
    /// <summary>
    /// Starting values for the idle camera. UpdateCamIdleState overwrites all three fields on its
    /// first call, so these apply only until then.
    /// </summary>
    public void BeginCamIdleState(State prvState, State newState)
    {
        m_OffsetPos2Player = new Vector3(7,2, 0);
        m_lookAtOffset = new Vector3(0, 2, 4);
        m_PositionInterpolate = 0.008f;
    }

    //switch on currstate to calculate the position to follow player
    public void UpdateCamIdleState(State currState, float deltaTime)
    {
        // Branches are tested in priority order: shockwave, takedown flag, combo or blocking,
        // static shooting, then the idle preset. Only the first match applies.
        if (m_player.ShockwaveStarted)
        {
            m_OffsetPos2Player = new Vector3(7, 2, 0) + _shockWaveCamPreset._position;
            // Each axis is drawn uniformly from ±half the preset's shake intensity and redrawn
            // every tick. For example, an x intensity of 0.4 gives aim jitter in [-0.2, 0.2],
            // which the look-at lerp then softens.
            Vector3 randomShakeShock = new Vector3(Random.Range(-(_shockWaveCamPreset._shakeIntensity.x / 2), 
                _shockWaveCamPreset._shakeIntensity.x / 2), 
                Random.Range(-(_shockWaveCamPreset._shakeIntensity.y / 2), 
                _shockWaveCamPreset._shakeIntensity.y / 2), 
                Random.Range(-(_shockWaveCamPreset._shakeIntensity.z / 2), 
                _shockWaveCamPreset._shakeIntensity.z / 2));

            m_lookAtOffset = new Vector3(0, 2, 0) + _shockWaveCamPreset._lookAt + randomShakeShock;
            m_PositionInterpolate = _shockWaveCamPreset._cameraCatchUpSpeed;
        }
        else if (m_Flag.CheckFlag((uint)PlayerCameraFlag.ePCF_TakedownCamera))
        {
            // The takedown framing places the camera far closer to the player (base 2, 0.75) than
            // the default idle framing (base 4, 2).
            m_OffsetPos2Player = new Vector3(2, 0.75f, 0) + _takeDownCamera._position;
            float lerpvar = Random.Range(1.0f, 1.25f);
            Vector3 randomShake = new Vector3(Random.Range(-(_takeDownCamera._shakeIntensity.x / 2), _takeDownCamera._shakeIntensity.x / 2), 
                                              Random.Range(-(_takeDownCamera._shakeIntensity.y / 2), _takeDownCamera._shakeIntensity.y / 2), 
                                              Random.Range(-(_takeDownCamera._shakeIntensity.z / 2), _takeDownCamera._shakeIntensity.z / 2));
                                             
            m_lookAtOffset = new Vector3(0, 1, 1.5f) + _takeDownCamera._lookAt + randomShake;
            m_PositionInterpolate = _takeDownCamera._cameraCatchUpSpeed;
        }
        else if(m_player.GetCurrentState() == (uint)CharacterState.CE_ComboState || m_player.GetCurrentState() ==(uint)CharacterState.CE_BlockingState)
        {
            m_OffsetPos2Player = new Vector3(3, 2, 0) + _combatCamera._position;
            Vector3 randomShake = new Vector3(Random.Range(-(_combatCamera._shakeIntensity.x / 2), _combatCamera._shakeIntensity.x / 2),
                                              Random.Range(-(_combatCamera._shakeIntensity.y / 2), _combatCamera._shakeIntensity.y / 2),
                                              Random.Range(-(_combatCamera._shakeIntensity.z / 2), _combatCamera._shakeIntensity.z / 2));

            m_lookAtOffset = new Vector3(0, 2, 3) + _combatCamera._lookAt + randomShake;
            m_PositionInterpolate = _combatCamera._cameraCatchUpSpeed;
        }
        else if (m_player.GetCurrentState() == (uint)CharacterState.CE_ShootingStaticState)
        {
            m_OffsetPos2Player = new Vector3(7, 2, 0) + _staticShurikenPreset._position;
            Vector3 randomShake = new Vector3(Random.Range(-(_staticShurikenPreset._shakeIntensity.x / 2), _staticShurikenPreset._shakeIntensity.x / 2),
                                              Random.Range(-(_staticShurikenPreset._shakeIntensity.y / 2), _staticShurikenPreset._shakeIntensity.y / 2),
                                              Random.Range(-(_staticShurikenPreset._shakeIntensity.z / 2), _staticShurikenPreset._shakeIntensity.z / 2));

            m_lookAtOffset = new Vector3(0, 2, 4) + _staticShurikenPreset._lookAt + randomShake;
            m_PositionInterpolate = _staticShurikenPreset._cameraCatchUpSpeed;
        }
        else 
        {
            // Default idle framing, used when none of the cases above match.
            m_OffsetPos2Player = new Vector3(4, 2, 0) + _idleCamera._position;
            Vector3 randomShake = new Vector3(Random.Range(-(_idleCamera._shakeIntensity.x/2), _idleCamera._shakeIntensity.x/2), 
                                              Random.Range(-(_idleCamera._shakeIntensity.y / 2), _idleCamera._shakeIntensity.y / 2), 
                                              Random.Range(-(_idleCamera._shakeIntensity.z / 2), _idleCamera._shakeIntensity.z / 2));

            m_lookAtOffset = new Vector3(0, 2, 2) + _idleCamera._lookAt + randomShake;
            m_PositionInterpolate = _idleCamera._cameraCatchUpSpeed;
        }
        

        // Each branch above sets all three shared fields, so this call always uses values chosen
        // on the current tick.
        UpdateCameraPositionAndLookat();
        
    }
    /// <summary>
    /// No cleanup is needed. Every state's update method sets all three shared fields before moving
    /// the camera, so leftovers from idle are overwritten on the next state's first tick.
    /// </summary>
    public void EndCamIdleState(State endingState, State newState)
    {
    
    }

    public void BeginCamTraversalState(State prvState, State newState)
    {
    }
    /// <summary>
    /// Chooses the traversal framing from the player's state, testing branches in a fixed order.
    /// For jumping, double jumping, falling and static shooting, a z velocity of exactly zero
    /// selects a static preset. Those presets have a wider x base of 10 and a look-at with no
    /// forward z lead.
    /// </summary>
    public void UpdateCamTraversalState(State currState, float deltaTime)
    {
        CharacterController m_Controller;
        m_Controller = (CharacterController)m_playerTransform.GetComponent("CharacterController");

        if (m_player.GetCurrentState() == (uint)CharacterState.CE_Running)
        {
            m_OffsetPos2Player = new Vector3(4, 1, 3.5f) + _runStatePreset._position;
            Vector3 randomShake = new Vector3(Random.Range(-(_runStatePreset._shakeIntensity.x / 2), _runStatePreset._shakeIntensity.x / 2),
                                              Random.Range(-(_runStatePreset._shakeIntensity.y / 2), _runStatePreset._shakeIntensity.y / 2),
                                              Random.Range(-(_runStatePreset._shakeIntensity.z / 2), _runStatePreset._shakeIntensity.z / 2));

            m_lookAtOffset = new Vector3(0, 2, 6) + _runStatePreset._lookAt + randomShake;
            m_PositionInterpolate = _runStatePreset._cameraCatchUpSpeed;
        }
        else if (m_player.GetCurrentState() == (uint)CharacterState.CE_SideWallRunning)
        {
            m_OffsetPos2Player = new Vector3(3, -0.5f, 1) + _sideWallRunPreset._position;
            Vector3 randomShake = new Vector3(Random.Range(-(_sideWallRunPreset._shakeIntensity.x / 2), _sideWallRunPreset._shakeIntensity.x / 2),
                                              Random.Range(-(_sideWallRunPreset._shakeIntensity.y / 2), _sideWallRunPreset._shakeIntensity.y / 2),
                                              Random.Range(-(_sideWallRunPreset._shakeIntensity.z / 2), _sideWallRunPreset._shakeIntensity.z / 2));

            m_lookAtOffset = new Vector3(0, 1, 4) + _sideWallRunPreset._lookAt + randomShake;
            m_PositionInterpolate = _sideWallRunPreset._cameraCatchUpSpeed;
        }
        else if (m_player.GetCurrentState() == (uint)CharacterState.CE_VerticalWallRunState)
        {
            // Vertical wall running is the only branch whose base pulls the camera back along z
            // (-5 before any mirroring).
            m_OffsetPos2Player = new Vector3(5, -0.5f, -5) + _verticalRunPreset._position;
            Vector3 randomShake = new Vector3(Random.Range(-(_verticalRunPreset._shakeIntensity.x / 2), _verticalRunPreset._shakeIntensity.x / 2),
                                              Random.Range(-(_verticalRunPreset._shakeIntensity.y / 2), _verticalRunPreset._shakeIntensity.y / 2),
                                              Random.Range(-(_verticalRunPreset._shakeIntensity.z / 2), _verticalRunPreset._shakeIntensity.z / 2));

            m_lookAtOffset = new Vector3(0, 1.5f, 2) + _verticalRunPreset._lookAt + randomShake;
            m_PositionInterpolate = _verticalRunPreset._cameraCatchUpSpeed;
        }
        else if (m_player.GetCurrentState() == (uint)CharacterState.CE_Jumping )
        {
            if (Mathf.Abs(m_Controller.velocity.z) <= 0)
            {
                m_OffsetPos2Player = new Vector3(10, 2, 0) + _staticJumpPreset._position;
                Vector3 randomShake = new Vector3(Random.Range(-(_staticJumpPreset._shakeIntensity.x / 2), _staticJumpPreset._shakeIntensity.x / 2),
                                                  Random.Range(-(_staticJumpPreset._shakeIntensity.y / 2), _staticJumpPreset._shakeIntensity.y / 2),
                                                  Random.Range(-(_staticJumpPreset._shakeIntensity.z / 2), _staticJumpPreset._shakeIntensity.z / 2));

                m_lookAtOffset = new Vector3(0, 2, 0) + _staticJumpPreset._lookAt + randomShake;
                m_PositionInterpolate = _staticJumpPreset._cameraCatchUpSpeed;
            }
            else
            {
                m_OffsetPos2Player = new Vector3(7, 2, 0) + _jumpStatePreset._position;
                Vector3 randomShake = new Vector3(Random.Range(-(_jumpStatePreset._shakeIntensity.x / 2), _jumpStatePreset._shakeIntensity.x / 2),
                                                  Random.Range(-(_jumpStatePreset._shakeIntensity.y / 2), _jumpStatePreset._shakeIntensity.y / 2),
                                                  Random.Range(-(_jumpStatePreset._shakeIntensity.z / 2), _jumpStatePreset._shakeIntensity.z / 2));

                m_lookAtOffset = new Vector3(0, 2, 4) + _jumpStatePreset._lookAt + randomShake;
                m_PositionInterpolate = _jumpStatePreset._cameraCatchUpSpeed;
            }
            
        }
        else if (m_player.GetCurrentState() == (uint)CharacterState.CE_DoubleJumping)
        {
            if (Mathf.Abs(m_Controller.velocity.z) <= 0)
            {
                m_OffsetPos2Player = new Vector3(10, 0, 0) + _staticDoubleJumpPreset._position;
                Vector3 randomShake = new Vector3(Random.Range(-(_staticDoubleJumpPreset._shakeIntensity.x / 2), _staticDoubleJumpPreset._shakeIntensity.x / 2),
                                                  Random.Range(-(_staticDoubleJumpPreset._shakeIntensity.y / 2), _staticDoubleJumpPreset._shakeIntensity.y / 2),
                                                  Random.Range(-(_staticDoubleJumpPreset._shakeIntensity.z / 2), _staticDoubleJumpPreset._shakeIntensity.z / 2));

                m_lookAtOffset = new Vector3(0, 2, 0) + _staticDoubleJumpPreset._lookAt + randomShake;
                m_PositionInterpolate = _staticDoubleJumpPreset._cameraCatchUpSpeed;
            }
            else
            {
                m_OffsetPos2Player = new Vector3(7, 2, 0) + _doubleJumpPreset._position;
                Vector3 randomShake = new Vector3(Random.Range(-(_doubleJumpPreset._shakeIntensity.x / 2), _doubleJumpPreset._shakeIntensity.x / 2),
                                                  Random.Range(-(_doubleJumpPreset._shakeIntensity.y / 2), _doubleJumpPreset._shakeIntensity.y / 2),
                                                  Random.Range(-(_doubleJumpPreset._shakeIntensity.z / 2), _doubleJumpPreset._shakeIntensity.z / 2));

                m_lookAtOffset = new Vector3(0, 2, 4) + _doubleJumpPreset._lookAt + randomShake;
                m_PositionInterpolate = _doubleJumpPreset._cameraCatchUpSpeed;
            }
        }
        else if (m_player.GetCurrentState() == (uint)CharacterState.CE_Gliding)
        {
            // A glide kick lowers both the camera (y 2 instead of 3) and the aim point (y -2
            // instead of -0.75) compared with ordinary gliding.
            if (m_player.OnGlideKick)
            {
                m_OffsetPos2Player = new Vector3(3, 2, 1) + _glideStatePreset._position;
                Vector3 randomShake = new Vector3(Random.Range(-(_glideStatePreset._shakeIntensity.x / 2), _glideStatePreset._shakeIntensity.x / 2),
                                                  Random.Range(-(_glideStatePreset._shakeIntensity.y / 2), _glideStatePreset._shakeIntensity.y / 2),
                                                  Random.Range(-(_glideStatePreset._shakeIntensity.z / 2), _glideStatePreset._shakeIntensity.z / 2));

                m_lookAtOffset = new Vector3(0, -2, 4) + _glideStatePreset._lookAt + randomShake;
                m_PositionInterpolate = _glideStatePreset._cameraCatchUpSpeed;
            }
            else
            {
                m_OffsetPos2Player = new Vector3(3, 3, 1) + _glideStatePreset._position;
                Vector3 randomShake = new Vector3(Random.Range(-(_glideStatePreset._shakeIntensity.x / 2), _glideStatePreset._shakeIntensity.x / 2),
                                                  Random.Range(-(_glideStatePreset._shakeIntensity.y / 2), _glideStatePreset._shakeIntensity.y / 2),
                                                  Random.Range(-(_glideStatePreset._shakeIntensity.z / 2), _glideStatePreset._shakeIntensity.z / 2));

                m_lookAtOffset = new Vector3(0, -0.75f, 4) + _glideStatePreset._lookAt + randomShake;
                m_PositionInterpolate = _glideStatePreset._cameraCatchUpSpeed;
            }
        }
        else if (m_player.GetCurrentState() == (uint)CharacterState.CE_Falling)
        {
            if (Mathf.Abs(m_Controller.velocity.z) <= 0)
            {
                m_OffsetPos2Player = new Vector3(10, 2, 0) + _staticFallPreset._position;
                Vector3 randomShake = new Vector3(Random.Range(-(_staticFallPreset._shakeIntensity.x / 2), _staticFallPreset._shakeIntensity.x / 2),
                                                  Random.Range(-(_staticFallPreset._shakeIntensity.y / 2), _staticFallPreset._shakeIntensity.y / 2),
                                                  Random.Range(-(_staticFallPreset._shakeIntensity.z / 2), _staticFallPreset._shakeIntensity.z / 2));

                m_lookAtOffset = new Vector3(0, 2, 0) + _staticFallPreset._lookAt + randomShake;
                m_PositionInterpolate = _staticFallPreset._cameraCatchUpSpeed;
            }
            else
            {
                Vector3 playerPostition = m_player.transform.position;
                Vector3 newPos = playerPostition + m_OffsetPos2Player;
                // Sign for the look-at z lead, chosen so the camera looks ahead along the actual z
                // motion. UpdateCameraPositionAndLookat mirrors z again when the player faces -z.
                int lookAtMultiplier = 1;
                // Facing -z with z velocity -3 gives 1, and the later mirror turns the look-at z
                // of 4 into -4. Facing +z with velocity -3 gives -1 and no mirror, also -4. Either
                // way the lead points down -z, matching the motion.
                if (Vector3.Dot(m_player.transform.forward, Vector3.forward) < 0)
                {
                    if (m_Controller.velocity.z < 0)
                    {
                        lookAtMultiplier = 1;
                    }
                    else
                    {
                        lookAtMultiplier = -1;
                    }
                }
                else if (m_Controller.velocity.z < 0)
                {
                    lookAtMultiplier = -1;
                }
                else lookAtMultiplier = 1;
                {
                    // This block follows the if/else chain rather than belonging to its last else.
                    // It therefore runs for every moving fall, after the multiplier has been
                    // chosen.
                    Vector3 randomShake = new Vector3(Random.Range(-(_fallStatePreset._shakeIntensity.x / 2), _fallStatePreset._shakeIntensity.x / 2),
                                                  Random.Range(-(_fallStatePreset._shakeIntensity.y / 2), _fallStatePreset._shakeIntensity.y / 2),
                                                  Random.Range(-(_fallStatePreset._shakeIntensity.z / 2), _fallStatePreset._shakeIntensity.z / 2));

                    // Only the z components of the base and preset look-at are flipped by the
                    // multiplier. The x and y components and the random shake keep their sign.
                    m_lookAtOffset = new Vector3(0, 2, 4 * lookAtMultiplier) + new Vector3(_fallStatePreset._lookAt.x, _fallStatePreset._lookAt.y, _fallStatePreset._lookAt.z * lookAtMultiplier) + randomShake;
                    m_OffsetPos2Player = new Vector3(7, 2, 0) + _fallStatePreset._position;
                    m_PositionInterpolate = _fallStatePreset._cameraCatchUpSpeed;
                }
            }
        }
        else if (m_player.GetCurrentState() == (uint)CharacterState.CE_Sliding)
        {
            m_OffsetPos2Player = new Vector3(3, 0.5f, 1) + _slideStatePreset._position;
            Vector3 randomShake = new Vector3(Random.Range(-(_slideStatePreset._shakeIntensity.x / 2), _slideStatePreset._shakeIntensity.x / 2),
                                                  Random.Range(-(_slideStatePreset._shakeIntensity.y / 2), _slideStatePreset._shakeIntensity.y / 2),
                                                  Random.Range(-(_slideStatePreset._shakeIntensity.z / 2), _slideStatePreset._shakeIntensity.z / 2));

            m_lookAtOffset = new Vector3(0, 1.25f, 4) + _slideStatePreset._lookAt + randomShake;
            m_PositionInterpolate = _slideStatePreset._cameraCatchUpSpeed;
        }
        else if(m_player.GetCurrentState() == (uint)CharacterState.CE_ShootingStaticState)
        {
            // As in the jump and fall branches, an exactly zero z velocity picks the static
            // shooting framing; any z motion picks the run-and-shoot preset.
            if (Mathf.Abs(m_Controller.velocity.z) <= 0)
            {
                m_OffsetPos2Player = new Vector3(10, 2, 0) + _staticShurikenPreset._position;
                Vector3 randomShake = new Vector3(Random.Range(-(_staticShurikenPreset._shakeIntensity.x / 2), _staticShurikenPreset._shakeIntensity.x / 2),
                                                  Random.Range(-(_staticShurikenPreset._shakeIntensity.y / 2), _staticShurikenPreset._shakeIntensity.y / 2),
                                                  Random.Range(-(_staticShurikenPreset._shakeIntensity.z / 2), _staticShurikenPreset._shakeIntensity.z / 2));

                m_lookAtOffset = new Vector3(0, 2, 0) + _staticShurikenPreset._lookAt + randomShake;
                m_PositionInterpolate = _staticShurikenPreset._cameraCatchUpSpeed;
            }
            else
            {
                m_OffsetPos2Player = new Vector3(7, 2, 0) + _runAndShurikenPreset._position;
                Vector3 randomShake = new Vector3(Random.Range(-(_runAndShurikenPreset._shakeIntensity.x / 2), _runAndShurikenPreset._shakeIntensity.x / 2),
                                                      Random.Range(-(_runAndShurikenPreset._shakeIntensity.y / 2), _runAndShurikenPreset._shakeIntensity.y / 2),
                                                      Random.Range(-(_runAndShurikenPreset._shakeIntensity.z / 2), _runAndShurikenPreset._shakeIntensity.z / 2));

                m_lookAtOffset = new Vector3(0, 2, 4) + _runAndShurikenPreset._lookAt + randomShake;
                m_PositionInterpolate = _runAndShurikenPreset._cameraCatchUpSpeed;
            }
        }
        else if (m_player.ShockwaveStarted)
        {
            // Reached only when the player's state matches none of the branches above. Besides
            // setting the framing, it sets m_FishEyeEffect.
            m_OffsetPos2Player = new Vector3(7, 2, 0) + _shockWaveCamPreset._position;
            Vector3 randomShakeShock = new Vector3(Random.Range(-(_shockWaveCamPreset._shakeIntensity.x / 2),
                _shockWaveCamPreset._shakeIntensity.x / 2),
                Random.Range(-(_shockWaveCamPreset._shakeIntensity.y / 2),
                _shockWaveCamPreset._shakeIntensity.y / 2),
                Random.Range(-(_shockWaveCamPreset._shakeIntensity.z / 2),
                _shockWaveCamPreset._shakeIntensity.z / 2));

            m_lookAtOffset = new Vector3(0, 0, 0) + _shockWaveCamPreset._lookAt + randomShakeShock;
            m_FishEyeEffect = true;
            m_PositionInterpolate = _shockWaveCamPreset._cameraCatchUpSpeed;
        }
        else if (m_player.GetCurrentState() == (uint)CharacterState.CE_ComboState || m_player.GetCurrentState() == (uint)CharacterState.CE_BlockingState)
        {
            m_OffsetPos2Player = new Vector3(10, 2, 0) + _combatCamera._position;
            Vector3 randomShake = new Vector3(Random.Range(-(_combatCamera._shakeIntensity.x / 2), _combatCamera._shakeIntensity.x / 2),
                                                  Random.Range(-(_combatCamera._shakeIntensity.y / 2), _combatCamera._shakeIntensity.y / 2),
                                                  Random.Range(-(_combatCamera._shakeIntensity.z / 2), _combatCamera._shakeIntensity.z / 2));

            m_lookAtOffset = new Vector3(0, 2, 0) + _combatCamera._lookAt + randomShake;
            m_PositionInterpolate = _combatCamera._cameraCatchUpSpeed;
        }
        else
        {
            // Fallback for states that select traversal but have no branch here, such as landing,
            // side move, walking and death.
            m_OffsetPos2Player = new Vector3(7, 2, 0) + _idleCamera._position;
            Vector3 randomShake = new Vector3(Random.Range(-(_idleCamera._shakeIntensity.x / 2), _idleCamera._shakeIntensity.x / 2),
                                              Random.Range(-(_idleCamera._shakeIntensity.y / 2), _idleCamera._shakeIntensity.y / 2),
                                              Random.Range(-(_idleCamera._shakeIntensity.z / 2), _idleCamera._shakeIntensity.z / 2));

            m_lookAtOffset = new Vector3(0, 2, 4) + _idleCamera._lookAt + randomShake;
            m_PositionInterpolate = _idleCamera._cameraCatchUpSpeed;
        }
        UpdateCameraPositionAndLookat();
    }
    public void EndCamTraversalState(State endingState, State newState)
    {
    }

 
    public void BeginCamCombatState(State prvState, State newState)
    {
    }
    /// <summary>
    /// Uses fixed framing instead of a preset, with a faster blend (0.05) than idle's starting
    /// 0.008. It sets the fish-eye flag when the player reports a successful block.
    /// </summary>
    public void UpdateCamCombatState(State currState, float deltaTime)
    {
        m_OffsetPos2Player = new Vector3(4.5f, 2, 0);
        m_lookAtOffset = new Vector3(0, 2, 0.8f);
        m_PositionInterpolate = 0.05f;

        UpdateCameraPositionAndLookat();

        if (m_player.SuccessfulBlock())
        {
            m_FishEyeEffect = true;
            
        }
    }
    public void EndCamCombatState(State endingState, State newState)
    {
    }


    //***************************************************
    // Level script command
    // Interface for level script

    public void SetFlag(uint flag)
    {
        // Setting ePCF_TakedownCamera makes CheckIdleState pick idle outside combat zones.
        // UpdateCamIdleState then uses the takedown preset unless a shockwave has started.
        m_Flag.SetFlag(flag);
    }

    public bool CheckFlag(uint flag)
    {
        // Reports whether the given flag value is set in m_Flag, for example so a level script can
        // check whether the takedown camera is active.
        return m_Flag.CheckFlag(flag);
    }

    public void ClearFlag(uint flag)
    {
        // Clearing ePCF_TakedownCamera returns the idle camera to its other branches and removes
        // one of CheckIdleState's reasons to select idle.
        m_Flag.ClearFlag(flag);
    }
}
