/*
 * A state machine on _levelProgressor runs the closing comic. Update reads it every frame: states
 * 0 to 4 put one panel texture on the HUD's BGWall child and toggle the Prev button. NextImage,
 * PrevImage and SkipImage only move the index. State 5 disables every button, starts a camera fade
 * and advances to 6. State 6 counts time, then prepares the main menu, frees memory and loads
 * loadScene.
 */
using UnityEngine;
using System;

public class LvlMgr_01_ComicEnd : MonoBehaviour 
{
	public Transform _3dHUD;
	/// <summary>
	/// Counts seconds only in state 6; it is reset only in Start.
	/// </summary>
	private float _tsMsgShown;
	int _levelProgressor=0;
	
	/// <summary>
	/// States 0 to 4 index this array, so it needs at least five entries.
	/// </summary>
	public Texture[] _ComicPanelTextures;

	void Start()
	{
		_3dHUD.gameObject.SendMessage("DisableButtons", "PrevButton");
		_tsMsgShown=0;
	}

	
	
	void OnEnable()
	{
	}
	
	void Update()
	{
		switch(_levelProgressor)
		{
			case 0:	//screen 0
				// The texture is reassigned every frame for as long as the state holds, not only
				// on entry.
				_3dHUD.FindChild("BGWall").GetComponent<Renderer>().material.mainTexture = _ComicPanelTextures[0];
				_3dHUD.gameObject.SendMessage("DisableButtons", "PrevButton");
				break;
				
			case 1:	//screen 1
				_3dHUD.FindChild("BGWall").GetComponent<Renderer>().material.mainTexture = _ComicPanelTextures[1];
				_3dHUD.gameObject.SendMessage("EnableButtons", "PrevButton");
				break;
				
			case 2:	//screen 2
				_3dHUD.FindChild("BGWall").GetComponent<Renderer>().material.mainTexture = _ComicPanelTextures[2];
				break;
			case 3:	//screen 3
				_3dHUD.FindChild("BGWall").GetComponent<Renderer>().material.mainTexture = _ComicPanelTextures[3];
				break;
			case 4:	//screen 4
				_3dHUD.FindChild("BGWall").GetComponent<Renderer>().material.mainTexture = _ComicPanelTextures[4];
				break;
			// Incrementing at the end keeps this block from running more than once per entry.
			case 5:
				_3dHUD.gameObject.SendMessage("DisableButtons", "NextButton");
				_3dHUD.gameObject.SendMessage("DisableButtons", "PrevButton");
				_3dHUD.gameObject.SendMessage("DisableButtons", "SkipButton");
				iTween.CameraFadeAdd();
				iTween.CameraFadeTo(1, 2.0f);
				_levelProgressor++;
				break;
				
			case 6:
				_tsMsgShown += Time.deltaTime;

				if(_tsMsgShown > 1)
				{
					MainMenuScreenSwitcher.gotoScreen = UIHelper.ScreenList.MainMenu;
					GameGlobals.Get().loadMainMenu = true;
					Resources.UnloadUnusedAssets();
					GC.Collect();
					PlayerPrefs.SetInt("CurrentCharInUI", 3);
					PlayerPrefs.Save();
					Application.LoadLevel("loadScene");
				}
				break;
		}

	}
	
	/// <summary>
	/// The cap of 5 means Next on panel 4 starts the exit fade, and calls made in state 6 are
	/// ignored.
	/// </summary>
	void NextImage()
	{
		if(_levelProgressor<5)
			_levelProgressor++;
	}

	void OnDisable()
	{
	}
	
	void PrevImage()
	{
		Debug.Log ("PrevButton Clicked " + _levelProgressor);
		if(_levelProgressor>0)
			_levelProgressor--;
	}
	
	/// <summary>
	/// Jumps straight to the exit state from any panel.
	/// </summary>
	void SkipImage()
	{
		_levelProgressor=5;
	}
}
