using UnityEngine;

/// <summary>
/// Chapter 1 script. Same step machine as the later chapters: the title, then the chapter ends once
/// the level end object is destroyed, and the next track loads.
/// </summary>
public class LvlMgr_01_01 : MonoBehaviour
{
	public Transform _3dHUD;
	
	float _tsMsgShown;
	int _levelProgressor;
	
	public Transform _levelEndEnemySpawner;
	
	// Update is called once per frame
	void Update () 
	{
		switch(_levelProgressor)
		{
			case 0:					
				_3dHUD.gameObject.SendMessage("SetTutorialTxt", "CHAPTER 01");				
						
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
					
				if (!_levelEndEnemySpawner)
				{					
					_3dHUD.gameObject.SendMessage("DisableHUD");	
						
	                _3dHUD.gameObject.SendMessage("SetTutorialTxt", "CHAPTER 01 - COMPLETE!");             

					_tsMsgShown= 0;
					_levelProgressor++;	
				}
				
				break;
			
			case 4:
			
				_tsMsgShown +=Time.deltaTime;
				if (_tsMsgShown > 3.0f)
				{				
					iTween.CameraFadeAdd();
					iTween.CameraFadeTo(1,2f);
					
					_tsMsgShown= 0;
					
					_levelProgressor++;	
				}	
				
				break;
			
			case 5:
				
				_tsMsgShown +=Time.deltaTime;
				
				if (_tsMsgShown < 2.0f)
					return;
				
				if ( PlayerPrefs.GetInt("CurrentChapter") < 1 )
				{
					PlayerPrefs.SetInt("CurrentChapter", 1);
					PlayerPrefs.Save();
				}
				
				GameGlobals.Get().SinglePlayerTrack = GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track02;
				
				Application.LoadLevel("loadScene");
				break;			
		}
	}
}
