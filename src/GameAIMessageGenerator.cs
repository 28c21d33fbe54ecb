using UnityEngine;

public class GameAIMessageGenerator : MessageGenerator
{
	public enum GadgetTypes
	{
		Shuriken,
		ForcePunch,
		FreezeMine,
		BlackHole
	}

	private Transform m_startPoint;
	private Transform m_endPoint;

	private Player m_Player;
	private Player.PlayerStates m_CurrentState;

	// Used for checking player state to send appropriate messages to player
	private bool canJump = false;
	private bool canSlide = false;
	private bool canForward = false;
	private bool canBackWard = false;

	// Following are the countdown timers and other vairables used to determine whether to use the gadgets or not
	public GadgetPropertiesForAi ShurikenProperties = new GadgetPropertiesForAi();
	public GadgetPropertiesForAi BlackHoleProperties = new GadgetPropertiesForAi();
	public GadgetPropertiesForAi	FreezeMineProperties = new GadgetPropertiesForAi();
	public GadgetPropertiesForAi ForcePunchProperties = new GadgetPropertiesForAi();

	// Used for randomizing player behavior
	public DecisionMakingPercentage decision = new DecisionMakingPercentage();

	// Used to check if any gadget is being used, To ensure that AI is not launching gadgets continuously
	private bool canThrowShuriken;
	private bool canThrowBlackHole;
	private bool canThrowFreezeMine;
	private bool canThrowForcePunch;
	public float commonGadgetUseTime = 1.0f;
	private float commonGadgetUseTimeCounter = 0.0f;

	// Used to delay AI moves
	private SimpleTimerArray InitialStartlag = new SimpleTimerArray(1);

	// Used by AI to stop playing the game if its far away from player
	private bool FarAwayFromPlayer = false;

	//Singleton Pattern
	//*****************************************************************************************************
	private static GameAIMessageGenerator m_MessageGenerator = null;

	protected void Awake()
	{
		// A second instance logs an error and pauses the editor, but still replaces the stored
		// instance, so Get returns the newest one.
		if(m_MessageGenerator != null)
		{
			Debug.LogError("Only one instance of 'GameAIMessageGenerator' can be created");
			Debug.Break();
		}
		m_MessageGenerator = this;
	}

	public override MessageGenerator Get()
	{
		return m_MessageGenerator;
	}
	//******************************************************************************************************

	protected void Start()
	{
		// The controlled runner is taken from the first listener's buffered input target, so at
		// least one listener must be registered before Start.
		m_Player = m_Listeners[0].m_TargetBufferedInput.GetComponent<Player>();


		// Both StartPoint and EndPoint must exist in the scene. GameObject.Find returns null
		// otherwise, and the transform access below throws.
		GameObject startPoint = GameObject.Find("StartPoint");

		// endPoint
		GameObject endPoint = GameObject.Find("EndPoint");

		// pointA
		m_startPoint = startPoint.transform;

		// pointB
		m_endPoint = endPoint.transform;

		decision.Initialize();

		// The AI waits a random 0 to 1 second before its first move. This timer only advances once
		// the race has started, because Update returns early before reaching its Update call.
		InitialStartlag.StartTimer(0, Random.value);

	}

	protected void Update()
	{
		// Don't send any messages to AI until game starts
		if (!GameGlobals.Get().GameStarted || !GameObject.Find("Timer").GetComponent<Timer>().raceStart)
		{
			return;
		}

		// Refreshing player status
		m_CurrentState = (Player.PlayerStates)m_Player.PlayerCurrentState;

		// Update decision making class
		decision.Update();

		UseGadgets();

		Thugs();

		// Adjusts difficulty depending on the distance to the player
		IncreaseDifficultyWithTime();

		// Gadgets, thugs and the difficulty update above still run during the start lag and while
		// far ahead. Only this movement switch is held back.
		if (InitialStartlag.IsTimeEnded(0) && !FarAwayFromPlayer)
		{
			switch (m_CurrentState)
			{
			case Player.PlayerStates.ePS_Idle:
				{
					if (m_Player.IsInHorizontalWallRunZone() || m_Player.IsInverticalWallRunZone())
					{
						decision.MakeTraversalDecision(ref canJump, DecisionMakingPercentage.DecisionTypes.Jump);
						if (canJump)
						{
							SendMessageToListeners("Jump");
						}
					}
					else if (CanDoSlide())
					{
						decision.MakeTraversalDecision(ref canSlide, DecisionMakingPercentage.DecisionTypes.Slide);
						if (canSlide)
						{
							SendMessageToListeners("Down");
						}
					}
					else
					{
						decision.MakeTraversalDecision(ref canForward, DecisionMakingPercentage.DecisionTypes.Slide);
						if (canForward)
						{
							SendMessageToListeners("Forward");
						}
					}
				}
				break;

			case Player.PlayerStates.ePS_Run:
				{
					if(m_Player.IsInHorizontalWallRunZone())
					{
						// While running inside a horizontal wall-run zone, the jump is always sent
						// with no decision roll.
						SendMessageToListeners("Jump");
					}
					else if (CanDoSlide())
					{
						decision.MakeTraversalDecision(ref canSlide, DecisionMakingPercentage.DecisionTypes.Slide);
						if (canSlide)
						{
							SendMessageToListeners("Down");
						}
					}
					else if (!IsGroundInFront() || IsFrontBlocked())
					{
						decision.MakeTraversalDecision(ref canJump, DecisionMakingPercentage.DecisionTypes.Jump);
						if (canJump)
						{
							SendMessageToListeners("Jump");
						}
					}
				}
				break;

			case Player.PlayerStates.ePS_Jump:
				{
					if (m_Player.IsInHorizontalWallRunZone() || m_Player.IsInverticalWallRunZone())
					{
						decision.MakeTraversalDecision(ref canJump, DecisionMakingPercentage.DecisionTypes.Jump);
						if (canJump)
						{
							SendMessageToListeners("Jump");
						}
					}
						else if (!IsGroundInFront() && m_Player.GetCurrentVeritcalSpeed() < 8)
					{
						// With no ground ahead and vertical speed under 8, including any downward
						// speed, another jump is sent with no roll.
						SendMessageToListeners("Jump");
					}
				}
				break;

			case Player.PlayerStates.ePS_VerticalWallRun:
				{
					// Send Move forward/Backward message if player earlier faced front/back of the wall
					// So that when it collides with wall it can move in forward direction on the wall

					if (IsBlockedFromTop())
					{
						if (m_Player.transform.forward.z > 0)
						{
							decision.MakeTraversalDecision(ref canForward, DecisionMakingPercentage.DecisionTypes.Slide);
							if (canForward)
							{
								SendMessageToListeners("Backward");
							}
						}
						else
						{
							decision.MakeTraversalDecision(ref canForward, DecisionMakingPercentage.DecisionTypes.Slide);
							if (canForward)
							{
								SendMessageToListeners("Forward");
							}
						}
					}

				}
				break;

			case Player.PlayerStates.ePS_SideWallRun:
				{
					if (!IsGroundInFront() && !IsSideWall())
					{
						decision.MakeTraversalDecision(ref canJump, DecisionMakingPercentage.DecisionTypes.Jump);
						if (canJump)
						{
							SendMessageToListeners("Jump");
						}
					}
				}
				break;

			case Player.PlayerStates.ePS_GroundSlide:
				{
					if (!IsGroundInFront())
					{
						// Sliding toward a gap always jumps, with no roll.
						SendMessageToListeners("Jump");
					}
				}
				break;


			case Player.PlayerStates.ePS_PlayerIntro:
			{
				SendMessageToListeners("Forward");
			}
			break;
			}
		}
		
		// The lag is advanced after the check above, so moves are first considered on the frame
		// after it ends.
		InitialStartlag.Update(Time.deltaTime);
	}

	// Ground detection in front of player,  this is being used,whenever player is in other player states
	private bool IsGroundInFront()
	{
		RaycastHit hit;
		// Distance of raycast
		float distToGround = 3.0f;
		// Determine the target position of the raycast which is a single point in front of the player
		Vector3 targetPosition = m_Player.transform.position + new Vector3(0, 0.2f, m_Player.GetCharacterController().radius);
		Debug.DrawLine(targetPosition, targetPosition - (Vector3.up * distToGround), Color.green);
		if (Physics.Raycast(targetPosition, -Vector3.up, out hit, distToGround, Player.GetLevelObjectsLayerFlag()))
		{
			return true;
		}
		return false;
	}

	// This is being used, whenever player is running on ground
	private bool IsFrontBlocked()
	{
		RaycastHit hit;
		float distFront = m_Player.GetCharacterController().height;
		Vector3 direction = Vector3.forward;
		Vector3 targetPosition = m_Player.transform.position + new Vector3(0, m_Player.GetCharacterController().height/8, m_Player.GetCharacterController().radius);
		Debug.DrawLine(targetPosition, targetPosition + direction * distFront, Color.red);
		if (Physics.Raycast(targetPosition, direction, out hit, distFront, Player.GetLevelObjectsLayerFlag()))
		{
			// Only hits whose surface normal points exactly along -z count, meaning a flat face
			// squarely toward the runner. Sloped or angled faces are not treated as blocking.
			if (hit.normal.z == -1)
			{
				return true;
			}
		}
		return false;
	}

	// Ground detection in left of player,  this is being used,whenever player is in side wallrun
	private bool IsSideWall()
	{
		RaycastHit hit;
		float distSide = 2.0f;
		// The probe starts 2 units ahead along world z and casts 2 units toward -x.
		Vector3 targetPosition = m_Player.transform.position + new Vector3(0.0f, 0.0f, 2.0f);
		Debug.DrawLine(targetPosition, targetPosition - Vector3.right * distSide, Color.red);
		if (Physics.Raycast(targetPosition, -Vector3.right, out hit, distSide, Player.GetLevelObjectsLayerFlag()))
		{
			return true;
		}
		return false;
	}

	// This is being used, whenever player is running on ground
	private bool CanDoSlide()
	{
		RaycastHit hit;
		float distFront = m_Player.GetCharacterController().height;
		Vector3 direction = Vector3.forward;
		Vector3 targetPosition = m_Player.transform.position + new Vector3(0, m_Player.GetCharacterController().height, m_Player.GetCharacterController().radius);
		Debug.DrawLine(targetPosition, targetPosition + direction * distFront, Color.red);
		if (Physics.Raycast(targetPosition, direction, out hit, distFront, Player.GetLevelObjectsLayerFlag()))
		{
			// A hit at head height with the low path clear means there is a gap to slide under. If
			// the low ray is also blocked, the slide is refused and the caller's jump check runs
			// instead.
			if (!IsFrontBlocked())
			{
				return true;
			}
		}
		return false;
	}

	// Ground detection, this is being used,whenever player is in vertical wallrun
	private bool IsBlockedFromTop()
	{
		RaycastHit hit;
		float distFront = 2;
		// Casts 2 units up from the top of the character controller.
		Vector3 targetPosition = m_Player.transform.position + new Vector3(0, m_Player.GetCharacterController().height, 0);
		Debug.DrawLine(targetPosition, targetPosition + Vector3.up * distFront, Color.red);
		if (Physics.Raycast(targetPosition, Vector3.up, out hit, distFront, Player.GetLevelObjectsLayerFlag()))
		{
			return true;
		}
		return false;
	}

	// Function to check if Player is in 45 degree collision
	private bool IsSpecialBlockedFromTop()
	{
		RaycastHit hit;
		float distFront = 2;
		Vector3 targetPosition = m_Player.transform.position + new Vector3(0, m_Player.GetCharacterController().height/2, 0);
		Debug.DrawLine(targetPosition, targetPosition + Vector3.forward * distFront, Color.red);
		if (Physics.Raycast(targetPosition, Vector3.forward, out hit, distFront))
		{
			return true;
		}
		return false;
	}

	// Functions to check if ai is in range of firing specific gadget
	private bool CanUseShuriken()
	{
		RaycastHit hit;
		float distFront = ShurikenProperties.IdealDistance;
		Vector3 direction = Vector3.forward;
		Vector3 targetPosition = 
			m_Player.transform.position + new Vector3(0, m_Player.GetCharacterController().height / 2, m_Player.GetCharacterController().radius);
		Debug.DrawLine(targetPosition, targetPosition + direction * distFront, Color.blue);
		if (Physics.Raycast(targetPosition, direction, out hit, distFront))
		{
			if(hit.collider.gameObject.tag.Contains("Player"))
			{
				return true;
			}
		}
		return false;
	}

	private bool CanUseBlackHole()
	{
		RaycastHit hit;
		float distFront = BlackHoleProperties.IdealDistance;
		Vector3 direction = Vector3.forward;
		Vector3 targetPosition =
			m_Player.transform.position + new Vector3(0, m_Player.GetCharacterController().height / 2, m_Player.GetCharacterController().radius);
		Debug.DrawLine(targetPosition, targetPosition + direction * distFront, Color.blue);
		if (Physics.Raycast(targetPosition, direction, out hit, distFront))
		{
			if (hit.collider.gameObject.tag.Contains("Player"))
			{
				return true;
			}
		}
		return false;
	}

	private bool CanUseFreezeMine()
	{
		RaycastHit hit;
		float distFront = FreezeMineProperties.IdealDistance;
		// Casts backward from the rear of the controller, since the mine is only used while the AI
		// leads.
		Vector3 direction = Vector3.back;
		Vector3 targetPosition =
			m_Player.transform.position + new Vector3(0, m_Player.GetCharacterController().height / 2, -m_Player.GetCharacterController().radius);
		Debug.DrawLine(targetPosition, targetPosition + direction * distFront, Color.black);
		if (Physics.Raycast(targetPosition, direction, out hit, distFront))
		{
			if (hit.collider.gameObject.tag.Contains("Player"))
			{
				return true;
			}
		}
		return false;
	}

	private bool CanUseForcePunch()
	{
		RaycastHit hit;
		float distFront = ForcePunchProperties.IdealDistance;
		Vector3 direction = Vector3.forward;
		Vector3 targetPosition =
			m_Player.transform.position + new Vector3(0, m_Player.GetCharacterController().height, m_Player.GetCharacterController().radius);
		Debug.DrawLine(targetPosition, targetPosition + direction * distFront, Color.red);
		if (Physics.Raycast(targetPosition, direction, out hit, distFront))
		{
			if (hit.collider.gameObject.tag.Contains("Player"))
			{
				return true;
			}
		}
		return false;
	}

	// Function to send gadget messages depending on the type and countdown timer
	private void ThrowGadget(GadgetTypes type)
	{
		switch (type)
		{
		case GadgetTypes.Shuriken:
			// A gadget fires once its cooldown is under 0.1 seconds and stock remains. Each throw
			// costs one from the count and restarts the cooldown. With GadgetCount at 0 nothing is
			// sent.
			if(ShurikenProperties.GetCountdownTimer < 0.1f && ShurikenProperties.GadgetCount >0 )
			{
				SendMessageToListeners("UseShurikenGadget");
				ShurikenProperties.GadgetCount--;
				ShurikenProperties.GetCountdownTimer =ShurikenProperties.GadgetCoolDownTime;
			}
			break;
		case GadgetTypes.BlackHole:
			if(BlackHoleProperties.GetCountdownTimer < 0.1f && BlackHoleProperties.GadgetCount >0 )
			{
				SendMessageToListeners("UseBlackHoleGadget");
				BlackHoleProperties.GadgetCount--;
				BlackHoleProperties.GetCountdownTimer =BlackHoleProperties.GadgetCoolDownTime;
			}
			break;
		case GadgetTypes.FreezeMine:
			if (FreezeMineProperties.GetCountdownTimer < 0.1f && FreezeMineProperties.GadgetCount > 0)
			{
				SendMessageToListeners("UseFreezeMineGadget");
				FreezeMineProperties.GadgetCount--;
				FreezeMineProperties.GetCountdownTimer = FreezeMineProperties.GadgetCoolDownTime;
			}
			break;
		case GadgetTypes.ForcePunch:
			if (ForcePunchProperties.GetCountdownTimer < 0.1f && ForcePunchProperties.GadgetCount > 0)
			{
				SendMessageToListeners("Forcepunch");
				ForcePunchProperties.GadgetCount--;
				ForcePunchProperties.GetCountdownTimer = ForcePunchProperties.GadgetCoolDownTime;
			}
			break;
		}
	}

	// Gadget launch functionality for each gadget

	private void LaunchShuriken()
	{
		// Get positions
		Vector3 me = GameGlobals.Get().player2Script.transform.position;
		// Forward-aimed gadgets are only considered while the human is strictly ahead in z.
		Vector3 him = GameGlobals.Get().player1Script.transform.position;
		float inSight = him.z - me.z;
		// if AI is in front of player just don't launch, let it block the track...
		// So, AI should be behind player
		if (him.z > me.z)
		{
			// Check if AI is in line with player, now this is the most ideal situation use shuriken always
			if (IsInLine())
			{
				// If its really close to player use shuriken to slow down player
				if (CanUseShuriken())
				{
					// Renderer.isVisible is true while any camera renders the human, including the
					// Scene view in the editor. Off screen, the shuriken is thrown with no
					// decision roll; on screen it needs a roll.
					if (!GameGlobals.Get().player1Script.gameObject.GetComponent<Renderer>().isVisible)
					{
						ThrowGadget(GadgetTypes.Shuriken);
					}
					else
					{
						decision.MakeGadgetDecision(ref canThrowShuriken, DecisionMakingPercentage.DecisionTypes.ThrowShurikenCameraFrustum);
						if (canThrowShuriken)
						{
							ThrowGadget(GadgetTypes.Shuriken);
						}
					}
				}
				// look for an ideal distance to launch gadget
				// if AI is not in frustum culling fire anyways
				else
				{
					decision.MakeGadgetDecision(ref canThrowShuriken, DecisionMakingPercentage.DecisionTypes.ThrowShurikenIdeal);
					if (canThrowShuriken)
					{
						ThrowGadget(GadgetTypes.Shuriken);
					}
				}
			}
				// Launch even if you are not in line, just don't take little decision power
			else
			{
				decision.MakeGadgetDecision(ref canThrowShuriken, DecisionMakingPercentage.DecisionTypes.ThrowShurikenOnLine);
				if (canThrowShuriken)
				{
					ThrowGadget(GadgetTypes.Shuriken);
				}
			}
		}
	}

	private void LaunchBlackHole()
	{
		// Get positions
		Vector3 me = GameGlobals.Get().player2Script.transform.position;
		Vector3 him = GameGlobals.Get().player1Script.transform.position;
		float inSight = him.z - me.z;
		// if AI is in front of player just don't launch, let it block the track...
		// So, AI should be behind player
		if (him.z > me.z)
		{
			// Check if AI is in line with player, now this is the most ideal situation use the gadget always
			if (IsInLine())
			{
				// If its really close to player use the gadget to slow down player
				if (CanUseBlackHole())
				{
					if (!GameGlobals.Get().player1Script.gameObject.GetComponent<Renderer>().isVisible)
					{
						ThrowGadget(GadgetTypes.BlackHole);
					}
					else
					{
						decision.MakeGadgetDecision(ref canThrowBlackHole, DecisionMakingPercentage.DecisionTypes.ThrowBlackHoleCameraFrustum);
						if (canThrowBlackHole)
						{
							ThrowGadget(GadgetTypes.BlackHole);
						}
					}
				}
				// look for an ideal distance to launch gadget
				// if AI is not in frustum culling fire anyways
				else
				{
					decision.MakeGadgetDecision(ref canThrowBlackHole, DecisionMakingPercentage.DecisionTypes.ThrowBlackHoleIdeal);
					if (canThrowBlackHole)
					{
						ThrowGadget(GadgetTypes.BlackHole);
					}
				}
			}
				// Launch even if you are not in line, just don't take little decision power
			else
			{
				decision.MakeGadgetDecision(ref canThrowBlackHole, DecisionMakingPercentage.DecisionTypes.ThrowBlackHoleOnLine);
				if (canThrowBlackHole)
				{
					ThrowGadget(GadgetTypes.BlackHole);
				}
			}
		}
	}

	private void LaunchFreezeMine()
	{
		// Get positions
		Vector3 me = GameGlobals.Get().player2Script.transform.position;
		// Unlike the other gadgets, the mine is only considered while the AI is strictly ahead in
		// z.
		Vector3 him = GameGlobals.Get().player1Script.transform.position;
		float inSight = me.z - him.z;
		// if AI is behind player just don't launch, the mine is left behind the AI...
		// So, AI should be in front of player
		if (me.z > him.z)
		{
			// Check if AI is in line with player, now this is the most ideal situation use the gadget always
			if (IsInLine())
			{
				// If its really close to player use the gadget to slow down player
				if (CanUseFreezeMine())
				{
					if (!GameGlobals.Get().player1Script.gameObject.GetComponent<Renderer>().isVisible)
					{
						ThrowGadget(GadgetTypes.FreezeMine);
					}
					else
					{
						decision.MakeGadgetDecision(ref canThrowFreezeMine, DecisionMakingPercentage.DecisionTypes.ThrowFreezeMineCamreaFrustum);
						if (canThrowFreezeMine)
						{
							ThrowGadget(GadgetTypes.FreezeMine);
						}
					}
				}
				// look for an ideal distance to launch gadget
				// if AI is not in frustum culling fire anyways
				else
				{
					decision.MakeGadgetDecision(ref canThrowFreezeMine, DecisionMakingPercentage.DecisionTypes.ThrowFreezeMineIdeal);
					if (canThrowFreezeMine)
					{
						ThrowGadget(GadgetTypes.FreezeMine);
					}
				}
			}
				// Launch even if you are not in line, just don't take little decision power
			else
			{
				decision.MakeGadgetDecision(ref canThrowFreezeMine, DecisionMakingPercentage.DecisionTypes.ThrowFreezeMineOnLine);
				if (canThrowFreezeMine)
				{
					ThrowGadget(GadgetTypes.FreezeMine);
				}
			}
		}
	}

	private void LaunchForcePunch()
	{
		// Get positions
		Vector3 me = GameGlobals.Get().player2Script.transform.position;
		Vector3 him = GameGlobals.Get().player1Script.transform.position;
		float inSight = him.z - me.z;
		// if AI is in front of player just don't launch, let it block the track...
		// So, AI should be behind player
		if (him.z > me.z)
		{
			// Check if AI is in line with player, now this is the most ideal situation use the gadget always
			if (IsInLine())
			{
				// If its really close to player use the gadget to slow down player
				if (CanUseForcePunch())
				{
					if (!GameGlobals.Get().player1Script.gameObject.GetComponent<Renderer>().isVisible)
					{
						ThrowGadget(GadgetTypes.ForcePunch);
					}
					else
					{
						decision.MakeGadgetDecision(ref canThrowForcePunch, DecisionMakingPercentage.DecisionTypes.ThrowForcePunchCameraFrustum);
						if (canThrowForcePunch)
						{
							ThrowGadget(GadgetTypes.ForcePunch);
						}
					}
				}
				// look for an ideal distance to launch gadget
				// if AI is not in frustum culling fire anyways
				else
				{
					decision.MakeGadgetDecision(ref canThrowForcePunch, DecisionMakingPercentage.DecisionTypes.ThrowForcePunchIdeal);
					if (canThrowForcePunch)
					{
						ThrowGadget(GadgetTypes.ForcePunch);
					}
				}
			}
				// Launch even if you are not in line, just don't take little decision power
			else
			{
				decision.MakeGadgetDecision(ref canThrowForcePunch, DecisionMakingPercentage.DecisionTypes.ThrowForcePunchOnLine);
				if (canThrowForcePunch)
				{
					ThrowGadget(GadgetTypes.ForcePunch);
				}
			}
		}
	}

	// Function for controlling gadget use for all gadgets
	private void UseGadgets()
	{
		// At most one Launch call runs per frame, and it starts the shared wait even if nothing is
		// thrown. Because each block sets the counter, a later gadget is tried only in a frame
		// where the earlier blocks' animation checks ruled theirs out.
		Player myPlayer = GameGlobals.Get().player2Script;
		// Use Shuriken Gadget
		if (!myPlayer.GetComponent<Animation>().IsPlaying("GroundSlide") && !myPlayer.GetComponent<Animation>().IsPlaying("Vault1") &&
			!myPlayer.GetComponent<Animation>().IsPlaying("Roll") && !myPlayer.GetComponent<Animation>().IsPlaying("LedgeGrab") &&
			commonGadgetUseTimeCounter == 0)
		{
			LaunchShuriken();
			// Starting the wait here blocks the remaining gadgets for this frame and for
			// commonGadgetUseTime seconds, whether or not a shuriken was actually sent.
			commonGadgetUseTimeCounter = commonGadgetUseTime;
		}

		// Use Black Hole Gadget
		if (!myPlayer.GetComponent<Animation>().IsPlaying("GroundSlide") && !myPlayer.GetComponent<Animation>().IsPlaying("Vault1") &&
			 commonGadgetUseTimeCounter == 0)
		{
			LaunchBlackHole();
			commonGadgetUseTimeCounter = commonGadgetUseTime;
		}

		// Use Freeze Mine
		if ( !myPlayer.GetComponent<Animation>().IsPlaying("Vault1") &&
			commonGadgetUseTimeCounter == 0)
		{
			LaunchFreezeMine();
			commonGadgetUseTimeCounter = commonGadgetUseTime;
		}

		// Use Force Punch
		if (!myPlayer.GetComponent<Animation>().IsPlaying("GroundSlide") && !myPlayer.GetComponent<Animation>().IsPlaying("Vault1") &&
			!myPlayer.GetComponent<Animation>().IsPlaying("LedgeGrab") &&
			commonGadgetUseTimeCounter == 0)
		{
			LaunchForcePunch();
			commonGadgetUseTimeCounter = commonGadgetUseTime;
		}

		// Cooldowns count down after this frame's launch attempts and settle at 0 once spent.
		if (ShurikenProperties.GetCountdownTimer > 0)
		{
			ShurikenProperties.GetCountdownTimer -= Time.deltaTime;
		}
		else
		{
			ShurikenProperties.GetCountdownTimer = 0;
		}

		if (BlackHoleProperties.GetCountdownTimer > 0)
		{
			BlackHoleProperties.GetCountdownTimer -= Time.deltaTime;
		}
		else
		{
			BlackHoleProperties.GetCountdownTimer = 0;
		}

		if (FreezeMineProperties.GetCountdownTimer > 0)
		{
			FreezeMineProperties.GetCountdownTimer -= Time.deltaTime;
		}
		else
		{
			FreezeMineProperties.GetCountdownTimer = 0;
		}

		if (ForcePunchProperties.GetCountdownTimer > 0)
		{
			ForcePunchProperties.GetCountdownTimer -= Time.deltaTime;
		}
		else
		{
			ForcePunchProperties.GetCountdownTimer = 0;
		}

		// Each gadget block above fires only while this counter is exactly 0. Once the counter
		// runs out it is clamped back to 0 a frame later, and the == 0 tests rely on that clamp.
		// With commonGadgetUseTime at 1.0 and 60 fps, about 61 frames pass between launch
		// attempts.
		if (commonGadgetUseTimeCounter > 0)
		{
			commonGadgetUseTimeCounter -= Time.deltaTime;
		}
		else
		{
			commonGadgetUseTimeCounter = 0;
		}
	}

	// Function to check if the AI is in line with player
	private bool IsInLine()
	{
		// Get positions
		Vector3 me = GameGlobals.Get().player2Script.transform.position;
		Vector3 him = GameGlobals.Get().player1Script.transform.position;
		// The runners count as in line when their heights differ by under 0.5. For example, y
		// values of 1.2 and 1.6 give 0.4.
		float diffrenceBetweenHeights = Mathf.Abs(me.y - him.y);
		if (diffrenceBetweenHeights < 0.5f)
		{
			return true;
		}
		return false;
	}

	// Function to check if Thug is in front, and if the player is running
	private bool CheckIfThugIsInFront()
	{
		RaycastHit hit;
		float distFront = 5;
		Vector3 direction = Vector3.forward;
		Vector3 targetPosition =
			m_Player.transform.position + new Vector3(0, m_Player.GetCharacterController().height / 2, m_Player.GetCharacterController().radius);
		Debug.DrawLine(targetPosition, targetPosition + direction * distFront, Color.red);
		// Looks 5 units ahead at mid height with no layer mask, so only a thug that is the first
		// collider hit is detected.
		if (Physics.Raycast(targetPosition, direction, out hit, distFront))
		{
			if(hit.collider.gameObject.tag.Contains("Tag_Thug"))
			{
				return true;
			}
		}
		return false;
	}

	// Function to set the decision percentages depending on how far the AI is ahead of or behind the player
	public void IncreaseDifficultyWithTime()
	{
		Vector3 me = m_Player.transform.position;
		Vector3 him = GameGlobals.Get().player1Script.transform.position;
		float inSightZ = him.z - me.z;
		// inSightZ is the human's z minus this runner's z, so a negative value means the AI leads.
		// For example, the AI at z 100 and the human at z 55 give -45. That stops all movement
		// decisions until the gap is back within 40.
		if (inSightZ < 0)
		{
			if (inSightZ < -40)
			{
				FarAwayFromPlayer = true;
			}
			else
			{
				FarAwayFromPlayer = false;
			}
			// While leading, every traversal chance drops to 30. Otherwise forward, backward and
			// slide are set to 90.
			decision.jumpPercentage = 30;
			decision.forwardPercentage = 30;
			decision.backwardPercentage = 30;
			decision.slidePercentage = 30;
		}
		else
		{
			if (inSightZ < -40)
			{
				decision.jumpPercentage = 90;
			}
			decision.forwardPercentage = 90;
			decision.backwardPercentage = 90;
			decision.slidePercentage = 90;
		}
	}

	private void Thugs()
	{
		if (CheckIfThugIsInFront())
		{
			if (decision.MakeThugDecision() == 1)
			{
				SendMessageToListeners("Jump");
			}
			else if(decision.MakeThugDecision() == 2)
			{
				SendMessageToListeners("Down");
			}
		}
	}
}
