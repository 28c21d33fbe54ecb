/*
 * Runs the pre-match lobby, which shows the user, the opponent and a location image before loading
 * the next scene. Reset prepares it for the play mode: in ePM_PvB both characters are set and Play
 * is enabled at once. In ePM_PvP it starts a create or quick match and shows a waiting image.
 * Update then polls the network state to fill in the opponent, environment and location, or to
 * revert to waiting if the other user leaves.
 */
using UnityEngine;

public class LobbyScreen : MenuScreens
{
    public Buttons m_Play = new Buttons();
    public Sprite m_User = new Sprite();
    public Sprite m_Opponent = new Sprite();
    public Sprite m_Location = new Sprite();
    public Label m_infoLabel = new Label();
    public Label m_environment = new Label();

    /// <summary>
    /// LoadTextures sets this only when the environment maps to a location image. Reset, the other
    /// user leaving and the quick-match path all clear it, so Update loads the location again.
    /// </summary>
    private bool isLocationImagesLoaded = false;

    //Image Textures
    private Texture _ixvoria;
    private Texture _kaya;
    private Texture _waiting;

    private Texture _location;

    // Use this for initialization
    public override void Start()
    {
        base.Start();
        screentype = GUIHelper.ScreenList.LobbyScreen;
        


        ScreenTitle.Name = "Game Lobby:";

        m_infoLabel.Definedrect = new Rect(0.2f, 0.8f, 0.9f, 0.2f);
        m_infoLabel.Name = "Waiting for other player to join";
        labels.Add(m_infoLabel);

        m_environment.Definedrect = new Rect(0.4f, 0.7f, 0.9f, 0.2f);
        m_environment.Name = string.Empty;
        labels.Add(m_environment);

        if (GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvB)
            m_infoLabel.isVisible = false;

        AddSprites();
        AddButtons();

    }

    public override void Update()
    {
        base.Update();
        if (!isScreenActive)
            return;

        // This is copied every frame, so a location loaded later, or the waiting image Reset
        // assigns for quick matches, reaches the sprite with no further call.
        m_Location.texture = _location;
        if (GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvP)
        {
            // LOAD_LEVEL is when Play is enabled and the environment and opponent are shown.
            // Player2Model values other than the two characters leave the opponent texture
            // unchanged.
            if (NetworkMain.Get().NetworkState == NetworkMain.NetworkStates.LOAD_LEVEL)
            {
                m_Play.isActive = true;
                m_environment.Name = GameGlobals.Get().Environment.ToString();
                m_infoLabel.Name = string.Empty;
                if (GameGlobals.Get().Player2Model == GameGlobals.PlayerModel.ePM_Ixvoria)
                    m_Opponent.texture = _ixvoria;
                else if (GameGlobals.Get().Player2Model == GameGlobals.PlayerModel.ePM_Kaya)
                    m_Opponent.texture = _kaya;

                // Only quick matches load here, because Reset replaced _location with the waiting
                // image on that path. The flag limits this to one load, but an environment with no
                // matching case is retried every frame.
                if ((!isLocationImagesLoaded) && (GameGlobals.Get().MPMode == GameGlobals.MP_Modes.eMP_QuickMatch))
                {
                    LoadTextures();
                }
            }
            else if (NetworkMain.Get().NetworkState == NetworkMain.NetworkStates.OTHER_USER_EXITED_ROOM)
            {
                // Player2Model is set to ePM_MAX, which matches neither character, and the flag is
                // cleared so a quick match reloads the location for the next opponent.
                m_Play.isActive = false;
                m_environment.Name = string.Empty;
                GameGlobals.Get().Player2Model = GameGlobals.PlayerModel.ePM_MAX;
                m_Opponent.texture = _waiting;
                isLocationImagesLoaded = false;
            }

            //Adjustment
            if (m_Opponent.texture == _waiting)
                m_Opponent.Definedrect = new Rect(0.67f, 0.2f, 0.3f, 0.55f);
            else m_Opponent.Definedrect = new Rect(0.97f, 0.2f, -0.3f, 0.55f);
        }

    }

    private void AddButtons()
    {
        m_Play.Definedrect = new Rect(0.79f, 0.79f, 0.2f, 0.2f);
        m_Play.Name = "PLAY";
        m_Play.type = Buttons.ButtonType.LobbyScreen_Play;
        buttons.Add(m_Play);


        for (int j = 0; j < buttons.Count; j++)
        {
            buttons[j].onTouched += OnButtonPress;//Delegate Callback
        }

        AddBackButton();
        // In ePM_PvP, Play stays disabled until Update sees LOAD_LEVEL.
        if (GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvP)
            m_Play.isActive = false;

    }

    private void AddSprites()
    {
        m_User.Definedrect = new Rect(0.03f, 0.2f, 0.3f, 0.55f);
        // The opponent rect starts at x 0.97 with width -0.3, which covers the same span, 0.67 to
        // 0.97, that Update gives the waiting image with a positive width from 0.67.
        m_Opponent.Definedrect = new Rect(0.97f, 0.2f, -0.3f, 0.55f);
        m_Location.Definedrect = new Rect(0.365f, 0.2f, 0.27f, 0.24f);

        sprites.Add(m_User);
        sprites.Add(m_Opponent);
        sprites.Add(m_Location);
    }

    private void LoadTextures()
    {
        // All three character textures are loaded on every call, but _location is replaced and the
        // flag set only for the environments listed below.
        _ixvoria = Resources.Load("GUITextures/Ixvoria_Left") as Texture;
        _kaya = Resources.Load("GUITextures/Kaya_Left") as Texture;
        _waiting = Resources.Load("GUITextures/WaitingForPlayer") as Texture;
        switch (GameGlobals.Get().Environment)
        {
            //New City
            case GameGlobals.Environments.eE_NewMumbai_Track01:
            case GameGlobals.Environments.eE_NewMumbai_Track02:
            case GameGlobals.Environments.eE_Night:
                _location = Resources.Load("GUITextures/Location_NewCity") as Texture;
                isLocationImagesLoaded = true;
                break;
            //Old City
            case GameGlobals.Environments.eE_OldMumbai_Track01:
            case GameGlobals.Environments.eE_OldMumbai_Track02:
                _location = Resources.Load("GUITextures/Location_OldCity") as Texture;
                isLocationImagesLoaded = true;
                break;
            //Dockyard
            case GameGlobals.Environments.eE_Dockyard_Track01:
            case GameGlobals.Environments.eE_Dockyard_Track02:
                _location = Resources.Load("GUITextures/Location_Dockyard") as Texture;
                isLocationImagesLoaded = true;
                break;
            //Industrial
            case GameGlobals.Environments.eE_Industrial_Track01:
            case GameGlobals.Environments.eE_Industrial_Track02:
                _location = Resources.Load("GUITextures/Location_Industrial") as Texture;
                isLocationImagesLoaded = true;
                break;
        }
    }

    void OnButtonPress(Buttons button)
    {
        switch (button.type)
        {
            case Buttons.ButtonType.LobbyScreen_Play:
                {

                    //Unload unused resources
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();

                    Application.LoadLevel("loadScene");
                }
                break;

            default:
                Debug.Log("This button is not recognized...");
                break;
        }
    }

    public override void Reset()
    {
        ScreenLayer = 0;
        addToPrevScrList = true;

        m_environment.Name = string.Empty;

        // The flag is cleared before LoadTextures, which sets it again only for a mapped
        // environment.
        isLocationImagesLoaded = false;
        LoadTextures();

        if (GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvB)
        {
            m_infoLabel.isVisible = false;
            m_Play.isActive = true;
            // Any Player1Model other than ePM_Ixvoria, not only ePM_Kaya, gives the user Kaya and
            // the opponent Ixvoria.
            if (GameGlobals.Get().Player1Model == GameGlobals.PlayerModel.ePM_Ixvoria)
            {
                m_User.texture = _ixvoria;
                m_Opponent.texture = _kaya;
            }
            else 
            {
                m_User.texture = _kaya;
                m_Opponent.texture = _ixvoria;
            }
        }
        else if (GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvP)
        {
            m_Play.isActive = false;
            m_Opponent.texture = _waiting;

            // A created match keeps the location LoadTextures just picked from the current
            // Environment. A quick match swaps in the waiting image and clears the flag, and
            // Update loads the real location after LOAD_LEVEL.
            if (GameGlobals.Get().MPMode == GameGlobals.MP_Modes.eMP_CreateMatch)
            {
                NetworkMain.Get().CreateMatch();
            }
            else if (GameGlobals.Get().MPMode == GameGlobals.MP_Modes.eMP_QuickMatch)
            {
               _location = _waiting;
               isLocationImagesLoaded = false;
               NetworkMain.Get().QuickMatch();
            }

            if (GameGlobals.Get().Player1Model == GameGlobals.PlayerModel.ePM_Ixvoria)
                m_User.texture = _ixvoria;
            else if (GameGlobals.Get().Player1Model == GameGlobals.PlayerModel.ePM_Kaya)
                m_User.texture = _kaya;
        }
    }
}
