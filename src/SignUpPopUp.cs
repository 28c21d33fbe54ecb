/*
 * Sign-up pop-up with a username field, a confirmation label and a SignUp button, plus the close
 * button from PopUpWindow. Pressing SignUp opens the change-password screen.
 */
using UnityEngine;

public class SignUpPopUp : PopUpWindow
{
	// Define all buttons on this pop-up
	public Buttons m_SignUp = new Buttons();
    public TextFields m_Username = new TextFields();
    public Label m_UsernameLabel = new Label();

    public override void Start()
    {
		base.Start();
        screentype = GUIHelper.ScreenList.SignUp;
        // Replaces the empty rect from the base class before the first OnGUI uses it.
        m_PopUpWindowSize = new Rect(0.14f, 0.13f, 0.8f, 0.58f);
		// Add and configure all the defined buttons
		AddButtons();
        AddTextFields();
        AddLabels();
    }

	////////////////////////////////////////////////////////////////////////////////////
	private void AddButtons()
	{
		m_SignUp.Definedrect = new Rect(0.25f, 0.35f, 0.3f, 0.2f);
        m_SignUp.type = Buttons.ButtonType.SignUpScreen_SignUp;
        m_SignUp.Name = "SignUp";

		buttons.Add(m_SignUp);

		// Subscribe all the available buttons on this screen to OnButtonPress
		foreach(Buttons button in buttons)
		{
			button.onTouched += OnButtonPress;
		}

        // Added after the loop above, so the close button reaches only PopUpWindow's handler and
        // never this class's default branch, which logs unregistered types.
        AddCloseButton();
	}

    private void AddTextFields()
    {
        m_Username.Definedrect = new Rect(0.25f, 0.18f, 0.3f, 0.06f);
        m_Username.Name = "USERNAME";

        textfields.Add(m_Username);
    }

    private void AddLabels()
    {
        m_UsernameLabel.Definedrect = new Rect(0.25f, 0.29f, 0.5f, 0.5f);
        m_UsernameLabel.Name = "Is USERNAME correct?";

        labels.Add(m_UsernameLabel);
    }
	private void OnButtonPress(Buttons button)
	{
		switch(button.type)
		{
        case Buttons.ButtonType.SignUpScreen_SignUp:
            GUIHelper.SwitchScreenTo(GUIHelper.ScreenList.ChangePassword, gameObject);
            Debug.Log("SignUpScreen: SignUp button pressed");
            break;
    
		default:
            Debug.Log("Button type is not registered....");
			break;
		}
	}

	#region InherhitedMethods
	public override void Reset() 
	{
        // Restores the pop-up settings from PopUpWindow.Start: layer 1 and no back-history entry.
        ScreenLayer = 1;
        addToPrevScrList = false;
	}
	#endregion
}
