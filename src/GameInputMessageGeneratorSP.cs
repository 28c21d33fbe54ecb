/*
 * Turns gameplay actions into named messages sent to listeners through SendMessageToListeners, and
 * keeps one instance reachable through Get. Awake stores that instance and casts the assigned
 * target character to PlayerSP. IsWallOnWay and Slide both read that player. Each frame, Update
 * re-runs two actions that carry on over time: an interact begun by jumping beside a wall, and a
 * slide that repeats while the character is in the air. OnEnable caches three HUD button renderers
 * when a "3DHUD" object exists, and the SixAxisSelect button flips a static controller flag.
 */
using UnityEngine;

public class GameInputMessageGeneratorSP : MessageGenerator
{
	/// <summary>
	/// Indices into m_Timers; eT_Count sizes the array, so new entries belong before it.
	/// </summary>
	enum Timer
	{
		eT_MoveDownTimer = 0,
		eT_Count
	};

	/// <summary>
	/// Set in Awake and returned by Get.
	/// </summary>
	private static GameInputMessageGeneratorSP m_MessageGenerator = null;
	
	public Character m_TargetCharacter = null;
	private DebugGraph m_DebugGraph = null;
	private SimpleTimerArray m_Timers = new SimpleTimerArray( (uint)Timer.eT_Count );
	
	public	GameInputMessageGeneratorSP()
	{
	}
	
	int _moveVal = 0;
	int _moveDir = 1;
	
	bool _interactInitiated = false;
	
	PlayerSP player = null;
	/// <summary>
	/// Static, so the toggled value outlives any single instance of this component.
	/// </summary>
	static bool m_UsingSixAxisController = true;
	protected void		Awake()
	{
		// A second instance logs and pauses the editor, then still replaces the stored instance.
		if( m_MessageGenerator != null )
		{
			Debug.LogError( "Only one instance of 'GameInputMessageGenerator' can be created" );
			Debug.Break();
		}
		m_MessageGenerator = this;

		m_DebugGraph = GetComponent<DebugGraph>();

		if(m_TargetCharacter)
		{
			// The explicit cast throws if the target is not a PlayerSP.
			player = (PlayerSP)m_TargetCharacter;
		}
		else
		{
			Debug.LogError("Assign Target Character");
		}
	}
	
	// Use this for initialization
	protected void Start ()
	{
	}
	/// <summary>
	/// Seconds accumulated during the current interact; reset to 0 when it ends.
	/// </summary>
	float _tsInteractInitiated = 0f;
	bool _slideInitiated = false;
	float _slideVal = 0;
	Transform _3dHUD;
	MeshRenderer _normalAttackButton;
	MeshRenderer _heavyAttackButton;
	MeshRenderer _shurikenAttackButton;
	
	void OnEnable()
	{
		GameObject hud = GameObject.Find("3DHUD");
		_3dHUD = hud != null ? hud.GetComponent<Transform>() : null;
		if(_3dHUD != null)
		{
			// Each named child must exist under the HUD, because FindChild's result is used
			// without a check.
			_normalAttackButton = _3dHUD.FindChild("Jump").GetComponent<MeshRenderer>();
			_heavyAttackButton = _3dHUD.FindChild("HAttack").GetComponent<MeshRenderer>();
			_shurikenAttackButton = _3dHUD.FindChild("ShurikenButton").GetComponent<MeshRenderer>();
		}
	}
	
	// Update is called once per frame
	protected void	Update ()
	{
		// Both continuing actions run before the timers advance by this frame's delta.
		if (_interactInitiated)
		{
			InteractContinue();
		}
		if (_slideInitiated)
		{
			Slide(_slideVal);
		}
		m_Timers.Update( Time.deltaTime );

		if(Input.GetButtonDown("SixAxisSelect"))
		{
			m_UsingSixAxisController = !m_UsingSixAxisController;
		}

		float up;
	}
	
	public override MessageGenerator	Get()
	{
		return m_MessageGenerator;
	}


	public bool UsingSixAxisController
	{
		get{ return m_UsingSixAxisController; }
	}
	
	private void MoveInput(int val)
	{
		// The int is sent as a float, so -1 arrives as -1.0.
		SendMessageToListeners("MoveForward",(float)val);
	}
	
	private void JumpInput()
	{
		// Beside a wall, Jump is followed by Interact, and the flag lets Update keep sending
		// InteractContinue.
		if(IsWallOnWay())
		{
			SendMessageToListeners("Jump");
			SendMessageToListeners("Interact");
			_interactInitiated = true;
		}
		else
		{
			SendMessageToListeners("Jump");
		}
	}
	
	void InteractContinue()
	{
		// Stops only once no wall is detected and 3 seconds have built up. If the wall is lost at
		// 1 s, it runs about 2 s more; if the wall stays for 5 s, it ends on the first frame
		// without one.
		if(IsWallOnWay() || _tsInteractInitiated < 3f)
		{
			SendMessageToListeners("InteractContinue");
			_tsInteractInitiated += Time.deltaTime;
		}
		else
		{
			_tsInteractInitiated = 0f;
			_interactInitiated = false;
		}
	}
	
	bool IsWallOnWay()
	{
		Vector3 forward = player.transform.transform.TransformDirection(Vector3.forward);
        Vector3 left = player.transform.transform.TransformDirection(Vector3.left);
		Vector3 right = player.transform.transform.TransformDirection(Vector3.right);
		Vector3 down = player.transform.transform.TransformDirection(Vector3.down);

        Debug.DrawRay(player.transform.position, forward * 2f, Color.green);
        Debug.DrawRay (player.transform.position, left * 2f, Color.green);		
        Debug.DrawRay (player.transform.position, right * 2f, Color.green);
		Debug.DrawRay (player.transform.position, down * 2f, Color.green);
		
        RaycastHit hit;
		bool wallOnWay = false;
		
        // Each probe is 2 units long, and only a first hit on the "CanRayCheck" layer counts. Any
        // one of the four probes is enough, and a nearer collider on another layer hides a wall
        // behind it.
        if (Physics.Raycast (player.transform.position, forward * 2f, out hit, 2f)) 
		{
            if (hit.collider.gameObject.layer == LayerMask.NameToLayer("CanRayCheck")) 
			{
				wallOnWay = true;
			}
        }
		
        if (Physics.Raycast (player.transform.position, left * 2f, out hit, 2f)) 
		{
            if (hit.collider.gameObject.layer == LayerMask.NameToLayer("CanRayCheck")) 
			{
				wallOnWay = true;
			}
        }
		
        if (Physics.Raycast (player.transform.position, right * 2f, out hit, 2f)) 
		{
            if (hit.collider.gameObject.layer == LayerMask.NameToLayer("CanRayCheck")) 
			{
				wallOnWay = true;
			}
        }
		
        if (Physics.Raycast (player.transform.position, down * 2f, out hit, 2f)) 
		{
            if (hit.collider.gameObject.layer == LayerMask.NameToLayer("CanRayCheck")) 
			{
				wallOnWay = true;
			}
        }
		
		return wallOnWay;
	}
	
	void Slide(float val)
	{
		// While airborne, the value is stored so Update repeats the slide each frame. On the
		// ground the state clears, but MoveUp is still sent once.
		if(!player.transform.GetComponent<CharacterController>().isGrounded)
		{
			_slideInitiated = true;
			_slideVal = val;
		}
		else
		{
			_slideInitiated = false;
			_slideVal = 0f;
		}
		SendMessageToListeners("MoveUp",val);
	}
	
	private void LightAttack()
	{
		// Each attack sends one fixed message with no payload.
		SendMessageToListeners("AttackCombo");
	}
	
	private void HeavyAttack()
	{
		SendMessageToListeners("Kick");
	}
	
	private void ShurikenAttack()
	{
		SendMessageToListeners("Shoot");
	}

	Quaternion	m_OldValue		= Quaternion.identity;
	string		m_DirectionStr	= string.Empty;

	protected void	OnGUI()
	{
	}
}
