/*
 * Drives the multiplayer dashboard screen. Each enable fills the level, title and match statistics
 * labels from GameGlobals.player1Stats, dims the stats panel, shows a gadget slot logo and unlocks
 * gadget slots 2 and 3 by level. Every frame, Update sizes the XP bar against
 * GetCurrentXPlevelValue. While Google Play authentication is missing, Update also locks the match
 * buttons behind an offline screen. OnClick sets PvP mode flags in GameGlobals before navigating,
 * or buys the friends-invite feature with crystals. OnDisable removes the offline screen and
 * loading overlays and re-enables the buttons.
 */
using UnityEngine;
using System;

public class DashBoard : ScreenManager
{
    public GameObject LevelNo;
    public GameObject LevelTitle;
    public Transform texts;
    public GameObject levelbar;
    public GameObject slot1_Logo;
    public GameObject slot2_Logo;
    public GameObject slot3_Logo;
    public GameObject m_IFBFriendsPurchase;
    /// <summary>
    /// Crystal price of the friends-invite feature; OnEnable overwrites any inspector value with
    /// 500.
    /// </summary>
    public int m_CostOfFBFrndsFeature;
    //networking
    NetworkMain sfs;

    [SerializeField]
    Button buttonCreateMatch;

    [SerializeField]
    Button buttonQuickMatch;

    [SerializeField]
    Button buttonQuickMatchCustom;

    [SerializeField]
    Button buttonAcceptInvitation;

    [SerializeField]
    Button buttonDashboardBack;

    [SerializeField]
    Button gadgetInventory;


    TextMesh TM_LevelNo;
    TextMesh TM_LevelTitle;
    TextMesh TM_DistanceRun;
    TextMesh TM_MatchesWon;
    TextMesh TM_MatchesPlayed;
    TextMesh TM_Takedowns;
    public GameObject m_stats;
    float _updateStatsTimer;
    bool _updateStatsCalled=false;
    /// <summary>
    /// Instance of the offline screen prefab. Non-null means Update has locked the buttons; null
    /// lets Update create it again.
    /// </summary>
    GameObject offlineMessage; 

    [SerializeField]
    TopMenuBar topMenu;

    bool showLoadingSpinner = true;

    /// <summary>
    /// Returns the XP needed to fill the bar, reading ePS_XP_Total as the level number: 3000 grown
    /// by 7% for each level above 1, then truncated to int. Level 3 gives 3000 × 1.07 × 1.07 =
    /// 3434.7, so 3434; level 0 or 1 gives 3000. The loop runs once per level, so its cost grows
    /// with the level.
    /// </summary>
    int GetCurrentXPlevelValue()
    {
        float xpLevelValue = 3000;
        float scalar = 1.07f;
        int currLevelValue = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_XP_Total];

        for (int i = 1; i < currLevelValue; i++)
        {
            xpLevelValue *= scalar;
        }

        return (int)xpLevelValue;
    }


	// Use this for initialization
	void Start () {	
        ChildUIElements = GetComponentsInChildren<Transform>(true);
        LevelTitle.GetComponent<TextMesh>().text = "NOVICE";

        // Unity calls OnEnable before Start, which is why OnEnable repeats these lookups rather
        // than relying on them. GameObject.Find sees only active objects, so each name must exist
        // and be active.
        TM_LevelNo = GameObject.Find("Dashboard_LevelNo").GetComponent<TextMesh>();
        TM_LevelTitle = GameObject.Find("Dashboard_LevelTitle").GetComponent<TextMesh>();
        TM_DistanceRun = GameObject.Find("Distance Run_Result").GetComponent<TextMesh>(); 
        TM_MatchesWon = GameObject.Find("MatchesWon_Result").GetComponent<TextMesh>(); 
        TM_MatchesPlayed = GameObject.Find("MatchesPlayed_Result").GetComponent<TextMesh>(); 
        TM_Takedowns = GameObject.Find("Takedowns_Result").GetComponent<TextMesh>(); 
        foreach (TextMesh child in texts.GetComponentsInChildren<TextMesh>(true))
        {
            child.GetComponent<Renderer>().material.color = Color.white;
        }

		//Disable multiplayer custom room
	    buttonQuickMatchCustom.gameObject.SetActive(false);	
	}


    

	void OnEnable () 
    {
        showLoadingSpinner = true;

        // Entering the dashboard switches out of single-player and resets the single-player track
        // to eSPT_MAX.
        GameGlobals.Get().isSinglePlayerMode = false;
        m_CostOfFBFrndsFeature = 500;

        GameGlobals.Get().SinglePlayerTrack = GameGlobals.SinglePlayerTracks.eSPT_MAX;
        _updateStatsCalled= false;
        TM_LevelNo = GameObject.Find("Dashboard_LevelNo").GetComponent<TextMesh>();
        TM_LevelTitle = GameObject.Find("Dashboard_LevelTitle").GetComponent<TextMesh>();
        TM_DistanceRun = GameObject.Find("Distance Run_Result").GetComponent<TextMesh>(); 
        TM_MatchesWon = GameObject.Find("MatchesWon_Result").GetComponent<TextMesh>(); 
        TM_MatchesPlayed = GameObject.Find("MatchesPlayed_Result").GetComponent<TextMesh>(); 
        TM_Takedowns = GameObject.Find("Takedowns_Result").GetComponent<TextMesh>();

		// Overwrites slot 1 with status 3, type 0 and 5 gadgets on every enable, before the logo
		// check below reads the slot types.
		GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Status]=3;
		GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Type]=0;
		GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1]=5;
		
        // Sets alpha 0.2 on active renderers under m_stats. HasProperty skips materials whose
        // shader has no _Color, which would otherwise make Unity log an error on .color.
        foreach(Transform child in m_stats.GetComponentsInChildren<Transform>())
        {
            if(child.GetComponent<Renderer>()!=null && child.GetComponent<Renderer>().material.HasProperty("_Color"))
            {
                Color c = child.GetComponent<Renderer>().material.color;
                c.a = 0.2f;
                child.GetComponent<Renderer>().material.color = c;
            }
        }
        
        // ePS_XP_Total is shown as the level, left-padded to two digits: 7 becomes 07, while 12
        // stays 12.
        TM_LevelNo.text = "" + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_XP_Total];
        TM_LevelNo.text = TM_LevelNo.text.PadLeft(2,'0');
        TM_LevelTitle.text =  GameGlobals.Get().XPtoTitle(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_XP_Total]);
        TM_MatchesPlayed.text = "" + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_MatchesPlayed_Total];
        TM_MatchesWon.text = "" + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_MatchesWon_Total];
        TM_DistanceRun.text = "" + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_DistanceRun_Total];
        TM_Takedowns.text = "" + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_AI_Takedowns_Total];
		

		// Shows the logo of the first slot, in order 1 to 3, whose type is 1. A matching branch
		// only activates its own logo and leaves the other two as they were. All three are hidden
		// only when no slot has type 1.
		if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Type]==1)
		{
				slot1_Logo.SetActive(true);
		
		}

		else if (GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Type]==1)
		{
				slot2_Logo.SetActive (true);
		 
		}	

		else if (GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Type]==1)
		{
				slot3_Logo.SetActive(true);
		 
		}

//To disable logo when all gadgets are deactivated

		else
		{
				slot1_Logo.SetActive(false);
		 		slot2_Logo.SetActive (false);
		 		slot3_Logo.SetActive(false);						
		 
		 }		


		// PlayerPrefs.GetInt returns 0 for a missing key, so the camera close-up runs only when a
		// nonzero character is stored.
		if (PlayerPrefs.GetInt ("CurrentCharInUI") != 0) {
			iTween.MoveTo (RotateAroundObj.Instance.lookAtTarget.gameObject, new Vector3 (0f, 0.57f, 0f), 1f);
			iTween.MoveTo (RotateAroundObj.Instance.offsetTarget.gameObject, new Vector3 (0f, 0.71f, -2f), 1f);
		}
        
        // Sets the flag in ePS_GadgetSlot_2_Status once the player reaches level 18, and ePS_GadgetSlot_3_Status
        // at level 34. Both are only ever set, never cleared here.
        if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_XP_Total]>=18 && GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Status]==0)
        {
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Status] = 1;
        }
       
        if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_XP_Total]>=34 && GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Status]==0)
        {
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Status] = 1;
        }
    }
    void OnDisable()
    {
        // Undoes what OnEnable and Update may have left on screen, so a return to the dashboard
        // starts with buttons enabled. Update recreates the offline screen if authentication is
        // still missing.
        if(offlineMessage != null)
        {
            Destroy(offlineMessage.gameObject);
        }

        if (GameGlobals.Get().LoadingScreenRef != null && GameGlobals.Get().LoadingScreenRef.activeInHierarchy == true)
        {
            GameGlobals.Get().LoadingScreenRef.SetActive(false);
        }

        if (GameGlobals.Get().WaitingForOtherPlayerScreen != null && GameGlobals.Get().WaitingForOtherPlayerScreen.activeInHierarchy == true)
        {
            GameGlobals.Get().WaitingForOtherPlayerScreen.SetActive(false);
        }

        EnableButtons(true);
    }


	// Update is called once per frame
	void Update () {

        Vector3 tempLocalScale = levelbar.transform.localScale;
        // Fills the level bar by the fraction of XP earned in this level. ePS_XPBar over the
        // level requirement, e.g. 1500/3000, gives a scale of 0.5.
        tempLocalScale.x = (float)GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_XPBar] / (float)GetCurrentXPlevelValue();
        // The divisor is at least 3000, so it is never zero. A bar value above the requirement
        // stretches the bar past full scale.
        levelbar.transform.localScale = tempLocalScale;
        
        //Enable buttons if authenticated
        if (!MultiplayerGameManager.Authenticated)
        {
            
                // offlineMessage doubles as the state flag. It is created once when authentication
                // is lost and destroyed once when it returns, so buttons toggle only on those
                // changes and not every frame.
                if (offlineMessage == null)
                {
                    EnableButtons(false);
                    // Needs a prefab named GooglePlayNotReachableScreen under a Resources folder;
                    // if it is missing, Instantiate receives null and throws.
                    offlineMessage = Instantiate(Resources.Load("GooglePlayNotReachableScreen", typeof(GameObject))) as GameObject;
                }
        }
        else
        {
            if(offlineMessage!=null)
            {
                EnableButtons(true);
                Destroy(offlineMessage);            
            }
        }
	}

    /// <summary>
    /// The top menu is optional and is skipped when unassigned.
    /// </summary>
    public void EnableButtons(bool isActive)
    {
        buttonCreateMatch.IsActive = isActive;
        buttonQuickMatch.IsActive = isActive;
        gadgetInventory.IsActive = isActive;
        buttonAcceptInvitation.IsActive = isActive;
        buttonDashboardBack.IsActive = isActive;
        if(topMenu)
        {
            topMenu.m_Store.IsActive = isActive;
        }

            }
	public void OnClick(Transform button)
    {

        // Each match button sets PvP mode and an MPMode before navigating. Quick match and play
        // with friends go to character selection, while create match goes to location selection
        // first.
        switch (button.name)
        {
			case "ACCEPT INVITATION":
				{
                    Debug.Log("::: Accept invitation");
                    GameGlobals.Get().isSinglePlayerMode = false;
                    GameGlobals.Get().PlayMode = GameGlobals.PlayModes.ePM_PvP;
                    GameGlobals.Get().MPMode = GameGlobals.MP_Modes.eMP_MAX;
                    // AcceptFromInbox runs only outside the Windows editor with an authenticated
                    // player, but the loading screen below is shown in every case. Its AutoDisable
                    // is turned off first, and OnDisable hides it again.
                    if (Application.platform != RuntimePlatform.WindowsEditor
                        && MultiplayerGameManager.Authenticated)
                    {
                        MultiplayerGameManager.AcceptFromInbox();
                    }

                        if (GameGlobals.Get().LoadingScreenRef != null && GameGlobals.Get().LoadingScreenRef.activeInHierarchy == false)
                        {
                            GameGlobals.Get().LoadingScreenRef.GetComponent<LoadingScreen>().AutoDisable = false;
                            GameGlobals.Get().LoadingScreenRef.SetActive(true);
                        }
				}
				break;
            
            case "QUICK MATCH":
                {
                    Debug.Log("::: Quick match clicked.");
                    GameGlobals.Get().isSinglePlayerMode = false;
                    GameGlobals.Get().PlayMode = GameGlobals.PlayModes.ePM_PvP;
                    GameGlobals.Get().MPMode = GameGlobals.MP_Modes.eMP_QuickMatch;
                    UIHelper.Instance.GoTo(UIHelper.ScreenList.CharacterSelection);
                }
                break;

            case "CREATE MATCH":
                {
                    Debug.Log("::: Create match clicked.");
                    GameGlobals.Get().isSinglePlayerMode = false;
                    GameGlobals.Get().PlayMode = GameGlobals.PlayModes.ePM_PvP;
                    GameGlobals.Get().MPMode = GameGlobals.MP_Modes.eMP_CreateMatch;
                    UIHelper.Instance.GoTo(UIHelper.ScreenList.LocationSelection);
                }
                break;
            
            case "PLAY_WITH_FRIENDS":
                {
                    Debug.Log("::: Play with friends clicked.");
                    GameGlobals.Get().isSinglePlayerMode = false;
                    GameGlobals.Get().PlayMode = GameGlobals.PlayModes.ePM_PvP;
                    GameGlobals.Get().MPMode = GameGlobals.MP_Modes.eMP_FreindlyMatchQuick;
                    UIHelper.Instance.GoTo(UIHelper.ScreenList.CharacterSelection);
                }
                break;
            case "IFB_BUY":
                {
                    PurchaseFriendsListFeature();

                }
                break;
			
			
			case "GADGETS_INVENTORY":
				{
				Debug.Log ("SLOT 1 GADGET: "+GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Type]);
                    UIHelper.Instance.GoTo(UIHelper.ScreenList.GadgetStore);
				
				}
			break;

            case "FB_PURCHASE_BACK":
                {
                    m_IFBFriendsPurchase.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Buys the friends-invite feature when the crystal balance covers the cost, and equality is
    /// enough. With a cost of 500, a balance of 600 leaves 100, while 499 sends the player to the
    /// crystal store with the balance unchanged. On success a value is stored under IFBLock and
    /// saved immediately.
    /// </summary>
    private void PurchaseFriendsListFeature()
    {
        if (m_CostOfFBFrndsFeature <= GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total])
        {
            GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total] -= m_CostOfFBFrndsFeature;
            //internal purchase
            m_IFBFriendsPurchase.SetActive(false);
            PlayerPrefs.SetString("IFBLock", "GaXcsrTYsD");
            PlayerPrefs.Save();
			FlurryAndroid.logEvent("Invite A Friend Purchased count");
        }
        else
        {
            UIHelper.Instance.GoTo(UIHelper.ScreenList.CrystalStore);
        }
    }

	
	
	/// <summary>
	/// Grows the bar by i percent of full with a 0.5 s tween, wrapping to empty first when the step
	/// would overflow. At x 0.9 with i 20, the sum 1.1 exceeds 1, so x resets to 0 and the tween
	/// targets 0.2.
	/// </summary>
	void FillLevelbar(int i){

		float step = i / 100f;


			if (levelbar.transform.localScale.x + step > 1) {
	
				levelbar.transform.localScale = new Vector3(0,1,1);


						}


		iTween.ScaleTo(levelbar,levelbar.transform.localScale+new Vector3(step,0,0),0.5f );


		}

    /// <summary>
    /// Registers MainMenu as a previous screen once, skipping duplicates, re-enables camera
    /// rotation and slides the match and BACK buttons right by 15 units.
    /// </summary>
    public void StartTransition()
    {
        if (!UIHelper._previousScreens.Contains(UIHelper.ScreenList.MainMenu))
        {
            UIHelper._previousScreens.Add(UIHelper.ScreenList.MainMenu);
        }
        RotateAroundObj.Instance.canRotate = true;
        ScreenManager.Instance.Title.text = "DASHBOARD";
        if (PlayerPrefs.GetInt("CurrentCharInUI") != 0)
        {
            iTween.MoveTo(RotateAroundObj.Instance.lookAtTarget.gameObject, new Vector3(0, 0.57f, 0), 1);
            iTween.MoveTo(RotateAroundObj.Instance.offsetTarget.gameObject, new Vector3(0, 0.71f, -2), 1);
        }

        foreach (Transform element in ChildUIElements)
        {
            switch (element.name)
            {
                case "ACCEPT INVITATION":
                case "CREATE MATCH":
                case "QUICK MATCH":
                case "PLAY_WITH_FRIENDS":
                case "BACK":
                    iTween.MoveTo(element.gameObject, element.position + new Vector3(15, 0, 0), 0.3f);
                    break;
            }
        }
    }

    public void EndTransition()
    {
        // Mirrors StartTransition's +15 offset, so a button at x 2 moves to 17 and then back to 2.
        foreach (Transform element in ChildUIElements)
        {
            switch (element.name)
            {
                case "ACCEPT INVITATION":
                case "CREATE MATCH":
                case "QUICK MATCH":
                case "PLAY_WITH_FRIENDS":
                case "BACK":
                    iTween.MoveTo(element.gameObject, element.position - new Vector3(15, 0, 0), 0.3f);
                    break;
            }
        }
    }
}
