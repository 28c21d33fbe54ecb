/*
 * Drives navigation between menu screens and pop-ups. GoTo finds both screens under the Screens
 * object, picks a transition from their types, fades them with iTween and dims or clears the
 * shared overlay, blocking clicks until an iTween completion callback re-enables them. A static
 * list records visited screens marked addToPrevStack, without duplicates, and GoBack steps back
 * through it. currentScreen and the list are static, so they outlive this component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The UI Helper Class.
/// </summary>
public class UIHelper : MonoBehaviour 
{
	public float m_KeyboardActiveOffset;
	public Vector3 m_InitialCamPosition;
	public bool m_ShowPassword;

	public enum ScreenList
	{
		Store,
		LogIn,
		SignUp,
		ChangePassword,
		MainMenu,
		Achievements,
		LeaderBoard,
		Option,
		ManageAccount,
		DashBoard,
		LobbyScreen,
		CharacterSelection,
		LocationSelection,
		MenuBar,
		InviteFriend,
		InitialScreen,
		GadgetStore,
		CrystalStore,
		OfflineMsg,
		RetriveAccount,
		ForgotPassword,
		OnlineMsg,
		GadgetSlotLockedPopUp,
		GadgetPurchaseSlotPopUp,
		SignInScreen,
		Tutorial,
		SendingInvitation,
		ReceivingInvitationPopUp,
		TalviLiaRegister,
		TalviLiaTermsAndConditions,
		Credits,
		Tips,
		ChangeUsernamePopUp,
        SP_LocationSelection,
        InvitePopUp,
        SinglePlayerDownloadPopUp,
		ScreenList_MAX
	}

	public enum ScreenType
	{
		MenuScreen,
		PopUp
	}

	enum TransitionType
	{
		eTT_MenuToMenu,
		eTT_MenuToPopUp,
		eTT_PopUpToMenu,
		eTT_PopUpToPopUp
	}

	public static ScreenList currentScreen = ScreenList.InitialScreen;
	public static List<ScreenList> _previousScreens = new List<ScreenList>(); //on top is latest.
	private static ScreenList tempScreen;
	private static UIHelper myInstance;

	private TransitionType transition;
	public Camera UICam;
	public Camera BGCam;
	public Font m_WhiteFont;
	public Font m_BlackFont;
	public Material m_BlackMat;
	public Material m_WhiteMat;
	public ScreenManager fromScreen, toScreen;
	public List<ScreenList> _tempPreviousScreens = new List<ScreenList>();
	public float iTweenTime = 1;
	private ScreenList newScreen = ScreenList.ScreenList_MAX;

	void Start () 
	{
		// Static lists survive scene loads, so stale history from an earlier menu session is
		// dropped here.
		_previousScreens.Clear ();

		m_InitialCamPosition = UICam.transform.position;
		m_KeyboardActiveOffset = -6f;
		m_ShowPassword = false;
	}

	public static UIHelper Instance
	{
		get
		{
			if(myInstance == null)
			{
				myInstance = FindObjectOfType(typeof(UIHelper)) as UIHelper;
			}
			
			return myInstance;
		}
	}

	void Update()
	{
		// Copies the reference, not the items, so this public field shows the same list as the
		// static history.
		_tempPreviousScreens = _previousScreens;
	}

	/// <summary>
	/// Go to the desired screen.
	/// </summary>
	/// <param name="To">Screen to switch to</param>
	public void GoTo(ScreenList To)
	{
		fromScreen = GetScreen (currentScreen);
		toScreen = GetScreen (To);
		
		Vector3 toPos = UIManager.UICamViewPortPos;

		//We need to adjust Z position for popups. 
		//This is a perspective camera so we can't just simply adjust it without calculating required Z.
		if (toScreen.ScreenType == ScreenType.PopUp)
		{
			toPos -= new Vector3(0,0,13);
		}

		// ScreenType orders MenuScreen before PopUp, so comparing values gives the direction:
		// opening a pop-up over a menu is from < to, closing a pop-up to a menu is from > to, and
		// equal types, pop-up to pop-up included, take the menu-to-menu path.
		if (fromScreen.ScreenType == toScreen.ScreenType)
		{
			transition = TransitionType.eTT_MenuToMenu;
		}
		else if (fromScreen.ScreenType > toScreen.ScreenType)
		{
			transition = TransitionType.eTT_PopUpToMenu;
		}
		else if (fromScreen.ScreenType < toScreen.ScreenType)
		{
			transition = TransitionType.eTT_MenuToPopUp;
		}

		switch(transition)
		{
		case TransitionType.eTT_MenuToMenu:
			// Clicks stay blocked until Enable runs at the end of toScreen's fade, and
			// DisableGameObj hides the left screen, saved in tempScreen, at the end of its
			// fade-out.
			UIManager.Instance.canClick = false;
			ScreenManager.Instance.Title.text = string.Empty;
			iTween.FadeTo (fromScreen.gameObject, iTween.Hash("alpha", 0f, "onstart", "EndTransition", "oncompletetarget", gameObject, "oncomplete", "DisableGameObj", "time", iTweenTime));
			tempScreen = currentScreen;
			iTween.FadeTo (toScreen.gameObject, iTween.Hash("alpha", 1f, "onstart", "StartTransition", "oncompletetarget", gameObject , "oncomplete", "Enable", "time", iTweenTime));
			toScreen.gameObject.SetActive (true);
			break;
			
		case TransitionType.eTT_PopUpToMenu:		

			UIManager.Instance.canClick = false;
			// Fades the overlay to transparent over one second; the pop-up (the current screen)
			// stays up until DisableGameObj hides it and restores clicks when toScreen's fade
			// ends.
			StartCoroutine(Overlay(1.0f, 0.0f));
			ScreenManager.Instance.Overlay.SetActive(false);
			tempScreen = currentScreen;
			iTween.FadeTo (toScreen.gameObject, iTween.Hash("alpha", 1f, "onstart", "StartTransition", "oncompletetarget", gameObject , "oncomplete", "DisableGameObj", "time", iTweenTime));
			break;
			
		case TransitionType.eTT_MenuToPopUp:
			UIManager.Instance.canClick = false;
			ScreenManager.Instance.Overlay.SetActive(true);
			// Dims the overlay to alpha 0.7 over 0.4 seconds; the menu underneath stays active and
			// is faded to full alpha, not hidden.
			StartCoroutine(Overlay(0.4f, 0.7f));
			iTween.FadeTo (fromScreen.gameObject, iTween.Hash("alpha", 1f, "onstart", "DisableGUI", "time", iTweenTime));
			iTween.FadeTo (toScreen.gameObject, iTween.Hash("alpha", 1f, "onstart", "StartTransition", "oncompletetarget", gameObject , "oncomplete", "Enable", "time", iTweenTime));
			toScreen.gameObject.SetActive (true);
			break;
		}
	
		// Both ends are recorded only if missing and flagged addToPrevStack, so the list holds
		// each screen at most once, in first-visit order.
		if ((!_previousScreens.Contains(currentScreen)) && (GetScreen(currentScreen).addToPrevStack == true))
			_previousScreens.Add(currentScreen);
		
		if ((!_previousScreens.Contains(To)) && (GetScreen(To).addToPrevStack == true))
			_previousScreens.Add (To);
		
		currentScreen = toScreen.ScreenName;

		//ad integration
		AdIntegration ();

		//Fix for crystal being occuring un oriented upon returning back from single player location selection to main menu.
		//WARNING: This does not ensure that platform having crystal will remain the same.
		if (fromScreen.ScreenName == ScreenList.SP_LocationSelection &&
			toScreen.ScreenName == ScreenList.MainMenu) {
			MainMenu.m_FromSinglePlayerScreen = true;
		}
	}

	void AdIntegration ()
	{
		// Of the listed return transitions, only the dashboard case has an effect here: it clears
		// FromGameScorecardToMenu so the flag applies to a single arrival.
		if ((fromScreen.ScreenName == ScreenList.ManageAccount && toScreen.ScreenName == ScreenList.MainMenu) ||
			(fromScreen.ScreenName == ScreenList.LeaderBoard && toScreen.ScreenName == ScreenList.MainMenu) ||
			(fromScreen.ScreenName == ScreenList.Tutorial && toScreen.ScreenName == ScreenList.MainMenu) ||
			(fromScreen.ScreenName == ScreenList.Store && toScreen.ScreenName == ScreenList.MainMenu) ||
			(fromScreen.ScreenName == ScreenList.GadgetStore && toScreen.ScreenName == ScreenList.Store) ||
			(fromScreen.ScreenName == ScreenList.CrystalStore && toScreen.ScreenName == ScreenList.Store) ||
			(fromScreen.ScreenName == ScreenList.Option && toScreen.ScreenName == ScreenList.MainMenu) ||
			(toScreen.ScreenName == ScreenList.DashBoard && GameGlobals.Get ().FromGameScorecardToMenu)) {

			if(toScreen.ScreenName == ScreenList.DashBoard && GameGlobals.Get ().FromGameScorecardToMenu)
			{
				GameGlobals.Get ().FromGameScorecardToMenu = false;
			}
		}
	}

	/// <summary>
	/// Go back to desired screen from where you can come at one time.
	/// </summary>
	/// <param name="screen">Screen to switch to</param>
	public void GoBack(ScreenList screen)
	{
		// Picks the entry before screen in the history, or the newest entry when screen was never
		// recorded. Example: with history MainMenu, Store, GadgetStore, GoBack(GadgetStore) takes
		// index 2 minus 1, goes to Store, which GoTo does not add again, then removes GadgetStore,
		// leaving MainMenu, Store.
		int x;
		if (_previousScreens.Contains (screen))
		{
			x  = _previousScreens.IndexOf (screen) - 1;
		}
		else
		{
			x = _previousScreens.Count - 1;
		}
		
		GoTo (_previousScreens [x]);
		_previousScreens.Remove (screen);
	}

	/// <summary>
	/// Get screen from Screen list.
	/// </summary>
	/// <returns>The screen.</returns>
	/// <param name="screen">Screen.</param>
	public static ScreenManager GetScreen(ScreenList screen)
	{
		// Searches on every call, including inactive children, because hidden screens must still
		// be found to be shown; the first screen with a matching ScreenName wins.
		GameObject screens = GameObject.Find("Screens");
		ScreenManager[] childScreens = screens.GetComponentsInChildren<ScreenManager>(true);
		
		foreach(ScreenManager childScreen in childScreens)
		{
			if (childScreen.ScreenName == screen)
			{
				return childScreen;
			}
		}
		
		Debug.Log ("Screen Name '" + screen + "' not found.");
		return null;
	}

	/// <summary>
	/// Controls the overlay on the screen.
	/// </summary>
	/// <returns>The overlay.</returns>
	/// <param name="time">Time.</param>
	/// <param name="to">Screen / Overlay it will go to.</param>
	public IEnumerator Overlay(float time, float to)
	{
		Renderer overlay = ScreenManager.Instance.Overlay.GetComponent<Renderer>();
		
		// i is the lerp fraction, advanced by deltaTime / time per frame; Color.Lerp clamps it, so
		// the last frame lands exactly on the target alpha. Example: time 0.4 gives rate 2.5,
		// about 24 frames at 60 fps.
		float i = 0.0f;
		float rate = 1.0f / time;
		Color start = overlay.material.color;
		Color end = new Color(start.r, start.g, start.b, to);
		
		while (i < 1)
		{
			i += Time.deltaTime * rate;
			overlay.material.color = Color.Lerp(start, end, i);
			yield return 0;
		}
	}

	/// <summary>
	/// Controls the input.
	/// </summary>
	void Disable()
	{
		UIManager.Instance.canClick = false;
	}
	
	/// <summary>
	/// Controls the input.
	/// </summary>
	void Enable()
	{
		UIManager.Instance.canClick = true;
	}

	/// <summary>
	/// Controls the input and gameObj.
	/// </summary>
	void DisableGameObj()
	{
		// tempScreen is the screen left in the latest GoTo; clicks come back here only after a
		// pop-up closes, since the other transitions restore them in Enable.
		GetScreen (tempScreen).gameObject.SetActive (false);

		if (transition == TransitionType.eTT_PopUpToMenu)
		{
			UIManager.Instance.canClick = true;
		}
	}

	/// <summary>
	/// Controls the input and gameObj.
	/// </summary>
	void EnableDisable()
	{
		UIManager.Instance.canClick = true;
		GetScreen (tempScreen).gameObject.SetActive (false);
	}
}
