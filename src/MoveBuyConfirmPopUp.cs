using UnityEngine;

/// <summary>
/// Confirmation pop-up opened from the Moves screen's Buy button.
/// </summary>
public class MoveBuyConfirmPopUp : PopUpWindow
{
    // Define all buttons on this pop-up
    public Buttons m_Buy = new Buttons();
    public Label m_Move = new Label();

    public override void Start()
    {
        base.Start();
        screentype = GUIHelper.ScreenList.Store_Moves_Buy_PopUp;
        // The window rect is in screen fractions: it covers 80% by 58% of the screen, starting 14%
        // from the left and 13% from the top.
        m_PopUpWindowSize = new Rect(0.14f, 0.13f, 0.8f, 0.58f);
        // Add and configure all the defined buttons
        AddButtons();
        AddLables();
    }

    ////////////////////////////////////////////////////////////////////////////////////
    private void AddButtons()
    {
        m_Buy.Definedrect = new Rect(0.30f, 0.40f, 0.2f, 0.2f);
        m_Buy.Name = "BUY";
        m_Buy.type = Buttons.ButtonType.BuyPopUp_Buy;

        buttons.Add(m_Buy);

        // Subscribe all the available buttons on this screen to OnButtonPress
        foreach (Buttons button in buttons)
        {
            button.onTouched += OnButtonPress;
        }

        // The close button is added after the loop above, so it is handled only by PopUpWindow's
        // handler.
        AddCloseButton();
    }

    private void AddLables()
    {

        m_Move.Definedrect = new Rect(0f, 0.35f, 0.6f, 0.05f);
        m_Move.Name = "WOULD YOU LIKE TO PURCHASE THIS ITEM?";

        labels.Add(m_Move);
    }
    private void OnButtonPress(Buttons button)
    {
        switch (button.type)
        {
            case Buttons.ButtonType.BuyPopUp_Buy:
                // Buy currently only closes the pop-up and returns to the Moves screen.
                GUIHelper.GoBack(GUIHelper.currentActiveScreen, gameObject);

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Pop-ups sit on layer 1 and stay out of the back history.
    /// </summary>
    public override void Reset()
    {
        // setting screen layer 1 for pop-ups
        ScreenLayer = 1;
        // Prev screen identification
        addToPrevScrList = false;
    }
}
