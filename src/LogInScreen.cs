/*
 * Runs a login screen for a guest or a returning player. Start either loads stored username and
 * password from PlayerPrefs and hides the entry field, or makes a "guest" name and random
 * password. While isTextboxRequired is set, OnGUI draws a username field and keeps its text
 * alphanumeric, uppercase and at most 15 characters. OnClick routes buttons to sign-in, Facebook
 * login, an info toggle or the sign-in screen. Facebook Graph results land in completionHandler,
 * which stores the name in PlayerPrefs. StartTransition and EndTransition turn the text field on
 * and off and fade the LOGIN element.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System;
using P31RestKit;



public class LogInScreen : ScreenManager
{
	public Rect pos;
	public Rect pos2;

	public string username;
	public bool enterPassword;

	public GUIStyle skin;
	public GameObject m_infoText;
	public TextMesh m_LoginHeaderTxt;
	public TextMesh m_UserNameText;
	private Button buttonLogin;

	public GameObject buttonFaceBook;

	bool inTransition = false;
	bool facebookLogin_success;
	private bool isTextboxRequired = true;
	public bool testingFlag;
	public string FriendSelectorTitle = string.Empty;
	/// <summary>
	/// Fields named FriendSelector are not read in this class.
	/// </summary>
	public string FriendSelectorMessage = "PLAY THIS AWSOME IXVORIA GAME";
	public string FriendSelectorFilters = "[\"all\",\"app_users\",\"app_non_users\"]";
	public string FriendSelectorData = "{}";
	public string FriendSelectorExcludeIds = string.Empty;
	public string FriendSelectorMax = string.Empty;


	private string password = string.Empty;
	public TextMesh[] textColorToChange;

	private bool m_EnableHack = false;
	private float m_HackDeActiveTime = 0;

	/// <summary>
	/// Cryptographic source used only by RandomPassLetter.
	/// </summary>
	private static readonly RandomNumberGenerator passwordRng = new RNGCryptoServiceProvider();

	// Use this for initialization
	private bool isEmpty = false;
	void Start()
	{
		// These assignments come before the testingFlag branch, so they hold even when that branch
		// returns early.
		isEmpty = false;
		m_EnableHack = false;
		enterPassword = false;
		isTextboxRequired = true;

		ChildUIElements = GetComponentsInChildren<Transform>(true);

		buttonLogin = GameObject.Find("LOGIN").GetComponent<Button>();

		m_infoText.SetActive(false);

		Color tempColor = Overlay.GetComponent<Renderer>().material.color;
		tempColor.a = 0.2f;
		Overlay.GetComponent<Renderer>().material.color = tempColor;

		facebookLogin_success = false;
		fbId = string.Empty;
		// In testing mode the method returns here, so the info text and textColorToChange colors
		// are never set.
		if (testingFlag)
		{

			//for manual debugging and assign dummy user and password string.
			username = "guest" + GenerateId();
			password = GeneratePass();
			return;
		}
		else
		{
			//Read the stored player prefs values
			//if no username is stored then read the automatically generated one.
			string prefsUsername = PlayerPrefs.GetString("username").Trim().ToUpper();
			if (prefsUsername != null && prefsUsername != string.Empty)
			{
				username = PlayerPrefs.GetString("username");
				password = PlayerPrefs.GetString("password");
				// With saved credentials the text field is hidden and the LOGIN Button component
				// is disabled.
				isTextboxRequired = false;

				buttonLogin.enabled = false;
			}
			else
			{
				username = "guest" + GenerateId();
				password = GeneratePass();
			}
		}
		m_infoText.GetComponent<TextMesh>().text = "You will be known among your friends and competitors by this username. Your username cannot be changed " +
			"\nonce chosen and entered.You can secure and link your account and content to other devices by updating " +
				"\nyour Email ID and password within OPTIONS > MANAGE ACCOUNT.";

		foreach (TextMesh text in textColorToChange)
		{
			text.GetComponent<Renderer>().material.color = Color.white;
		}


	}

	void OnEnable()
	{
		// Resets the sign-in flag and the field's rect each time the screen is enabled.
		hack_loginClicked = false;

		pos = new Rect(0.18f, 0.38f, 0.6f, 0.15f);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Once set, OnGUI stops drawing the username field.
			ExitScreen.Instance.m_ShowHack = true;
		}
	}

	void InvitePopUp()
	{
		var arguments = new Dictionary<string, string>()
		{
			{"app_id","YOUR_FACEBOOK_APP_ID"},
			{"message","Ixvoria 3 The Game"}
		};
		FacebookAndroid.showDialog("apprequests", arguments);
	}

	bool hack_loginClicked = false;

	void OnGUI()
	{
		if (ExitScreen.Instance.m_ShowHack)
		{
			return;
		}
		if (isTextboxRequired)
		{
			Matrix4x4 backup = GUI.matrix;
			
			float ratio = -(Screen.height / (Screen.height * 3.2f));
			Vector3 temp = UIHelper.Instance.m_InitialCamPosition;
			GUI.skin.settings.cursorColor = Color.black;
			bool found = false;
			// Removes each character that is not an ASCII letter or digit.
			for (int i = 0; i < username.Length; i++)
			{
				if ((username[i] >= '0' && username[i] <= '9') ||
				    (username[i] >= 'A' && username[i] <= 'Z') ||
				    (username[i] >= 'a' && username[i] <= 'z'))
					continue;
				found = true;
				username = username.Remove(i, 1);
			}
			// If a character was removed this frame, the field's return value is thrown away so
			// the cleaned string stands; the user's keystroke takes effect on a later frame.
			if (!found)
				username = GUI.TextField(GUIHelper.screenRect(pos, true), username, skin);
			else
				GUI.TextField(GUIHelper.screenRect(pos, true), username, skin);
			username = username.Trim().ToUpper();

			// For example, a 20-character entry keeps its first 15 characters.
			if(username.Length>15)
				username = username.Remove(15);

			GUI.matrix = backup;// must set the GUI matrix back so GUI draws back in 1:1 mode
		}
		float windowX = 5;
		float windowY =5;
		float width = (Screen.width >= 800 || Screen.height >= 800) ? 320 : 160;
		float buttonHeight = (Screen.width >= 800 || Screen.height >= 800) ? 70 : 30;
		float distance = buttonHeight + 10;
	}

	public void OnClick(Transform button)
	{
		switch (button.name)
		{
		case "SIGNIN":
			hack_loginClicked = true;
			enterPassword = false;
			m_UserNameText.text = string.Empty;
			// A stored ShowTutorial of 1 sends the player to the tutorial; any other value goes to
			// the main menu.
			if (PlayerPrefs.GetInt("ShowTutorial") == 1)
				UIHelper.Instance.GoTo(UIHelper.ScreenList.Tutorial);
			else
				UIHelper.Instance.GoTo(UIHelper.ScreenList.MainMenu);
			break;
		case "FACEBOOK":
			// Sets the listener's root name to "Login" before asking for the publish_stream, email
			// and user_birthday permissions.
			FacebookEventListener.rootName = "Login";
			FacebookAndroid.loginWithRequestedPermissions(new string[]{
				"publish_stream",
				"email",
				"user_birthday"
			});
			break;
		case "MAIL":
			break;
		case "INFO":
			// Toggles the explanatory text on each press.
			if (m_infoText.activeSelf)
				m_infoText.SetActive(false);
			else
				m_infoText.SetActive(true);
			break;
		case "LOGIN":
			UIHelper.Instance.GoTo(UIHelper.ScreenList.SignInScreen);
			break;
		}
	}

	private string fbId;
	private string fbName;
	private string fbEmailId;

	void getDetails()
	{
		Debug.Log("Login sucess");
		// Asks the Graph API for name, id and email, with completionHandler as the callback.
		Facebook.instance.graphRequest("me?fields=name,id,email", completionHandler);
	}

	void completionHandler(string error, object result)
	{
		// Either an error or a null result only logs; otherwise id and name are read from the
		// result dictionary, and email is not read.
		if (error != null || result == null)
		{
			Debug.LogError(error);
		}
		else
		{
			Prime31.Utils.logObject(result);
			var dict = result as IDictionary<string, object>;
			fbId = dict["id"].ToString();
			fbName = dict["name"].ToString();
			if (m_LoginHeaderTxt != null)
				m_LoginHeaderTxt.text = "Welcome " + fbName + " ! Choose your unique gamertag to continue...";
			Debug.Log("fbId -------->" + fbId);
			Debug.Log("fbName ------>" + fbName);
			facebookLogin_success = true;
			// Saves the name under "fbusername" and flushes PlayerPrefs at once.
			PlayerPrefs.SetString("fbusername", fbName);
			PlayerPrefs.Save();
		}
	}

	void GetFriendsList(string error, object result)
	{
		if (error != null && result != null)
		{
			Debug.LogError(error);
		}
		else
		{
			var dictFriends = result as IDictionary<string, object>;
		}
	}

	string GenerateId()
	{
		// Multiplies (byte + 1) over all 16 GUID bytes, subtracts the current millisecond, and
		// takes the first ten digits of the absolute value.
		long i = 1;
		foreach (byte b in Guid.NewGuid().ToByteArray())
		{
			i *= ((int)b + 1);
		}
		return ((long)Mathf.Abs((float)(i - DateTime.Now.Millisecond))).ToString().Substring(0, 10);
	}

	char RandomPassLetter()
	{
		// Rejection sampling: 234 is 9 * 26, so bytes 0 to 233 spread evenly over the 26 letters,
		// and higher bytes are drawn again.
		byte[] data = new byte[1];
		do
		{
			passwordRng.GetBytes(data);
		}
		while (data[0] >= 234);
		return (char)('A' + data[0] % 26);
	}

	string GeneratePass()
	{
		// The first ten characters of a GUID string are eight hex digits, a hyphen and one more
		// hex digit; the hyphen is replaced by one random uppercase letter, and this string is
		// what the method returns.
		string chars = Guid.NewGuid().ToString().Substring(0, 10).Replace('-', RandomPassLetter());
		char[] ch = chars.ToCharArray();
		ch[UnityEngine.Random.Range(0, ch.Length / 2)] = RandomPassLetter();
		ch[UnityEngine.Random.Range(ch.Length / 2, ch.Length)] = RandomPassLetter();
		return chars;
	}


	public void StartTransition()
	{
		// Shows the username field and fades LOGIN in from zero alpha over 0.3 seconds.
		isTextboxRequired = true;
		foreach (Transform childUIElement in ChildUIElements)
		{
			switch (childUIElement.name)
			{
			default:
				if (childUIElement.name == "LOGIN")
				{
					Color temp = childUIElement.GetComponent<Renderer>().material.color;
					temp.a = 0.0f;
					childUIElement.GetComponent<Renderer>().material.color = temp;
					iTween.FadeTo(childUIElement.gameObject, 1.0f, 0.3f);
				}
				break;
			}
		}
	}
	public void EndTransition()
	{
		// Hides the username field; LOGIN's alpha is set to zero straight away, so it vanishes at
		// once.
		isTextboxRequired = false;
		foreach (Transform childUIElement in ChildUIElements)
		{
			switch (childUIElement.name)
			{
				default:
					if (childUIElement.name == "LOGIN")
					{
						Color temp = childUIElement.GetComponent<Renderer>().material.color;
						temp.a = 0.0f;
						childUIElement.GetComponent<Renderer>().material.color = temp;
						iTween.FadeTo(childUIElement.gameObject, 0.0f, 0.3f);
					}
					break;
			}

		}
	}

	/// <summary>
	/// Hides the username field without fading anything.
	/// </summary>
	public void DisableGUI()
	{
		isTextboxRequired = false;
	}
}
