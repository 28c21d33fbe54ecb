/*
 * Shows the TalviLia contest screen. Start fills the rules text and the three prize lines from
 * GameGlobals and turns all the text white. Every frame, Update enables REGISTER only when a saved
 * email exists, the terms toggle is on, and GameGlobals does not mark the player as registered.
 * Pressing REGISTER sends the request through the shared network object. While the screen is
 * enabled, DMRegResult listens for the answer and, on result 1, labels the button REGISTERED and
 * sets the global flag.
 */
using UnityEngine;

public class TalviLiaRegister : ScreenManager 
{
	public TextMesh m_Condition;
	public TextMesh m_ConnectCondition;
	public GameObject m_TextParent;
	public TextMesh[] m_TextsToChaneColor;

	TextMesh alltime, daily, monthly;

	private NetworkMain sfs;
	public GameObject m_Register;
	private string savedemail;
	private bool isTermsTogled;
	private string appleDisclaimer;
	
	void Start () 
	{
		appleDisclaimer = "\nDISCLAIMER: Apple Inc. is not a sponsor of the TalviLia contest and is not involved in the " +
			"\nfunctioning of the contest.";

		isTermsTogled = false;

		// Set content
		m_Condition.text = "Secure the top spot in the <<b>TOTAL WINS</b>> section in the leaderboards for each of the three" +
			"\ncategories to win their respective prizes. ";

		m_ConnectCondition.text = "To be a part of this contest, you will have to connect your account by registering " +
			"\n your email ID through OPTIONS > ";

		// To make all the text WHITE
        foreach(TextMesh textMesh in m_TextParent.GetComponentsInChildren<TextMesh>())
		{
			textMesh.renderer.material.color = Color.white;
		}
		foreach(TextMesh textMesh in m_TextsToChaneColor)
		{
			textMesh.renderer.material.color = Color.white;
		}

		// PlayerPrefs returns an empty string for a missing key, so Update's length check treats
		// that case as no email.
		savedemail = PlayerPrefs.GetString("email").Trim();

		// GameObject.Find returns null when no active object has the name, so all three prize
		// objects must exist and be active when Start runs, or GetComponent throws.
		alltime = GameObject.Find("ALLTIME_PRIZE_INFO").GetComponent<TextMesh>();
		monthly = GameObject.Find("MONTHLY_PRIZE_INFO").GetComponent<TextMesh>();
		daily = GameObject.Find("DAILY_PRIZE_INFO").GetComponent<TextMesh>();

		alltime.text = GameGlobals.TalviLia_alltime;
		Debug.Log(alltime.text);
		monthly.text = GameGlobals.TalviLia_monthly;
		daily.text = GameGlobals.TalviLia_daily;
		
		// If player already registered, make registered button inactive and change text to registered
		if(GameGlobals.TalviLia_registered == 1)
		{
			m_Register.GetComponentInChildren<TextMesh>().text = "REGISTERED";
			m_Register.GetComponent<Button>().IsActive = false;
		}
	}

	void OnEnable()
	{
		// Both values are re-read on every enable: the terms toggle goes back to off, and an email
		// saved while the screen was away is picked up.
		isTermsTogled = false;
		savedemail = PlayerPrefs.GetString("email").Trim();
		sfs = NetworkMain.Get();
		sfs.AddMessageListener(DMRegResult);
	}
	
	void OnDisable()
	{
		if(sfs != null)
		{
			sfs.RemoveMessageListener(DMRegResult);
		}
	}
	
	
	void DMRegResult(Sfs2X.Core.BaseEvent evt)
	{
		string message = (string)evt.Params["cmd"];
		Sfs2X.Entities.Data.SFSObject dataObject = (Sfs2X.Entities.Data.SFSObject)evt.Params["params"];
		if(message.Contains("DMRegResult"))
		{
			int result = dataObject.GetInt("result");
			// Only result 1 changes any state. -1 and -2 just log, and any other code is ignored,
			// leaving the button to Update.
			if(result == 1)
			{
				m_Register.GetComponentInChildren<TextMesh>().text = "REGISTERED";
				m_Register.GetComponent<Button>().IsActive = false;
				DebugStreamer.Log("success");
				GameGlobals.TalviLia_registered = 1;
			}
			else if(result == -1)
			{
				DebugStreamer.Log("Could not register");
			}
			else if(result == -2)
			{
				DebugStreamer.Log("No Email found");				
			}
		}
	}

	void Update () 
	{
		// Because this runs every frame, it overrides the IsActive value set in Start, DMRegResult
		// and StartTransition. Once TalviLia_registered is 1, the button stays off.
		if(savedemail != null
		   && savedemail.Length > 0
		   && isTermsTogled
		   && GameGlobals.TalviLia_registered != 1)
		{
			m_Register.GetComponent<Button>().IsActive = true;
		}
		else
		{
			m_Register.GetComponent<Button>().IsActive = false;
		}
	}
	
	public void OnClick(Transform button)
	{
		switch (button.name)
		{
		case "MANAGE ACCOUNT":
			UIHelper.Instance.GoTo(UIHelper.ScreenList.ManageAccount);
			break;
			
		case "TERMS_CONDITIONS":
			UIHelper.Instance.GoTo(UIHelper.ScreenList.TalviLiaTermsAndConditions);
			break;

		case "TERMS_ACCEPT":
			// The visible toggle state lives on the Button component, and isTermsTogled mirrors it
			// so Update can read it.
			if(button.GetComponent<Button>().IsTogled)
			{
				button.GetComponent<Button>().IsTogled = false;
				isTermsTogled = false;
				Debug.Log("Denied");
			}
			else
			{
				button.GetComponent<Button>().IsTogled = true;
				isTermsTogled = true;
				Debug.Log("Accepted");
			}
			break;

		case "REGISTER":			
			sfs.TalviLia_Register();
			break;	
		}
	}

	// While UI transitions, make sure the button is disabled
	public void StartTransition()
	{
		m_Register.GetComponent<Button>().IsActive = false;
	}
}
