using UnityEngine;

/// <summary>
/// Per-frame handler for the in-match HUD. Escape and the HUD buttons open or close the
/// exit/restart overlay, which pauses the player and swaps music, and released gadget buttons
/// launch gadgets once m_Start is true.
/// </summary>
public class InputHandler : MonoBehaviour
{
    //Singleton object
    public static InputHandler m_Instance = null;
	
    public Camera m_HUDCamera = null;
    public GameObject m_ExitScreen = null;
	public GameObject m_ExitText = null;
	public GameObject m_RestartText = null;
	public GameObject[] m_SinglePlayerOnlyItems = null;
    
    //Arrays to hold related objects
    public GameObject[] m_ObjectsToSnapTop;
    public GameObject[] m_ObjectsToSnapBottom;
    public GameObject[] m_ObjectsToSnapLeft;
    public GameObject[] m_ObjectsToSnapRight;
    public GameObject[] m_ObjectsToSnapBot;
    
    /*
    Here are the corners of the screen (or resolution)
   -------------------------
   | m_TopEdge             |
   |                       |
   |  m_LeftEdge m_RightEdge   |
   |                       |
   |m_BottomEdge           |
   -------------------------
   */
    private bool scoreCardDisplayed = false;
    private bool exitScreenEnabled = false;
    private float m_LeftEdge;
    private float m_RightEdge;
    private float m_TopEdge;
    private float m_BottomEdge;
    
    //ui input objects for easy access
    private UIInputHandler m_UIInput = null;

    private bool m_Start;

    public bool StartGame { get { return m_Start; } set { m_Start = value; } }
    
    //We need to be aware that we are ready to game at this stage
    void Awake()
    {
        // Whichever instance wakes last is the one other scripts reach through m_Instance.
        m_Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        scoreCardDisplayed = false;
        
		// Single-player-only items stay visible only in PvB when playingAgainstBot is false. They
		// are hidden in every other case.
		if (GameGlobals.Get().PlayMode != GameGlobals.PlayModes.ePM_PvB ||
			GameGlobals.Get ().playingAgainstBot) {
			foreach(GameObject item in m_SinglePlayerOnlyItems) {
				item.SetActive (false);
			}
		}
        // Every match starts unpaused, with the overlay hidden and the player script running.
        // Escape toggles from this state.
        GameGlobals.Get().preventInputs = false;
        m_ExitScreen.SetActive(false);
        GameGlobals.Get().player1Script.enabled = true;
        
        // UIInputHandler must be on this same GameObject. Otherwise m_UIInput stays null and the
        // first ResetActives call throws.
        m_UIInput = gameObject.GetComponent<UIInputHandler>();
		m_UIInput.SetInputMethod = InputMethod.eIM_Accuracy;

        //Calculate screen pizels to world units
        m_LeftEdge = m_HUDCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)).x;
        m_TopEdge = m_HUDCamera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;
        m_RightEdge = m_HUDCamera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).x;
        m_BottomEdge = m_HUDCamera.ScreenToWorldPoint(new Vector3(0, 0, 0)).y;

        // m_Start stays false until StartGame is set. Until then, gadget releases are ignored and
        // cooldowns are not adjusted.
        m_Start = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs before this frame's input is read, so a button released last frame returns to its
        // normal look even if another is pressed now.
        ResetActives();

        // Escape toggles the overlay both ways and always shows the quit text, never the restart
        // text. Each branch mirrors the HUD_Quit and ButtonNo handlers below, so keep them in
        // step.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!m_ExitScreen.activeSelf)
            {
                // Resetting the state to None keeps UpdateInputs from also handling this touch as
                // a hold or release in the same frame.
                m_UIInput.CurrentInputState = InputState.eIS_None;
                m_ExitScreen.SetActive(true);
				m_ExitText.SetActive (true);
				m_RestartText.SetActive (false);
                BgSoundManager.GetInstance().PlayBG(BgSoundManager.GetInstance().m_Intro_TitleBgMusic_ac ,true);
                GameGlobals.Get().preventInputs = true;
                EnableDisablePlayerInput(false);
            }
            else
            {
                m_UIInput.CurrentInputState = InputState.eIS_None;
                m_ExitScreen.SetActive(false);
				m_ExitText.SetActive (false);
				m_RestartText.SetActive (false);
                GameGlobals.Get().preventInputs = false;
                EnableDisablePlayerInput(true);
                BgSoundManager.GetInstance().PlayBG(BgSoundManager.GetInstance().m_CurrentIngameTrack_ac ,true);
            }
        }

        // Both branches read input. Only after m_Start are gadget cooldowns adjusted, and
        // HUD_Gadgets must be on this GameObject.
        if (!m_Start)
        {
            UpdateInputs();
        }
        else
        {
			if(GameGlobals.Get ().PlayMode == GameGlobals.PlayModes.ePM_PvP &&
				MultiplayerGameManager.Instance != null &&
				MultiplayerGameManager.Instance.State == MultiplayerGameManager.MultiplayerGameState.Aborted) {

			}
            UpdateInputs();
            gameObject.GetComponent<HUD_Gadgets>().AdjustCooldownsForGadget();
        }
    }

    /// <summary>
    /// Pausing sets every clip on the player's Animation to speed 0 and disables the player script.
    /// Resuming sets the speed to 1, so any other clip speed is not restored.
    /// </summary>
    void EnableDisablePlayerInput(bool TakeInput)
    {
        if (!TakeInput)
        {
            foreach (AnimationState state in GameGlobals.Get().player1Script.GetComponent<Animation>())
            {
                state.speed = 0f;
            }
            GameGlobals.Get().player1Script.enabled = false;
        }
        else
        {
            foreach (AnimationState state in GameGlobals.Get().player1Script.GetComponent<Animation>())
            {
                state.speed = 1f;
            }

            GameGlobals.Get().player1Script.enabled = true;
        }
    }

    //!Function to update inputs and do actions accordingly
    /*!
    This function will be called on update and update the inputs. The input is provided by a separate class
    called UIInputHandler. This class listens to input and returns a state, the state will be one of the following
    
    1. eIS_None - Not touched
    2. eIS_Held - Touched and not yet released
    3. eIS_Released - Touch released since last frame 
    */
    void UpdateInputs()
    {
        //Return if empty
        if (m_UIInput.ActiveGameObject == null) return;

        //Check for held state
        if (m_UIInput.CurrentInputState == InputState.eIS_Held)
        {
            Debug.Log("Held");
            //Get item name
            string name = m_UIInput.ActiveGameObject.name;

            //Have we pressed those in game overlay, we should adjust the GUI accordingly
            if (name.Contains("HUD_Quit") || name.Contains("HUD_Restart") || name.Contains("HUD_GameInterrupt_ButtonNo")
            || name.Contains("HUD_GameInterrupt_ButtonYes") || name.Contains("HUD_Gadget_Background"))
            {
                // Names are matched with Contains, so any object whose name includes these strings
                // counts. Its parent must carry IsHUDElementPressed, or this line throws.
                m_UIInput.ActiveGameObject.transform.parent.gameObject.GetComponent<IsHUDElementPressed>().SetActiveState();
            }
        }
        else if (m_UIInput.CurrentInputState == InputState.eIS_Released)
        {
            //We got a released message, lets see what we have got now
            string name = m_UIInput.ActiveGameObject.name;

            //We have pressed Quit Button (Except when we are already in the Exit screen overlay)
            if (name.Contains("HUD_Quit"))
            {
                // Quit is ignored while the overlay is up, so a second tap neither replays the
                // title music nor pauses again.
                if (!m_ExitScreen.activeSelf)
                {
                    m_UIInput.CurrentInputState = InputState.eIS_None;
                    m_UIInput.ActiveGameObject.transform.parent.gameObject.GetComponent<IsHUDElementPressed>().SetInactiveState();
                    m_ExitScreen.SetActive(true);
					m_ExitText.SetActive (true);
					m_RestartText.SetActive (false);
                    BgSoundManager.GetInstance().PlayBG(BgSoundManager.GetInstance().m_Intro_TitleBgMusic_ac ,true);

                    GameGlobals.Get().preventInputs = true;
                    EnableDisablePlayerInput(false);
                }
            }
            else if (name.Contains("HUD_Restart"))
            {
                if (!m_ExitScreen.activeSelf)
                {
                    m_UIInput.CurrentInputState = InputState.eIS_None;
                    m_UIInput.ActiveGameObject.transform.parent.gameObject.GetComponent<IsHUDElementPressed>().SetInactiveState();
					// Restart opens the overlay only in PvB. In other modes the release just
					// resets the button's look.
					if(GameGlobals.Get ().PlayMode == GameGlobals.PlayModes.ePM_PvB) {
						m_UIInput.CurrentInputState = InputState.eIS_None;
						m_UIInput.ActiveGameObject.transform.parent.gameObject.GetComponent<IsHUDElementPressed>().SetInactiveState();
						m_ExitScreen.SetActive(true);
						m_ExitText.SetActive (false);
						m_RestartText.SetActive (true);
                        BgSoundManager.GetInstance().PlayBG(BgSoundManager.GetInstance().m_Intro_TitleBgMusic_ac ,true);

						GameGlobals.Get().preventInputs = true;
						EnableDisablePlayerInput(false);
					}
                }
            }
            
            //We have pressed Quit Exit, we should do what needs to be done
            if (name.Contains("HUD_GameInterrupt_ButtonNo"))
            {               
                m_UIInput.CurrentInputState = InputState.eIS_None;
                m_UIInput.ActiveGameObject.transform.parent.gameObject.GetComponent<IsHUDElementPressed>().SetInactiveState();
                GameGlobals.Get().preventInputs = false;
                m_ExitScreen.SetActive(false);
				m_ExitText.SetActive (false);
				m_RestartText.SetActive (false);
                BgSoundManager.GetInstance().PlayBG(BgSoundManager.GetInstance().m_CurrentIngameTrack_ac ,true);
                EnableDisablePlayerInput(true);
            }
            else if (name.Contains("HUD_GameInterrupt_ButtonYes"))
            {
                m_UIInput.CurrentInputState = InputState.eIS_None;
                m_UIInput.ActiveGameObject.transform.parent.gameObject.GetComponent<IsHUDElementPressed>().SetInactiveState();

                // In PvP, crystals are banked only if the match is Playing or Finished. If
                // Instance is null, no scene loads, but the preference below is still written.
                if(GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvP)
				{
                    if (MultiplayerGameManager.Instance != null)
                    {
						if(MultiplayerGameManager.Instance.State == MultiplayerGameManager.MultiplayerGameState.Playing ||
							MultiplayerGameManager.Instance.State == MultiplayerGameManager.MultiplayerGameState.Finished) {
							// Each Talvilia crystal counts double. For example, 3 Ixvoria plus 2
							// Talvilia adds 3 + 4 = 7 to both stat slots 2 and 3.
							GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsCollected_Total] += GameGlobals.Get().player1Script.GetComponent<Player>().m_objectiveStats.IxvoriaCrystalCollected;
							GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsCollected_Total] += GameGlobals.Get().player1Script.GetComponent<Player>().m_objectiveStats.TalviliaCrystalCollected*2;
							
							GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total] += GameGlobals.Get().player1Script.GetComponent<Player>().m_objectiveStats.IxvoriaCrystalCollected;
							GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total] += GameGlobals.Get().player1Script.GetComponent<Player>().m_objectiveStats.TalviliaCrystalCollected*2;
						}

						if (MultiplayerGameManager.Authenticated) {
							MultiplayerGameManager.Instance.CleanUp();
						}
                        BgSoundManager.GetInstance().StopBg();
                        Application.LoadLevel ("loadScene");
                    }
				}
				else
				{
					// Outside PvP, the visible text decides what Yes means. The exit text banks
					// crystals and returns to the main menu, while the restart text reloads
					// without banking.
					if (m_ExitText.activeSelf) 
					{

						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsCollected_Total] += GameGlobals.Get().player1Script.GetComponent<Player>().m_objectiveStats.IxvoriaCrystalCollected;
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsCollected_Total] += GameGlobals.Get().player1Script.GetComponent<Player>().m_objectiveStats.TalviliaCrystalCollected*2;
						
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total] += GameGlobals.Get().player1Script.GetComponent<Player>().m_objectiveStats.IxvoriaCrystalCollected;
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total] += GameGlobals.Get().player1Script.GetComponent<Player>().m_objectiveStats.TalviliaCrystalCollected*2;

                        // These flags are read after loadScene so that the load ends on the main
                        // menu.
                        MainMenuScreenSwitcher.gotoScreen = UIHelper.ScreenList.MainMenu;
                        GameGlobals.Get().loadMainMenu = true;
                        // This match's unused assets are released and memory collected before the
                        // next scene loads.
                        Resources.UnloadUnusedAssets();
                        System.GC.Collect();

                        BgSoundManager.GetInstance().StopBg();
                        Application.LoadLevel ("loadScene");
						
					} else if (m_RestartText.activeSelf) 
					{
                        Resources.UnloadUnusedAssets();
                        System.GC.Collect();
                        Application.LoadLevel ("loadScene");
					}
				}

                // Written on every Yes, whichever branch ran above; the stats are saved too, since the
                // menu reloads them from the saved data.
                GameGlobals.Get().playerDataHandlerRef.SaveData();
                PlayerPrefs.SetInt("CurrentCharInUI", 3);
                PlayerPrefs.Save();
            }

            //We have touched a gadget icon, we should be using the Gadgets for the player
            if (name.Contains("HUD_Gadget_Background") && m_Start == true)
            {
                if (m_ExitScreen.activeSelf == false)
                {
                    m_UIInput.CurrentInputState = InputState.eIS_None;

                    m_UIInput.ActiveGameObject.transform.parent.gameObject.GetComponent<IsHUDElementPressed>().SetInactiveState();

                    //Get the gadget component and select the update gadget
                    if (m_UIInput.ActiveGameObject.transform.parent.parent.name.Contains("1"))
                    {
                        gameObject.GetComponent<HUD_Gadgets>().LaunchGadget(0);
                    }
                    else if (m_UIInput.ActiveGameObject.transform.parent.parent.name.Contains("2"))
                    {
                        gameObject.GetComponent<HUD_Gadgets>().LaunchGadget(1);
                    }
                    else if (m_UIInput.ActiveGameObject.transform.parent.parent.name.Contains("3"))
                    {
                        gameObject.GetComponent<HUD_Gadgets>().LaunchGadget(2);
                    }
                }
            }
        }
    }

    //!Function to update (or reset) the items to default (off) values
    /*!
    To update the buttons which we have turned on, we need to set these back to the default (unpressed) state. The
    script used to do this is IsHUDElementPressed, We are using the InActive GameObject from the UIInputHandler
    class to get to the last pressed GameObject and reset it
    */
    void ResetActives()
    {
        // The pressed-look component is looked for on the parent first, then the grandparent. If
        // neither has it, nothing changes, and the parent must exist.
        if (m_UIInput.InActiveGameObject != null)
        {
            if (m_UIInput.InActiveGameObject.transform.parent.gameObject.GetComponent<IsHUDElementPressed>() != null)
            {
                m_UIInput.InActiveGameObject.transform.parent.gameObject.GetComponent<IsHUDElementPressed>().SetInactiveState();
            }
            else if (m_UIInput.InActiveGameObject.transform.parent.parent.gameObject.GetComponent<IsHUDElementPressed>() != null)
            {
                m_UIInput.InActiveGameObject.transform.parent.parent.gameObject.GetComponent<IsHUDElementPressed>().SetInactiveState();
            }
        }
    }

    //!Use this to arrange objects depending on the screen resoltion
    /*!
    To arrange the GUI objects, we could use the screen edges computed in Start.
    */
    void ArrangeItems()
    {
        //Set to Left side
        for (int i = 0; i < m_ObjectsToSnapLeft.Length; i++)
        {
        }
    }
}
