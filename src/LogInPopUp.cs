/*
 * Runs the login popup: username and password fields, sign-in, sign-up and Facebook buttons, an
 * info label and a close button. Both sign-in paths call ConnectToServer, which starts the
 * connection, leaves offline mode and disables the three buttons; OnEnable enables them again when
 * the object is next enabled. Sign-up instead turns offline mode on and opens the sign-up screen.
 */
using UnityEngine;

public class LogInPopUp : PopUpWindow
{
    //The image of the FB Button
    Texture2D m_FBButtonImage;

    public Buttons m_SignIn = new Buttons();
    public Buttons m_SignUp = new Buttons();
    public Buttons m_SignInWithFaceBook = new Buttons();
    public TextFields m_Username = new TextFields();
    public PasswordFields m_Password = new PasswordFields();
    public Label m_info = new Label();


    public override void Start()
    {
        base.Start();
        screentype = GUIHelper.ScreenList.LogIn;

        m_info.Name = string.Empty;
        m_info.Definedrect = new Rect(0.47f, 0.57f, 0.8f, 0.2f);
        labels.Add(m_info);

        // The texture is loaded before AddButtons, which stores this reference in the Facebook
        // button's normal and active backgrounds. Loading it afterwards would leave those
        // backgrounds as they were.
        m_FBButtonImage = Resources.Load("GUITextures/Button_FB") as Texture2D;
        m_PopUpWindowSize = new Rect(0.14f, 0.13f, 0.8f, 0.8f);
        AddTextFields();
        AddButtons();
    }

    private void AddButtons()
    {
        m_SignIn.Definedrect = new Rect(0.48f, 0.4f, 0.25f, 0.15f);
        m_SignIn.Name = "SIGN IN";
        m_SignIn.type = Buttons.ButtonType.LogInPopUp_SignIn;

        m_SignUp.Definedrect = new Rect(0.25f, 0.6f, 0.30f, 0.2f);
        m_SignUp.Name = "SIGN UP";
        m_SignUp.type = Buttons.ButtonType.LogInPopUp_SignUp;

        m_SignInWithFaceBook.Definedrect = new Rect(0.04f, 0.33f, 0.3f, 0.13f);
        m_SignInWithFaceBook.Stylize = true;
        m_SignInWithFaceBook.style.normal.background = m_FBButtonImage;
        m_SignInWithFaceBook.style.active.background = m_FBButtonImage;
        m_SignInWithFaceBook.type = Buttons.ButtonType.LogInPopUp_FaceBookSignIn;


        buttons.Add(m_SignIn);
        buttons.Add(m_SignUp);
        buttons.Add(m_SignInWithFaceBook);

        // Subscribing happens before AddCloseButton, so anything that call adds to buttons is not
        // routed to this handler.
        for (int j = 0; j < buttons.Count; j++)
        {
            buttons[j].onTouched += OnButtonPress;//Delegate Callback
        }
        AddCloseButton();
    }

    //Add Username and password fields
    private void AddTextFields()
    {
        m_Username.Definedrect = new Rect(0.45f, 0.18f, 0.3f, 0.07f);
        m_Username.Name = "USERNAME";

        m_Password.Definedrect = new Rect(0.45f, 0.28f, 0.3f, 0.07f);
        m_Password.Name = "PASSWORD";

        textfields.Add(m_Username);
        textfields.Add(m_Password);
    }

    public void ConnectToServer()
    {
        NetworkMain.Get().ConnectToServer();
        NetworkMain.Get().OfflineMode = false;
        m_SignIn.isActive = false;
        m_SignUp.isActive = false;
        m_SignInWithFaceBook.isActive = false;
    }

    void OnEnable()
    {
        m_SignIn.isActive = true;
        m_SignUp.isActive = true;
        m_SignInWithFaceBook.isActive = true;
    }

    void OnButtonPress(Buttons button)
    {

        switch (button.type)
        {
            case Buttons.ButtonType.LogInPopUp_SignIn:
                {
                    ConnectToServer();
                    // Sign-in returns to the previous screen through GoBack, while the Facebook
                    // path switches straight to MainMenu.
                    GUIHelper.GoBack(GUIHelper.currentActiveScreen, gameObject);
                }
                break;

            case Buttons.ButtonType.LogInPopUp_SignUp:
                {
                    // Sign-up turns OfflineMode on instead of connecting, so
                    // DashBoardScreen.Update keeps its online buttons off until ConnectToServer
                    // runs.
                    NetworkMain.Get().OfflineMode = true;
                    GUIHelper.SwitchScreenTo(GUIHelper.ScreenList.SignUp, gameObject);
                }
                break;

            case Buttons.ButtonType.LogInPopUp_FaceBookSignIn:
                {
                    ConnectToServer();
                    GUIHelper.SwitchScreenTo(GUIHelper.ScreenList.MainMenu, gameObject);
                }
                break;

            default:
                Debug.Log("This button is not registered...");
                break;
        }
    }

    public override void Reset()
    {
        // This is the same layer and flag as ChangePasswordPopUp; the menu screens use 0 and true.
        ScreenLayer = 1;
        addToPrevScrList = false;
    }
}
