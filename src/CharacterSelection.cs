/*
 * Drives a vertical character-picker screen: a swipe controller's index lays out and scales the
 * list entries every frame, and a change of index tweens the shown fighter out and the new one
 * into place. The index also sets the player's model in GameGlobals. OnClick handles the arrows,
 * list entries, selection and the buy flow, while iTween callbacks (OnCurrentCharItweenStart,
 * OnItweenStart, OnItweenComplete) and the per-frame LandAnimationHandler track the landing clip
 * and arrow colliders. On SELECT, a match against the computer goes to location selection with a
 * fixed opponent; otherwise it may start matchmaking and goes to the lobby. StartTransition and
 * EndTransition slide the screen's named child elements in and out and reposition the camera rig.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CharacterSelection : ScreenManager 
{
	public GameObject m_Ixvoria;
	public GameObject m_Kaya;
	public GameObject m_FrogMan;
	public GameObject m_Kaal;
	public GameObject m_TopArrow;
	public GameObject m_DownArrow;
	public GameObject m_WindowsExclusive;
    public GameObject m_KaalWindowsIcon;

	public static bool ignoreAllOtherPlayerSelectionCommands = false;
	private bool player1Selected = false;
	/// <summary>
	/// World position Ixvoria has at Start; every fighter that becomes current is tweened to this
	/// spot.
	/// </summary>
	private Vector3 pos;
	/// <summary>
	/// _currentChar is the fighter on display and _nextChar is the one being tweened in; they are
	/// the same object whenever no swap is pending.
	/// </summary>
	private GameObject _currentChar = null;
	private GameObject _nextChar = null;

	public SwipeControlY swipeCtrl;
	public Transform[] obj;
	/// <summary>
	/// minYPos is where the entry whose index equals the swipe value sits; yDist = maxYPos -
	/// minYPos sets the spacing in ScrollListUpdate.
	/// </summary>
	public float minYPos, maxYPos;
	private float yDist;
	/// <summary>
	/// Last swipe index Update acted on; a mismatch with swipeCtrl.currentValue is what triggers a
	/// fighter swap.
	/// </summary>
	private int prevValue;

	private bool _isCharInTransition = false;
	
	public Button m_SelectButton;
	public Texture m_SelectButtonLockedTex;
	public GameObject m_FrogManPurchaseConfirmation;
	public GameObject m_FrgBuyBUtton;
	public GameObject m_KaalPurchaseConfirmation;
	public Lobby m_LobbyRef;

	private static Dictionary<string, int> _itemAssetDict;
	private static Dictionary<string, int> _itemAssetDictFrogMan;
	private static Dictionary<string, int> _itemAssetDictKaya;

	private string firstPlayerSelectedModel = string.Empty;
	/// <summary>
	/// Set in Start to 1 / maxValue, so with four entries each index step is a third of yDist.
	/// </summary>
	private float swipeSmoothFactor = 1.0f;

    /// <summary>
    /// OnEnable reassigns both costs before any click can be handled, so the values there are the
    /// ones BuyFrogMan and BuyKAAL compare against.
    /// </summary>
    private int costOfFrogMan = 1000;
    private int costOfKaal = 10;


	void Start() 
	{
        // Includes inactive children, so the transition methods can find elements by name even
        // while they are hidden.
        ChildUIElements = GetComponentsInChildren<Transform>(true);
		ignoreAllOtherPlayerSelectionCommands = true;
		
		pos = m_Ixvoria.transform.position;
	
		_currentChar =  m_Ixvoria;

        GameGlobals.Get().Player1Model = GameGlobals.PlayerModel.ePM_Ixvoria;
		player1Selected = true;
		
		yDist = maxYPos - minYPos;
		
		if(!swipeCtrl)
			swipeCtrl = this.gameObject.AddComponent<SwipeControlY>();
		
		// Input on the swipe controller stays off; the index changes only through the assignments
		// in OnClick and OnEnable.
		swipeCtrl.allowInput = false;

		swipeCtrl.maxValue = obj.Length-1;

		// The list opens on the last index. With four entries that is 3, which the switch in
		// Update maps to Ixvoria, the fighter placed in Start.
		swipeCtrl.currentValue = swipeCtrl.maxValue;
		// Unity calls OnEnable before Start on the first activation, so these assignments override
		// the index OnEnable restored from PlayerPrefs.
		swipeCtrl.startValue = Mathf.RoundToInt(swipeCtrl.maxValue);
		swipeSmoothFactor = 1.0f / (float)swipeCtrl.maxValue;

		prevValue = swipeCtrl.currentValue;

		iTween.FadeTo(m_TopArrow, 0.5f, 0.1f);
		iTween.FadeTo(m_DownArrow, 0.5f, 0.1f);

		_nextChar = _currentChar;
	}

    void OnEnable()
    {
        ChildUIElements = GetComponentsInChildren<Transform>(true);

		costOfFrogMan = 1000;
        costOfKaal = 50000;
		m_FrogManPurchaseConfirmation.SetActive(false);
		m_KaalPurchaseConfirmation.SetActive(false);
        m_FrgBuyBUtton.SetActive(false);

		if(!swipeCtrl)
		{
			swipeCtrl = this.gameObject.AddComponent<SwipeControlY>();
		}
	   
 		// Restores the list position from PlayerPrefs (0 when the key is absent, which is
 		// Frogman); the resulting index change makes Update run a swap on the next frame.
 		swipeCtrl.currentValue = Mathf.RoundToInt(PlayerPrefs.GetInt("CurrentCharInUI"));

    }

    void OnDisable()
    {
        
    }

	void Update() 
	{
		// Runs every frame, before the index check, so the list follows smoothValue even while no
		// swap is happening.
		ScrollListUpdate();
		
		if(prevValue != swipeCtrl.currentValue) 
		{
			// Each index change first puts the UI back to its default: exclusive badges hidden,
			// the buy button hidden, and the select button shown, active and on its normal
			// texture.
			m_WindowsExclusive.SetActive(false);
            m_KaalWindowsIcon.SetActive(false);
			m_SelectButton.gameObject.SetActive(true);
			m_FrgBuyBUtton.SetActive(false);
			m_SelectButton.IsActive = true;
			m_SelectButton.gameObject.GetComponent<Renderer>().material.mainTexture = m_SelectButton.m_Normal;
		
			// Index order is 0 Frogman, 1 Kaya, 2 Kaal, 3 Ixvoria. Any other value leaves _nextChar
			// and the model unchanged.
			switch (swipeCtrl.currentValue)
			{
			case 0:
				ScreenManager.Instance.Title.text = "FROGMAN";
				_nextChar = m_FrogMan;
		        GameGlobals.Get().Player1Model = GameGlobals.PlayerModel.ePM_Frogman;
		        player1Selected = true;
				break;
			case 1:
				ScreenManager.Instance.Title.text = "KAYA";
				_nextChar = m_Kaya;
		        GameGlobals.Get().Player1Model = GameGlobals.PlayerModel.ePM_Kaya;
				 player1Selected = true;
				break;
			case 2:
				ScreenManager.Instance.Title.text = "KAAL";
				_nextChar = m_Kaal;
				GameGlobals.Get().Player1Model = GameGlobals.PlayerModel.ePM_Kaal;
				player1Selected = true;
				break;
			case 3:
				ScreenManager.Instance.Title.text = "IXVORIA";
				_nextChar = m_Ixvoria;
                GameGlobals.Get().Player1Model = GameGlobals.PlayerModel.ePM_Ixvoria;
				player1Selected = true;
				break;
			}

			// The outgoing fighter is sent to (0,100,0), off the stage; its onstart callback
			// raises _isCharInTransition for the length of the 0.3 s move.
			iTween.MoveTo(_currentChar, iTween.Hash("position", new Vector3(0, 100, 0), "onstart", "OnCurrentCharItweenStart", "onstarttarget", this.gameObject, "time", 0.3f));
			// The incoming fighter moves to pos over the same 0.3 s; its start callback plays the
			// landing clip, and its completion callback makes it current and turns the arrows back
			// on.
			iTween.MoveTo(_nextChar, iTween.Hash("position", pos, "onstart", "OnItweenStart", "onstarttarget", this.gameObject, "oncompletetarget", this.gameObject, "oncomplete", "OnItweenComplete", "time", 0.3f));


			prevValue = swipeCtrl.currentValue;
		}

        LandAnimationHandler();

	}

	public void OnClick(Transform button)
	{
		switch(button.name)
		{
		case "Element 1":
		case "Element 2":
		case "Element 3":
		case "Element 4":
			// Entries above y 2 step the index up and entries below -2 step it down; the entry
			// near the middle, which is the current one, does nothing when clicked.
			if(button.transform.localPosition.y > 2.0f)
			{
				if(_isCharInTransition == false)
				{
					// Ignored while a swap is in progress; the result is clamped to 0..maxValue.
					swipeCtrl.currentValue += 1;
	
	                if (swipeCtrl.currentValue > swipeCtrl.maxValue)
	                {
	                    swipeCtrl.currentValue = swipeCtrl.maxValue;
	                }
				}
			}
			else if(button.transform.localPosition.y < -2.0f)
			{
				if(_isCharInTransition == false)
				{
					swipeCtrl.currentValue -= 1;
	
	                if (swipeCtrl.currentValue < 0)
	                {
	                    swipeCtrl.currentValue = 0;
	                }
				}
			}
			break;

		case "SELECT":
		// firstPlayerSelectedModel keeps the model name as a string, for example "ePM_Kaya".
		if(player1Selected)
		{
			firstPlayerSelectedModel = GameGlobals.Get().Player1Model.ToString();

			player1Selected = true;

			if(_nextChar.name.Contains("Ixvoria"))
			{
				_nextChar.GetComponent<Animation>().CrossFade("Character_Selection_03", 1);
			}
			else
			{
				_nextChar.GetComponent<Animation>().CrossFade("Idle", 1);
			}

            // Against the computer, the opponent is fixed by the player's fighter: Ixvoria faces
            // Kaya, Kaal faces Frogman, and Kaya and Frogman both face Kaal.
            if (GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvB)
            {
                if (GameGlobals.Get().Player1Model == GameGlobals.PlayerModel.ePM_Ixvoria)
                {
                    GameGlobals.Get().Player2Model = GameGlobals.PlayerModel.ePM_Kaya; //Default opponent is Kaya Vs Ixvoria
                }
                else if (GameGlobals.Get().Player1Model == GameGlobals.PlayerModel.ePM_Kaal)
                {
                    GameGlobals.Get().Player2Model = GameGlobals.PlayerModel.ePM_Frogman; //Default opponent is Frogman Vs Kaal
                }
                else if (GameGlobals.Get().Player1Model == GameGlobals.PlayerModel.ePM_Kaya)
                {
                    GameGlobals.Get().Player2Model = GameGlobals.PlayerModel.ePM_Kaal; //Default opponent is Kaal Vs Kaya
                }
                else if (GameGlobals.Get().Player1Model == GameGlobals.PlayerModel.ePM_Frogman)
                {
                    GameGlobals.Get().Player2Model = GameGlobals.PlayerModel.ePM_Kaal; //Default opponent is Frogman Vs Kaal
                }
                UIHelper.Instance.GoTo(UIHelper.ScreenList.LocationSelection);
            }
            else
            {
				// Matchmaking is skipped in the Windows editor and without authentication, but the
				// lobby screen, its loading indicator and avatarSelected are set in every
				// non-computer case.
				if(Application.platform != RuntimePlatform.WindowsEditor)
				{
					if(GameGlobals.Get().MPMode == GameGlobals.MP_Modes.eMP_QuickMatch)
					{
						if(MultiplayerGameManager.Authenticated)
						{
							CreateQuickMatch();
						}
	                }
	                else if(GameGlobals.Get().MPMode == GameGlobals.MP_Modes.eMP_CreateMatch)
	                {
						if(MultiplayerGameManager.Authenticated)
						{
							CreateGameWithInvitation();
	                    }
					}
		        }

				UIHelper.Instance.GoTo(UIHelper.ScreenList.LobbyScreen);
				
				if(m_LobbyRef != null)
					m_LobbyRef.ShowLoading(true);
				
				MultiplayerGameManager.avatarSelected = true;
	        }
            
		}
		break;
		case "TOP":
			// Unlike the list entries, the TOP and DOWN arrows do not check _isCharInTransition;
			// OnItweenStart turns their colliders off while the incoming fighter moves.
			swipeCtrl.currentValue += 1;

            if (swipeCtrl.currentValue > swipeCtrl.maxValue)
            {
                swipeCtrl.currentValue = swipeCtrl.maxValue;
            } 
			
		break;
		case "DOWN":
			swipeCtrl.currentValue -= 1;

            if (swipeCtrl.currentValue < 0)
            {
                swipeCtrl.currentValue = 0;
            }
		break;
		case "FRG_BUY":
			// The buy, yes and no buttons act on Kaal only when Kaal is the current fighter; every
			// other fighter takes the Frogman path.
			if(_currentChar == m_Kaal)
			   m_KaalPurchaseConfirmation.SetActive(true);
			else
			   m_FrogManPurchaseConfirmation.SetActive(true);
		break;
		case "FRG_YES":
			if(_currentChar == m_Kaal)
			   BuyKAAL();
			else
			   BuyFrogMan();
		break;
		case "FRG_NO":
			if(_currentChar == m_Kaal)
			   m_KaalPurchaseConfirmation.SetActive(false);
			else
			   m_FrogManPurchaseConfirmation.SetActive(false);
		break;
		}
	}

		void CreateGameWithInvitation()
		{
			Debug.Log("Starting quick match with invitation.......");
			MultiplayerGameManager.CreateWithInvitationScreen();
		}
		
		void CreateQuickMatch()
		{
			Debug.Log("Starting quick game.......");
			MultiplayerGameManager.CreateQuickGame();
		}

	   void BuyFrogMan()
		{
            // Currency is read from and written to ePS_KrystalsRemaining_Total. Buying is allowed when the
            // balance equals the cost exactly.
            if (costOfFrogMan <= GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total])
            {
                Debug.Log("Purchased FROGMAN");
                // With the 1000 cost, a balance of 999 goes to the crystal store instead, and a
                // balance of 1500 drops to 500.
                GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total] -= costOfFrogMan;
                m_FrogManPurchaseConfirmation.SetActive(false);
                m_FrgBuyBUtton.SetActive(false);
                m_SelectButton.gameObject.SetActive(true);
                // The unlock is recorded both in the in-memory stats and in PlayerPrefs, which is
                // saved straight away.
                GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_FrogmanUnlocked] = 1;
                Debug.Log("VALUE for FROGMAN" + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_FrogmanUnlocked]);
                GameGlobals.Get().Player1Model = GameGlobals.PlayerModel.ePM_Frogman;
                player1Selected = true;
				PlayerPrefs.SetInt("IsFrogManUnlocked", 1);
				PlayerPrefs.Save();
			}
			else
			{
				UIHelper.Instance.GoTo(UIHelper.ScreenList.CrystalStore);
			}
		}

	void BuyKAAL()
	{
		// Follows the same steps as BuyFrogMan, using ePS_KaalUnlocked and the IsKaalUnlocked key.
		if(costOfKaal <= GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total])
		{
			Debug.Log("Purchased KAAL");
			GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total] -= costOfKaal;
			m_KaalPurchaseConfirmation.SetActive(false);
			m_FrgBuyBUtton.SetActive(false);
			m_SelectButton.gameObject.SetActive(true);
			GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KaalUnlocked] = 1;
			GameGlobals.Get().Player1Model = GameGlobals.PlayerModel.ePM_Kaal;
			player1Selected = true;
			PlayerPrefs.SetInt("IsKaalUnlocked", 1);
			PlayerPrefs.Save();
		}
		else
		{
			UIHelper.Instance.GoTo(UIHelper.ScreenList.CrystalStore);
		}
	}

	void SetTitle()
	{
		// Derives the title from the fighter already on display, not from the swipe index;
		// StartTransition calls it when the screen opens.
		if(_currentChar == m_Ixvoria)
		{
			ScreenManager.Instance.Title.text = "IXVORIA";
		}
		else if(_currentChar == m_Kaya)
		{
			ScreenManager.Instance.Title.text = "KAYA";
		}
		else if(_currentChar == m_Kaal)
		{
			ScreenManager.Instance.Title.text = "KAAL";
		}
		else if(_currentChar == m_FrogMan)
		{
			ScreenManager.Instance.Title.text = "FROG MAN";
		}
	}

	void OnItweenStart()
	{
		m_DownArrow.GetComponent<Collider>().enabled = false;
		m_TopArrow.GetComponent<Collider>().enabled = false;
        // Stopping before the cross-fade makes the landing clip start again from its first frame
        // rather than resume.
        _nextChar.GetComponent<Animation>().Stop("LandStage3");
        _nextChar.GetComponent<Animation>().CrossFade("LandStage3");
	}

    void OnCurrentCharItweenStart()
    {
        _isCharInTransition = true;
    }
	
	void OnItweenComplete()
	{
		// Swaps to the resting clip only if the landing clip is still playing and has reached its
		// end; a clip still in progress is left to LandAnimationHandler.
		if(_nextChar.GetComponent<Animation>().IsPlaying("LandStage3"))
		   if(_nextChar.GetComponent<Animation>()["LandStage3"].time >= _nextChar.GetComponent<Animation>()["LandStage3"].length)
		{
			_nextChar.GetComponent<Animation>().Stop("LandStage3");
			if(_nextChar.name.Contains("Ixvoria"))
			{
				_nextChar.GetComponent<Animation>().CrossFade("Character_Selection_03", 1);
			}
			else
			{
				_nextChar.GetComponent<Animation>().CrossFade("Idle", 1);
			}
		}
		
		// The arrows and the transition flag are restored whether or not the clip check passed.
		_currentChar = _nextChar;

		m_DownArrow.GetComponent<Collider>().enabled = true;
		m_TopArrow.GetComponent<Collider>().enabled = true;

        _isCharInTransition = false;
	}

    /// <summary>
    /// Runs every frame. Once the landing clip finishes it swaps to the resting clip, which is
    /// Character_Selection_03 for Ixvoria and Idle for the others, then makes _nextChar current and
    /// re-enables the arrows.
    /// </summary>
    void LandAnimationHandler()
    {
        // Same end-of-clip test as OnItweenComplete, but the cross-fades use the default fade
        // length instead of 1 second.
        if (_nextChar.GetComponent<Animation>().IsPlaying("LandStage3"))
            if (_nextChar.GetComponent<Animation>()["LandStage3"].time >= _nextChar.GetComponent<Animation>()["LandStage3"].length)
            {
                if (_nextChar.name.Contains("Ixvoria"))
                {
                    _nextChar.GetComponent<Animation>().CrossFade("Character_Selection_03");
                }
                else
                {
                    _nextChar.GetComponent<Animation>().CrossFade("Idle");
                }
            }

        _currentChar = _nextChar;

        m_DownArrow.GetComponent<Collider>().enabled = true;
        m_TopArrow.GetComponent<Collider>().enabled = true;
        _isCharInTransition = false;

    }

	void SetRotation()
	{
		// Called when the offset-target tween started in StartTransition completes, giving camera
		// rotation back to RotateAroundObj.
		RotateAroundObj.Instance.canRotate = true;
	}


	private void ScrollListUpdate()
	{
		for (int i=0; i<(obj.Length); i++)
		{	
			Vector3 temp = obj[i].localPosition;
			Vector3 tempScale = obj[i].localScale;
			// y = minYPos + (i - smoothValue) * yDist / maxValue. For example, with minYPos 0,
			// yDist 6 and four entries, the step is 2, so at smoothValue 3 entries 0 to 3 sit at
			// -6, -4, -2 and 0.
			temp.y = minYPos + i * (yDist*swipeSmoothFactor) - swipeCtrl.smoothValue * swipeSmoothFactor * yDist;
			// Scale is 3.5 minus the distance to smoothValue, clamped at zero: the entry at the
			// index gets 3.5, its neighbours 2.5, and entries 3.5 or more away get 0.
			tempScale.x = tempScale.y = tempScale.z = 1.0f * (3.5f - Mathf.Clamp(Mathf.Abs(i-swipeCtrl.smoothValue), 0, 3.5f));
			obj[i].localPosition = temp;

			// Entries pushed beyond ±5 in local y are deactivated; in the example above, entry 0
			// at -6 is hidden.
			if(((obj[i].localPosition.y > 5.0f) || (obj[i].localPosition.y < -5.0f)))
			{
				obj[i].gameObject.SetActive(false);
			}
			else
			{
				obj[i].gameObject.SetActive(true);
			}
			obj[i].localScale = tempScale;
		}
	}

	#region Transition methods
	public void StartTransition()
	{
		SetTitle();

		// Stops camera rotation, moves the look-at target to the origin and the offset target to
		// (0, 0.25, -3) over 1 s, then SetRotation enables rotation again.
		RotateAroundObj.Instance.canRotate = false;
		RotateAroundObj.Instance.RotateTo = 00;
		
		iTween.MoveTo(RotateAroundObj.Instance.lookAtTarget.gameObject, new Vector3(0,0,0), 1.0f);
		iTween.MoveTo(RotateAroundObj.Instance.offsetTarget.gameObject, iTween.Hash("position", new Vector3(0.0f,0.25f,-3.0f), "oncompletetarget", gameObject, "oncomplete", "SetRotation", "time", 1.0f));
		
		// Moves are relative to where each element is now, so each StartTransition needs one
		// matching EndTransition to bring ScrollBG and BACK back to their starting places.
		foreach(Transform trsfm in ChildUIElements)
		{
			switch(trsfm.name)
			{
			case "ScrollBG":
				iTween.MoveTo(trsfm.gameObject, trsfm.position - new Vector3(20f, 0f, 0f), 0.3f);
				break;
			case "SELECT":
				iTween.MoveTo(trsfm.gameObject, trsfm.position + new Vector3(0f, 8, 0f), 0.3f);
				break;
			case "BACK":
				iTween.MoveTo(trsfm.gameObject, trsfm.position + new Vector3(15, 0f, 0f), 0.3f);
				break;
			case "Overlay":
				iTween.FadeTo(trsfm.gameObject, 0.2f, 0.1f);
				break;
			}
		}
	}
	
	public void EndTransition()
	{
		foreach(Transform trsfm in ChildUIElements)
		{
			switch(trsfm.name)
			{
			case "ScrollBG":
				iTween.MoveTo(trsfm.gameObject, trsfm.position + new Vector3(20, 0f, 0f), 0.3f);
				break;
			case "SELECT":
                // SELECT is snapped straight to a fixed local position instead of tweened back,
                // and Overlay is not touched on the way out.
                trsfm.localPosition = new Vector3(11.5f, -20, 0f);
				break;
			case "BACK":
				iTween.MoveTo(trsfm.gameObject, trsfm.position - new Vector3(15, 0f, 0f), 0.3f);
				break;
			}
		}
	}
	#endregion
}
