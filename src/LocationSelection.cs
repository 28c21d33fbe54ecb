/*
 * Drives a screen where the player picks a location and then one of two tracks in it. Two
 * SwipeControl instances feed two scroll lists: the track thumbnails follow swipes, and the
 * location billboards move only when the LEFT and RIGHT arrows change selectedLocation. Update
 * re-lays out both lists every frame and mirrors the MainMenu.www download into the dockyard
 * progress bar. A track click writes the chosen environment into GameGlobals and then loads a
 * scene or moves on to character selection, depending on play mode. StartTransition and
 * EndTransition move the BACK element in opposite directions, so they are meant to be called in
 * pairs.
 */
using UnityEngine;
using System.Collections;

public class LocationSelection : ScreenManager
{
	/// <summary>
	/// Arrow navigation and ShowThumbnails use the order NewMumbai, OldMumbai, Industrial,
	/// DockYard, which is not the declaration order, so the numeric enum values are never used as
	/// indexes.
	/// </summary>
	enum Location
	{
		eL_NewMumbai,
		eL_OldMumbai,
		eL_DockYard,
		eL_Industrial,
		el_MAX
	}
	public GameObject m_dockyard_progressBar;
	public GameObject m_dockyard_progressBar_scaler;
	public TextMesh m_dockyard_downloadText;

	public GameObject m_NewCity;
	public GameObject m_OldCity;
	public GameObject m_DockYard;
	public GameObject m_Industrial;
	public GameObject m_LocationBillBoards;
	/// <summary>
	/// Camera fot this UI
	/// </summary>
	public GameObject m_UICamera;		//Camera fot this UI
	/// <summary>
	/// Assigned false in Start and read nowhere else in this class.
	/// </summary>
	bool m_CanSwitch;

	public GameObject m_LeftArrow;
	public GameObject m_RightArrow;

	Location selectedLocation;
	Location currentLocation;
	/// <summary>
	/// Declared but not read or written in this class, like currentLocation above.
	/// </summary>
	GameObject prevLocation;

	public SwipeControl swipeCtrl;
	public Transform[] obj;
	public Texture[] trackImgs;
	public float minXPos;
	public float maxXPos;
	/// <summary>
	/// Span between minXPos and maxXPos, recomputed in both Start and OnEnable.
	/// </summary>
	float xDist;
	
	public SwipeControl Location_swipeCtrl;
	public Transform[] Location_obj;
	public Texture[] Location_trackImgs;
	public float Location_minXPos;
	public float Location_maxXPos;
	float Location_xDist;

	/// <summary>
	/// Fraction of xDist per list step, set to 1 / maxValue; with two tracks it is 1, so each track
	/// is one full xDist apart.
	/// </summary>
	float swipeSmoothFactor = 1f;
	float Location_swipeSmoothFactor = 1f;
	bool justOnce ;
	/// <summary>
	/// Counts the first frames of TrackScrollListUpdate, during which the mouse-position check is
	/// skipped.
	/// </summary>
	int frames;		//Skipping first 5 frames
	
	public Lobby m_LobbyRef;
	// Use this for initialization
	void Start ()
	{
		ChildUIElements = GetComponentsInChildren<Transform>(true);
		selectedLocation = Location.eL_NewMumbai;
		xDist = maxXPos - minXPos;

		if (!swipeCtrl)
			swipeCtrl = gameObject.AddComponent<SwipeControl>();
		swipeCtrl.SetMouseRect(new Rect(0, 0, Screen.width, Screen.height));
		swipeCtrl.leftEdgeRectForClickSwitch = new Rect(0.01f, 0, 0, 0);
		swipeCtrl.maxValue = obj.Length - 1;
		swipeCtrl.currentValue = 0;
		swipeCtrl.startValue = Mathf.RoundToInt(0);
		// Screen.width / maxValue is integer division. 1280 wide with two tracks gives 1280*0.2 =
		// 256. OnEnable runs before Start and sets the same value each time the object is
		// enabled.
		swipeCtrl.partWidth = Screen.width / swipeCtrl.maxValue*0.2f;
			// With two tracks maxValue is 1, so one swipe step moves a thumbnail the whole xDist.
			swipeSmoothFactor = 1f / (swipeCtrl.maxValue);
			
		Location_xDist = Location_maxXPos - Location_minXPos;
		
		if (!Location_swipeCtrl)
			Location_swipeCtrl = gameObject.AddComponent<SwipeControl>();
		// Input is turned off so the location list moves only when OnClick changes currentValue.
		Location_swipeCtrl.allowInput = false;
		Location_swipeCtrl.maxValue = Location_obj.Length - 1;
		Location_swipeCtrl.currentValue = 0;
		Location_swipeCtrl.startValue = Mathf.RoundToInt(0);
		// No 0.2 factor here, unlike the track list.
		Location_swipeCtrl.partWidth = Screen.width / Location_swipeCtrl.maxValue;
			Location_swipeSmoothFactor = 1f / (Location_swipeCtrl.maxValue);
		ShowThumbnails ();
		m_CanSwitch = false;
		
		justOnce = false;
		frames = 0;
		// Both arrows start half transparent over 0.1 seconds.
		iTween.FadeTo (m_LeftArrow, 0.5f, 0.1f);
		iTween.FadeTo (m_RightArrow, 0.5f, 0.1f);
	}
	
	void OnEnable()
	{
		xDist = maxXPos - minXPos;
		if (swipeCtrl == null)
		{
			swipeCtrl = gameObject.AddComponent<SwipeControl>();
		}
		swipeCtrl.SetMouseRect(new Rect(0, 0, Screen.width, Screen.height));
		swipeCtrl.leftEdgeRectForClickSwitch = new Rect(0.01f, 0, 0, 0);
		swipeCtrl.maxValue = obj.Length - 1;
		swipeCtrl.currentValue = 0;
		swipeCtrl.startValue = Mathf.RoundToInt(0);
		swipeCtrl.partWidth = Screen.width / swipeCtrl.maxValue*0.2f;
		swipeSmoothFactor = 1f / swipeCtrl.maxValue;

		// The error is only logged; the next line still uses the field.
		if(m_dockyard_progressBar == null)
		{
			Debug.LogError("m_dockyard_progressBar is NULL");
		}
		// Shown by default, so it stays visible when MainMenu.www is null; it is hidden only when
		// a request exists and has finished.
		m_dockyard_progressBar.SetActive(true);
		if(MainMenu.www != null)
		{
			m_dockyard_progressBar.SetActive(false);
			if(!MainMenu.www.isDone){
				m_dockyard_progressBar.SetActive(true);
				m_dockyard_progressBar_scaler.transform.localScale = new Vector3(MainMenu.www.progress,1,1);
				// Unlike Update, this text has no "%" suffix; Update overwrites it on the next
				// frame.
				m_dockyard_downloadText.text = "" + (int)(MainMenu.www.progress* 100);
			}
		}
		// An interstitial is requested on every enable of this screen.
		GameGlobals.Get().AdmanagerRef.ShowInGameInterstitial();
	}
	
	// Update is called once per frame
	void Update ()
	{
		TrackScrollListUpdate ();
		LocationScrollListUpdate ();
		if(MainMenu.www != null)
		{
			if(!MainMenu.www.isDone){
				m_dockyard_progressBar_scaler.transform.localScale = new Vector3(MainMenu.www.progress,1,1);
				// A progress of 0.42 shows " 42%", and the bar's x scale becomes 0.42.
				m_dockyard_downloadText.text = " " + (int)(MainMenu.www.progress* 100) + "%";
			}
			else
			{
				m_dockyard_progressBar.SetActive(false);
				m_dockyard_downloadText.text = " " + "DONE";
			}
		}
	}

	public void OnClick(Transform button)
	{
		switch(button.name)
		{
		case "RIGHT": 
			{
				// Moves one step along NewMumbai, OldMumbai, Industrial, DockYard and stops at
				// DockYard with no wrap; the billboard index moves in step and is clamped to
				// maxValue.
				if (selectedLocation == Location.eL_NewMumbai)
					selectedLocation = Location.eL_OldMumbai;
				else if (selectedLocation == Location.eL_OldMumbai)
					selectedLocation = Location.eL_Industrial;
				else if (selectedLocation == Location.eL_Industrial)
					selectedLocation = Location.eL_DockYard; 
				Location_swipeCtrl.currentValue++;
				if (Location_swipeCtrl.currentValue > Location_swipeCtrl.maxValue)
					Location_swipeCtrl.currentValue = Location_swipeCtrl.maxValue; 

				SetArrowsVisibility();
			}
			break;
		case "LEFT":
			{
				// Reverse of RIGHT, stopping at NewMumbai; currentValue is clamped at 0.
				if(selectedLocation == Location.eL_DockYard)
					selectedLocation = Location.eL_Industrial;
				else if(selectedLocation == Location.eL_Industrial)
					selectedLocation = Location.eL_OldMumbai;
				else if(selectedLocation == Location.eL_OldMumbai)
					selectedLocation = Location.eL_NewMumbai; 
				Location_swipeCtrl.currentValue--;
				if (Location_swipeCtrl.currentValue < 0)
					Location_swipeCtrl.currentValue = 0;

				SetArrowsVisibility();
			}
			break;
		case "TRACK 1":
			// Each track button passes the four environments in location order; LoadTrack picks
			// the one that matches selectedLocation.
			LoadTrack (GameGlobals.Environments.eE_NewMumbai_Track01, 
			           GameGlobals.Environments.eE_OldMumbai_Track01, 
			           GameGlobals.Environments.eE_Industrial_Track01, 
			           GameGlobals.Environments.eE_Dockyard_Track01);
			break;
		case "TRACK 2":
			LoadTrack (GameGlobals.Environments.eE_NewMumbai_Track02, 
			           GameGlobals.Environments.eE_OldMumbai_Track02, 
			           GameGlobals.Environments.eE_Industrial_Track02, 
			           GameGlobals.Environments.eE_Dockyard_Track02);
			break;
		}

		// Runs after every click, track clicks included, so labels and textures match the location
		// just chosen.
		ShowThumbnails();
	}

	void LoadTrack(GameGlobals.Environments firstEnvironment, GameGlobals.Environments secondEnvironment, GameGlobals.Environments thirdEnvironment, GameGlobals.Environments fourthEnvironment)
	{
		// When selectedLocation is el_MAX, the Environment already in GameGlobals is left
		// unchanged.
		if (selectedLocation != Location.el_MAX)
		{
			if (selectedLocation == Location.eL_NewMumbai)
			{
				GameGlobals.Get().Environment = firstEnvironment;
			}
			else if (selectedLocation == Location.eL_OldMumbai)
			{
				GameGlobals.Get().Environment = secondEnvironment;
			}
			else if (selectedLocation == Location.eL_Industrial)
			{
				GameGlobals.Get().Environment = thirdEnvironment;
			}
			else if (selectedLocation == Location.eL_DockYard)
			{
				GameGlobals.Get().Environment = fourthEnvironment;
			}
		}
		// Bot matches free unused assets, collect garbage and load "loadScene"; other play modes
		// go to character selection.
		if (GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvB)
		{
			GameGlobals.Get().Player2IsWindowsPhone = false;
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
			Application.LoadLevel("loadScene");
		}
		else
		{
			Debug.Log("Playing MP P2P match");
			UIHelper.Instance.GoTo(UIHelper.ScreenList.CharacterSelection);
		}
	}

	void CreateGameWithInvitation()
	{
		Debug.Log("Starting quick match with invitation.......");
		MultiplayerGameManager.CreateWithInvitationScreen();
	}

	/// <summary>
	/// Coroutine that yields one frame at a time until MultiplayerGameManager reports
	/// authentication, then opens the invitation flow.
	/// </summary>
	IEnumerator WaitToCreateGame()
	{
		while (!MultiplayerGameManager.Authenticated)
		{
			yield return null;
		}

		CreateGameWithInvitation();
	}

	void TrackScrollListUpdate()
	{
		//wait for some frames to get all the objects, scripts and components initiated properly
		if (!justOnce)
		{
			frames++;
			// The sixth call sets justOnce and still lays out the list; from then on the mouse
			// check applies.
			if (frames > 5)
				justOnce = true;
		}
		else
		{
			// Input.mousePosition y grows upward, so a height of 720 gives 360 - 180 = 180, and
			// the layout is frozen whenever the pointer is above the bottom quarter of the screen.
			if (Input.mousePosition.y > Screen.height / 2 - (Screen.height / 4))
				return;
		}

		for (int i = 0; i < obj.Length; i++)
		{

			// At DockYard every track collider waits on the download: all are enabled once
			// MainMenu.www is done and disabled before that; elsewhere only the track at
			// currentValue is clickable.
			if (selectedLocation == Location.eL_DockYard)
			{
				if (MainMenu.www != null && MainMenu.www.isDone)
				{
					obj[i].gameObject.GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					obj[i].gameObject.GetComponent<BoxCollider>().enabled = false;
				}
			}
			else
			{
				if (i == swipeCtrl.currentValue)
				{
					obj[i].gameObject.GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					obj[i].gameObject.GetComponent<BoxCollider>().enabled = false;
				}
			}
			Vector3 newPos = obj[i].localPosition;
			Vector3 newScale = obj[i].localScale;
			// Equals minXPos + (i - smoothValue) * factor * xDist. With minXPos -5, xDist 10 and
			// factor 1: at smoothValue 0 the tracks sit at -5 and 5; at smoothValue 1 they sit at
			// -15 and -5.
			newPos.x = minXPos + (i * (xDist * swipeSmoothFactor)) - (swipeCtrl.smoothValue * swipeSmoothFactor * xDist);
			// The centered track scales to 16 by 6 and one a step away to 15 by 5; the clamps keep
			// scales from going negative.
			newScale.x = 1.0f * (16.0f - Mathf.Clamp((Mathf.Abs(i - swipeCtrl.smoothValue)), 0.0f, 16.0f));
			newScale.y = 1.0f * (6.0f - Mathf.Clamp((Mathf.Abs(i - swipeCtrl.smoothValue)), 0.0f, 6.0f));
			obj[i].localPosition = newPos;
			obj[i].localScale = newScale;

			// Bands on local x: beyond 11 fades out, beyond 5 goes to half alpha, and within plus
			// or minus 5 fades to full; the checks keep a new fade from starting when the alpha
			// already matches.
			if (obj[i].localPosition.x < -11.0f || obj[i].localPosition.x > 11.0f)
			{
				if (obj[i].GetComponent<Renderer>().material.color.a > 0.0f)
				{
					iTween.FadeTo(obj[i].gameObject, 0.0f, 0.2f);
				}
			}
			else if (obj[i].localPosition.x < -5 || obj[i].localPosition.x > 5)
			{
				if (obj[i].GetComponent<Renderer>().material.color.a != 0.5f)
				{
					iTween.FadeTo(obj[i].gameObject, 0.5f, 0.2f);
				}
			}
			else 
			{
				if (obj[i].gameObject.GetComponent<Renderer>().material.color.a < 1.0f)
				{
					if (obj[i].GetComponent<Renderer>().material.color.a < 1.0f)
					{
						iTween.FadeTo(obj[i].gameObject, 1.0f, 0.2f);
					}
				}
			}
		}
	}
	
	void LocationScrollListUpdate()
	{			
		for(int i=0; i<Location_obj.Length; i++)
		{
			Vector3 newPos = Location_obj[i].localPosition;
			// Same formula as the track list but negated, so billboards move the opposite way as
			// currentValue rises.
			newPos.x = -(Location_minXPos + (i * (Location_xDist * Location_swipeSmoothFactor)) - (Location_swipeCtrl.smoothValue * Location_swipeSmoothFactor*Location_xDist));
			Location_obj[i].localPosition = newPos;
		}
	}

	void SetArrowsVisibility()
	{
		m_LeftArrow.SetActive (true);
		m_RightArrow.SetActive (true);
		// Hides the left arrow at the first location and the right arrow at the last; with
		// maxValue 0 only the left one is hidden.
		if (Location_swipeCtrl.currentValue == 0)
			m_LeftArrow.SetActive(false);
		else if (Location_swipeCtrl.currentValue == Location_swipeCtrl.maxValue)
			m_RightArrow.SetActive(false);
	}

	void ShowThumbnails()
	{
		// Index into trackImgs in the arrow order: 0 NewMumbai, 1 OldMumbai, 2 Industrial, 3
		// DockYard; this needs at least four textures and two track objects.
		int index = 0;
		switch (selectedLocation)
		{
		case Location.eL_NewMumbai:
			index = 0;
			obj[0].gameObject.GetComponentInChildren<TextMesh>().text = "ROOFTOPS";
			obj[1].gameObject.GetComponentInChildren<TextMesh>().text = "SANTA CRUZ";
			break;
		case Location.eL_OldMumbai:
			index = 1;
			obj[0].gameObject.GetComponentInChildren<TextMesh>().text = "TOWNSHIP";
			obj[1].gameObject.GetComponentInChildren<TextMesh>().text = "RESIDENTIAL";
			break;
		case Location.eL_Industrial:
			index = 2;
			obj[0].gameObject.GetComponentInChildren<TextMesh>().text = "STEEL MILL";
			obj[1].gameObject.GetComponentInChildren<TextMesh>().text = "REFINERY";
			break;
		case Location.eL_DockYard:
			index = 3;
			obj[0].gameObject.GetComponentInChildren<TextMesh>().text = "DOCKS";
			obj[1].gameObject.GetComponentInChildren<TextMesh>().text = "HARBOUR";
			break;
		}
		foreach (Transform button in obj)
		{
			// Every track button gets the same location image for its renderer and for its
			// Button's normal and active states.
			button.GetComponent<Renderer>().material.mainTexture = trackImgs[index];
			button.GetComponentInChildren<Button>().m_Normal = trackImgs[index];
			button.GetComponentInChildren<Button>().m_Active = trackImgs[index];
		}
	}
	
	public void StartTransition()
	{
		m_LocationBillBoards.SetActive (true);
		// Turns off free rotation and sets RotateTo to 180 while the offset and look-at targets
		// tween over one second.
		RotateAroundObj.Instance.canRotate = false;
		RotateAroundObj.Instance.RotateTo = 180;
		iTween.MoveTo(RotateAroundObj.Instance.offsetTarget.gameObject, new Vector3(0, 1.07f, -8.3f), 1);
		iTween.MoveTo(RotateAroundObj.Instance.lookAtTarget.gameObject, new Vector3(0, 0.7f, 0), 1);
		foreach (Transform childUIElement in ChildUIElements)
		{
			switch (childUIElement.name)
			{
			
			case "BACK":
				// BACK slides 23 units right over 0.3 seconds; EndTransition subtracts the same
				// offset.
				iTween.MoveTo(childUIElement.gameObject, childUIElement.position + new Vector3(23.0f, 0.0f, 0.0f), 0.3f);
				break;
			}
		}
	}
	public void EndTransition()
	{
		m_LocationBillBoards.SetActive (false);
		RotateAroundObj.Instance.canRotate = true;
		// Clears the shared title text when the screen is left.
		ScreenManager.Instance.Title.text = string.Empty;
		foreach (Transform childUIElement in ChildUIElements)
		{
			switch (childUIElement.name)
			{
			
			case "BACK":
				iTween.MoveTo(childUIElement.gameObject, childUIElement.position - new Vector3(23.0f, 0.0f, 0.0f), 0.3f);
				break;
			}

		}
	}
}
