/*
 * Base for pop-ups. Start puts the screen on layer 1, outside the back history, and fully
 * transparent until alpha rises. OnGUI applies the skin and alpha and opens a GUI.Window at
 * m_PopUpWindowSize, converted by GUIHelper.screenRect and titled with the screen type. DoWindow
 * then draws buttons, text fields, labels and panels inside the window. AddCloseButton adds a
 * close button whose press calls GUIHelper.GoBack.
 */
using UnityEngine;

public class PopUpWindow : BaseGameScreen
{
    public Rect m_PopUpWindowSize = new Rect();
    public Buttons m_CloseButton = new Buttons();
    protected Rect closeButtonPos = new Rect();
    
    public virtual void Start()
    {
        addToPrevScrList = false;
        isScreenActive = true;
        alpha = 0.0f;
        ScreenLayer = 1;
    }

    public void OnGUI()
    {
        // Set custom skin for the screen
        if (customSkin)
        {
            GUI.skin = customSkin;
        }
        else
        {
            Debug.LogError("GUI Skin is not set in the inspector...");
            customSkin = Resources.Load("GUITextures/IxvoriaGuiSkin") as GUISkin;
        }
        GUI.color = new Color(1f, 1f, 1f, alpha); 
        // Uses window ID 0 with DoWindow as its callback. The rect is recomputed from
        // m_PopUpWindowSize on every call, so a subclass that sets it in Start sees it used from
        // the next frame.
        GUI.Window(0, GUIHelper.screenRect(m_PopUpWindowSize, true), DoWindow, screentype.ToString());
    }
    public virtual void AddCloseButton()
    {
        Texture2D closeBtnNormal = (Texture2D)Resources.Load("GUITextures/Button_Close");
        Texture2D closeBtnSelected = (Texture2D)Resources.Load("GUITextures/Button_Close_Highlight");

        m_CloseButton.Definedrect = new Rect(0.75f, 0f, 0.05f, 0.06f);

        m_CloseButton.Stylize = true;

        if (m_CloseButton.style.normal.background == null)
        {
            m_CloseButton.style.normal.background = closeBtnNormal;
        }

        if (m_CloseButton.style.active.background == null)
        {
            m_CloseButton.style.active.background = closeBtnSelected;
        }

        m_CloseButton.type = Buttons.ButtonType.Close_Popup_Button;
        buttons.Add(m_CloseButton);

        // Subscribe all the available buttons on this screen to OnButtonPress
        foreach (Buttons button in buttons)
        {
            // Subscribes every button already in the list; this handler acts only on
            // Close_Popup_Button.
            button.onTouched += OnButtonPress;
        }

    }

    /// <summary>
    /// Unlike MenuScreens.DrawUIElements, this sets no parentActive, and panels are drawn last, on
    /// top of the other elements.
    /// </summary>
    void DoWindow(int windowID)
    {
        // Draw all the buttons Available.....
        foreach (Buttons btnObj in buttons)
        {
            btnObj.Draw();
        }
        // Draw Text Fields
        foreach (TextFields textfieldObj in textfields)
        {
            textfieldObj.Draw();
        }
        // Draw Labels
        foreach (Label labelObj in labels)
        {
            labelObj.Draw();
        }
        // Draw Panels
        foreach (Panel panel in Panels)
        {
            panel.Draw();
        }
    }

    private void OnButtonPress(Buttons button)
    {
        switch (button.type)
        {
            case Buttons.ButtonType.Close_Popup_Button:
                GUIHelper.GoBack(GUIHelper.currentActiveScreen, gameObject);
                break;
            default:
                break;
       }
    }
}
