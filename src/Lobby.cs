/*
 * Runs the multiplayer lobby. Update polls MultiplayerGameManager, and once the game is being set
 * up, the opponent's character id is known and the avatar is received, SetupRoom fills in both
 * names and levels and spawns the opponent's model. Tween callbacks then chain by name: OnStart
 * plays the landing clip, OnComplete slides the level panels in, and CompleLevelInfoMoving slides
 * the names in and starts the countdown, whose end loads "loadScene". StartTransition and
 * EndTransition move the camera targets, back button and panels in and out, and OnClickLobbyback
 * returns to the dashboard and cleans up the match.
 */
using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames.BasicApi.Multiplayer;

public class Lobby : ScreenManager
{
    public TextMesh m_TimerText;
    public GameObject m_BGcamera;
    public Transform m_Spinner;
    public GameObject m_SearchingText;
    public GameObject m_OpponentName;
    public GameObject m_PlayerName;
    public GameObject m_PlayerLeveInfo;
    public GameObject m_OpponentLevelInfo;

    public TextMesh m_PlayerNameTxtMesh;
    public TextMesh m_OpponentNameTxtMesh;
    public TextMesh m_PlayerLevel;
    public TextMesh m_PlayerLevelTitle;
    public TextMesh m_OpponentLevel;
    public TextMesh m_OpponentLevelTitle;
    public GameObject m_SecondPlayerPlatform;
    public GameObject m_TimerCircle;
    public GameObject m_Ixvoria;
    public GameObject m_Kaya;
    public GameObject m_Kaal;
    public GameObject m_FrogMan;

    /// <summary>
    /// Seconds on the countdown before the game scene loads; EndTransition takes 5 off this for
    /// friendly quick matches and any mode ordered after them.
    /// </summary>
    public float countDownTime = 6.0f;


    private GameObject m_SecondPlayer;

    bool _startSpinner;

    private GameObject _menuBar;

    Button buttonPlay;

    bool inTransition;
    /// <summary>
    /// Static, so other code can read it without a reference; true from OnEnable until OnDisable.
    /// </summary>
    public static bool inLobby = false;
    float countDownTimer;

    bool startCountDownTimer;
    /// <summary>
    /// Setting true restarts the countdown at countDownTime, and setting false zeroes it; Update
    /// ticks only while the timer is above zero, not on this flag.
    /// </summary>
    public bool StartCountDownTimer
    {
        get
        {
            return startCountDownTimer;
        }
        set
        {
            if (value)
                countDownTimer = countDownTime;
            else
                countDownTimer = 0;

            startCountDownTimer = value;
        }
    }

    /// <summary>
    /// Play mode captured on enable, so leaving the lobby can restore it.
    /// </summary>
    GameGlobals.PlayModes prevPlayMode;

    private BgSoundManager m_BgSoundManager;
	#region Android BackButton  	

	public Button backbutton;
	private Participant connectedPlayer;

	#endregion

    void Start()
    {
        Debug.Log("Lobby Start called");
        // Includes inactive children, so the transitions can find LOBBY_BACK by name even while it
        // is hidden.
        ChildUIElements = GetComponentsInChildren<Transform>(true);
        m_PlayerNameTxtMesh = m_PlayerName.GetComponent<TextMesh>();
        m_OpponentNameTxtMesh = m_OpponentName.GetComponent<TextMesh>();
        StartCountDownTimer = false;
        m_SearchingText.GetComponent<TextMesh>().GetComponent<Renderer>().material.color = Color.white;
        m_TimerText.text = "vs";

        // Finds the menu bar by name so the transitions and OnDisable can hide and show it.
        if (_menuBar == null)
        {
            _menuBar = GameObject.Find("MenuBar");
        }
        else
        {
            _menuBar.SetActive(false);
        }
    }

    void OnEnable()
    {
        Debug.Log("<<<<<< Lobby Called >>>>>>");
        GameGlobals.Get().playingAgainstBot = false;
        countDownTimer = 0.0f;
        inLobby = true;
        GameGlobals.Get().loadMainMenu = false;

        m_OpponentName.SetActive(false);

        prevPlayMode = GameGlobals.Get().PlayMode;

        if (m_PlayerNameTxtMesh == null)
        {
            m_PlayerNameTxtMesh = m_PlayerName.GetComponent<TextMesh>();
        }

        if (m_OpponentNameTxtMesh == null)
        {
            m_OpponentNameTxtMesh = m_OpponentName.GetComponent<TextMesh>();
        }

        m_BgSoundManager = BgSoundManager.GetInstance();
        m_BgSoundManager.PlayBG(m_BgSoundManager.m_LobbyScreenBgMusic_ac);
    }

    public void ShowLoading(bool isActive)
    {
        m_Spinner.gameObject.SetActive(isActive);
        m_SearchingText.SetActive(isActive);
    }

    void SetLevelDatatoHUD()
    {
        // Level text is the total XP stat padded to two digits, so 7 becomes "07"; the title comes
        // from XPtoTitle for the same value.
        m_PlayerLevel.text = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_XP_Total].ToString().PadLeft(2, '0');
        m_PlayerLevelTitle.text = GameGlobals.Get().XPtoTitle(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_XP_Total]);
    }
    /// <summary>
    /// Latched once SetupRoom has run, so Update does not rebuild the room every frame;
    /// OnClickLobbyback clears it only when the manager is authenticated.
    /// </summary>
    bool bSetuproom;
    public void SetupRoom()
    {
        if (GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvP)
        {
            m_Spinner.gameObject.SetActive(true);
            m_SearchingText.SetActive(true);

            SetLevelDatatoHUD();
            // Names and level panels start about 30 units out to each side; OnComplete and
            // CompleLevelInfoMoving later slide each of them 25.5 units inward.
            m_OpponentName.transform.localPosition = new Vector3(30, 0, 0);
            m_PlayerName.transform.localPosition = new Vector3(-30, 0, 0);

            m_OpponentLevelInfo.transform.localPosition = new Vector3(29.5f, -6f, -4);
            m_PlayerLeveInfo.transform.localPosition = new Vector3(-35.5f, -6f, -4);
            m_TimerCircle.GetComponent<Renderer>().material.SetFloat("_Cutoff", 0);

            // The spinner and searching text end up hidden here, and the timer text stays hidden
            // until CompleLevelInfoMoving shows it.
            m_TimerText.transform.gameObject.SetActive(false);
            m_Spinner.gameObject.SetActive(true);
            m_SearchingText.SetActive(true);
            m_OpponentName.SetActive(true);
            m_Spinner.gameObject.SetActive(false);
            m_SearchingText.SetActive(false);

            m_PlayerNameTxtMesh.text = MultiplayerGameManager.Instance.GetSelf().DisplayName;
            MultiplayerGameManager.playerName = m_PlayerNameTxtMesh.text;
            GameGlobals.Get().playingAgainstBot = false;

            InitiateSecondPlayer();
        }
    }

    void InitiateSecondPlayer()
    {
        // connectedPlayer must already have been set by getConnectedPlayer in Update; the
        // opponent's character id is cast straight to a PlayerModel.
        GameGlobals.PlayerModel playerModel2 = (GameGlobals.PlayerModel)MultiplayerGameManager.Instance.GetPlayerCharacterId(connectedPlayer.ParticipantId);
        GameGlobals.Get().Player2Model = playerModel2;
        Debug.Log("Player model 2 : " + playerModel2);
        
     
        m_OpponentNameTxtMesh.text = connectedPlayer.DisplayName;
        MultiplayerGameManager.opponentName =  m_OpponentNameTxtMesh.text;

        // The opponent's level is read from player2Stats, formatted the same way as the player's
        // own level.
        m_OpponentLevel.text = GameGlobals.player2Stats[(int)GameGlobals.PlayerStats.ePS_XP_Total].ToString().PadLeft(2, '0');
        m_OpponentLevelTitle.text = GameGlobals.Get().XPtoTitle(GameGlobals.player2Stats[(int)GameGlobals.PlayerStats.ePS_XP_Total]);
        // The model spawns 40 units above the origin, turned 280 degrees about Y, and is then
        // tweened down onto its platform.
        Vector3 tmpPos = new Vector3(0, 40, 0);
        Quaternion tmpQuat = Quaternion.Euler(0.0f, 280.0f, 0.0f);

        // An id matching none of the four models leaves m_SecondPlayer unchanged; if it is still
        // null, only a warning is logged.
        if (playerModel2 == GameGlobals.PlayerModel.ePM_Ixvoria)
        {
            m_SecondPlayer = Instantiate(m_Ixvoria, tmpPos, tmpQuat) as GameObject;
        }
        else if (playerModel2 == GameGlobals.PlayerModel.ePM_Kaal)
        {
            m_SecondPlayer = Instantiate(m_Kaal, tmpPos, tmpQuat) as GameObject;
        }
        else if (playerModel2 == GameGlobals.PlayerModel.ePM_Kaya)
        {
            m_SecondPlayer = Instantiate(m_Kaya, tmpPos, tmpQuat) as GameObject;
        }
        else if (playerModel2 == GameGlobals.PlayerModel.ePM_Frogman)
        {
            m_SecondPlayer = Instantiate(m_FrogMan, tmpPos, tmpQuat) as GameObject;
        }
        if (m_SecondPlayer)
        {
            // The tween calls OnStart and OnComplete on this object by name, so renaming those
            // methods breaks the intro sequence.
            iTween.MoveTo(m_SecondPlayer, iTween.Hash("position", new Vector3(0.81f, -0.97f, -2.41f),
                            "onstarttarget", gameObject,
                            "onstart", "OnStart",
                            "oncompletetarget", gameObject,
                            "oncomplete", "OnComplete",
                            "time", 0.5f));
        }
        else
        {
            Debug.LogWarning("::: Lobby.cs :: Update :: Second player reference not found.");
        }

        m_BgSoundManager.PlayBG(m_BgSoundManager.m_Lobby_CharacterSelectBgMusic_ac, false);
    }

    /// <summary>
    /// Runs every frame; once the LandStage3 clip's time reaches its length, it crossfades to the
    /// Ixvoria selection pose, or to Idle for the other models.
    /// </summary>
    void LandAnimationHandler()
    {
        if (m_SecondPlayer && m_SecondPlayer.GetComponent<Animation>().IsPlaying("LandStage3"))
        {
            if (m_SecondPlayer.GetComponent<Animation>()["LandStage3"].time >= m_SecondPlayer.GetComponent<Animation>()["LandStage3"].length)
            {
                if (m_SecondPlayer.name.Contains("Ixvoria"))
                {
                    m_SecondPlayer.GetComponent<Animation>().CrossFade("Character_Selection_03");
                }
                else
                {
                    m_SecondPlayer.GetComponent<Animation>().CrossFade("Idle");
                }
            }
        }
    }
	/// <summary>
	/// Takes the first participant whose id differs from the local player's; if there is none,
	/// connectedPlayer keeps its previous value.
	/// </summary>
	private void getConnectedPlayer()
	{
		List<Participant> participants = MultiplayerGameManager.Instance.GetConnectedPlayers();
		for (int i = 0; i < participants.Count; i++)
		{
			if (participants[i].ParticipantId != MultiplayerGameManager.Instance.GetSelf().ParticipantId)
			{
				connectedPlayer = participants[i];
				break;
			}
		}
	}
    void Update()
    {
        // Unused assets are unloaded before the game scene loads. The display rounds up, so 5.2
        // seconds left shows 6, and expiry shows 0.
        if (countDownTimer > 0)
        {
            countDownTimer -= Time.deltaTime;

            if (countDownTimer <= 0)
            {
                countDownTimer = 0;
                Resources.UnloadUnusedAssets();
                Application.LoadLevel("loadScene");
            }

            m_TimerText.text = "" + Mathf.CeilToInt(countDownTimer);
        }

        if (m_Spinner != null)
        {
            m_Spinner.transform.Rotate(0, 0, -5);
        }

        // Setup waits for three things: the SettingUpGame state, an opponent character id other
        // than -1, and the opponent's avatar data.
        if (MultiplayerGameManager.Instance != null && MultiplayerGameManager.Instance.State == MultiplayerGameManager.MultiplayerGameState.SettingUpGame)
        {
            getConnectedPlayer();
            if (MultiplayerGameManager.Instance.GetPlayerCharacterId(connectedPlayer.ParticipantId) != -1 && !bSetuproom && MultiplayerGameManager.Instance.networkAvatarRecieved)
            {
                SetupRoom();
                bSetuproom = true;
            }
        }

        LandAnimationHandler();
    }

    void OnStart()
    {
        // Stopping first rewinds the landing clip, so it plays from the start even if it was
        // already running.
        m_SecondPlayer.GetComponent<Animation>().Stop("LandStage3");
        m_SecondPlayer.GetComponent<Animation>().CrossFade("LandStage3");
    }

    void OnComplete()
    {
        if (m_SecondPlayer.name.Contains("Ixvoria"))
        {
            m_SecondPlayer.GetComponent<Animation>().CrossFade("Character_Selection_03", 1.0f);
        }
        else
        {
            m_SecondPlayer.GetComponent<Animation>().CrossFade("Idle", 1.0f);
        }

        // Both level panels slide 25.5 units inward; the player panel's start blocks UI clicks,
        // and the opponent panel's end runs CompleLevelInfoMoving.
        iTween.MoveTo(m_PlayerLeveInfo, iTween.Hash("position", m_PlayerLeveInfo.transform.position + new Vector3(25.5f, 0, 0),
            "onstarttarget", gameObject,
            "onstart", "OnLevelInfoSlide",
            "time", 0.5f));

        iTween.MoveTo(m_OpponentLevelInfo, iTween.Hash("position", m_OpponentLevelInfo.transform.position - new Vector3(25.5f, 0, 0),
            "oncompletetarget", gameObject,
            "oncomplete", "CompleLevelInfoMoving",
            "time", 0.5f));
    }

    void OnLevelInfoSlide()
    {
        UIManager.Instance.canClick = false;
    }

    void CompleLevelInfoMoving()
    {
        iTween.MoveTo(m_PlayerName, m_PlayerName.transform.position + new Vector3(25.5f, 0, 0), 0.1f);
        iTween.MoveTo(m_OpponentName, m_OpponentName.transform.position - new Vector3(25.5f, 0, 0), 0.1f);

        // Clicks come back and the countdown starts at full length only after the panels have
        // arrived.
        m_TimerText.transform.gameObject.SetActive(true);
        UIManager.Instance.canClick = true;
        countDownTimer = countDownTime;
    }

    public void OnClick(Transform button)
    {
        switch (button.name)
        {
            case "LOBBY_BACK":
                Debug.Log("LOBBY_BACK");
                OnClickLobbyback();
                break;

            default:
                break;

        }
    }

	public void OnClickLobbyback()
	{
		GameGlobals.Get().PlayMode = prevPlayMode;
		UIHelper.Instance.GoTo(UIHelper.ScreenList.DashBoard);
		// Pops entries off the end of the screen history until DashBoard is last, so going back
		// from the dashboard skips the lobby.
		for (int index = UIHelper._previousScreens.Count - 1; UIHelper._previousScreens[index] != UIHelper.ScreenList.DashBoard; index = UIHelper._previousScreens.Count - 1)
			UIHelper._previousScreens.RemoveAt(index);
        // Match cleanup and the setup latch reset happen only for an authenticated session.
        if (MultiplayerGameManager.Instance != null && MultiplayerGameManager.Authenticated)
        {
            MultiplayerGameManager.Instance.CleanUp();
	        bSetuproom = false;
        }
	}

    public void StartTransition()
    {
        // Tweens the orbit camera's look-at and offset targets over one second and stops free
        // rotation while the lobby is shown.
        iTween.MoveTo(RotateAroundObj.Instance.lookAtTarget.gameObject, new Vector3(4, 0, 0), 1.0f);
        iTween.MoveTo(RotateAroundObj.Instance.offsetTarget.gameObject, new Vector3(-2.5f, 0.3f, -2.0f), 1.0f);
        RotateAroundObj.Instance.canRotate = false;
        m_SecondPlayerPlatform.SetActive(true);

        foreach (Transform tmpTrans in ChildUIElements)
        {
            switch (tmpTrans.name)
            {
                case "LOBBY_BACK":
                    // LOBBY_BACK slides 16 units right on entry; EndTransition moves it back by
                    // the same amount.
                    iTween.MoveTo(tmpTrans.gameObject, tmpTrans.position + new Vector3(16.0f, 0, 0), 0.3f);
                    break;
            }
        }

        if (_menuBar != null)
        {
            _menuBar.SetActive(false);
        }
    }

    public void EndTransition()
    {
        // The countdown starts at full length, or 5 seconds shorter in later multiplayer modes, so
        // 6 becomes 1.
        countDownTimer = countDownTime;

        if(GameGlobals.Get().MPMode >= GameGlobals.MP_Modes.eMP_FreindlyMatchQuick)
        {
            countDownTimer -= 5.0f;
        }

        m_SecondPlayerPlatform.SetActive(false);

        foreach (Transform tmpTrans in ChildUIElements)
        {
            switch (tmpTrans.name)
            {
                case "LOBBY_BACK":
                    iTween.MoveTo(tmpTrans.gameObject, tmpTrans.position - new Vector3(16.0f, 0, 0), 0.3f);

                    // Main menu music resumes alongside the back button sliding out.
                    m_BgSoundManager.PlayBG(m_BgSoundManager.m_MainmenuBgMusic_ac);
                    break;
            }
        }

        GameGlobals.Get().PlayMode = prevPlayMode;
        GameGlobals.Get().playingAgainstBot = false;

        m_TimerText.transform.gameObject.SetActive(false);

        // Reverses the entry slides: the opponent name and both level panels move back out, and
        // the player name snaps to its starting position.
        iTween.MoveTo(m_OpponentName, m_OpponentName.transform.position + new Vector3(25.5f, 0, 0), 0.1f);
        m_PlayerName.transform.localPosition = new Vector3(-30, 0, 0);
        iTween.MoveTo(m_PlayerLeveInfo, m_PlayerLeveInfo.transform.position - new Vector3(25.5f, 0, 0), 0.2f);

        iTween.MoveTo(m_OpponentLevelInfo, m_OpponentLevelInfo.transform.position + new Vector3(25.5f, 0, 0), 0.5f);
        // Removes the spawned opponent model, so the next setup spawns a fresh one.
        if (m_SecondPlayer != null)
        {
            iTween.MoveTo(m_SecondPlayer, new Vector3(0, 40, 0), 0.1f);
            Destroy(m_SecondPlayer);
        }
    }

    void OnDisable()
    {
        // Leaving the lobby resets the timer ring's cutoff, shows the menu bar again and hides any
        // visible opponent-disconnected message.
        inLobby = false;
        m_TimerCircle.GetComponent<Renderer>().material.SetFloat("_Cutoff", 0);

        if (_menuBar != null)
        {
            _menuBar.SetActive(true);
        }

        if (GameGlobals.Get().OtherPlayerDisconnectedMsg != null)
        {
            if (GameGlobals.Get().OtherPlayerDisconnectedMsg.activeInHierarchy)
            {
                GameGlobals.Get().OtherPlayerDisconnectedMsg.SetActive(false);
            }
        }
    }

    private string GenerateId()
    {
        long i = 1;
        foreach (byte b in System.Guid.NewGuid().ToByteArray())
        {
            i *= ((int)b + 1);
        }
        return "GUEST" + ((long)Mathf.Abs((float)(i - System.DateTime.Now.Millisecond))).ToString().Substring(0, 10);
    }
}
