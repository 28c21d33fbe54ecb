using UnityEngine;

/// <summary>
/// IMGUI button of the older screens. Definedrect is in fractions of the screen; a press fires onTouched.
/// An inactive button is drawn greyed out, and a button of a hidden screen is not drawn.
/// </summary>
[System.Serializable]
public class Buttons
{
	public enum ButtonType
	{
		None,
		Back_Button,
		Close_Popup_Button,
		Button_Login,
		Button_Store,
		MainMenu_Leaderboards,
		MainMenu_Achievements,
		MainMenu_DailyChallenges,
		MainMenu_Settings,
		MainMenu_Play,
		MainMenu_Quit,
		DashBoard_OfflineMatch,
		DashBoard_CreateMatch,
		DashBoard_QuickMatch,
		Options_ManageAccount,
		Options_Credits,
		ManageAccount_Update,
		ManageAccount_Logout,
		StoreScreen_Koins,
		StoreScreen_Gadgets,
		StoreScreen_Moves,
		Koins_1Doller,
		Koins_2Doller,
		Koins_3Doller,
		Koins_5Doller,
		Moves_Ixvoria,
		Moves_Kaya,
		Moves_Buy,
		Moves_Move1,
		Moves_Move2,
		Moves_Move3,
		Moves_Move4,
		Moves_Move5,
		LobbyScreen_Play,
		LogInPopUp_SignIn,
		LogInPopUp_SignUp,
		LogInPopUp_FaceBookSignIn,
		SignUpScreen_SignUp,
		ChangePasswordPopUp_ChangePassword,
		BuyPopUp_Buy,
	}

	public event System.Action<Buttons> onTouched;

	public Rect Definedrect;
	public string Name = string.Empty;
	public ButtonType type;
	public bool Stylize;
	public bool useAspectRatio;
	public bool isActive = true;
	public bool parentActive = true;
	public GUIStyle style = new GUIStyle();

	public void Draw()
	{
		Rect rect = GUIHelper.screenRect(Definedrect, true);
		if (useAspectRatio)
		{
			// Sized from the screen height both ways, so the button keeps its shape on any screen.
			rect = new Rect(rect.x, rect.y, Definedrect.width * Screen.height, Definedrect.height * Screen.height);
		}
		DrawAt(rect);
	}

	internal void DrawAt(Rect rect)
	{
		if (!parentActive)
		{
			return;
		}
		bool wasEnabled = GUI.enabled;
		GUI.enabled = wasEnabled && isActive;
		bool pressed = Stylize ? GUI.Button(rect, Name, style) : GUI.Button(rect, Name);
		GUI.enabled = wasEnabled;
		if (pressed && isActive && onTouched != null)
		{
			onTouched(this);
		}
	}
}
