/*
 * Sign-in screen that draws username and password fields with immediate-mode GUI while
 * isGUIElemenetsNeeded is set. StartTransition sets that flag and EndTransition clears it. Each
 * OnGUI pass also cleans the typed username. OnClick goes to the forgot-password screen, and for
 * sign-in only raises hack_loginClicked.
 */
using UnityEngine;

public class SignInScreen : ScreenManager {

	public Rect m_UsernamePos;
	public Rect m_PasswordPos;
	public GUIStyle style;

	private string username;
	private string password;
	private bool inTransition = false;
	private TextMesh infoTxt;
	public bool isGUIElemenetsNeeded = false;

	bool m_EnableHack = false;
	float m_HackDeActiveTime = 0;
	bool  hack_loginClicked = false;

	// Use this for initialization
	void Start () {
		infoTxt = GameObject.Find("SignIn_InfoText").GetComponent<TextMesh>();
		hack_loginClicked = false;
		m_EnableHack = false;
	}

	void OnEnable() {
		// Each activation puts the placeholder texts back in both fields and clears the click
		// flag.
		username = "USERNAME";
		password = "PASSWORD";
		inTransition = false;
		hack_loginClicked = false;
	}

	// Update is called once per frame
	void Update () {
		if(inTransition){
			return;
		}
	}

	void OnGUI() {

        if (isGUIElemenetsNeeded) {
            Matrix4x4 oldMatrix = GUI.matrix;
            float scale = -(Screen.height / (Screen.height * 3.2f));
            Vector3 initialCamPosition = UIHelper.Instance.m_InitialCamPosition;
            username = GUI.TextField(GUIHelper.screenRect(m_UsernamePos, true), username, style);

            // Keeps only ASCII digits and letters. After a removal, i steps back so the character
            // that slid into slot i is checked too. For example, "ab-1 c" becomes "ab1c".
            for (int i = 0; i < username.Length; i++) {
                if ((username[i] >= 48 && username[i] <= 57) ||
                    (username[i] >= 65 && username[i] <= 90) ||
                    (username[i] >= 97 && username[i] <= 122)) {
                    // Keep the sting
                } else {
                    // Delete the character
                    username = username.Remove(i, 1);
                    i--;
                }
            }

            // The cleaned name is then made upper case, so "ab1c" is stored as "AB1C".
            username = username.Trim().ToUpper();

            password = GUI.PasswordField(GUIHelper.screenRect(m_PasswordPos, true), password, '*', style);

            // Both fields are cut to 15 characters after each GUI pass, so longer input is dropped
            // on the next frame.
            if (username.Length > 15) {
                username = username.Remove(15);
            }

            if (password.Length > 15) {
                password = password.Remove(15);
            }
            // Restores the GUI matrix saved on entry.
            GUI.matrix = oldMatrix;
        }
	}

	public void OnClick (Transform button) {
		
		switch (button.name)
		{
		case "SIGNIN":
			hack_loginClicked = true;
			break;

		case "FORGOT PASSWORD":
			UIHelper.Instance.GoTo(UIHelper.ScreenList.ForgotPassword);
			break;

		default:
			break;
		}
	}

    public void StartTransition()
    {
        isGUIElemenetsNeeded = true;
    }

    public void EndTransition()
    {
        isGUIElemenetsNeeded = false;
    }
}
