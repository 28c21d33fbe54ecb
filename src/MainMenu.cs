using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MainMenu : ScreenManager
{
	/// <summary>
	/// Number of menu enables between in-game interstitials. OnEnable counts visits, shows an ad on
	/// every second one, and then resets the counter.
	/// </summary>
	const int TRACKVISITFORADS = 2;

	#region attribs

	public GameObject m_menuBar;

	private NetworkMain sfs;

	private Button buttonLeaderBoards;

	private Button campaign;
	
	public GameObject FacebookButton;

	/// <summary>
	/// Assigned in Awake, so it holds whichever MainMenu woke most recently.
	/// </summary>
	public static MainMenu Instance;

	private int _versionNo;

	private string _versionUpdateMsg;
	private string _customMessage;
	private string _onClickLink;

	public GameObject m_ServerMsgBanner;
	public TextMesh m_ServerMessage;
	public Button m_SinglePlayerButton;
	public GameObject m_SPPurchaseConfirmation;
	/// <summary>
	/// Single-player unlock price in krystals. It is reset to 1000 on each OnEnable and compared
	/// with the player's krystal total in BuySinglePlayer.
	/// </summary>
	private int _spModeCost;

	/// <summary>
	/// Shared Dockyard bundle request. Start launches the download only while this is null, and a
	/// failed download sets it back to null so that a later Start retries.
	/// </summary>
	public static WWW www = null;

	public static bool dockyardDownloadCompleted = false;
	#endregion

	#region private variables

	public static bool m_FromSinglePlayerScreen = false;

	private bool _enableGUI;
	private Texture _marketingImage;
	private float _timeToShowMKImage;
	private bool setScaleToFit;
	#endregion;

	#region UNITY CALL BACKS
	public GUIStyle _style;
	public Rect r;
	public GameObject m_btnGoogle;
	public GameObject m_btnWatchVideo;
	/// <summary>
	/// Static, so the visit count survives the menu being disabled and re-enabled and carries
	/// across MainMenu instances.
	/// </summary>
	private static int userVisitCount = 0;

	public string FeedLinkDescription;
	public bool IncludeFeedProperties;
	public string FeedToId = string.Empty;
	public string FeedLink = string.Empty;
	public string FeedLinkName = string.Empty;
	public string FeedLinkCaption = string.Empty;
	public string FeedPicture = string.Empty;
	public string FeedMediaSource = string.Empty;
	public string FeedActionName = string.Empty;
	public string FeedActionLink = string.Empty;
	public string FeedReference = string.Empty;
	public Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]>();

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Waits for Caching.ready before requesting, since the cache cannot be used earlier. A failed
	/// download is logged and www cleared, so the Dockyard tracks stay closed and the menu's next
	/// start tries again.
	/// </summary>
	IEnumerator LoadDockyardFromUrlorCache()
	{
		while (!Caching.ready)
		{
			yield return null;
		}

		// Version 1 acts as the cache key: a bundle already cached under this URL and version is
		// loaded locally instead of downloaded again.
		www = WWW.LoadFromCacheOrDownload("https://assets.example/sp/Android/1.5/Ixvoria3_Dockyard.unity3d", 1);
		while (!www.isDone)
		{
			yield return null;
		}
		if (www.isDone)
		{
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogWarning("Error downloading esset bundle :: Error :" + www.error);
				www = null;
			}
		}

	}

	void OnGUI()
	{
		if (_enableGUI)
		{
			//Viewport rect in noramlized (0-1)
			// here 1 is 100 percentage of screen
			GUI.DrawTexture(GUIHelper.screenRect(new Rect(0.075f, 0.075f, 0.85f, 0.85f), true), _marketingImage);
			// The close button and the popup both act only while UIManager allows clicks. Closing
			// hides the image and the shared overlay together.
			if (GUI.Button(GUIHelper.screenRect(new Rect(0.9f, 0.05f, 0.05f, 0.075f), true), "", _style) && UIManager.Instance.canClick)
			{
				_enableGUI = false;
				ScreenManager.Instance.Overlay.SetActive(false);

			}
		}
	}

	void Start()
	{
		// Passing true includes inactive children, so the transitions can also find buttons that
		// are hidden right now.
		ChildUIElements = GetComponentsInChildren<Transform>(true);
		// GameObject.Find returns only active objects, so the LEADERBOARDS button must be active
		// when Start runs for GetComponent to have an object to act on.
		buttonLeaderBoards = UnityEngine.GameObject.Find("LEADERBOARDS").GetComponent<Button>();

		// Loads the local stats array that BuySinglePlayer and OnVideoAdCompleted later index by
		// PlayerStats.
		GameGlobals.player1Stats = GameGlobals.Get().playerDataHandlerRef.GetPlayerLocalData();
		// Because www is static, a download started by an earlier MainMenu is not restarted.
		if (www == null)
		{
			StartCoroutine(LoadDockyardFromUrlorCache());
		}
	}

	void OnEnable()
	{
		_spModeCost = 1000;
		SetMarketingImageSize();

		FacebookButton.SetActive(false);

		m_btnGoogle.SetActive(true);

		// With TRACKVISITFORADS at 2, the first enable leaves the count at 1. The second enable
		// reaches 2, shows the interstitial and resets the count to 0.
		userVisitCount++;

		if (userVisitCount % TRACKVISITFORADS == 0)
		{
			GameGlobals.Get().AdmanagerRef.ShowInGameInterstitial();
			userVisitCount = 0;
		}

		// Subscribed here and removed in OnDisable, so handlers do not pile up across repeated
		// enables.
		MultiplayerGameManager.OnGoogleSignedCallbackEvent += OnGoogleLoggedStatusCallback;


		if (GameGlobals.Get() != null)
		{
			GameGlobals.Get().AdmanagerRef.onAdRewardedEvent += OnVideoAdCompleted;

			// The watch-video button shows only when a rewarded video is ready at enable time.
			// OnVideoAdCompleted refreshes it after each reward.
			m_btnWatchVideo.SetActive(GameGlobals.Get().AdmanagerRef.IsVideoAdLoaded());
		}
	}

	/// <summary>
	/// Shows an interstitial after a successful Google sign-in. A failed sign-in and its status
	/// text are ignored.
	/// </summary>
	void OnGoogleLoggedStatusCallback(bool success, string loginStatus)
	{
		if (success)
		{
			GameGlobals.Get().AdmanagerRef.ShowInGameInterstitial();
		}
	}

	void OnDisable()
	{
		MultiplayerGameManager.OnGoogleSignedCallbackEvent -= OnGoogleLoggedStatusCallback;

		GameGlobals.Get().AdmanagerRef.onAdRewardedEvent -= OnVideoAdCompleted;

	}


	void Update()
	{
		// Leaderboards need both a reachable network and an authenticated Google session. Without
		// either, the button hides and the Google button reads SIGN IN.
		if (!GameGlobals.Get().CheckInternet.IsReachable || !MultiplayerGameManager.Authenticated)
		{
			buttonLeaderBoards.gameObject.SetActive(false);
			ToggleSignedInMsg(true);
		}
		else
		{
			buttonLeaderBoards.gameObject.SetActive(true);
			ToggleSignedInMsg(false);
		}

		if(_timeToShowMKImage > 0)
		{
			_timeToShowMKImage -= Time.deltaTime;
		}
		
		// In load-test mode, the menu jumps straight to the dashboard on every frame in which
		// clicks are allowed.
		if (UIManager.Instance.isLoadTest && UIManager.Instance.canClick)
		{
			UIHelper.Instance.GoTo(UIHelper.ScreenList.DashBoard);
		}

		// toggle exit dialog box
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (GameGlobals.Get().ExitScreenRef != null)
			{
				// Escape opens and closes the exit dialog by flipping its active state.
				GameGlobals.Get().ExitScreenRef.gameObject.SetActive(!GameGlobals.Get().ExitScreenRef.gameObject.activeInHierarchy);
			}
		}
	}



	void ToggleSignedInMsg(bool isSignedOut)
	{
		if (m_btnGoogle != null)
		{
			// Finds the label under the Google button's child named Name on every call. The text
			// names the action that the next tap will take.
			TextMesh SignedInMsg = m_btnGoogle.transform.FindChild("Name").GetComponent<TextMesh>();
			
			if(SignedInMsg != null)
			{
				SignedInMsg.text = (isSignedOut) ? "SIGN IN" : "SIGN OUT";
			}
		}
	}
	#endregion
	#region METHODS

	/// <summary>
	/// Dispatches on the tapped object's name, so renaming a button in the scene disconnects it
	/// from its case here.
	/// </summary>
	public void OnClick(Transform button)
	{
		switch (button.name)
		{
			case "GOOGLE":
				// The same button signs in when unauthenticated and logs out otherwise, which
				// matches the label that ToggleSignedInMsg sets.
				if (!MultiplayerGameManager.Authenticated)
				{
					MultiplayerGameManager.Authenticate();
				}
				else
				{
					MultiplayerGameManager.Logout();
				}
				break;

			case "LEADERBOARDS":
				MultiplayerGameManager.ShowLeaderBoard();
				break;
			case "MULTIPLAYER":
				UIHelper.Instance.GoTo(UIHelper.ScreenList.DashBoard);
				break;


			case "OPTIONS":
				UIHelper.Instance.GoTo(UIHelper.ScreenList.Option);
				break;

			case "FACEBOOK":
				postMessage();

				break;

			case "SINGLE PLAYER":
				StartOfflineMatch();
				break;

			case "ServerMsgBanner":
				// A version-update message takes priority over a custom message. The custom link
				// opens only when both the message and its link are set.
				if (_versionUpdateMsg != null)
				{
					Debug.Log("Updating Version");
					Application.OpenURL("market://details?id=com.zennoza.ixvoria3thegame");
				}
				else if (_customMessage != null && _onClickLink != null)
				{
					Debug.Log("Going to custom link");
					Application.OpenURL(_onClickLink);
				}
				break;

			case "SP_BUY":
				BuySinglePlayer();
				FlurryAndroid.logEvent("Single Player Button Tap");
				break;

			case "SP_PURCHASE_BACK":
				m_SPPurchaseConfirmation.SetActive(false);

				break;

			case "Download":
				UIHelper.Instance.GoTo(UIHelper.ScreenList.SinglePlayerDownloadPopUp);
				break;

			case "WATCH_A_VIDEO":
				GameGlobals.Get().AdmanagerRef.ShowRewardedVideo();
				break;

		}
	}

	private void OnVideoAdCompleted()
	{
		// The compound assignment adds 50 krystals to the in-memory stats and yields the new
		// total, which is then persisted; for example, 120 becomes 170.
		int newcount = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total] += 50;
		GameGlobals.Get().playerDataHandlerRef.UpdateData(GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total, newcount);
		m_btnWatchVideo.SetActive(GameGlobals.Get().AdmanagerRef.IsVideoAdLoaded());
	}

	public void StartOfflineMatch()
	{
		Debug.Log("::: Starting single player match.");
		// Player versus bot mode, flagged as single player, so the character selection that
		// follows sets up an offline race.
		GameGlobals.Get().PlayMode = GameGlobals.PlayModes.ePM_PvB;
		GameGlobals.Get().isSinglePlayerMode = true;
		// A story track left set would make the loader load its stage instead of the race.
		GameGlobals.Get().SinglePlayerTrack = GameGlobals.SinglePlayerTracks.eSPT_MAX;
		UIHelper.Instance.GoTo(UIHelper.ScreenList.CharacterSelection);
	}

	private void BuySinglePlayer()
	{
		// The purchase goes through only when the total covers the price. With a cost of 1000, a
		// total of 1000 succeeds and leaves 0, while 999 sends the player to the crystal store.
		if (_spModeCost <= GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total])
		{
			Debug.Log("Purchased SP MODE");
			// Deducts the cost in memory and writes the same new total through the data handler,
			// so both stay equal.
			int newcount = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total] -= _spModeCost;
			GameGlobals.Get().playerDataHandlerRef.UpdateData(GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total, newcount);
			m_SPPurchaseConfirmation.SetActive(false);
			// Stores the unlock marker under SPULock and saves immediately, so the purchase
			// persists even if the app quits before the download screen.
			PlayerPrefs.SetString("SPULock","XasRtgbbF");
			PlayerPrefs.Save();
			UIHelper.Instance.GoTo(UIHelper.ScreenList.SinglePlayerDownloadPopUp);
			Debug.Log("Include FLURRY to know how many purchased Single Player.");
			FlurryAndroid.logEvent("Single Player Sucessfull Purchase Count");
		}
		else
		{
			UIHelper.Instance.GoTo(UIHelper.ScreenList.CrystalStore);
		}
	}

	private void postMessage()
	{
		// A valid session takes no action here. Otherwise this screen's name is stored in
		// FacebookEventListener.rootName before a login is requested with publish and profile
		// permissions.
		if (FacebookAndroid.isSessionValid())
		{
		}
		else
		{
			FacebookEventListener.rootName = "MainMenuScreen";
			FacebookAndroid.loginWithRequestedPermissions(new string[] { "publish_stream", "email","user_birthday" });
		}
	}

	/// <summary>
	/// Once the session is valid, the repeated postMessage call falls into its valid-session
	/// branch.
	/// </summary>
	private void getDetails()
	{
		Debug.Log("MainMenuScreen   :  Login sucess");
		postMessage();
	}

	/// <summary>
	/// Target of the iTween oncomplete callback in StartTransition, which calls it by name, so
	/// renaming this method breaks that callback.
	/// </summary>
	private void EnableCamRotation()
	{
		RotateAroundObj.Instance.CanRotate = true;
	}

	public void StartTransition()
	{
		// Clearing the back-navigation history makes the main menu the root screen.
		UIHelper._previousScreens.Clear();
		m_menuBar.SetActive(true);

		// When coming from the single-player screen, rotation stays off until the offset tween
		// finishes and calls EnableCamRotation. Otherwise rotation resumes at once.
		if (m_FromSinglePlayerScreen)
		{
			RotateAroundObj.Instance.canRotate = false;
			RotateAroundObj.Instance.rotateTo = 360;

			#region camera transition

			// Both paths tween the look-at target to (0, 0.3, 0) and the camera offset to (0,
			// 0.25, -3.15) over one second.
			iTween.MoveTo(RotateAroundObj.Instance.lookAtTarget.gameObject, new Vector3(0.0f, 0.3f, 0.0f), 1.0f);
			iTween.MoveTo(RotateAroundObj.Instance.offsetTarget.gameObject, iTween.Hash(
			"position", new Vector3(0.0f, 0.25f, -3.15f),
			"oncompletetarget", this.gameObject,
			"oncomplete", "EnableCamRotation",
			"time", 1.0f));

			#endregion
		}
		else
		{
			#region camera transition

			RotateAroundObj.Instance.canRotate = true;
			iTween.MoveTo(RotateAroundObj.Instance.lookAtTarget.gameObject, new Vector3(0.0f, 0.3f, 0.0f), 1.0f);
			iTween.MoveTo(RotateAroundObj.Instance.offsetTarget.gameObject, new Vector3(0.0f, 0.25f, -3.15f), 1.0f);

			#endregion
		}

		// Buttons move by an offset from their current position, so StartTransition and
		// EndTransition must alternate, or the buttons drift by a whole offset each time.
		foreach (Transform child in ChildUIElements)
		{
			switch (child.name)
			{
				case "SINGLE PLAYER":
					iTween.MoveTo(child.gameObject, child.position + new Vector3(17.5f, 0.0f, 0.0f), 0.2f);
					break;
				case "MULTIPLAYER":
					iTween.MoveTo(child.gameObject, child.position - new Vector3(19.5f, 0.0f, 0.0f), 0.3f);
					break;
				case "PLAY":
					// PLAY is made fully transparent first, so its fade always runs from 0 to 1.
					Color c = child.GetComponent<Renderer>().material.color;
					c.a = 0.0f;
					child.GetComponent<Renderer>().material.color = c;
					iTween.FadeTo(child.gameObject, 1.0f, 0.3f);
					break;
				case "Overlay":
					iTween.FadeTo(child.gameObject, 0.2f, 0.1f);
					break;
			}
		}
	}

	public void EndTransition()
	{
		// Reverses StartTransition's offsets, moving SINGLE PLAYER back by 17.5 and MULTIPLAYER
		// forward by 19.5. TUTORIAL also moves right by 19.5, although StartTransition does not
		// move it.
		foreach (Transform child in ChildUIElements)
		{
			switch (child.name)
			{
				case "SINGLE PLAYER":
					iTween.MoveTo(child.gameObject, child.position - new Vector3(17.5f, 0.0f, 0.0f), 0.2f);
					break;
				case "MULTIPLAYER":
				case "TUTORIAL":
					iTween.MoveTo(child.gameObject, child.position + new Vector3(19.5f, 0.0f, 0.0f), 0.3f);
					break;
				case "PLAY":
					// Alpha is set to 0 before the fade to 0, so PLAY vanishes at once rather than
					// over 0.3 seconds.
					Color c = child.GetComponent<Renderer>().material.color;
					c.a = 0.0f;
					child.GetComponent<Renderer>().material.color = c;
					iTween.FadeTo(child.gameObject, 0f, 0.3f);
					break;

			}
		}
	}

	private Vector3 smoohLerp(Vector3 fromValue, Vector3 toValue)
	{
		float time = 0;

		while (fromValue != toValue)
		{
			fromValue = Vector3.Lerp(fromValue, toValue, time);
			time += Time.deltaTime;
			return fromValue;
		}
		return fromValue;
	}

	/// <summary>
	/// Waits 1.5 seconds and then fetches the marketing image. Only on success does it store the
	/// texture, turn on the OnGUI popup and show the overlay.
	/// </summary>
	IEnumerator GetInfoImage()
	{
		
		yield return new WaitForSeconds(1.5f);

		WWW m_MarketingImage = new WWW("https://assets.example/sp/Marketing+image/Daily_Challenge.jpg");

		yield return m_MarketingImage;
		
		if(m_MarketingImage.error == null && m_MarketingImage.isDone)
		{
			_marketingImage = m_MarketingImage.texture;
			_enableGUI = true;
			
			ScreenManager.Instance.Overlay.SetActive(true);
		}

	}

	/// <summary>
	/// Shows the popup for 10 seconds, then hides it, allows clicks again and hides the overlay.
	/// </summary>
	IEnumerator Waitfor()
	{
		_timeToShowMKImage = 10f;
		yield return new WaitForSeconds(_timeToShowMKImage);
		_enableGUI = false;
		UIManager.Instance.canClick = true;
		
		ScreenManager.Instance.Overlay.SetActive(false);

	}

	/// <summary>
	/// Sets setScaleToFit for 4:3 and 5:4 screens and clears it for other ratios, while 5:3 keeps
	/// the previous value. For example, 1024x768 reduces to 4:3 (true), 1920x1080 to 16:9 (false)
	/// and 800x480 to 5:3 (unchanged).
	/// </summary>
	private void SetMarketingImageSize()
	{
		// determine your aspect ratio first
		string m_AspectRatio = GetAspectRation(Screen.width, Screen.height);

		switch(m_AspectRatio)
		{
			case "4:3":
				setScaleToFit = true;
				break;
			
			case "5:3":
				// widescreen
				break;
			
			case "5:4":
				setScaleToFit = true;
				break;
			default:
				setScaleToFit = false;
				break;
		}
	}
	
	/// <summary>
	/// Divides both sides by their greatest common divisor to get the reduced ratio string; for
	/// example, 1280x1024 has divisor 256 and gives 5:4.
	/// </summary>
	string GetAspectRation (int _w, int _h)
	{
		int gcd = GetGreatestDivider(_w, _h);
		return (_w/gcd)+":"+(_h/gcd);
	}

	// iterative function to determine the
	// highest divider between w and h
	int GetGreatestDivider(int _w, int _h)
	{
		// determine the remainder
		int t;		

		// Euclid's algorithm: 1920 and 1080 go through remainders 840, 240, 120 and 0 and return
		// 120. A height of 0 returns the width as it is.
		while (_h != 0)
		{
			t = _w % _h;
			_w = _h;
			_h = t;
		}
		
		return _w;
	}
	#endregion
}
