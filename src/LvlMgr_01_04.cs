/*
 * Drives the chapter four level script as a step counter in Update: a title shown for just over 6
 * seconds, then an idle step that waits for SetLvlProgressionVal. After that it hides the HUD,
 * spawns the boss prefab at the spawn point about a second later, shows the completion text 3
 * seconds after the spawn, fades the camera out and loads the comic scene.
 */
using UnityEngine;

public class LvlMgr_01_04 : MonoBehaviour
{

	int _levelProgressor;
	float _tsMsgShown;
	
	public Transform _bossSpawnPt;
	public Transform _bossPrefab;
	
	public Transform _3dHUD;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(_levelProgressor)
		{
			case 0:
				_3dHUD.gameObject.SendMessage("SetTutorialTxt", "CHAPTER 04 - THE BANK'S GETTINGS ROBBED! GET TO THE VAULT");
						
				_levelProgressor++;
				break;
			
			case 1:
				
				_tsMsgShown +=Time.deltaTime;
				if (_tsMsgShown > 6.0f)
					_levelProgressor++;					
				break;
			
			case 2:
			
				_3dHUD.gameObject.SendMessage("SetTutorialTxt", string.Empty);
				_3dHUD.gameObject.SendMessage("SetTutorialTxt2", string.Empty);

				_levelProgressor++;
				_tsMsgShown = 0.0f;
				break;	
			
			// Idle step; the script moves past it only through SetLvlProgressionVal.
			case 3:
			
				break;
			
			case 4:
				_3dHUD.gameObject.SendMessage("DisableHUD");				
						
				_levelProgressor++;
				break;
			
			case 5:
				_tsMsgShown +=Time.deltaTime;
				if (_tsMsgShown > 1.0f)
				{									
					// Copies the prefab at the spawn point's position and rotation, so both
					// Transforms must be assigned in the inspector.
					Instantiate(_bossPrefab, _bossSpawnPt.position, _bossSpawnPt.rotation);
					
					_tsMsgShown = 0.0f;
					_levelProgressor++;
				}
				
				break;
			
			case 6:
				
				_tsMsgShown +=Time.deltaTime;
				if (_tsMsgShown > 3.0f)
				{
					_3dHUD.gameObject.SendMessage("SetTutorialTxt", "CHAPTER 04 - COMPLETE!");					
					_levelProgressor++;
					_tsMsgShown= 0;
				}
				
				break;
			
			case 7:
						
				_tsMsgShown +=Time.deltaTime;
				if (_tsMsgShown > 3.0f)
				{				
					iTween.CameraFadeAdd();
					iTween.CameraFadeTo(1,2f);

					_levelProgressor++;	
					_tsMsgShown= 0;
				}			
				break;
			
			case 8:
				
				_tsMsgShown +=Time.deltaTime;				
				if (_tsMsgShown < 2.0f)
					return;
					
				// Goes straight to the comic scene without using loadScene, and no chapter
				// progress is saved here.
				Application.LoadLevel("ComicPanel_01_05");	
				
				break;
		}
	}
		
	void SetLvlProgressionVal(int val)
	{
		// Forward-only, as in the other level managers: lower or equal values are ignored.
		if (val > _levelProgressor)
			_levelProgressor = val;
	}
}
