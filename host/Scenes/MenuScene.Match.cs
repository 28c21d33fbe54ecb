// The menu scene's match screens: character selection (the four fighters, the scroll list, SELECT,
// the Frogman and Kaal purchase pop-ups), location selection (the billboards, LEFT / RIGHT, the
// TRACK 1 / 2 strip) and the lobby, with the objects their scripts find or hold.
using UnityEngine;

namespace Host
{
	public static partial class MenuScene
	{
		static partial void BuildMatch(MainMenuScreenSwitcher switcher)
		{
			GameObject[] fighters = BuildFighters();
			Lobby lobby = BuildLobby(fighters);
			switcher.lobby = lobby.gameObject;
			BuildCharacterSelection(fighters, lobby);
			BuildLocationSelection(lobby);
		}

		/// <summary>The fighters on the menu's stage: Ixvoria stands there, the others wait above it.</summary>
		static GameObject[] BuildFighters()
		{
			GameObject stage = Kit.Obj("Fighters");
			string[] names = { "Ixvoria", "Kaya", "FrogMan", "Kaal" };
			GameObject[] fighters = new GameObject[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				fighters[i] = Kit.Obj(names[i], stage.transform);
				fighters[i].transform.position = i == 0 ? Vector3.zero : new Vector3(0, 100, 0);
				Kit.Add<MeshRenderer>(fighters[i]);
				Animation animation = fighters[i].AddComponent<Animation>();
				Clip(animation, "LandStage3", 0.6f, WrapMode.ClampForever);
				Clip(animation, "Idle", 1.5f, WrapMode.Loop);
				Clip(animation, "Character_Selection_03", 2f, WrapMode.Loop);
				animation.Play(i == 0 ? "Character_Selection_03" : "Idle");
			}
			return fighters;
		}

		/// <summary>A named blank clip of the given length (art is absent).</summary>
		public static AnimationClip Clip(Animation animation, string name, float length, WrapMode wrap)
		{
			AnimationClip clip = new AnimationClip { name = name, length = length, wrapMode = wrap };
			animation.AddClip(clip, name);
			return clip;
		}

		static void BuildCharacterSelection(GameObject[] fighters, Lobby lobby)
		{
			CharacterSelection screen = Screen<CharacterSelection>("CharacterSelectionScreen", UIHelper.ScreenList.CharacterSelection);
			screen.m_Ixvoria = fighters[0];
			screen.m_Kaya = fighters[1];
			screen.m_FrogMan = fighters[2];
			screen.m_Kaal = fighters[3];
			screen.m_LobbyRef = lobby;
			Button(screen, "BACK", null, 15);
			screen.m_TopArrow = Button(screen, "TOP").gameObject;
			screen.m_DownArrow = Button(screen, "DOWN").gameObject;
			screen.m_WindowsExclusive = Kit.Quad("WindowsExclusive", screen.transform, false);
			screen.m_KaalWindowsIcon = Kit.Quad("KaalWindowsIcon", screen.transform, false);

			// SELECT rises 8 into view when the screen opens; on leaving it is put back at (11.5, -20) of its panel.
			Transform panel = Kit.Obj("SelectPanel", screen.transform).transform;
			panel.localPosition = new Vector3(0, 8, 0);
			screen.m_SelectButton = Kit.Button(panel, "SELECT");
			screen.m_SelectButton.transform.localPosition = new Vector3(11.5f, -20, 0);
			// No script shows m_FrgBuyBUtton (it is only ever hidden), so FRG_BUY stands on the screen beside it.
			screen.m_FrgBuyBUtton = Kit.Quad("FrgBuyButton", screen.transform, false);
			Button(screen, "FRG_BUY", "BUY");

			// The scroll list at the right edge: entry i is fighter i of the swipe order (Frogman, Kaya, Kaal, Ixvoria).
			Transform list = Kit.Obj("ScrollList", screen.transform).transform;
			list.position = new Vector3(17, 0, 0);
			string[] entries = { "FROGMAN", "KAYA", "KAAL", "IXVORIA" };
			screen.obj = new Transform[entries.Length];
			for (int i = 0; i < entries.Length; i++)
			{
				Button entry = Kit.Button(list, "Element " + (i + 1), entries[i]);
				entry.transform.localPosition = Vector3.zero;
				entry.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.2f);
				screen.obj[i] = entry.transform;
			}
			screen.minYPos = 0;
			screen.maxYPos = 12;
			screen.swipeCtrl = screen.gameObject.AddComponent<SwipeControlY>();

			screen.m_FrogManPurchaseConfirmation = PurchasePopUp(screen.transform, "FrogManPurchaseConfirmation");
			GameObject kaal = Kit.Obj("KaalPurchaseConfirmation", screen.transform, false);
			KaalPurchaseConfirmation confirmation = Kit.Add<KaalPurchaseConfirmation>(kaal);
			confirmation.m_KallPurchaseOffline = PurchasePopUp(kaal.transform, "KaalPurchaseOffline");
			confirmation.m_KaalPurchaseOnline = Kit.Quad("KaalPurchaseOnline", kaal.transform, false);
			screen.m_KaalPurchaseConfirmation = kaal;
		}

		/// <summary>A purchase question with its yes and no buttons (CharacterSelection answers them).</summary>
		static GameObject PurchasePopUp(Transform parent, string name)
		{
			GameObject popUp = Kit.Obj(name, parent, false);
			Kit.Text(popUp.transform, "Question", "BUY THIS FIGHTER?");
			Kit.Button(popUp.transform, "FRG_YES", "YES");
			Kit.Button(popUp.transform, "FRG_NO", "NO");
			return popUp;
		}

		static void BuildLocationSelection(Lobby lobby)
		{
			LocationSelection screen = Screen<LocationSelection>("LocationSelectionScreen", UIHelper.ScreenList.LocationSelection);
			screen.m_LobbyRef = lobby;
			screen.m_UICamera = UICam.gameObject;
			Button(screen, "BACK", null, 23);
			screen.m_LeftArrow = Button(screen, "LEFT").gameObject;
			screen.m_RightArrow = Button(screen, "RIGHT").gameObject;
			screen.m_dockyard_progressBar = Kit.Quad("DockyardProgressBar", screen.transform);
			screen.m_dockyard_progressBar_scaler = Kit.Quad("Scaler", screen.m_dockyard_progressBar.transform);
			// The Dockyard download's text sits beside its bar: it says DONE once the bar is hidden.
			screen.m_dockyard_downloadText = Kit.Text(screen.transform, "DownloadText");

			// The billboards of the four locations, in the arrows' order, shown while the screen is open.
			screen.m_LocationBillBoards = Kit.Obj("LocationBillBoards", screen.transform, false);
			screen.m_LocationBillBoards.transform.position = new Vector3(0, 1, 8);
			string[] locations = { "NewCity", "OldCity", "Industrial", "DockYard" };
			screen.Location_obj = new Transform[locations.Length];
			screen.Location_trackImgs = new Texture[locations.Length];
			screen.trackImgs = new Texture[locations.Length];
			for (int i = 0; i < locations.Length; i++)
			{
				screen.Location_obj[i] = Kit.Quad(locations[i], screen.m_LocationBillBoards.transform).transform;
				screen.Location_trackImgs[i] = new Texture2D(4, 4) { name = "Location_" + locations[i] };
				screen.trackImgs[i] = new Texture2D(4, 4) { name = "Tracks_" + locations[i] };
			}
			screen.m_NewCity = screen.Location_obj[0].gameObject;
			screen.m_OldCity = screen.Location_obj[1].gameObject;
			screen.m_Industrial = screen.Location_obj[2].gameObject;
			screen.m_DockYard = screen.Location_obj[3].gameObject;
			screen.Location_minXPos = 0;
			screen.Location_maxXPos = 30;

			// The track strip along the bottom of the screen, where a finger swipes it; the centred track takes the tap.
			Transform tracks = Kit.Obj("Tracks", screen.transform).transform;
			tracks.position = new Vector3(0, -7.5f, 0);
			screen.obj = new Transform[2];
			for (int i = 0; i < 2; i++)
			{
				Button track = Kit.Button(tracks, "TRACK " + (i + 1));
				track.transform.localPosition = new Vector3(10 * i, 0, 0);
				track.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.2f);
				screen.obj[i] = track.transform;
			}
			screen.minXPos = 0;
			screen.maxXPos = 10;
			screen.swipeCtrl = screen.gameObject.AddComponent<SwipeControl>();
			screen.Location_swipeCtrl = screen.gameObject.AddComponent<SwipeControl>();
		}

		static Lobby BuildLobby(GameObject[] fighters)
		{
			Lobby lobby = Screen<Lobby>("LobbyScreen", UIHelper.ScreenList.LobbyScreen);
			lobby.backbutton = Button(lobby, "LOBBY_BACK", "BACK", 16);
			lobby.m_Ixvoria = fighters[0];
			lobby.m_Kaya = fighters[1];
			lobby.m_FrogMan = fighters[2];
			lobby.m_Kaal = fighters[3];
			lobby.m_TimerText = Kit.Text(lobby.transform, "TimerText", "vs");
			lobby.m_TimerCircle = Kit.Quad("TimerCircle", lobby.transform);
			lobby.m_Spinner = Kit.Quad("Spinner", lobby.transform, false).transform;
			lobby.m_SearchingText = Kit.Text(lobby.transform, "SearchingText", "SEARCHING").gameObject;
			lobby.m_SearchingText.SetActive(false);
			lobby.m_PlayerName = Kit.Text(lobby.transform, "PlayerName").gameObject;
			lobby.m_OpponentName = Kit.Text(lobby.transform, "OpponentName").gameObject;
			lobby.m_PlayerLeveInfo = Kit.Obj("PlayerLevelInfo", lobby.transform);
			lobby.m_PlayerLevel = Kit.Text(lobby.m_PlayerLeveInfo.transform, "PlayerLevel");
			lobby.m_PlayerLevelTitle = Kit.Text(lobby.m_PlayerLeveInfo.transform, "PlayerLevelTitle");
			lobby.m_OpponentLevelInfo = Kit.Obj("OpponentLevelInfo", lobby.transform);
			lobby.m_OpponentLevel = Kit.Text(lobby.m_OpponentLevelInfo.transform, "OpponentLevel");
			lobby.m_OpponentLevelTitle = Kit.Text(lobby.m_OpponentLevelInfo.transform, "OpponentLevelTitle");
			lobby.m_SecondPlayerPlatform = Kit.Quad("SecondPlayerPlatform", lobby.transform, false);
			return lobby;
		}
	}
}
