/*
 * Lets the player set an account email and password through immediate-mode GUI fields that are
 * drawn only between StartTransition and EndTransition. OnEnable subscribes OnConfirmDetails to
 * server messages and EndTransition unsubscribes it. On SUBMIT, the email must match a regex and
 * the password must be non-empty before UpdateSettings sends both values. When the ManageSettings
 * reply arrives, the values are written to PlayerPrefs only if the result is 1. Update shows the
 * change-username button while the user name contains "GUEST".
 */
using UnityEngine;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using System.Text.RegularExpressions;

public class ManageAccount : ScreenManager {

    public GUIStyle skin;
    public string email;
    public string password;
	
	private NetworkMain sfs;

    public bool isGUIfieldsRequired;

    private TextMesh m_InfoText;
    public TextMesh m_FeedbackText;
    private bool m_EnableHack;
    private float m_HackDeActiveTime;

    public GameObject m_ChangeUserNameButton;

	/// <summary>
	/// The email starts as placeholder text and is replaced only by a saved email that is still
	/// non-empty after trimming.
	/// </summary>
	void Start () {
        email = "EMAIL ADDRESS";
        password = PlayerPrefs.GetString("password");
        string savedEmail = PlayerPrefs.GetString("email").Trim();
        if (savedEmail !=null && savedEmail != string.Empty)
        {
            email = savedEmail;
        }
        m_EnableHack = false;
	}
	private void OnEnable()
	{
        sfs = NetworkMain.Get();
        if (sfs != null)
            sfs.AddMessageListener(OnConfirmDetails);

        m_FeedbackText.text = string.Empty;
	}

    void Update()
    {
        if (sfs != null)
        {
            // Contains is case-sensitive, so a name like "guest1" keeps the button hidden.
            if (sfs.userName.Contains("GUEST"))
            {
                m_ChangeUserNameButton.SetActive(true);
            }
            else
            {
                m_ChangeUserNameButton.SetActive(false);
            }
        }
    }

    // Get callback of ManageSettings
    void OnConfirmDetails(BaseEvent evt)
    {

        string commandName = (string)evt.Params["cmd"];
        ISFSObject receivedObj = (ISFSObject)evt.Params["params"];

        // Matching is by substring, so any command name containing "ManageSettings" takes this
        // branch.
        if (commandName.Contains("ManageSettings"))
        {
            if (receivedObj.GetInt("result") == 1)
            {
                // Stores the field values as they are when the reply arrives.
                PlayerPrefs.SetString("password", password);
                PlayerPrefs.SetString("email", email);

                PlayerPrefs.Save();
            }
            else
            {
                m_FeedbackText.text = "Account Details Update Failed";
            }

            // On success this reveals the "Account Details Updated" text that OnClick set before
            // sending; on failure that text has just been replaced.
            m_FeedbackText.gameObject.SetActive(true);
        }
        else if (commandName.Contains("ChangeUserName"))
        {
            if (receivedObj.GetInt("result") == 1)
            {
            }
            else if (receivedObj.GetInt("result") == -1)
            {
            }
        }
    }
	public void OnClick( Transform button  )
	{
		
		if( button.name == "SUBMIT" )
		{
            // Hides earlier feedback; the success message is shown only once the server replies.
            m_FeedbackText.gameObject.SetActive(false);
			if( isValidEmail( email ) )
			{
                // Only the empty string is rejected, so a password of spaces passes.
                if (password != string.Empty)
                {
                    m_FeedbackText.text = "Account Details Updated";
                    sfs.UpdateSettings(password,email);
                }
                else
                {
                    m_FeedbackText.text = "Please enter a valid password";
                    m_FeedbackText.gameObject.SetActive(true);
                }
			}
			else
			{
                m_FeedbackText.text = "Invalid E-mail id entered";
                m_FeedbackText.gameObject.SetActive(true);
			}
		} 
        else if (button.name == "CHANGE_USERNAME")
        {
            UIHelper.Instance.GoTo(UIHelper.ScreenList.ChangeUsernamePopUp);
        }

	}
	
	bool isValidEmail(string text )
	{
		string MatchEmailPattern =
	          @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
	          @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
	          @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
     	Regex rx = new Regex( MatchEmailPattern );

	    return rx.IsMatch( email );
	}
	
	void OnGUI()
	{
		if( isGUIfieldsRequired )
		{
			
			float posL = -(Screen.height/(Screen.height*3.2f));
			Matrix4x4 oldGUIMatrix = GUI.matrix;
			Vector3 posO = UIHelper.Instance.m_InitialCamPosition;
			GUI.skin.settings.cursorColor = Color.black;
			
			email = GUI.TextField( GUIHelper.screenRect( new Rect( 0.2f,0.32f,0.66f,0.12f ), true  ), email,  skin  );
            password = GUI.PasswordField(GUIHelper.screenRect(new Rect(0.2f, 0.42f, 0.66f, 0.12f), true), password, '*', skin);
			
			// Input is cut back each frame after editing, so pasted text keeps at most 30 email
			// and 15 password characters.
			if(email.Length >30)
			{
                email = email.Remove(30);
			}
			if( password.Length >15 )
			{
				password = password.Remove( 15 );
			}
			
			GUI.matrix = oldGUIMatrix;
		}
	}
	
	public void StartTransition( )
	{
        ScreenManager.Instance.Title.text = "MANAGE ACCOUNT";
		isGUIfieldsRequired = true;
        // The float is compared exactly, so any y other than 5 starts a one-second iTween move to
        // (0,5,0).
        if (RotateAroundObj.Instance.lookAtTarget.position.y != 5)
        {
            iTween.MoveTo(RotateAroundObj.Instance.lookAtTarget.gameObject, new Vector3(0f, 5f, 0f), 1f);
        }

        // The info text is looked up by object name on every transition.
        m_InfoText = GameObject.Find("ManageAcount_InfoText").GetComponent<TextMesh>();

        if (m_InfoText != null)
        {
            m_InfoText.text = "Email address and password would be required if you'd like to\naccess your profile in multiple devices. Your email address\nwill also be used in case you forget your password";
        }
	}
    public void EndTransition( )
    {
		isGUIfieldsRequired = false;
        // Unsubscribes the listener added in OnEnable so replies stop reaching this screen after
        // it closes.
        sfs.RemoveMessageListener(OnConfirmDetails);
    }

    private void OnDisable()
    {
        m_FeedbackText.gameObject.SetActive(false);
    }
}
