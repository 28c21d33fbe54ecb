// The menu scene ("MainMenu_SD", also loaded as "MainMenu"): UI/GUI with the managers, the screens
// under UI/GUI/Screens named as UIManager routes them, each with its ScreenName, and the objects the
// screens find by name. The other parts of the scene are in the MenuScene.*.cs files beside this one.
using UnityEngine;

namespace Host
{
	public static partial class MenuScene
	{
		/// <summary>
		/// Parent of every screen that Screen&lt;T&gt; creates. The story part also finds
		/// CharacterSelectionScreen under it by name, so it must be set, as Build does early,
		/// before any Screen or Build* call.
		/// </summary>
		public static Transform Screens;
		/// <summary>
		/// The UI camera that Build makes once and shares: UIHelper, UIInputManager, the exit
		/// screen and the story screen all hold this same camera.
		/// </summary>
		public static Camera UICam;
		/// <summary>
		/// The overlay and title below are single objects shared by the ScreenManager on UI/GUI and
		/// by every screen that Screen&lt;T&gt; creates.
		/// </summary>
		static GameObject s_Overlay;
		static TextMesh s_Title;

		/// <summary>
		/// The steps must keep this order. Kit.Begin comes first and Kit.End last, and Screens, the
		/// overlay and the title exist before the first Screen&lt;T&gt; call. BuildStory finds
		/// CharacterSelectionScreen under Screens by name and falls back to an empty fighter list.
		/// Moving it before whichever part builds that screen leaves the menu's fighters unplaced.
		/// </summary>
		public static void Build()
		{
			Kit.Begin();
			GameObject ui = Kit.Obj("UI");
			GameObject gui = Kit.Obj("GUI", ui.transform);
			gui.layer = Kit.UILayer;
			UICam = Kit.UICamera(gui.transform, "UICamera");
			Screens = Kit.Obj("Screens", gui.transform).transform;
			s_Overlay = Kit.Quad("Overlay", gui.transform, false);
			s_Title = Kit.Text(gui.transform, "Title");
			// ScreenManager.Instance holds the menu's shared title and overlay; it must be found while the
			// screen switcher has every screen off (coming back from a race), so it also sits on UI/GUI.
			ScreenManager shared = Kit.Add<ScreenManager>(gui);
			shared.ScreenName = UIHelper.ScreenList.ScreenList_MAX;
			shared.Title = s_Title;
			shared.Overlay = s_Overlay;

			// The 3-D backdrop: the camera that circles the character.
			GameObject background = Kit.Obj("Main Camera");
			background.tag = "MainCamera";
			Camera backgroundCamera = background.AddComponent<Camera>();
			// The backdrop camera draws every layer except the UI layer. The UI camera covers that
			// layer, so nothing is drawn twice.
			backgroundCamera.cullingMask = ~(1 << Kit.UILayer);
			RotateAroundObj rotate = Kit.Add<RotateAroundObj>(background);
			rotate.offsetTarget = Kit.Obj("CameraPosition").transform;
			rotate.offsetTarget.position = new Vector3(0, 0.25f, -3.15f);
			rotate.lookAtTarget = Kit.Obj("CameraLookAt").transform;
			rotate.lookAtTarget.position = new Vector3(0, 0.3f, 0);
			rotate.bgCamera = background.transform;

			UIHelper helper = Kit.Add<UIHelper>(gui);
			helper.UICam = UICam;
			helper.BGCam = backgroundCamera;
			UIManager manager = Kit.Add<UIManager>(gui);
			manager.SfxSource = Kit.Obj("SfxSource", gui.transform).AddComponent<AudioSource>();
			manager.BGSource = Kit.Obj("BGSource", gui.transform).AddComponent<AudioSource>();
			manager.SfxSource.clip = new AudioClip { name = "click" };
			UIInputManager input = Kit.Add<UIInputManager>(gui);
			input.m_UICamera = UICam;
			// A mask with only the UI layer's bit set. This is the exact complement of the
			// backdrop camera's culling mask.
			input.m_Layer = 1 << Kit.UILayer;
			// The Escape key goes through this BACK as a tap would.
			input.m_BackButton = Kit.Button(gui.transform, "BACK", null, false).transform;

			Kit.Add<BgSoundManager>(Kit.Obj("BgSoundManager"));
			Kit.Add<SFXsoundManager>(Kit.Obj("SFXsoundManager"));
			Kit.Add<AdsManager>(Kit.Obj("AdsManager"));

			MainMenuScreenSwitcher switcher = Kit.Add<MainMenuScreenSwitcher>(gui);
			switcher.ixvoriaText = Kit.Text(gui.transform, "TitleText", "").gameObject;
			switcher.loadingScreen = Kit.Obj("LoadingScreen", gui.transform, false);
			Kit.Add<LoadingScreen>(switcher.loadingScreen);
			switcher.waitingForOtherPlayerScreen = Kit.Obj("WaitingForOtherPlayerScreen", gui.transform, false);
			switcher.otherPlayerDisconnectedMsg = Kit.Obj("OtherPlayerDisconnectedMsg", gui.transform, false);
			Kit.Add<OtherPlayerDisconnectedScreen>(switcher.otherPlayerDisconnectedMsg).m_Message = Kit.Text(switcher.otherPlayerDisconnectedMsg.transform, "DisconnectedMessage");

			// The menu bar is built first because the initial screen, the main menu and the
			// dashboard each keep a reference to it.
			TopMenuBar menuBar = BuildMenuBar();
			switcher.menuBar = menuBar.gameObject;
			BuildInitialScreen(menuBar.gameObject);
			switcher.mainmenu = BuildMainMenu(menuBar.gameObject).gameObject;
			switcher.dashboard = BuildDashBoard(menuBar).gameObject;
			BuildOptions();
			BuildTutorial();
			Screen<ScreenManager>("Credits", UIHelper.ScreenList.Credits);
			// Credits and the username pop-up need no behaviour of their own, so they use the base
			// ScreenManager. Only the pop-up passes ScreenType.PopUp.
			Screen<ScreenManager>("ChangeUsernamePopUp", UIHelper.ScreenList.ChangeUsernamePopUp, UIHelper.ScreenType.PopUp);
			// The exit screen is made directly instead of through Screen<T>. It gets no tag,
			// ScreenName, shared overlay or "Buttons" child, so Button puts YES and NO straight
			// under it.
			ExitScreen exit = Kit.Add<ExitScreen>(Kit.Obj("ExitScreen", Screens, false));
			exit.m_Camera = UICam;
			Button(exit.transform, "YES");
			Button(exit.transform, "NO");
			BuildStores(switcher);
			BuildMatch(switcher);
			BuildStory(switcher);
			BuildAccount(switcher);
			Kit.End();
		}

		static partial void BuildStores(MainMenuScreenSwitcher switcher);
		static partial void BuildMatch(MainMenuScreenSwitcher switcher);
		static partial void BuildStory(MainMenuScreenSwitcher switcher);
		static partial void BuildAccount(MainMenuScreenSwitcher switcher);

		/// <summary>A screen under UI/GUI/Screens, inactive until UIHelper goes to it, with its buttons under "Buttons".</summary>
		public static T Screen<T>(string name, UIHelper.ScreenList id, UIHelper.ScreenType type = UIHelper.ScreenType.MenuScreen) where T : ScreenManager
		{
			// Every screen starts inactive, and the "Buttons" child is added last. Button looks
			// that child up by name, so it only works after this method returns.
			GameObject obj = Kit.Obj(name, Screens, false);
			obj.tag = "Menu_Screen";
			T screen = Kit.Add<T>(obj);
			screen.ScreenName = id;
			screen.ScreenType = type;
			// Only the initial screen is kept off the previous-screen stack. Every other screen,
			// pop-ups and the menu bar included, is flagged for it.
			screen.addToPrevStack = id != UIHelper.ScreenList.InitialScreen;
			screen.Overlay = s_Overlay;
			screen.Title = s_Title;
			Kit.Obj("Buttons", obj.transform);
			return screen;
		}

		/// <summary>
		/// A button of a screen, under its "Buttons". Buttons that the screen slides in when it opens
		/// start that far away (shiftX), so they end where the player sees them.
		/// </summary>
		public static Button Button(Component screen, string name, string label = null, float shiftX = 0)
		{
			// If the screen has no "Buttons" child, the button goes directly under the screen.
			Transform buttons = screen.transform.Find("Buttons");
			Button button = Kit.Button(buttons != null ? buttons : screen.transform, name, label);
			// shiftX is subtracted from the world x. BACK on the story screen with shiftX 23
			// starts 23 to the left of where Kit.Button placed it. MULTIPLAYER's -19.5 starts it
			// 19.5 to the right.
			button.transform.position -= new Vector3(shiftX, 0, 0);
			return button;
		}

		static TopMenuBar BuildMenuBar()
		{
			TopMenuBar bar = Screen<TopMenuBar>("MenuBar", UIHelper.ScreenList.MenuBar);
			bar.m_Store = Button(bar, "STORE", "0");
			bar.m_Username = Button(bar, "USERNAME_Button", "GUEST");
			// The username label is the TextMesh found under the button. The "GUEST" label passed
			// above is assumed to create that child.
			bar.text_username = bar.m_Username.GetComponentInChildren<TextMesh>();
			bar.FB_username = Kit.Obj("FB_username", bar.transform);
			Kit.Text(bar.FB_username.transform, "Name");
			return bar;
		}

		static void BuildInitialScreen(GameObject menuBar)
		{
			InitialScreen screen = Screen<InitialScreen>("InitialScreen", UIHelper.ScreenList.InitialScreen);
			// Screen<T> leaves screens inactive, so the initial screen is switched on here. Build
			// does this for no other screen.
			screen.gameObject.SetActive(true);
			screen.spinner = Kit.Quad("spinner", screen.transform);
			screen.text = Kit.Text(screen.transform, "TouchToStart", "TOUCH TO START").gameObject;
			screen.blackFadeObj = Kit.Quad("BlackFade", screen.transform);
			screen.m_overlay = Kit.Quad("overlay", screen.transform);
			screen.m_MenuBar = menuBar;
		}

		static MainMenu BuildMainMenu(GameObject menuBar)
		{
			MainMenu menu = Screen<MainMenu>("MainMenuScreen", UIHelper.ScreenList.MainMenu);
			menu.m_menuBar = menuBar;
			menu.m_btnGoogle = Button(menu, "GOOGLE", "SIGN IN").gameObject;
			Button(menu, "LEADERBOARDS");
			// MULTIPLAYER and SINGLE PLAYER slide in from opposite sides: one starts to the right,
			// the other to the left.
			Button(menu, "MULTIPLAYER", null, -19.5f);
			menu.m_SinglePlayerButton = Button(menu, "SINGLE PLAYER", null, 17.5f);
			Button(menu, "OPTIONS");
			menu.FacebookButton = Button(menu, "FACEBOOK").gameObject;
			menu.m_btnWatchVideo = Button(menu, "WATCH_A_VIDEO", "WATCH A VIDEO").gameObject;
			Kit.Quad("PLAY", menu.transform);
			// The server banner is a button with an empty label. Its TextMesh is kept for the
			// message, and the banner stays hidden until shown.
			menu.m_ServerMsgBanner = Button(menu, "ServerMsgBanner", "").gameObject;
			menu.m_ServerMessage = menu.m_ServerMsgBanner.GetComponentInChildren<TextMesh>();
			menu.m_ServerMsgBanner.SetActive(false);
			// The purchase confirmation is a plain inactive child of the main menu, not a routed
			// screen. It gets its own "Buttons" group by hand, because Screen<T> is not used for
			// it.
			GameObject purchase = Kit.Obj("SPPurchaseConfirmation", menu.transform, false);
			Kit.Obj("Buttons", purchase.transform);
			menu.m_SPPurchaseConfirmation = purchase;
			return menu;
		}

		static DashBoard BuildDashBoard(TopMenuBar menuBar)
		{
			DashBoard dash = Screen<DashBoard>("DashBoardScreen", UIHelper.ScreenList.DashBoard);
			dash.LevelNo = Kit.Text(dash.transform, "LevelNo", "LEVEL").gameObject;
			dash.LevelTitle = Kit.Text(dash.transform, "LevelTitle").gameObject;
			Kit.Text(dash.transform, "Dashboard_LevelNo");
			Kit.Text(dash.transform, "Dashboard_LevelTitle");
			dash.texts = Kit.Obj("Texts", dash.transform).transform;
			// The four stat texts start at "0". They sit under the Texts node that the dashboard
			// keeps.
			foreach (string name in new[] { "Distance Run_Result", "MatchesWon_Result", "MatchesPlayed_Result", "Takedowns_Result" })
			{
				Kit.Text(dash.texts, name, "0");
			}
			dash.levelbar = Kit.Quad("LevelBar", dash.transform);
			dash.slot1_Logo = Kit.Quad("Slot1_Logo", dash.transform, false);
			dash.slot2_Logo = Kit.Quad("Slot2_Logo", dash.transform, false);
			dash.slot3_Logo = Kit.Quad("Slot3_Logo", dash.transform, false);
			dash.m_stats = Kit.Quad("Stats", dash.transform);
			dash.m_IFBFriendsPurchase = Kit.Obj("IFBFriendsPurchase", dash.transform, false);
			Kit.Obj("Buttons", dash.m_IFBFriendsPurchase.transform);
			// The dashboard's button fields are private, so Set writes them by name. Each name
			// must match the field exactly, or GetField finds nothing and SetValue throws.
			Set(dash, "buttonAcceptInvitation", Button(dash, "ACCEPT INVITATION", null, 15));
			Set(dash, "buttonCreateMatch", Button(dash, "CREATE MATCH", null, 15));
			Set(dash, "buttonQuickMatch", Button(dash, "QUICK MATCH", null, 15));
			Set(dash, "buttonQuickMatchCustom", Button(dash, "PLAY_WITH_FRIENDS", null, 15));
			Set(dash, "buttonDashboardBack", Button(dash, "BACK", null, 15));
			Set(dash, "gadgetInventory", Button(dash, "GADGETS_INVENTORY"));
			Set(dash, "topMenu", menuBar);
			// The resource is registered while the dashboard is built. Its factory makes a new
			// empty object named GooglePlayNotReachableScreen on each call.
			Engine.RegisterResource("GooglePlayNotReachableScreen", () => new GameObject("GooglePlayNotReachableScreen"));
			return dash;
		}

		static void BuildOptions()
		{
			OptionScreen options = Screen<OptionScreen>("OptionsScreen", UIHelper.ScreenList.Option);
			Button(options, "SOUND EFFECTS");
			Button(options, "MUSIC");
			Button(options, "SHOW TUTORIAL");
			Button(options, "MANAGE ACCOUNT");
			Button(options, "TUTORIAL");
			Button(options, "CREDITS");
			Button(options, "BACK");
		}

		static void BuildTutorial()
		{
			Tutorials tutorial = Screen<Tutorials>("TutorialScreen", UIHelper.ScreenList.Tutorial);
			tutorial.leftArrow = Button(tutorial, "LEFT").transform;
			tutorial.rightArrow = Button(tutorial, "RIGHT").transform;
			Button(tutorial, "SKIPTOMENU", "SKIP");
			tutorial.imgeDispPlane = Kit.Quad("TutorialImage", tutorial.transform);
			// Four 4x4 textures, named Tutorial_1 to Tutorial_4, fill the slots the tutorial pages
			// through.
			tutorial.m_TutImages = new Object[4];
			for (int i = 0; i < tutorial.m_TutImages.Length; i++)
			{
				tutorial.m_TutImages[i] = new Texture2D(4, 4) { name = "Tutorial_" + (i + 1) };
			}
		}

		/// <summary>Sets a private inspector field (SerializeField) by name.</summary>
		public static void Set(object target, string field, object value)
		{
			// GetField searches the runtime type for an instance field, public or not. It does not
			// return private fields declared on a base class. A value of the wrong type makes
			// SetValue throw an ArgumentException.
			target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
		}
	}
}
