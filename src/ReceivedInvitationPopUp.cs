/*
 * Shows an incoming match invitation. `OnEnable` looks up the four sender text objects by scene
 * name, hides the top menu bar and clears the accept flags; `OnDisable` shows the bar again. Every
 * frame, `Update` rewrites the text from the static inviter fields, which other code fills in, and
 * sets the multiplayer mode from whether a location was given. `OnClick` handles ACCEPT or DECLINE
 * at most once per enable.
 */
using System;
using UnityEngine;


public class ReceivedInvitationPopUp : ScreenManager
{
	/// <summary>
	/// Each time the countdown runs out it resets to this value and only writes a log line.
	/// </summary>
	private const float invitationWaitTime = 2f;		// Send an acknowledgement every {x} seconds
	private float acknowledgeMentTimer = 3f;

	public TextMesh[] m_TextToMakeWhite;
	private TextMesh m_SenderName;
	private TextMesh m_SenderLocation;
	private TextMesh m_SenderXP;
	private TextMesh m_SenderXPTitle;

	private bool justOnce = false;
	private float timer;

	/// <summary>
	/// Static so code outside this screen can read it. It is cleared on every enable and set only
	/// by ACCEPT.
	/// </summary>
	public static bool m_InvitationAccepted;

	#region FLOATING INFO

	public static int inviterXP = -1;
	public static string inviterName = String.Empty;
	public static string inviterLocation = String.Empty;
	public static int inviterLocationIndex = -1;

	#endregion FLOATING INFO

	void Start()
	{
		foreach (TextMesh t in m_TextToMakeWhite)
		{
			t.GetComponent<Renderer>().material.color = Color.white;
		}
	}

	void OnEnable()
	{
		justOnce = false;
		timer = invitationWaitTime;
		// `GameObject.Find` only sees active objects, so these four must be active when the popup
		// is enabled, or the `GetComponent` call fails on null.
		m_SenderName = GameObject.Find("SenderName").GetComponent<TextMesh>();
		m_SenderLocation = GameObject.Find("LocationName").GetComponent<TextMesh>();
		m_SenderXP = GameObject.Find("LevelNo_InviteReceive").GetComponent<TextMesh>();
		m_SenderXPTitle = GameObject.Find("LevelTitle_InviteReceive").GetComponent<TextMesh>();
		TopMenuBar.instance.gameObject.SetActive(false);
		m_InvitationAccepted = false;
	}

	void OnDisable()
	{
		TopMenuBar.instance.gameObject.SetActive(true);
	}

	void Update()
	{
		// Set Name, XP and Location
		m_SenderName.text = inviterName;

		// Pads to two digits: an XP of 7 shows "07" and 12 shows "12".
		if (inviterXP < 10)
			m_SenderXP.text = "0" + inviterXP;
		else
			m_SenderXP.text = "" + inviterXP;

		m_SenderXPTitle.text = GameGlobals.Get().XPtoTitle(inviterXP);

		if (inviterLocation == String.Empty)
		{
			// The integer `Random.Range` excludes its upper bound, so the index falls in 0 to
			// `eE_MAX - 1`.
			inviterLocationIndex = UnityEngine.Random.Range(0, (int)GameGlobals.Environments.eE_MAX);
			inviterLocation = GameGlobals.Get().GetTrackName((GameGlobals.Environments) inviterLocationIndex);
			GameGlobals.Get().MPMode = GameGlobals.MP_Modes.eMP_FreindlyMatchQuick;
		}
		else // Specific
		{
			inviterLocationIndex = GameGlobals.Get().GetTrackIndex(inviterLocation);
			GameGlobals.Get().MPMode = GameGlobals.MP_Modes.eMP_FreindlyMatchCustom;
		}
		
		m_SenderLocation.text = inviterLocation;

		if (timer > 0f)
		{
			timer -= Time.deltaTime;

			if (timer <= 0f)
			{
				DebugStreamer.Log("Send Acknowledgement");
				timer = invitationWaitTime;
			}
		}
	}

	public void OnClick(Transform button)
	{
		switch (button.name)
		{
			case "ACCEPT":
				// `justOnce` stops repeated taps from navigating twice. `OnEnable` re-arms it.
				if (!justOnce)
				{
					justOnce = true;

					// Go into the game
					m_InvitationAccepted = true;

					// Invited - Always PVP
					GameGlobals.Get().PlayMode = GameGlobals.PlayModes.ePM_PvP;

					// Go to Lobby after you have accepted
					UIHelper.Instance.GoTo(UIHelper.ScreenList.LobbyScreen);
				}
				break;

			case "DECLINE":
				if (!justOnce)
				{
					justOnce = true;
					UIHelper.Instance.GoTo(UIHelper.ScreenList.MainMenu);
				}
				break;
		}
	}
}
