/*
 * Drives the chapter three level script as a step counter in Update, in the same pattern as the
 * other level managers: a title, timed hints, clearing steps, and idle steps that wait for
 * SetLvlProgressionVal to push the counter forward. Its two hints cover wall runs, and only the
 * shuriken button is disabled at start. When the end spawner object is gone it hides the HUD,
 * shows the completion text, fades out, raises the saved chapter to 3 and reloads the loading
 * scene with the fourth track selected.
 */
using UnityEngine;

public class LvlMgr_01_03 : MonoBehaviour
{
	public Transform _3dHUD;
	
	float _tsMsgShown;
	/// <summary>
	/// Steps 3 and 7 are idle, so getting past them depends on SetLvlProgressionVal.
	/// </summary>
	int _levelProgressor;
	
	public Transform _levelEndEnemySpawner;
	
	// Use this for initialization
	void Start () 
	{
		_3dHUD.gameObject.SendMessage("DisableButtons", "ShurikenButton");	
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(_levelProgressor)
		{
			case 0:					
				_3dHUD.gameObject.SendMessage("SetTutorialTxt", "CHAPTER 03 - TROUBLE IN THE CITY");				
						
				_levelProgressor++;
				break;
			
			case 1:		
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
								
				_3dHUD.gameObject.SendMessage("SetTutorialTxt", "SWIPE UP TO PERFORM A VERTICAL WALL RUN.");	
								
				_levelProgressor++;
				break;	


			case 5:
				_tsMsgShown +=Time.deltaTime;
				// Hints stay up for just over 6 seconds of accumulated frame time, shorter than
				// the 8 seconds the title gets.
				if (_tsMsgShown >6.0f)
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
				_3dHUD.gameObject.SendMessage("SetTutorialTxt", "SWIPE UP TO PERFORM HORIZONTAL WALL RUNS \nON SURFACES CLOSE TO THE RUNNING PATH. ");									
				_levelProgressor++;				
				break;	
			
			case 9:
				
				_tsMsgShown +=Time.deltaTime;
				if (_tsMsgShown >6.0f)
					_levelProgressor++;		
				break;
			
			case 10:
				
				_3dHUD.gameObject.SendMessage("SetTutorialTxt", string.Empty);
				_3dHUD.gameObject.SendMessage("SetTutorialTxt2", string.Empty);
				
				_levelProgressor++;		
				_tsMsgShown= 0;
				break;
				
			case 11:
					
				if (!_levelEndEnemySpawner)
				{					
					_3dHUD.gameObject.SendMessage("DisableHUD");	
						
	                _3dHUD.gameObject.SendMessage("SetTutorialTxt", "CHAPTER 03 - COMPLETE!");             

					_tsMsgShown= 0;
					_levelProgressor++;	
				}
				
				break;
					
			
			case 12:
			
				_tsMsgShown +=Time.deltaTime;
				if (_tsMsgShown > 3.0f)
				{				
					iTween.CameraFadeAdd();
					iTween.CameraFadeTo(1,2f);
					
					_tsMsgShown= 0;
					
					_levelProgressor++;	
				}	
				
				break;
			
			
			case 13:
				
				_tsMsgShown +=Time.deltaTime;
				
				// Returning until 2 seconds have passed lets the 2-second fade started in step 12
				// finish before the scene changes.
				if (_tsMsgShown < 2.0f)
					return;
				
				if ( PlayerPrefs.GetInt("CurrentChapter") < 3 )
				{
					PlayerPrefs.SetInt("CurrentChapter", 3);
					PlayerPrefs.Save();
				}
				
				GameGlobals.Get().SinglePlayerTrack = GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track04;
				
				Application.LoadLevel("loadScene");
				break;			
		}
	}
	
	
	void SetLvlProgressionVal(int val)
	{
		if (val > _levelProgressor)
			_levelProgressor = val;
	}
}
