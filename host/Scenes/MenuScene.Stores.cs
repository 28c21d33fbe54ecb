// The menu scene's stores: the store hub, the gadget store (its swipe carousel, equip slots and two
// pop-ups), the crystal store, the single-player download screen, and the contents of the purchase
// prompts that the main menu and the dashboard hold.
using UnityEngine;

namespace Host
{
	public static partial class MenuScene
	{
		/// <summary>The gadgets in carousel order, the names GadgetStore's raycast matches.</summary>
		static readonly string[] s_Gadgets = { "SHURIKEN", "FREEZEMINE", "VERTEX", "FORCEPUNCH" };

		static partial void BuildStores(MainMenuScreenSwitcher switcher)
		{
			Store store = Screen<Store>("StoreScreen", UIHelper.ScreenList.Store);
			Button(store, "GADGETS");
			Button(store, "CRYSTALS_BUTTON", "CRYSTALS");
			Button(store, "BACK");
			BuildCrystalStore();
			// The pop-ups stay out of the back history: BACK and CANCEL return to the gadget store.
			GadgetPurchaseSlotPopUp purchase = Screen<GadgetPurchaseSlotPopUp>("GadgetPurchaseSlotPopUp", UIHelper.ScreenList.GadgetPurchaseSlotPopUp, UIHelper.ScreenType.PopUp);
			purchase.addToPrevStack = false;
			Button(purchase, "BUY");
			Button(purchase, "CANCEL");
			GadgetSlotLockedPopUp locked = Screen<GadgetSlotLockedPopUp>("GadgetSlotLockedPopUp", UIHelper.ScreenList.GadgetSlotLockedPopUp, UIHelper.ScreenType.PopUp);
			locked.addToPrevStack = false;
			locked.m_LockedText = Kit.Text(locked.transform, "LockedText");
			locked.m_GadgetInfos = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				locked.m_GadgetInfos[i] = Kit.Text(locked.transform, s_Gadgets[i] + "_Info", s_Gadgets[i]).gameObject;
			}
			Button(locked, "BACK");
			// GadgetStore writes the slot's price into this text of the purchase pop-up, which BUY reads.
			BuildGadgetStore(Kit.Text(purchase.transform, "Price"));

			// A screen, not a pop-up: from the main menu it goes on to the story's location selection,
			// which a pop-up-to-menu change would leave hidden. Out of the history, so BACK there skips it.
			Sp_DownloadScreen download = Screen<Sp_DownloadScreen>("SP_DownloadScreen", UIHelper.ScreenList.SinglePlayerDownloadPopUp);
			download.addToPrevStack = false;
			download.percetageNumber = Kit.Text(download.transform, "Percentage", "0%");
			download.Scaler = Kit.Quad("ProgressBar", download.transform).transform;
			download.ItemParent = Kit.Obj("Items", download.transform, false).transform;

			// No script opens these two prompts (they are only ever closed), so the scene shows them with
			// their screen until BACK or a purchase closes them.
			GameObject sp = switcher.mainmenu.GetComponent<MainMenu>().m_SPPurchaseConfirmation;
			SPPurchaseConfirmation spPrompt = Kit.Add<SPPurchaseConfirmation>(sp);
			spPrompt.m_SPPurchaseOffline = Kit.Obj("Offline", sp.transform);
			spPrompt.m_SPPurchaseOnline = Kit.Obj("Online", sp.transform, false);
			spPrompt.m_info = Kit.Text(spPrompt.m_SPPurchaseOffline.transform, "SP_Info");
			Button(sp.transform, "SP_BUY", "BUY");
			Button(sp.transform, "SP_PURCHASE_BACK", "BACK");
			sp.SetActive(true);
			GameObject fb = switcher.dashboard.GetComponent<DashBoard>().m_IFBFriendsPurchase;
			FBFriendsPurchaseConfirmation fbPrompt = Kit.Add<FBFriendsPurchaseConfirmation>(fb);
			fbPrompt.m_FBPurchaseOffline = Kit.Obj("Offline", fb.transform);
			fbPrompt.m_FBPurchaseOnline = Kit.Obj("Online", fb.transform, false);
			fbPrompt.m_info = Kit.Text(fbPrompt.m_FBPurchaseOffline.transform, "IFB_Info");
			Button(fb.transform, "IFB_BUY", "BUY");
			Button(fb.transform, "FB_PURCHASE_BACK", "BACK");
			fb.SetActive(true);
		}

		static void BuildCrystalStore()
		{
			CrystalStore store = Screen<CrystalStore>("CrystalStoreScreen", UIHelper.ScreenList.CrystalStore);
			// StartTransition slides each button 15 units its own way (MONOLITH down, ASTEROID left, the
			// others right), so they start that far off. OnEnable finds the price texts by path.
			Button rocks = Button(store, "CRYSTAL_ROCKS", "CRYSTAL ROCKS", 15);
			Button monolith = Button(store, "CRYSTAL_MONOLITH", "CRYSTAL MONOLITH");
			monolith.transform.position += new Vector3(0, 15, 0);
			Button asteroid = Button(store, "CRYSTAL_ASTEROID", "CRYSTAL ASTEROID", -15);
			Button(store, "BACK", null, 15);
			store.textsToMakeWhite = new TextMesh[3];
			Button[] bundles = { rocks, monolith, asteroid };
			for (int i = 0; i < 3; i++)
			{
				store.textsToMakeWhite[i] = Kit.Text(Kit.Obj("rs", bundles[i].transform).transform, "Title");
			}
		}

		static void BuildGadgetStore(TextMesh price)
		{
			GadgetStore store = Screen<GadgetStore>("GadgetStoreScreen", UIHelper.ScreenList.GadgetStore);
			Transform screen = store.transform;
			store.m_unlockedPurchaseAmount = price;
			// The crystals show on the top bar's STORE text: totalCrystalsText is left for OnEnable to find it there.
			store.xpLevel = Kit.Text(screen, "Level");
			store.m_WindowsOnly = Kit.Obj("WindowsOnly", screen);
			store.blackOverlay = Kit.Quad("BlackOverlay", screen);
			store.blackRender = store.blackOverlay.GetComponent<MeshRenderer>();
			store.blackRender.enabled = false;
			store.Line = Kit.Quad("Line", screen).transform;
			store.buyTex = Blanks("Buy", 2);
			store.counterSlotTex = Blanks("CounterSlot", 2);
			store.inventoryTex = Blanks("Inventory", 4);
			store.gadgetTitles = Blanks("Title", 4);
			store.gadgetHeadings = Blanks("Heading", 4);
			Button(store, "EQUIP");
			Button(store, "BACK");

			// The carousel: ScrollListUpdate lays the gadgets along x, 4 units apart (xDist / 3), the
			// centred one three times as large, below the screen's buttons.
			store.m_Inventory = Kit.Obj("Inventory", screen);
			store.m_Inventory.transform.position = new Vector3(0, -7.2f, 0);
			store.minXPos = 0;
			store.maxXPos = 12;
			store.obj = new Transform[4];
			store.equips = new GameObject[4];
			store.headings = new GameObject[4];
			store.infos = new GameObject[4];
			store.orangeCircles = new GameObject[4];
			store.counterSlots = new GameObject[4];
			store.coutnerText = new TextMesh[4];
			for (int i = 0; i < 4; i++)
			{
				// Pressed through GadgetStore's own raycast, by name (the count is its "Name" text).
				GameObject gadget = Pressable(store.m_Inventory.transform, s_Gadgets[i]);
				gadget.transform.localPosition = Vector3.zero;
				gadget.GetComponent<Renderer>().material.mainTexture = store.inventoryTex[i];
				store.obj[i] = gadget.transform;
				store.coutnerText[i] = gadget.GetComponentInChildren<TextMesh>(true);
				store.equips[i] = Kit.Quad("EquipTab", gadget.transform);
				store.headings[i] = Kit.Quad("Heading", gadget.transform);
				store.orangeCircles[i] = Kit.Quad("OrangeCircle", gadget.transform, false);
				store.counterSlots[i] = Kit.Quad("CounterSlot", gadget.transform);
				// The info button's parent names the gadget; it sits at the corner, in front.
				store.infos[i] = Pressable(gadget.transform, "info");
				store.infos[i].transform.localPosition = new Vector3(0.4f, 0.4f, -0.3f);
				store.infos[i].transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
			}

			store.slots = new GameObject[3];
			store.slotsOrangesCircles = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject slot = Pressable(screen, "SLOT" + (i + 1));
				gadgetSlotIndicator indicator = Kit.Add<gadgetSlotIndicator>(slot);
				indicator.m_SlotID = i;
				indicator.m_GadgetTextures = Blanks("Gadget", 4);
				indicator.m_CountText = slot.GetComponentInChildren<TextMesh>(true);
				store.slots[i] = slot;
				store.slotsOrangesCircles[i] = Kit.Quad("OrangeCircle", slot.transform, false);
			}
		}

		/// <summary>
		/// A box on the UI layer in a cell of its own, with a "Name" text, that only GadgetStore's own
		/// raycast handles (no GUI_Button tag, so UIManager leaves it and its texture alone).
		/// </summary>
		static GameObject Pressable(Transform parent, string name)
		{
			GameObject obj = Kit.Quad(name, parent);
			obj.layer = Kit.UILayer;
			Kit.Place(obj.transform);
			obj.AddComponent<BoxCollider>().size = new Vector3(1.2f, 1.2f, 0.2f);
			Kit.Text(obj.transform, "Name");
			return obj;
		}

		static Texture[] Blanks(string name, int count)
		{
			Texture[] textures = new Texture[count];
			for (int i = 0; i < count; i++)
			{
				textures[i] = new Texture2D(4, 4) { name = name + i };
			}
			return textures;
		}
	}
}
