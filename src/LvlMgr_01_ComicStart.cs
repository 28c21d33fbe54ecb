/*
 * A state machine on _levelProgressor runs the opening comic. Update shows panels 0 to 7 on the
 * HUD's BGWall and sets the Next, Prev and Skip buttons. Panel 0 is a timed intro that advances by
 * itself. The button handlers only move the index. State 8 disables every button and starts a
 * camera fade. State 9 waits, makes sure a CurrentChapter preference exists, selects the first
 * track and loads loadScene.
 */
using UnityEngine;

public class LvlMgr_01_ComicStart : MonoBehaviour 
{
	public Transform _3dHUD;
	private float _tsMsgShown;
	int _levelProgressor=0;
	
	/// <summary>
	/// Panels 0 to 7 are indexed, so at least eight textures are required.
	/// </summary>
	public Texture[] _ComicPanelTextures;

	/// <summary>
	/// With every button disabled, the intro panel can only end through the timer in state 0.
	/// </summary>
	void Start()
	{
		_3dHUD.gameObject.SendMessage("DisableButtons", "NextButton");
		_3dHUD.gameObject.SendMessage("DisableButtons", "PrevButton");
		_3dHUD.gameObject.SendMessage("DisableButtons", "SkipButton");
	}

	
	
	void OnEnable()
	{
	}
	
	void Update()
	{
		switch(_levelProgressor)
		{
			case 0:
				_3dHUD.FindChild("BGWall").GetComponent<Renderer>().material.mainTexture = _ComicPanelTextures[0];
				_tsMsgShown += Time.deltaTime;
				// At 30 fps this takes about 151 frames of accumulated deltaTime.
				if(_tsMsgShown > 5)
					_levelProgressor++;
				break;
				
			case 1:
				// Zeroing the timer here gives state 9 a fresh one-second wait, because states 2
				// to 8 never touch the timer.
				_tsMsgShown=0;
				_3dHUD.FindChild("BGWall").GetComponent<Renderer>().material.mainTexture = _ComicPanelTextures[1];
				_3dHUD.gameObject.SendMessage("EnableButtons", "NextButton");
				// Prev stays off on panel 1 because PrevImage never goes below 1.
				_3dHUD.gameObject.SendMessage("DisableButtons", "PrevButton");
				_3dHUD.gameObject.SendMessage("EnableButtons", "SkipButton");
				break;
				
			case 2:
				_3dHUD.FindChild("BGWall").GetComponent<Renderer>().material.mainTexture = _ComicPanelTextures[2];
				_3dHUD.gameObject.SendMessage("EnableButtons", "NextButton");
				// States 3 to 7 keep the button states set here, so they need no calls of their
				// own.
				_3dHUD.gameObject.SendMessage("EnableButtons", "PrevButton");
				break;
			case 3:
				_3dHUD.FindChild("BGWall").GetComponent<Renderer>().material.mainTexture = _ComicPanelTextures[3];
				break;
			case 4:
				_3dHUD.FindChild("BGWall").GetComponent<Renderer>().material.mainTexture = _ComicPanelTextures[4];
				break;
			case 5:
				_3dHUD.FindChild("BGWall").GetComponent<Renderer>().material.mainTexture = _ComicPanelTextures[5];
				break;
			case 6:
				_3dHUD.FindChild("BGWall").GetComponent<Renderer>().material.mainTexture = _ComicPanelTextures[6];
				break;
			case 7:
				_3dHUD.FindChild("BGWall").GetComponent<Renderer>().material.mainTexture = _ComicPanelTextures[7];
				break;
			// The increment makes this block run once, and then control moves to state 9.
			case 8:
				Debug.Log("Skipping before");
				_3dHUD.gameObject.SendMessage("DisableButtons", "NextButton");
				_3dHUD.gameObject.SendMessage("DisableButtons", "PrevButton");
				_3dHUD.gameObject.SendMessage("DisableButtons", "SkipButton");
				iTween.CameraFadeAdd();
				iTween.CameraFadeTo(1, 2.0f);
				_levelProgressor++;
				break;

			case 9:
				Debug.Log("Skipping after");
				_tsMsgShown += Time.deltaTime;

				if(_tsMsgShown > 1)
				{
					// An existing chapter value is kept; 0 is written only when the key is absent.
					if(PlayerPrefs.HasKey("CurrentChapter") == false)
					{
						PlayerPrefs.SetInt("CurrentChapter",0);
						PlayerPrefs.Save();
					}
					GameGlobals.Get().SinglePlayerTrack = GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track01;
					Application.LoadLevel("loadScene");
				}
				break;

		}

	}

	void OnGUI()
	{
	}

	void OnDisable()
	{
	}
	
	void NextImage()
	{
		// Next on panel 7 reaches 8 and starts the exit sequence.
		if(_levelProgressor<8)
			_levelProgressor++;
	}
	
	void PrevImage()
	{
		// The floor of 1 keeps the user from returning to the timed intro panel.
		if(_levelProgressor>1)
			_levelProgressor--;
	}
	
	void SkipImage()
	{
		Debug.Log("Skipimage called");
		_levelProgressor=8;
	}
}
