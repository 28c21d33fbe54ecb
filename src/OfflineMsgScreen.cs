/*
 * Offline notice screen that explains online profiles and lets the player continue offline. PLAY
 * OFFLINE goes to the tutorial when the ShowTutorial preference is 1 and otherwise to the main
 * menu with the menu bar shown. EndTransition lowers the camera's look-at target by 5 units over
 * one second.
 */
using UnityEngine;

public class OfflineMsgScreen : ScreenManager 
{
	public GameObject m_MenuBar;
	public TextMesh m_infoText;

	void Start()
	{
		m_infoText.GetComponent<Renderer>().material.color = Color.white;

		m_infoText.text = "This game uses a profile system to connect with other players from online mode. \n" +
							" Please connect to the internet to create aunique username for your account. \n" +
							" You can proceed to play offline and will be prompted with the log-in page once you are \n"+
							"connected.";
	}

	void Update()
	{
	}
		
	public void OnClick(Transform button)
	{
		switch (button.name) 
		{
			case "PLAY OFFLINE":
				// GetInt returns 0 when ShowTutorial was never stored, so a fresh install goes to
				// the main menu. OptionScreen's SHOW TUTORIAL toggle writes this value.
				if(UnityEngine.PlayerPrefs.GetInt("ShowTutorial")==1)
				{
					UIHelper.Instance.GoTo(UIHelper.ScreenList.Tutorial);
				}
				else
				{
					UIHelper.Instance.GoTo(UIHelper.ScreenList.MainMenu);
					m_MenuBar.SetActive(true);
				}
				break;
		}

	}
	public void StartTransition()
	{
	}

	public void EndTransition()
	{
		iTween.MoveTo(RotateAroundObj.Instance.lookAtTarget.gameObject, RotateAroundObj.Instance.lookAtTarget.position - new Vector3(0.0f, 5f, 0.0f), 1.0f);
	}
}
