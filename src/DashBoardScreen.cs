/*
 * Drives the dashboard: three match buttons, level labels and a gadget panel. Start turns off the
 * two online buttons if the network state reports a failed UDP init or a failed connection, then
 * builds the controls. While the screen is active, Update overrides those flags every frame. Each
 * press records the play mode in GameGlobals, plus the multiplayer mode for online matches, before
 * switching to character selection.
 */
using UnityEngine;

public class DashBoardScreen : MenuScreens
{
     
    public Buttons m_OfflineMatch = new Buttons();
    public Buttons m_CreateMatch = new Buttons();
    public Buttons m_QuickMatch = new Buttons();

    public Label m_UserLevelNo = new Label();
    public Label m_UserLevelTitle = new Label();
    public Label m_LevelLabel = new Label();

    public Panel m_GadgetPanel = new Panel();

    public override void Start()
    {
        base.Start();
        screentype = GUIHelper.ScreenList.DashBoard;
        
        //UPD Checking. If UDP has been initialized, enable the buttons
        if ((NetworkMain.Get().NetworkState == NetworkMain.NetworkStates.UDPINIT_FAILED) ||
            (NetworkMain.Get().NetworkState == NetworkMain.NetworkStates.CONNECTION_FAILED))
        {
            // This only sets the first state; once the screen is active, Update overwrites both
            // flags every frame.
            m_CreateMatch.isActive = false;
            m_QuickMatch.isActive = false;
        }

        AddButtons();
        AddLabels();
        AddPanels();
    }

    public override void Update()
    {
        base.Update();
        // Network polling is skipped while the screen is inactive. When it is active, offline mode
        // forces both online buttons off; otherwise they follow ConnectedToServer.
        if (!isScreenActive)
            return;

        //Online match buttons are enabled only while connected to the server
        if (!NetworkMain.Get().OfflineMode)
            m_CreateMatch.isActive = m_QuickMatch.isActive = NetworkMain.Get().ConnectedToServer;
        else m_CreateMatch.isActive = m_QuickMatch.isActive = false;
    }

    private void AddButtons()
    {
        // The three buttons share one size and sit in a row. Each x is the previous x plus the
        // width (0.15 + 0.28 = 0.43, 0.43 + 0.28 = 0.71), so they sit edge to edge.
        float width = 0.28f;
        float height = 0.20f;

        m_OfflineMatch.Definedrect = new Rect(0.15f, 0.75f, width, height);
        m_OfflineMatch.Name = "OFFLINE MATCH";
        m_OfflineMatch.type = Buttons.ButtonType.DashBoard_OfflineMatch;

        m_CreateMatch.Definedrect = new Rect(0.43f, 0.75f, width, height);
        m_CreateMatch.Name = "CREATE MATCH";
        m_CreateMatch.type = Buttons.ButtonType.DashBoard_CreateMatch;

        m_QuickMatch.Definedrect = new Rect(0.71f, 0.75f, width, height);
        m_QuickMatch.Name = "QUICK MATCH";
        m_QuickMatch.type = Buttons.ButtonType.DashBoard_QuickMatch;

        buttons.Add(m_OfflineMatch);
        buttons.Add(m_CreateMatch);
        buttons.Add(m_QuickMatch);

        AddBackButton();
        

        // Subscribing happens after AddBackButton, so anything that call put in buttons is also
        // routed to OnButtonPress.
        for (int j = 0; j < buttons.Count; j++)
        {
            buttons[j].onTouched += OnButtonPress;//Delegate Callback
        }
    }

    private void AddLabels()
    {
        m_UserLevelNo.Definedrect = new Rect(0.55f, 0.25f, 0.5f, 0.5f);
        m_UserLevelNo.Name = "06";
        m_UserLevelNo.Stylize = true;
        m_UserLevelNo.fontSizeMultiplier = 5;

        m_UserLevelTitle.Definedrect = new Rect(0.73f, 0.27f, 0.15f, 0.51f);
        m_UserLevelTitle.Name = "NOVICE \nRUNNER";

        // This label has a zero-sized rect and no name, yet it is still added to labels.
        m_LevelLabel.Definedrect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);

        labels.Add(m_UserLevelNo);
        labels.Add(m_UserLevelTitle);
        labels.Add(m_LevelLabel);
    }

    private void AddPanels()
    {
        Panels.Add(m_GadgetPanel);
    }

    //Actions on pressing each button
    void OnButtonPress(Buttons button)
    {
        switch (button.type)
        {
            // The offline case sets ePM_PvB and leaves MPMode as it was. The two online cases set
            // ePM_PvP plus their MPMode, which LobbyScreen.Reset later reads to call CreateMatch
            // or QuickMatch.
            case Buttons.ButtonType.DashBoard_OfflineMatch:
                {
                    GameGlobals.Get().PlayMode = GameGlobals.PlayModes.ePM_PvB;
                    GUIHelper.SwitchScreenTo(GUIHelper.ScreenList.CharacterSelection, gameObject);
                }
                break;

            case Buttons.ButtonType.DashBoard_QuickMatch:
                {
                    GameGlobals.Get().PlayMode = GameGlobals.PlayModes.ePM_PvP;
                    GameGlobals.Get().MPMode = GameGlobals.MP_Modes.eMP_QuickMatch;
                    GUIHelper.SwitchScreenTo(GUIHelper.ScreenList.CharacterSelection, gameObject);
                }
                break;

            case Buttons.ButtonType.DashBoard_CreateMatch:
                {
                    GameGlobals.Get().PlayMode = GameGlobals.PlayModes.ePM_PvP;
                    GameGlobals.Get().MPMode = GameGlobals.MP_Modes.eMP_CreateMatch;
                    GUIHelper.SwitchScreenTo(GUIHelper.ScreenList.CharacterSelection, gameObject);
                }
                break;
        }
    }

    public override void Reset()
    {
        ScreenLayer = 0;
        addToPrevScrList = true;
    }
}
