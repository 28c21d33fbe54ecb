/*
 * Runs a 3D heads-up display driven by touch and keyboard. Each frame, Update reads the touches,
 * raycasts them through the UI camera against button colliders, and sends move, attack, jump and
 * slide commands by SendMessage to the object tagged InputGenerator. A touch that begins on a move
 * button owns movement by its finger id until it ends. A touch that hits no button starts a swipe,
 * which is classified when that finger lifts. Shared timers gate the shuriken button and drive its
 * texture, the health bar is rescaled from the player's health, and helpers set tutorial text and
 * enable or disable buttons by child name.
 */
using UnityEngine;

public class HUD3D : MonoBehaviour 
{
	#region Private vars
	
	//Touch id of the touch that started Move input, -1 if none.
	int _moveInputInitiated = -1;
	/// <summary>
	/// Seconds since the last shuriken throw. It starts at 5, above the 4-second threshold, so the
	/// first throw is allowed at once. Update adds deltaTime and clamps it at 10, and a throw
	/// resets it to 0.
	/// </summary>
	float _tsShurikenThrowed = 5f;
	/// <summary>
	/// When it is not negative, Update advances it by deltaTime and returns it to -1 once it passes
	/// 0.5 seconds.
	/// </summary>
	float _tsJumpInput = -1f;
		
	//Move Button vals.
	int _moveVal = 0;
	/// <summary>
	/// Value of _moveVal at the end of the previous Update, so button textures are swapped only on
	/// frames where the direction changed.
	/// </summary>
	int _prevMoveVal = 0;
	
	public Texture _moveTexNormal;	
	public Texture _moveTexHighL;
	
	public Texture _nMoveTexNormal;	
	public Texture _nMoveTexHighL;
	
	public Texture _shurikenInActive;
	/// <summary>
	/// Filled in Start from the shuriken button's own material, so the button can switch back after
	/// showing _shurikenInActive.
	/// </summary>
	Texture _shurikenActive;
	
	//Swipe Vars.
	float _tsSwipeStarted;
	/// <summary>
	/// Distance in screen pixels between the start and end points that a lifted touch must exceed
	/// to count as a swipe.
	/// </summary>
	const float minSwipeDistance = 20f;
	float _swipeDist;
	
	/// <summary>
	/// (999, 999) marks that no swipe is pending, and Update advances _tsSwipeStarted only while
	/// neither coordinate equals 999.
	/// </summary>
	Vector2 _swipeStartPt = new Vector2(999f, 999f);
	int _swipeIpID = -1;
	
	float _time;
	float _angle;
	
	public Camera _uiCam;	
	
	//The Whole Move buttons express.
	public GameObject m_PauseMenu;
	public Transform _lMoveBtn;
	public Transform _rMoveBtn;
	public Transform _nMoveBtn;
	
	//Health Bar.
	public Transform _healthFillBar;
	/// <summary>
	/// World x of the fill bar captured in Start, used by AnimateHealthBar as the fixed anchor for
	/// repositioning.
	/// </summary>
	float _healthFillBarX;
	
	//Input generator script.
	GameObject InputGenerator;
	
	//Tutorial Messgae text.
	public TextMesh m_TutrialMsgTextMesh;
	public Transform m_BlackMsgBanner;
	
	PlayerSP m_player;
	
	MeshRenderer _swipeUp;
	MeshRenderer _swipeDown;
	MeshRenderer _spaceBar;
	MeshRenderer _keyA;
	MeshRenderer _keyS;
	MeshRenderer _keyD;
	MeshRenderer _upArrow;
	MeshRenderer _leftArrow;
	MeshRenderer _rightArrow;
	MeshRenderer _downArrow;

	#endregion

	#region Accessor Methods
	
	/// <summary>
	/// Lets other components read or reset the shuriken cooldown that Update and
	/// Handle3DButtonInput check against 4 seconds.
	/// </summary>
	public float TsShurikenThrowed 
	{
		get { return _tsShurikenThrowed; }
		set { _tsShurikenThrowed = value; }
	}
	
	#endregion
	
	#region Life cycle methods
	
	// Use this for initialization
	void Start () 
	{
		GameObject player = GameObject.Find("Krish");
		m_player = player.GetComponent<PlayerSP>();
		
		InputGenerator = GameObject.FindGameObjectWithTag("InputGenerator");
		
		_healthFillBarX = _healthFillBar.position.x;
		
		_shurikenActive = transform.FindChild("ShurikenButton").GetComponent<Renderer>().material.mainTexture;
	}
	
	////------------------------------------
	//Init Tutorial Input Resources--
	private void OnEnable() 
	{
		//Initializing Tutorial Message variables.
		m_TutrialMsgTextMesh = transform.FindChild("TutorialTxt").GetComponent<TextMesh>();
		// The hint quads are children of the tutorial text object and start in whatever state the
		// scene gives them. SetTutorialTxt turns them on and off.
		_swipeUp = m_TutrialMsgTextMesh.transform.FindChild("SwipeUp_Quad").GetComponent<MeshRenderer>();
		_swipeDown = m_TutrialMsgTextMesh.transform.FindChild("SwipeDown_Quad").GetComponent<MeshRenderer>();
		_spaceBar = m_TutrialMsgTextMesh.transform.FindChild("Spacebar_Quad").GetComponent<MeshRenderer>();
		_keyA = m_TutrialMsgTextMesh.transform.FindChild("A_Quad").GetComponent<MeshRenderer>();
		_keyS = m_TutrialMsgTextMesh.transform.FindChild("S_Quad").GetComponent<MeshRenderer>();
		_keyD = m_TutrialMsgTextMesh.transform.FindChild("D_Quad").GetComponent<MeshRenderer>();
		_upArrow = m_TutrialMsgTextMesh.transform.FindChild("Up_Quad").GetComponent<MeshRenderer>();
		_leftArrow = m_TutrialMsgTextMesh.transform.FindChild("Left_Quad").GetComponent<MeshRenderer>();
		_rightArrow = m_TutrialMsgTextMesh.transform.FindChild("Right_Quad").GetComponent<MeshRenderer>();
		_downArrow = m_TutrialMsgTextMesh.transform.FindChild("Down_Quad").GetComponent<MeshRenderer>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		//----------------------------------
		if(_tsJumpInput >= 0f) 
		{
			_tsJumpInput += Time.deltaTime;
			if (_tsJumpInput > .5f) 
				_tsJumpInput = -1f;
		}
		//----------------------------------
		
		//Increment and check for shuriken throw permission...
		_tsShurikenThrowed += Time.deltaTime;
		// Any value above 4 means the shuriken is ready, so capping at 10 only bounds the counter.
		if(_tsShurikenThrowed > 10f) 
			_tsShurikenThrowed = 10f;
		
		//Check to see if "Esc" has been pressed and decide on activating or de-activating the pause menu...
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(m_PauseMenu.activeSelf)
			{
				  m_PauseMenu.SetActive(false);
			}
			else
			{
				  m_PauseMenu.SetActive(true);
			}
		}
		
		//Load the player menu if player dead...
		if(m_player.CurrHealth <= 0)
		{
			// Frees unused assets and forces a collection before the scene load. This check runs
			// on every frame while health stays at or below zero.
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
			
			Application.LoadLevel("loadScene");
		}

		for (int i = 0; i < Input.touchCount; ++i) 
		{

			//Multitouch support for "move" stuff...
			if (Input.GetTouch(i).phase == TouchPhase.Began) 
			{
				Vector3 touchPos = new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, 0);
				
					// A hit on a listed button consumes the touch. Any other touch becomes the
					// swipe finger and replaces a pending swipe start.
					bool _3DBtnTouched = Handle3DButtonInput(touchPos, Input.GetTouch(i).fingerId);
					
					//Initialize Swipe based stuff..
					if(!_3DBtnTouched) 
					{
						_tsSwipeStarted = 0;
						_swipeStartPt = Input.GetTouch(i).position;
						_swipeIpID = Input.GetTouch(i).fingerId;	
					}
			}
			//Move based stuff...
			else if (Input.GetTouch(i).phase == TouchPhase.Stationary && _moveInputInitiated == Input.GetTouch(i).fingerId) 
			{
				Vector3 touchPos = new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, 0);
				HandleMoveInput(touchPos);
			}
			//Move based stuff...
			else if(Input.GetTouch(i).phase == TouchPhase.Moved && _moveInputInitiated == Input.GetTouch(i).fingerId) 
			{
				Vector3 touchPos = new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, 0);
				HandleMoveInput(touchPos);	
			}
			else if (Input.GetTouch(i).phase == TouchPhase.Ended) 
			{
				//Handle move input...
				if(_moveInputInitiated == Input.GetTouch(i).fingerId) 
				{
					// Clearing ownership and zeroing _moveVal makes this Update restore both arrow
					// textures.
					_moveInputInitiated = -1; 
					_moveVal = 0;
				}
				
				//Handle swipe input...
				if(Input.GetTouch(i).fingerId == _swipeIpID) 
				{
					CheckAndHandleSwipeInput(Input.GetTouch(i).position);
				}
			}

			//Incrementing "swipe" time...
			if(_swipeStartPt.x != 999f && _swipeStartPt.y != 999f) 
			{
				//Updating swipe time var only when swipe has been started..
				_tsSwipeStarted += Time.deltaTime;
			}
		}
		
		//Updating Move button textures...
		if(_moveVal != _prevMoveVal) 
		{
			// 1 highlights the right arrow, -1 the left, and 0 neither. Any other value leaves the
			// textures as they are.
			switch (_moveVal) 
			{
				case 0: 
				
					transform.FindChild("MoveLeft").GetComponent<Renderer>().material.mainTexture = _moveTexNormal;
					transform.FindChild("MoveRight").GetComponent<Renderer>().material.mainTexture = _moveTexNormal;
					break;
					
				case 1:
				
					transform.FindChild("MoveRight").GetComponent<Renderer>().material.mainTexture = _moveTexHighL;
					transform.FindChild("MoveLeft").GetComponent<Renderer>().material.mainTexture = _moveTexNormal;
					break;
					
				case -1:	
	
					transform.FindChild("MoveLeft").GetComponent<Renderer>().material.mainTexture = _moveTexHighL;;
					transform.FindChild("MoveRight").GetComponent<Renderer>().material.mainTexture = _moveTexNormal;
					break;	
			}
		}
		_prevMoveVal = _moveVal;
		
		AnimateHealthBar();
		
		// Uses the same 4-second threshold as the throw check in Handle3DButtonInput, so the
		// texture matches whether a throw is allowed.
		if(_tsShurikenThrowed <= 4f)
		{
			transform.FindChild("ShurikenButton").GetComponent<Renderer>().material.mainTexture = _shurikenInActive;
		}
		else 
		{
			transform.FindChild("ShurikenButton").GetComponent<Renderer>().material.mainTexture = _shurikenActive;
		}
	}
	
	//Invoked when user presses 3DButtons...
	bool Handle3DButtonInput(Vector3 touchPos, int touchId)
	{
		// Returns true only when the ray hits a collider whose name matches a case below. A miss,
		// or a hit on anything else, returns false so the caller starts a swipe.
		bool _3DBtnTouched = false;
		
		//Casting a ray to fetch the object that was hovered upon by the user...
		Ray ray = _uiCam.ScreenPointToRay(touchPos);
		RaycastHit hit;
			
		if (Physics.Raycast(ray.origin, ray.direction, out hit)) 
		{
			string btnName = hit.collider.name;
			GameObject _btn = hit.collider.gameObject;
			Renderer _btnRend = _btn.GetComponent<Renderer>();
			Material _btnMat = _btnRend != null ? _btnRend.material : null;
			
			switch(btnName)
			{
				case "MoveLeft":
					
					_3DBtnTouched = true;
					// The finger id is stored so that only this finger's later phases reach
					// HandleMoveInput and the release reset.
					_moveInputInitiated = touchId;
					
					_moveVal = -1;
					InputGenerator.SendMessage("MoveInput", -1);	
					break;
					
				case "MoveRight":
					
					_3DBtnTouched = true;
					_moveInputInitiated = touchId;
						
					_moveVal = 1;
					InputGenerator.SendMessage("MoveInput", 1);
					break;
					
				case "Jump":
					
					_3DBtnTouched = true;
					// The collider named Jump sends LightAttack. Jumping itself comes from an
					// upward swipe.
					InputGenerator.SendMessage("LightAttack");	
					break;
					
				case "HAttack":
					
					_3DBtnTouched = true;
					InputGenerator.SendMessage("HeavyAttack");
					break;	
					
				case "Pause":
									
					_3DBtnTouched = true;
					m_PauseMenu.SetActive(true);
					break;
					
				case "ShurikenButton":
				
					_3DBtnTouched = true;
					// While on cooldown the touch still counts as a button hit, so it does not
					// start a swipe.
					if(_tsShurikenThrowed > 4f)
					{
						_tsShurikenThrowed = 0;
						InputGenerator.SendMessage("ShurikenAttack");
					}
					break;
			}
		}
		
		return _3DBtnTouched;
	}
	
	void HandleMoveInput(Vector3 touchPos)
	{
		// Resends the current direction on each frame the owning finger is held, then steps
		// _moveVal one unit toward the arrow under the finger, clamped to -1..1. Example: with
		// _moveVal at 1, a finger sliding onto MoveLeft sends 1 and sets 0. The next frame sends
		// nothing and sets -1, and the frame after that sends -1.
		if (_moveVal != 0) 
		{
			InputGenerator.SendMessage("MoveInput", _moveVal);	
		}
		
		Ray ray = _uiCam.ScreenPointToRay(touchPos);
		RaycastHit hit;
			
		if (Physics.Raycast(ray.origin, ray.direction, out hit)) 
		{
			string btnName = hit.collider.name;
			
			switch(btnName)
			{
				case "MoveLeft":
					
					if(_moveVal > -1)
						_moveVal--;
					break;
					
				case "MoveRight":
					
					if(_moveVal < 1)
						_moveVal++;
					break;
			}
			
		}
	}
	
	void CheckAndHandleSwipeInput(Vector2 endPt) 
	{
		
			// Screen y goes into z so the comparison can use x and z, with the magnitude measured
			// in pixels.
			Vector3 startPtVec3 = new Vector3(_swipeStartPt.x, 0, _swipeStartPt.y);
			Vector3 endPtVec3 = new Vector3(endPt.x, 0, endPt.y);
			
			Vector3 _swipeDir = endPtVec3 - startPtVec3;
			
			// Example: start (100,100) and end (110,160) give (10,0,60), with magnitude about
			// 60.8. Since 10 ≤ 60 and z > 0, this sends JumpInput. Mostly horizontal swipes send
			// nothing.
			if(_swipeDir.magnitude > minSwipeDistance) 
			{
				if(Mathf.Abs(_swipeDir.x) <= Mathf.Abs(_swipeDir.z)) 
				{
					if(_swipeDir.z > 0) 
					{
						//Jump...
						InputGenerator.SendMessage("JumpInput");
					}
					else 
					{
						//Slide left...
						InputGenerator.SendMessage("Slide", -1);
					} 
				}
			}
		
		// Reset whether or not a swipe was recognised, so the next touch that misses every button
		// starts fresh.
		_tsSwipeStarted = 0;
		_swipeStartPt = new Vector2(999f, 999f);
		_swipeIpID = -1;
	}
	
	/// <summary>
	/// Claims move input for touchId and cancels any pending swipe. It reads the touch at index
	/// touchId, places the centre button 2 units along z from the ray origin, and offsets the side
	/// buttons by xOffset and zOffset from it.
	/// </summary>
	void ShowMoveButtons(int touchId)
	{		
		//Fetching player ref...
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		float directionZ = player.transform.forward.z;
		
		//Initing Move Input primitives..		
		_moveInputInitiated = touchId;
		_moveVal = 0;
		
		//Initing swipPrimitive..
		_tsSwipeStarted = 0;
		_swipeStartPt = new Vector2(999f, 999f);
		_swipeIpID = -1;
		
		//Move button default delta offsets...
		float xOffset = 2.102965f;
		float zOffset = 1f;
		
		//Positioning the move buttons around the touch point...
		Ray ray = _uiCam.ScreenPointToRay(new Vector3(Input.GetTouch(touchId).position.x, Input.GetTouch(touchId).position.y, 0));
		Vector3 pos = new Vector3(ray.origin.x, ray.origin.y, ray.origin.z + 2);
		_nMoveBtn.position = pos;
		_rMoveBtn.position = new Vector3(pos.x + xOffset, pos.y, pos.z + zOffset);
		_lMoveBtn.position = new Vector3(pos.x - xOffset, pos.y, pos.z + zOffset);
		
		//Enabling move btns...		
		_nMoveBtn.GetComponent<BoxCollider>().enabled 	= true;
		_nMoveBtn.GetComponent<MeshRenderer>().enabled	= true;
		
		_lMoveBtn.GetComponent<BoxCollider>().enabled 	= true;
		_lMoveBtn.GetComponent<MeshRenderer>().enabled	= true;
		
		_rMoveBtn.GetComponent<BoxCollider>().enabled 	= true;
		_rMoveBtn.GetComponent<MeshRenderer>().enabled	= true;
	}
	
	/// <summary>
	/// Turning off colliders as well as renderers keeps hidden buttons out of the raycasts.
	/// </summary>
	void HideMoveButtons()
	{
		_nMoveBtn.GetComponent<BoxCollider>().enabled 	= false;
		_nMoveBtn.GetComponent<MeshRenderer>().enabled	= false;
		
		_lMoveBtn.GetComponent<BoxCollider>().enabled 	= false;
		_lMoveBtn.GetComponent<MeshRenderer>().enabled	= false;
		
		_rMoveBtn.GetComponent<BoxCollider>().enabled 	= false;
		_rMoveBtn.GetComponent<MeshRenderer>().enabled	= false;
	}
	
	void AnimateHealthBar()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		// Full width 12.76563 scaled by the health fraction. Multiplying first keeps the
		// arithmetic in float even if the health values are integers.
		float newX = 12.76563f * player.GetComponent<PlayerSP>().CurrHealth / player.GetComponent<PlayerSP>().Health;
		
		Vector3 newScale = new Vector3(newX, _healthFillBar.localScale.y, _healthFillBar.localScale.z);
		_healthFillBar.localScale = newScale;
		
		// 6.382815 is half of 12.76563, so the centre moves left by half the lost width and the
		// bar shrinks toward one end. Example: health 50 of 100 gives newX ≈ 6.383 and x = anchor
		// − 3.191.
		float offset = _healthFillBarX - (6.382815f - newX/2);
		Vector3 newPos = new Vector3(offset, _healthFillBar.position.y, _healthFillBar.position.z);
		
		_healthFillBar.position = newPos;
	}

	#endregion 
	
	#region Old 2D Code Support...

	void OnGUI()
	{
	}
	
	#endregion
	
	#region 3DButtonsSupport

	//Disables and enables the selected button according to the passed in name...
	void DisableButtons(string btnName)
	{	
		//---------------------------
		//Click able...
		transform.FindChild(btnName).GetComponent<BoxCollider>().enabled = false;
		// Disabling the collider as well as the renderer means raycasts from the handlers no
		// longer hit the button.
		transform.FindChild(btnName).GetComponent<MeshRenderer>().enabled 	= false;	
	}
	
	void EnableButtons(string btnName)
	{
		//---------------------------
		//Click able...
		transform.FindChild(btnName).GetComponent<BoxCollider>().enabled 	= true;
		transform.FindChild(btnName).GetComponent<MeshRenderer>().enabled	= true;	
	}
	
	bool ButtonIsEnabled(string btnName)
	{
		// Counts as enabled only when both the collider and the renderer are on.
		if(transform.FindChild(btnName).GetComponent<BoxCollider>().enabled
			&& transform.FindChild(btnName).GetComponent<MeshRenderer>().enabled)
		{
			return true;
		}
		
		return false;
	}
	
	//Text support...
	void SetTutorialTxt(string tutorialTxt)
	{
		m_TutrialMsgTextMesh.text = tutorialTxt;
		
		// The banner is 11 tall for multi-line text and 5 for a single line.
		if(m_TutrialMsgTextMesh.text.Contains("\n"))
			m_BlackMsgBanner.localScale = new Vector3(250f, 11f, 2.5f);	//Landscape (Nexus 4, Galaxy, HTC One)...
		else
			m_BlackMsgBanner.localScale = new Vector3(250f, 5f, 2.5f);	//Landscape (Nexus 4, Galaxy, HTC One)...
		
		// SWIPE DOWN is checked first, so text containing both phrases shows only the down hint.
		// These two branches don't turn off earlier hints. Only text containing neither phrase
		// clears all of them.
		if(m_TutrialMsgTextMesh.text.Contains("SWIPE DOWN"))
		{
			_swipeDown.enabled = true;
		}
		else if(m_TutrialMsgTextMesh.text.Contains("SWIPE UP"))
		{
			_swipeUp.enabled = true;
		}
		else
		{			
			//Disable all the buttons after the tutorial is completed...
			_swipeUp.enabled= _swipeDown.enabled = _spaceBar.enabled = 
			_keyA.enabled = _keyS.enabled = _keyD.enabled = _upArrow.enabled
			= _leftArrow.enabled = _rightArrow.enabled = _downArrow.enabled = false;
		}
		
		
		// An empty string hides the banner, which otherwise stays shown.
		if(tutorialTxt == string.Empty) 
			m_BlackMsgBanner.GetComponent<MeshRenderer>().enabled = false;
		else 
			m_BlackMsgBanner.GetComponent<MeshRenderer>().enabled = true;	
	}
	
	void SetTutorialTxt2(string tutorialTxt)
	{
		// A second, independent message line with its own background, which is hidden when the
		// text is empty.
		transform.FindChild("TutorialTxt2").GetComponent<TextMesh>().text = tutorialTxt;
		
		if(tutorialTxt == string.Empty) 
			transform.FindChild("TutorialTxtBlackBG2").GetComponent<MeshRenderer>().enabled = false;
		else 
			transform.FindChild("TutorialTxtBlackBG2").GetComponent<MeshRenderer>().enabled = true;	
	}

	void DisableHUD()
	{
		DisableButtons("ShurikenButton");
		DisableButtons("HealthBar_BG");
		DisableButtons("HealthBar_Fill");
		
		DisableButtons("HAttack");
		DisableButtons("Jump");
		DisableButtons("MoveButtonsBG");
		DisableButtons("MoveLeft");
		DisableButtons("MoveRight");
		DisableButtons("Pause");
		DisableButtons("ShurikenButton");
		
		// Zeroing _moveVal makes the next Update restore the normal arrow textures.
		// _moveInputInitiated is left as it is.
		_moveVal = 0;
	}
	
	#endregion
}
