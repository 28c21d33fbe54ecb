/*
 * Runs the options screen: stored sound, music and tutorial settings are mirrored onto toggle
 * buttons, changes are saved to PlayerPrefs and GameGlobals, and other taps go to the account,
 * tutorial and credits screens. OnEnable looks up buttons by name and hides the manage-account
 * button, and Start hides the Facebook buttons if they exist. OnDisable shows all three again.
 * Update deactivates the Facebook connect button while GameGlobals reports a Facebook connection.
 */
using UnityEngine;

public class OptionScreen : ScreenManager {
	
	public Button _manageAccountButton;
	private Button _soundEffects;
	private Button _music;
	private Button _showTutorial;
	private string fbId;
	private string fbName;

	private string fbEmailId;

	private Button _facebookButtonConnect;
	private Button _facebookButtonInvite;

	private NetworkMain sfs;
	private string FriendSelectorTitle = string.Empty;
	private string FriendSelectorMessage = "PLAY THIS AWSOME IXVORIA GAME";
	private string FriendSelectorFilters = "[\"all\",\"app_users\",\"app_non_users\"]";
	private string FriendSelectorData = "{}";
	private string FriendSelectorExcludeIds = string.Empty;
	private string FriendSelectorMax = string.Empty;

	private BgSoundManager m_BgSoundManager;
	private SFXsoundManager m_SFXsoundManager;

	void OnEnable()
	{
		m_BgSoundManager = BgSoundManager.GetInstance ();
		m_SFXsoundManager = SFXsoundManager.GetInstance ();

		// GameObject.Find returns only active objects, so these buttons must be active when the
		// screen is enabled.
		_soundEffects = GameObject.Find("SOUND EFFECTS").GetComponent<Button>();
		_music = GameObject.Find("MUSIC").GetComponent<Button>();

		_manageAccountButton = GameObject.Find("MANAGE ACCOUNT").GetComponent<Button>();
		_manageAccountButton.gameObject.SetActive(false);

		// For sound and music, a toggled button means the setting is off, because IsTogled is set
		// to the inverse of m_MusicOn and m_SfxOn.
		_music.IsTogled = (!GameGlobals.Get().m_MusicOn);
		_soundEffects.IsTogled = (!GameGlobals.Get().m_SfxOn);


		ChildUIElements = GetComponentsInChildren<Transform>(true);

		_showTutorial = GameObject.Find("SHOW TUTORIAL").GetComponent<Button>();
		if(_showTutorial != null)
		{
			// Unlike the sound toggles, a toggled tutorial button means on: a stored value of 1
			// sets IsTogled to true.
			if(PlayerPrefs.GetInt("ShowTutorial")== 1)
			{
				_showTutorial.IsTogled = true;
			}
			else
			{
				_showTutorial.IsTogled = false;
			}
		}
	}

	void Start()
	{
		if(GameObject.Find("FACEBOOK_OPTIONS_CONNECT") != null)
		{
			Debug.Log("WHOA");
			_facebookButtonConnect = GameObject.Find("FACEBOOK_OPTIONS_CONNECT").GetComponent<Button>();
			_facebookButtonInvite = GameObject.Find("FACEBOOK_OPTIONS_INVITE").GetComponent<Button>();

			_facebookButtonConnect.gameObject.SetActive(false);
			_facebookButtonInvite.gameObject.SetActive(false);
		}


	}

	void OnDisable()
	{
		// A Unity object tests false when unassigned or destroyed, so buttons that were never
		// found are skipped.
		if(_manageAccountButton)
		{
			_manageAccountButton.gameObject.SetActive(true);
		}

		if(_facebookButtonConnect)
		{
			_facebookButtonConnect.gameObject.SetActive(true);
		}

		if(_facebookButtonInvite)
		{
			_facebookButtonInvite.gameObject.SetActive(true);
		}
	}

	void Update()
	{
		if (GameGlobals.Get().isConnectedToFB)
		{
			if(_facebookButtonConnect != null)
			{
				// Once connected, the connect button is deactivated. When the connection is off,
				// only IsActive is set back; its GameObject is not reactivated here.
				_facebookButtonConnect.IsActive = false;
				_facebookButtonConnect.gameObject.SetActive(false);
			}
		}
		else
		{
			if(_facebookButtonConnect != null)
			{
				_facebookButtonConnect.IsActive = true;
			}

		}

	}
	
	public void OnClick (Transform button)
	{
		switch (button.name) 
		{
		case "MANAGE ACCOUNT":
			UIHelper.Instance.GoTo(UIHelper.ScreenList.ManageAccount);
			break;
		case "TUTORIAL":
			UIHelper.Instance.GoTo(UIHelper.ScreenList.Tutorial);
			break;
		case "SOUND EFFECTS":
			// Tapping a toggled (off) button stores 1 under SFX, clears the toggle, swaps in the
			// black font, calls SetSFXSoundMute(true) and sets m_SfxOn. The other branch stores 0
			// and reverses these steps but leaves the font as it is.
			if(button.GetComponent<Button>().IsTogled)
			{
				PlayerPrefs.SetInt("SFX",1);
				PlayerPrefs.Save();
				button.GetComponent<Button>().IsTogled = false;
				button.GetComponentInChildren<TextMesh>().font= UIHelper.Instance.m_BlackFont;
				m_SFXsoundManager.SetSFXSoundMute(true);
				GameGlobals.Get().m_SfxOn = true;
			}
			else
			{
				PlayerPrefs.SetInt("SFX",0);
				PlayerPrefs.Save();
				GameGlobals.Get().m_SfxOn = false;
				button.GetComponent<Button>().IsTogled = true;
				m_SFXsoundManager.SetSFXSoundMute(false);
			}
			
			break;
		case "MUSIC":
			// Same pattern as sound effects: 1 under Music with the toggle cleared and m_MusicOn
			// set, or 0 with the toggle set and m_MusicOn cleared.
			if(button.GetComponent<Button>().IsTogled)
			{
				PlayerPrefs.SetInt("Music",1);
				PlayerPrefs.Save();

				button.GetComponent<Button>().IsTogled = false;

				m_BgSoundManager.SetBgMusicMute(true);
				GameGlobals.Get().m_MusicOn = true;
			}
			else
			{
				PlayerPrefs.SetInt("Music",0);
				PlayerPrefs.Save();
				GameGlobals.Get().m_MusicOn = false;
				button.GetComponent<Button>().IsTogled = true;

				m_BgSoundManager.SetBgMusicMute(false);
			}

			break;
		case "FACEBOOK_OPTIONS_CONNECT":
			Debug.Log(button.name);
			break;
		case "FACEBOOK_OPTIONS_INVITE":
			break;
		case "SHOW TUTORIAL":
			// Flips ShowTutorial between 0 and 1 and keeps it in step with the toggle.
			// OfflineMsgScreen reads this value to decide whether PLAY OFFLINE shows the tutorial.
			if(button.GetComponent<Button>().IsTogled)
			{
				PlayerPrefs.SetInt("ShowTutorial",0);
				button.GetComponent<Button>().IsTogled = false;
			}else if(!button.GetComponent<Button>().IsTogled)
			{
				PlayerPrefs.SetInt("ShowTutorial",1);
				button.GetComponent<Button>().IsTogled = true;
			}
			// A single Save covers both branches.
			PlayerPrefs.Save();
			break;
		case "CREDITS":
			UIHelper.Instance.GoTo(UIHelper.ScreenList.Credits);
			break;

		}
	}

	public void StartTransition()
	{
		// Sets the shared title and raises the look-at target to a height of 5 over three seconds.
		ScreenManager.Instance.Title.text = "OPTIONS";
		iTween.MoveTo(RotateAroundObj.Instance.lookAtTarget.gameObject, new Vector3(0.0f, 5.0f, 0.0f), 3.0f);
	}

	public void EndTransition()
	{

	}

	private void getDetails()
	{
	}
}
