/*
 * Account screen. Start lays out the Update and Logout buttons, three input fields and a username
 * label, plus the base class's back button. Logout forces offline mode, asks NetworkMain to log
 * out and returns to the main menu. Update only logs.
 */
using UnityEngine;

public class ManageAccountScreen : MenuScreens
{
	// Define all buttons on this screen
	public Buttons m_Update = new Buttons();
	public Buttons m_Logout = new Buttons();

	public TextFields m_EMail =  new TextFields();
	public PasswordFields m_NewPassword = new PasswordFields();
	public PasswordFields m_RePassword = new PasswordFields();

	public Label m_Username = new Label();
	
    public override void Start()
    {
		base.Start();
        screentype = GUIHelper.ScreenList.ManageAccount;
		// Add and configure all the defined buttons
		AddButtons();
		AddTextFields();
		AddLabels();
    }

	private void AddButtons()
	{
		// Layer 0*************************************
		m_Update.Definedrect = new Rect(0.75f, 0.75f, 0.25f, 0.2f);
		m_Update.Name = "UPDATE";
		m_Update.type = Buttons.ButtonType.ManageAccount_Update;

		m_Logout.Definedrect = new Rect(0.5f, 0.75f, 0.25f, 0.2f);
		m_Logout.Name = "LOGOUT";
		m_Logout.type = Buttons.ButtonType.ManageAccount_Logout;

		// This is called before Update and Logout join the list, so the base class's subscription
		// loop hooks only the back button. The loop below then subscribes all three buttons to
		// this class's handler, where Back_Button falls to default and does nothing.
		AddBackButton();
		// Layer 0 was added
		buttons.Add(m_Update);
		buttons.Add(m_Logout);

		// Subscribe all the available buttons on this screen to OnButtonPress
		foreach(Buttons button in buttons)
		{
			button.onTouched += OnButtonPress;
		}
	}

	private void AddTextFields()
	{
        // The three fields share x 0.4 and width 0.4 and are spaced 0.1 apart vertically (0.25,
        // 0.35, 0.45).
        m_EMail.Definedrect = new Rect(0.4f, 0.25f, 0.4f, 0.05f);
        m_EMail.Name = "E-Mail";

		m_NewPassword.Definedrect = new Rect(0.4f, 0.35f, 0.4f, 0.05f);
		m_NewPassword.Name = "New Password";

		m_RePassword.Definedrect = new Rect(0.4f, 0.45f, 0.4f, 0.05f);
		m_RePassword.Name = "Re-Enter Password";

		textfields.Add(m_EMail);
		textfields.Add(m_NewPassword);
		textfields.Add(m_RePassword);
	}

    private void AddLabels()
    {
        m_Username.Definedrect = new Rect(0.45f, 0.2f, 0.4f, 0.05f);
        m_Username.Name = "USERNAME";

        labels.Add(m_Username);
    }
	private void OnButtonPress(Buttons button)
	{
		switch(button.type)
		{
		case Buttons.ButtonType.ManageAccount_Update: 
            Debug.Log("ManageAcountScreen: Update button is pressed..");
			break;
        case Buttons.ButtonType.ManageAccount_Logout:
            // OfflineMode is set before the switch, so the main menu's Start and Update disable
            // its online-only buttons from its first frame.
            NetworkMain.Get().OfflineMode = true;
            NetworkMain.Get().Logout();
            GUIHelper.SwitchScreenTo(GUIHelper.ScreenList.MainMenu, gameObject);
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
