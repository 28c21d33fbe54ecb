/*
 * Settings screen with Manage Account and Credits buttons plus the back button. Update disables
 * Manage Account when offline or after a UDP init or connection failure, even while the screen is
 * inactive. Manage Account opens that screen and Credits only logs.
 */
using UnityEngine;

public class OptionsScreen : MenuScreens
{
    public Buttons m_ManageAccount = new Buttons();
	public Buttons m_Credits = new Buttons();

	
    public override void Start()
    {
        base.Start();
        screentype = GUIHelper.ScreenList.Option; 
		AddButtons();
    }

    private void AddButtons()
	{
		// Layer 0*************************************
        m_ManageAccount.Definedrect = new Rect(0f, 0.5f, 0.3f, 0.2f);
        m_ManageAccount.Name = "MANAGE ACCOUNT";
        m_ManageAccount.type = Buttons.ButtonType.Options_ManageAccount;

		m_Credits.Definedrect = new Rect(0.3f, 0.5f, 0.3f, 0.2f);
		m_Credits.Name = "CREDITS";
		m_Credits.type = Buttons.ButtonType.Options_Credits;

		// Layer 0 was added
        buttons.Add(m_ManageAccount);
		buttons.Add(m_Credits);

		// This runs after both buttons are in the list, so they are also subscribed to the base
		// class's handler. The loop below then also hooks the back button to this class's handler.
		// Each handler ignores the other's button types.
		AddBackButton();

		// Subscribe all the available buttons on this screen to OnButtonPress
		foreach(Buttons button in buttons)
		{
			button.onTouched += OnButtonPress;
		}
	}

    public override void Update()
    {
        base.Update();
        // Any other network state, such as one still in progress, leaves the button enabled.
        if (NetworkMain.Get().OfflineMode || (NetworkMain.Get().NetworkState == NetworkMain.NetworkStates.UDPINIT_FAILED) || (NetworkMain.Get().NetworkState == NetworkMain.NetworkStates.CONNECTION_FAILED))
        {
            m_ManageAccount.isActive = false;
        }
        else
        {
            m_ManageAccount.isActive = true;
        }
    }

	private void OnButtonPress(Buttons button)
	{
		switch(button.type)
		{
            case Buttons.ButtonType.Options_ManageAccount: 
                GUIHelper.SwitchScreenTo(GUIHelper.ScreenList.ManageAccount, gameObject);
                Debug.Log("Options Screen: Manage Account button clicked...");
                break;
            case Buttons.ButtonType.Options_Credits:
                Debug.Log("Options Screen: Credits button pressed");
                break;
			default:
				break;
		}
	}

    #region InherhitedMethods
    public override void Reset() 
    {
        ScreenLayer = 0;
        addToPrevScrList = true;
    }
	#endregion
}
