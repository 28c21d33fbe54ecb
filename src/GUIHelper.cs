using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers of the IMGUI screens: rectangles given as fractions of the screen, and the older OnGUI
/// screens' switching with its back history.
/// </summary>
public static class GUIHelper
{
	public enum ScreenList
	{
		MainMenu,
		LogIn,
		SignUp,
		ChangePassword,
		ManageAccount,
		Option,
		DashBoard,
		LobbyScreen,
		CharacterSelection,
		LeaderBoard,
		Acheivements,
		DailyChallenge,
		Store,
		Store_Koins,
		Store_Gadgets,
		Store_Moves,
		Store_Moves_Buy_PopUp
	}

	public static ScreenList currentActiveScreen = ScreenList.MainMenu;
	/// <summary>
	/// The screens to go back to, latest last. Pop-ups are never added.
	/// </summary>
	public static List<ScreenList> _prevScreens = new List<ScreenList>();

	/// <summary>
	/// With relative true the rectangle is in fractions of the screen, e.g. (0.5, 0, 0.5, 1) is the
	/// right half; otherwise it is already in pixels.
	/// </summary>
	public static Rect screenRect(Rect rect, bool relative)
	{
		if (!relative)
		{
			return rect;
		}
		return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
	}

	/// <summary>
	/// Hides the screen on from and shows the one of type screen, a sibling under the same root.
	/// The screen left is remembered for GoBack unless it is a pop-up.
	/// </summary>
	public static void SwitchScreenTo(ScreenList screen, GameObject from)
	{
		BaseGameScreen fromScreen = from.GetComponent<BaseGameScreen>();
		if (fromScreen != null && fromScreen.addToPrevScrList && !_prevScreens.Contains(currentActiveScreen))
		{
			_prevScreens.Add(currentActiveScreen);
		}
		Show(screen, from);
	}

	/// <summary>
	/// Returns to the latest screen in the history before screen, the one being left; with no
	/// history it returns to the main menu.
	/// </summary>
	public static void GoBack(ScreenList screen, GameObject from)
	{
		_prevScreens.Remove(screen);
		ScreenList to = ScreenList.MainMenu;
		if (_prevScreens.Count > 0)
		{
			to = _prevScreens[_prevScreens.Count - 1];
			_prevScreens.RemoveAt(_prevScreens.Count - 1);
		}
		Show(to, from);
	}

	static void Show(ScreenList screen, GameObject from)
	{
		foreach (BaseGameScreen target in from.transform.root.GetComponentsInChildren<BaseGameScreen>(true))
		{
			if (target.screentype == screen && target.gameObject != from)
			{
				BaseGameScreen fromScreen = from.GetComponent<BaseGameScreen>();
				if (fromScreen != null)
				{
					fromScreen.isScreenActive = false;
				}
				from.SetActive(false);

				currentActiveScreen = screen;
				target.gameObject.SetActive(true);
				target.isScreenActive = true;
				target.alpha = 0.0f;
				target.Reset();
				return;
			}
		}
		Debug.LogWarning("GUIHelper :: no screen of type " + screen);
	}
}
