/*
 * Drives the chapter two level script as a step counter that Update advances at most one step per
 * frame. It shows a title, waits, clears it, then idles until SetLvlProgressionVal pushes the
 * counter forward, after which it shows move hints and turns HUD buttons back on. Once the end
 * spawner is gone it hides the HUD, fades out, saves progress and reloads the loading scene with
 * the next track set. Every HUD change is a SendMessage call on _3dHUD, so the receiving methods
 * are matched by name.
 */
using UnityEngine;

public class LvlMgr_01_02 : MonoBehaviour
{
	public Transform _3dHUD;
	
	float _tsMsgShown;
	/// <summary>
	/// Steps 3, 7 and 11 do nothing, so the script stalls there until SetLvlProgressionVal moves it
	/// on.
	/// </summary>
	int _levelProgressor;
	
	public Transform _levelEndEnemySpawner;
	
	// Use this for initialization
	void Start () 
	{
		_3dHUD.gameObject.SendMessage("DisableButtons", "HAttack");	
		_3dHUD.gameObject.SendMessage("DisableButtons", "Jump");	
		_3dHUD.gameObject.SendMessage("DisableButtons", "ShurikenButton");	
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(_levelProgressor)
		{
			case 0:					
				_3dHUD.gameObject.SendMessage("SetTutorialTxt", "CHAPTER 02 - FIND AND DEFEAT THE THUGS IN OLD CITY");				
						
				_levelProgressor++;
				break;
			
			case 1:		
				// Time adds up frame by frame: at 60 frames per second, about 481 frames pass
				// before the total exceeds 8.0 and the step moves on.
				_tsMsgShown +=Time.deltaTime;
				if (_tsMsgShown >8.0f)
					_levelProgressor++;		
				break;
				
			case 2:
			
				_3dHUD.gameObject.SendMessage("SetTutorialTxt", string.Empty);
				_3dHUD.gameObject.SendMessage("SetTutorialTxt2", string.Empty);

				_levelProgressor++;
				_tsMsgShown = 0.0f;
				break;	
			
			case 3:
			
				break;
			
			case 4:
								
				_3dHUD.gameObject.SendMessage("SetTutorialTxt", "REPEATEDLY TAP THE ATTACK BUTTON TO TAKE DOWN \nENEMIES IN YOUR PATH.");	
				_3dHUD.gameObject.SendMessage("EnableButtons", "Jump");	
				
				_levelProgressor++;
				break;	


			case 5:
				_tsMsgShown +=Time.deltaTime;
				if (_tsMsgShown >8.0f)
					_levelProgressor++;		
				break;

			case 6:
				
				_3dHUD.gameObject.SendMessage("SetTutorialTxt", string.Empty);
				_3dHUD.gameObject.SendMessage("SetTutorialTxt2", string.Empty);
				
				_levelProgressor++;		
				_tsMsgShown= 0;
				break;
			
			case 7:
				//WAIT HERE
				break;
			
			case 8:
								
				_tsMsgShown = 0.0f;
				_3dHUD.gameObject.SendMessage("SetTutorialTxt", "USE HEAVY ATTACKS TO TAKE DOWN ENEMIES FASTER.");	
				_3dHUD.gameObject.SendMessage("EnableButtons", "HAttack");	
														
				_levelProgressor++;				
				break;	
			
			case 9:
				
				_tsMsgShown +=Time.deltaTime;
				if (_tsMsgShown >8.0f)
					_levelProgressor++;		
				break;
			
			case 10:
				
				_3dHUD.gameObject.SendMessage("SetTutorialTxt", string.Empty);
				_3dHUD.gameObject.SendMessage("SetTutorialTxt2", string.Empty);
				
				_levelProgressor++;		
				_tsMsgShown= 0;
				break;
			
			case 11:
				//WAIT HERE
				break;
			
			case 12:
				
				_tsMsgShown +=Time.deltaTime;
				if (_tsMsgShown >3.0f)
				{
					_tsMsgShown = 0;
					_3dHUD.gameObject.SendMessage("SetTutorialTxt", "SWIPE-UP TO VAULT OVER ENEMIES AND DODGE ATTACKS.");	
					_levelProgressor++;
				
				}
				break;	
			
			case 13:
				
				_tsMsgShown +=Time.deltaTime;
				if (_tsMsgShown >6.0f)
					_levelProgressor++;		
				break;
			
			case 14:
				
				_3dHUD.gameObject.SendMessage("SetTutorialTxt", string.Empty);
				_3dHUD.gameObject.SendMessage("SetTutorialTxt2", string.Empty);
	
				_levelProgressor++;		
				_tsMsgShown= 0;
				break;
			
			case 15:
					
				// Unity's bool conversion of a destroyed object is false, so this step fires once
				// the spawner object has been destroyed, or at once if the field was never
				// assigned.
				if (!_levelEndEnemySpawner)
				{					
					_3dHUD.gameObject.SendMessage("DisableHUD");	
						
	                _3dHUD.gameObject.SendMessage("SetTutorialTxt", "CHAPTER 02 - COMPLETE!");                   
					
					_levelProgressor++;	
					_tsMsgShown= 0;
				}
				
				break;
			
			
			case 16:
			
				_tsMsgShown +=Time.deltaTime;
				if (_tsMsgShown > 3.0f)
				{				
					iTween.CameraFadeAdd();
					iTween.CameraFadeTo(1,2f);
					
					_tsMsgShown= 0;
					
					_levelProgressor++;	
				}	
				
				break;
			
			
			case 17:
				
				_tsMsgShown +=Time.deltaTime;
				
				if (_tsMsgShown < 2.0f)
					return;
				
				// A missing key reads as 0, and the value only ever rises, so replaying an earlier
				// chapter never lowers saved progress.
				if ( PlayerPrefs.GetInt("CurrentChapter") < 2 )
				{
					PlayerPrefs.SetInt("CurrentChapter", 2);
					PlayerPrefs.Save();
				}
				
				GameGlobals.Get().SinglePlayerTrack = GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track03;
				
				// The next scene goes through loadScene, whose loader reads the SinglePlayerTrack
				// that was just set.
				Application.LoadLevel("loadScene");
				break;
		}
	}
	
	
	void SetLvlProgressionVal(int val)
	{
		// Forward-only: a call with 7 while at step 9 is ignored, so late or repeated calls cannot
		// rewind the script.
		if (val > _levelProgressor)
			_levelProgressor = val;
	}	
}
