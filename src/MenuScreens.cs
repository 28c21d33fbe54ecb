/*
 * Base for full-screen menus. Start makes the screen active on layer 0 and recorded in the back
 * history, with a full-screen poster background and a large white title. Each OnGUI enables or
 * disables the GUI to match isScreenActive and applies alpha. It then draws the background, every
 * element list and the title, in that order. AddBackButton adds a shared back button whose press
 * calls GUIHelper.GoBack, first leaving the PvP room when backing out of the lobby.
 */
using UnityEngine;

public class MenuScreens : BaseGameScreen
{
    protected Texture m_MenuBG;
    public Buttons m_BackButton = new Buttons();

    public Label ScreenTitle = new Label();

    protected Sprite BackGround = new Sprite();
    
    public virtual void Start()
    {
        isScreenActive = true;
        addToPrevScrList = true;
        // alpha starts at 0 and OnGUI writes it into GUI.color every frame, so the screen is drawn
        // fully transparent until alpha is raised.
        alpha = 0.0f;
        ScreenLayer = 0;

        BackGround.Definedrect = new Rect(0, 0, 1, 1);
        m_MenuBG = Resources.Load("GUITextures/Ixvoria3_Poster_512") as Texture;
        BackGround.texture = m_MenuBG;

        ScreenTitle.Definedrect = new Rect(0.25f,0.1f,0.5f,0.5f);
        ScreenTitle.Stylize = true;
        ScreenTitle.style.normal.textColor = Color.white;
        ScreenTitle.fontSizeMultiplier = 2;
    }

    public void OnGUI()
    {
        if (!isScreenActive)
        {
            // With GUI.enabled false, the controls drawn after it in this OnGUI call take no input
            // while the screen is inactive.
            GUI.enabled = false;
            BackGround.isActive = false; 
            ScreenTitle.isActive = false;
        }
        else
        {
            GUI.enabled = true;
            BackGround.isActive = true; 
            ScreenTitle.isActive = true;
        }

        GUI.color = new Color(1f, 1f, 1f, alpha);

        if (customSkin)
        {
            GUI.skin = customSkin;
        }
        else
        {
            Debug.LogError("GUI Skin is not set in the inspector...");
            customSkin = Resources.Load("GUITextures/IxvoriaGuiSkin") as GUISkin;
        }
        
        // The title is drawn last, so it lies above the background and all elements.
        BackGround.Draw();
        DrawUIElements();
        ScreenTitle.Draw();
    }

    /// <summary>
    /// Each element gets the screen's isScreenActive as parentActive just before drawing, so
    /// toggling the screen reaches every child on the next frame. The order of the lists sets
    /// stacking, with panels lowest and sprites highest.
    /// </summary>
    public void DrawUIElements()
    {
        // Draw Panels
        foreach (Panel panel in Panels)
        {
            panel.parentActive = isScreenActive;
            panel.Draw();
        }
        // Draw Buttons
        foreach (Buttons button in buttons)
        {
            button.parentActive = isScreenActive;
            button.Draw();
        }
        // Draw Selection Grid
        foreach (SelectionGrid selectionObj in selectiongrid)
        {
            selectionObj.parentActive = isScreenActive;
            selectionObj.Draw();
        }
        // Draw Radio Buttons
        foreach (RadioButtons radioObj in radiobuttons)
        {
            radioObj.parentActive = isScreenActive;
            radioObj.Draw();
        }
        // Draw Text Fields
        foreach (TextFields textfieldObj in textfields)
        {
            textfieldObj.parentActive = isScreenActive;
            textfieldObj.Draw();
        }
        // Draw Labels
        foreach (Label labelObj in labels)
        {
            labelObj.parentActive = isScreenActive;
            labelObj.Draw();
        }
        // Draw Scroll Lists
        foreach (ScrollList scrollObj in Scroll)
        {
            scrollObj.parentActive = isScreenActive;
            scrollObj.Draw();
        }
        // Draw Sprites
        foreach (Sprite sprtObj in sprites)
        {
            sprtObj.parentActive = isScreenActive;
            sprtObj.Draw();
        }

    }

    public void AddBackButton()
    {

        Texture2D backBtnNormal = (Texture2D)Resources.Load("GUITextures/Button_Back");
        Texture2D backBtnSelected = (Texture2D)Resources.Load("GUITextures/Button_Back_Highlight");

        // Each background texture is assigned only when empty, so a texture set before this call
        // is kept.
        if (m_BackButton.style.normal.background == null)
        {
            m_BackButton.style.normal.background = backBtnNormal;
        }

        if (m_BackButton.style.active.background == null)
        {
            m_BackButton.style.active.background = backBtnSelected;
        }

        // Go Back Screen(Back Button)
        m_BackButton.Definedrect = new Rect(0.01f, 0.84f, 0.15f, 0.15f);
        m_BackButton.Stylize = true;
        m_BackButton.useAspectRatio = false;
        m_BackButton.type = Buttons.ButtonType.Back_Button;

        buttons.Add(m_BackButton);

        // Subscribe all the available buttons on this screen to OnButtonPress
        foreach (Buttons button in buttons)
        {
            // Every button already in the list when this runs is subscribed here, not only the
            // back button. This handler acts only on Back_Button, so the extra subscriptions do
            // nothing here.
            button.onTouched += OnButtonPress;
        }

    }

    private void OnButtonPress(Buttons button)
    {
        switch (button.type)
        {
            case Buttons.ButtonType.Back_Button:

                // The network room is left before GoBack runs, and only for the lobby in PvP play
                // mode.
                if (GUIHelper.currentActiveScreen == GUIHelper.ScreenList.LobbyScreen && GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvP)
                {
                    NetworkMain.Get().LeaveRoom();
                }
                GUIHelper.GoBack(GUIHelper.currentActiveScreen, gameObject);
                break;
            default:
                break;

        }
    }

}
