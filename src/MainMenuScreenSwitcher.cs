/*
 * Restores which menu screen shows when this object is enabled, based on the static gotoScreen
 * that callers set beforehand. Each handled target first deactivates the objects tagged
 * Menu_Screen, then sets UIHelper.currentScreen to the screen to treat as the previous one, and
 * then calls GoTo. Any other gotoScreen value, including the default ScreenList_MAX, leaves the
 * screens as they are.
 */
using UnityEngine;

public class MainMenuScreenSwitcher : MonoBehaviour
{
	#region attribs
	public GameObject[] screenObjects;
	public GameObject mainmenu;
	public GameObject dashboard;
	public GameObject menuBar;
	public GameObject SP_LevelSelection;
	public GameObject lobby;
	public GameObject ixvoriaText;
	public GameObject waitingForOtherPlayerScreen;
	public GameObject otherPlayerDisconnectedMsg;
	public GameObject loadingScreen;

	private NetworkMain sfs;
	#endregion

	#region methods

	public static UIHelper.ScreenList gotoScreen = UIHelper.ScreenList.ScreenList_MAX;

	public void DisableAllScreens()
	{
		for (int i = 0; i < screenObjects.Length; i++)
		{
			screenObjects[i].SetActive(false);
		}
	}

	void OnEnable()
	{
		// FindGameObjectsWithTag returns only active objects, so screens that are already inactive
		// at enable time are not collected.
		screenObjects = GameObject.FindGameObjectsWithTag("Menu_Screen");
		if (gotoScreen == UIHelper.ScreenList.DashBoard)
		{
			DisableAllScreens();
			UIHelper.currentScreen = UIHelper.ScreenList.InitialScreen;
			UIHelper.Instance.GoTo(UIHelper.ScreenList.DashBoard);
			ixvoriaText.SetActive(false);
			menuBar.SetActive(true);
		}
		else if (gotoScreen == UIHelper.ScreenList.MainMenu)
		{
			DisableAllScreens();

			UIHelper.currentScreen = UIHelper.ScreenList.InitialScreen;

			UIHelper.Instance.GoTo(UIHelper.ScreenList.MainMenu);
			ixvoriaText.SetActive(false);
			menuBar.SetActive(true);
		}
		else if (gotoScreen == UIHelper.ScreenList.SP_LocationSelection)
		{
			DisableAllScreens();
			// For location selection, the main menu is recorded as the current screen and
			// ixvoriaText is left unchanged.
			UIHelper.currentScreen = UIHelper.ScreenList.MainMenu;
			UIHelper.Instance.GoTo(UIHelper.ScreenList.SP_LocationSelection);
			menuBar.SetActive(true);
		}
	}

	void OnDisable()
	{
	}

	void Update()
	{
	}
	#endregion
}
