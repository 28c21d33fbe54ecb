/*
 * Shows a store screen with four koin purchase buttons and a back button. Start sets the screen
 * type and builds the buttons, and each press is routed by its button type to OnButtonPress.
 */
using UnityEngine;

public class KoinsScreen : MenuScreens 
{
    public Buttons m_1Doller = new Buttons();
    public Buttons m_2Doller = new Buttons();
    public Buttons m_3Doller = new Buttons();
    public Buttons m_5Doller = new Buttons();

	// Use this for initialization
	public override void Start ()
    {
        base.Start();
        screentype = GUIHelper.ScreenList.Store_Koins;
        AddButtons();
	}

    private void AddButtons()
    {
        // The buttons form a 2 by 2 grid. The right column starts at 0.15 + 0.35 = 0.5 and the
        // lower row at 0.2 + 0.30 = 0.5, so the cells touch.
        float width = 0.35f;
        float height = 0.30f;

        m_1Doller.Definedrect = new Rect(0.15f, 0.2f, width, height);
        m_1Doller.Name = "500 KOINS";
        m_1Doller.type = Buttons.ButtonType.Koins_1Doller;

        m_2Doller.Definedrect = new Rect(0.5f, 0.2f, width, height);
        m_2Doller.Name = "1500 KOINS";
        m_2Doller.type = Buttons.ButtonType.Koins_2Doller;

        m_3Doller.Definedrect = new Rect(0.15f, 0.5f, width, height);
        m_3Doller.Name = "2000 KOINS";
        m_3Doller.type = Buttons.ButtonType.Koins_3Doller;

        m_5Doller.Definedrect = new Rect(0.50f, 0.5f, width, height);
        m_5Doller.Name = "5000 KOINS";
        m_5Doller.type = Buttons.ButtonType.Koins_5Doller;

        buttons.Add(m_1Doller);
        buttons.Add(m_2Doller);
        buttons.Add(m_3Doller);
        buttons.Add(m_5Doller);

        // Only the four buttons already added are subscribed. AddBackButton runs afterwards, so
        // anything it adds to buttons is not routed to this handler.
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].onTouched += OnButtonPress;//Delegate Callback
        }

        AddBackButton();
    }
    //Actions on pressing each button
    void OnButtonPress(Buttons button)
    {
        switch (button.type)
        {
            case Buttons.ButtonType.Koins_1Doller:
                break;

            case Buttons.ButtonType.Koins_2Doller:
                break;

            case Buttons.ButtonType.Koins_3Doller:
                break;

            case Buttons.ButtonType.Koins_5Doller:
                break;
        }
    }

    public override void Reset()
    {
        ScreenLayer = 0;
        addToPrevScrList = true;
    }
}
