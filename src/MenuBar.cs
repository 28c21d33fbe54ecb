/*
 * Draws a top bar overlay: a panel, an online icon, the title, a coin label, a Store button and a
 * login button, on layer 1 and outside the back history. The login button changes role with the
 * network. With UDP init passed and not offline it reads USERNAME and opens Manage Account; after
 * a failure or in offline mode it reads LOGIN and opens the login screen. Start sets this up and
 * Update repeats it each active frame. OnGUI draws every element directly and shows or hides them
 * all together with isScreenActive.
 */
using UnityEngine;

public class MenuBar : PopUpWindow
{
    public Panel panelOnTop = new Panel();
    public Buttons storeButton = new Buttons();
    public Buttons loginButton = new Buttons();

    public Sprite Online = new Sprite();
    protected Texture m_OnlineIcon;

    public Label Coinlabel = new Label();
    public Label GameTitle = new Label();
    public override void Start()
    {
        base.Start();

        m_OnlineIcon = Resources.Load("GUITextures/Icon_Online") as Texture;

        Coinlabel.Definedrect = new Rect(0.65f, 0.023f, 0.1f, 0.10f);
        // Coinlabel starts with an empty Name and is not put in labels; only OnGUI below draws it.
        Coinlabel.Name = string.Empty;


        GameTitle.Definedrect = new Rect(0.33f, 0.023f, 0.35f, 0.10f);
        GameTitle.Name = "IXVORIA - THE GAME";
        labels.Add(GameTitle);
        Online.Definedrect = new Rect(0.28f, 0.025f, 0.05f, 0.05f);
        Online.texture = m_OnlineIcon;
        



        panelOnTop.Definedrect = new Rect(0f, 0f, 1f, 0.1f);

        storeButton.Definedrect = new Rect(0.85f, 0f, 0.15f, 0.1f);
        storeButton.Name = "STORE";
        storeButton.Stylize = true;
        // A texture is loaded only when no background is already set, so a texture assigned before
        // Start is kept. Normal and active both use Button_Store, so pressing shows no change of
        // texture.
        if (storeButton.style.normal.background == null)
        {
            storeButton.style.normal.background = (Texture2D)Resources.Load("GUITextures/Button_Store");
        }

        if (storeButton.style.active.background == null)
        {
            storeButton.style.active.background = (Texture2D)Resources.Load("GUITextures/Button_Store");
        }

        storeButton.style.normal.textColor = new Color(1f, 1f, 1f);
        storeButton.style.alignment = TextAnchor.MiddleCenter;
        storeButton.type = Buttons.ButtonType.Button_Store;

        // The rect runs from y -0.02 to 0.12, so it overhangs the 0.1-tall top panel on both
        // edges.
        loginButton.Definedrect = new Rect(0f, -0.02f, 0.27f, 0.14f);
        loginButton.Name = "LOGIN";

        // If the state is neither of these and the game is not offline (for example, still
        // connecting), neither branch runs and the button keeps the type it was created with.
        if ((NetworkMain.Get().NetworkState == NetworkMain.NetworkStates.UDPINIT_PASSED) && !NetworkMain.Get().OfflineMode)
        {
            loginButton.Name = "USERNAME";
            loginButton.type = Buttons.ButtonType.Options_ManageAccount;
        }
        else if ((NetworkMain.Get().NetworkState == NetworkMain.NetworkStates.UDPINIT_FAILED) || (NetworkMain.Get().NetworkState == NetworkMain.NetworkStates.CONNECTION_FAILED) || NetworkMain.Get().OfflineMode)
        {
            loginButton.Name = "LOGIN";
            loginButton.type = Buttons.ButtonType.Button_Login;
        }

        // Both buttons share one handler that dispatches on type, so the login button's target
        // follows whatever type Update last assigned.
        loginButton.onTouched += OnButtonPress;
        storeButton.onTouched += OnButtonPress;
    }

    public override void Update()
    {
        base.Update();

        if (!isScreenActive)
        {
            return;
        }

        // Like Start, this checks the network state as well as OfflineMode, so the button's role
        // follows the connection; while it is still in progress the button keeps its role.
        if ((NetworkMain.Get().NetworkState == NetworkMain.NetworkStates.UDPINIT_PASSED) && !NetworkMain.Get().OfflineMode)
        {
            loginButton.Name = "USERNAME";
            loginButton.type = Buttons.ButtonType.Options_ManageAccount;
        }
        else if ((NetworkMain.Get().NetworkState == NetworkMain.NetworkStates.UDPINIT_FAILED) || (NetworkMain.Get().NetworkState == NetworkMain.NetworkStates.CONNECTION_FAILED) || NetworkMain.Get().OfflineMode)
        {
            loginButton.Name = "LOGIN";
            loginButton.type = Buttons.ButtonType.Button_Login;
        }
    }

    public void OnGUI()
    {
        if (!isScreenActive)
        {
            Online.isActive = false;
            panelOnTop.isActive = false;
            storeButton.isActive = false;
            Coinlabel.isActive = false;
            GameTitle.isActive = false;
            loginButton.isActive = false;
        }
        else
        {
            Online.isActive = true;
            panelOnTop.isActive = true;
            storeButton.isActive = true;
            Coinlabel.isActive = true;
            GameTitle.isActive = true;
            loginButton.isActive = true;
        }

        // If no skin is set, this logs an error and loads one from Resources; the loaded skin is
        // applied only from the next OnGUI call.
        if (customSkin)
        {
            GUI.skin = customSkin;
        }
        else
        {
            Debug.LogError("GUI Skin is not set in the inspector...");
            customSkin = Resources.Load("GUITextures/IxvoriaGuiSkin") as GUISkin;
        }

        // IMGUI draws in call order, so each later element lies on top of earlier ones. The online
        // icon is drawn before panelOnTop, whose rect covers it.
        Online.Draw();
        panelOnTop.Draw();
        storeButton.Draw();
        Coinlabel.Draw();
        GameTitle.Draw();
        loginButton.Draw();
    }

    private void OnButtonPress(Buttons button)
    {
        switch (button.type)
        {
            case Buttons.ButtonType.Button_Login:
                GUIHelper.SwitchScreenTo(GUIHelper.ScreenList.LogIn, gameObject);
                break;
            case Buttons.ButtonType.Button_Store:
                GUIHelper.SwitchScreenTo(GUIHelper.ScreenList.Store, gameObject);
                break;
            case Buttons.ButtonType.Options_ManageAccount:
                GUIHelper.SwitchScreenTo(GUIHelper.ScreenList.ManageAccount, gameObject);
                break;
        }
    }

    public override void Reset()
    {
        // Keeps the bar on layer 1 and out of the back history, matching PopUpWindow.Start.
        ScreenLayer = 1;
        addToPrevScrList = false;
    }
}
