/*
 * Runs a password-recovery screen. While a transition has switched the GUI fields on, OnGUI draws
 * a text box and cleans whatever is typed into email. Pressing SUBMIT shows an info line and hands
 * email to the shared network object. From then on, whenever that object's state reads
 * LOGGIN_FAILED, Update rewrites the info line from its result code. StartTransition turns the
 * text box on, and EndTransition turns both the text box and the info line off.
 */
using UnityEngine;

public class ForgotPassword : ScreenManager
{
	public Rect pos;
	public GUIStyle skin;
	public string email;

	public GameObject m_InfoText;
	private TextMesh m_InfoTextMesh;
	
	public GameObject m_SubmitButton;

	private bool isGUIfieldsRequired = false;

	private NetworkMain sfs;

	private bool m_EnableHack;
	private float m_HackDeActiveTime;

	void Start()
	{
		// Values between 0 and 1 that are handed to GUIHelper.screenRect on every OnGUI call to
		// place the email box.
		pos = new Rect(0.2f, 0.45f, 0.6f, 0.15f);
		email = "USERNAME / E-MAIL ADDRESS";		

		m_InfoText.GetComponent<TextMesh>().renderer.material.color = Color.white;
		m_InfoTextMesh = m_InfoText.GetComponent<TextMesh>();
		m_InfoText.SetActive(false);

		sfs = NetworkMain.Get();
		m_EnableHack = false;
	}

	void Update()
	{
		if(sfs.NetworkState == NetworkMain.NetworkStates.LOGGIN_FAILED)
		{
			// Codes 3 to 7 each pick a message, and any other code leaves the text as it was. The
			// check repeats every frame, so the text holds until the state or the code changes.
			if(sfs.result == 3)
			{
				m_InfoTextMesh.text = "Password sent to your mail";
			}
			else if (sfs.result == 4)
			{
				m_InfoTextMesh.text = "No such username exists or email was not found";
			}
			else if (sfs.result == 5)
			{
				m_InfoTextMesh.text = "That username is not registered yet";
			}
			else if (sfs.result == 6)
			{
				m_InfoTextMesh.text = "No such email found in DB";
			}
			else if (sfs.result == 7)
			{
				m_InfoTextMesh.text = "No email found in DB";
			}
		}
	}

	public void OnClick(Transform button)
	{
		switch (button.name)
		{
		case "SUBMIT":				
			m_InfoText.GetComponent<TextMesh>().text = "The password has been sent to your email address.";
			m_InfoText.SetActive(true);
			sfs.sendPasswordEmail(email);

			break;

		}
	}
	
	void OnGUI()
	{		
		if(isGUIfieldsRequired)
		{
			Matrix4x4 oldMatrix = GUI.matrix;
			float yOffset =  -(Screen.height/(Screen.height * 3.2f));
			Vector3 offset = UIHelper.Instance.m_InitialCamPosition;

			GUI.skin.settings.cursorColor = Color.black;

			email = GUI.TextField(GUIHelper.screenRect(pos, true), email, skin);
			// Cleaning runs every frame right after the field returns, so lower-case typing shows
			// as upper case at once. For example, a 35-character entry keeps its first 30
			// characters.
			email = email.Trim().ToUpper();
			if(email.Length > 30)
			{
				email = email.Remove(30);
			}

			GUI.matrix = oldMatrix;
		}
	}

	public void StartTransition()
	{
		isGUIfieldsRequired = true;
		m_SubmitButton.SetActive(true);
	}
	public void EndTransition()
	{
		m_InfoText.SetActive(false);
		isGUIfieldsRequired = false;
	}
}
