/*
 * Plays the store screens and crystal purchases from the main menu, each copy starting from a save
 * built by GameProcess.SavedGame with a chosen crystal count and inventory. Tests check the STORE
 * crystal count in a look, the screen reached when the player is short of crystals, and Saved()
 * for what was stored. Where a purchase must last, a second copy is opened on the same data
 * folder.
 */
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
	/// <summary>The stores and the crystal purchases, played from the start as a player would.</summary>
	public class StoreTests
	{
		/// <summary>
		/// Starts a copy on the given folder and settings and brings it past the start screen. The
		/// caller owns the returned process and must dispose of it.
		/// </summary>
		static GameProcess AtMainMenu(string dataDir, Dictionary<string, string> settings = null)
		{
			GameProcess game = new GameProcess(dataDir, settings);
			game.ToMainMenu();
			return game;
		}

		/// <summary>
		/// The PlayerPrefs key for the crystal count, which the top bar shows as STORE.
		/// </summary>
		const string Crystals = "ePS_KrystalsRemaining_Total";

		[Fact]
		public void StoreOpensTheGadgetAndCrystalStoresAndBackReturns()
		{
			using GameProcess g = AtMainMenu(GameProcess.SavedGame());
			Assert.Contains("screen: Store", g.Do("tap STORE", "wait 1.5", "look"));
			Assert.Contains("screen: GadgetStore", g.Do("tap GADGETS", "wait 1.5", "look"));
			Assert.Contains("screen: Store", g.Do("tap BACK", "wait 1.5", "look"));
			Assert.Contains("screen: CrystalStore", g.Do("tap CRYSTALS_BUTTON", "wait 1.5", "look"));
			Assert.Contains("screen: Store", g.Do("tap BACK", "wait 1.5", "look"));
		}

		[Fact]
		public void GadgetStoreBuysTheCentredGadgetSavedAndOpensTheCrystalStoreWhenShort()
		{
			// An ePS_XP_Total of 5 is shown as Level 05. Inventory slot 4 holds FORCEPUNCH, so its
			// saved 99 appears as FORCEPUNCH: 99.
			string dir = GameProcess.SavedGame((Crystals, 120), ("ePS_XP_Total", 5), ("ePS_InventorySlot_4_Count", 99));
			using (GameProcess g = AtMainMenu(dir))
			{
				string shown = g.Do("tap STORE", "wait 1.5", "tap GADGETS", "wait 1.5", "look");
				Assert.Contains("text Level: 05", shown);
				Assert.Contains("text SHURIKEN: 0", shown);
				Assert.Contains("text FORCEPUNCH: 99", shown);
				// The swipe centres FREEZEMINE, so one tap buys it (75).
				shown = g.Do("swipe left", "wait 1", "tap FREEZEMINE", "wait 0.5", "look");
				Assert.Contains("text FREEZEMINE: 1", shown);
				// 120 crystals minus FREEZEMINE's 75 leaves 45.
				Assert.Contains("text STORE: 45", shown);
				// At 99 nothing happens; the first tap only centres the gadget.
				Assert.Contains("text STORE: 45", g.Do("tap FORCEPUNCH", "wait 1", "tap FORCEPUNCH", "wait 0.5", "look"));
				// VERTEX costs 200.
				Assert.Contains("screen: CrystalStore", g.Do("tap VERTEX", "wait 1", "tap VERTEX", "wait 1.5", "look"));
			}
			// A new copy on the same folder shows the bought FREEZEMINE and the 45 crystals, so
			// both were saved.
			using (GameProcess g = AtMainMenu(dir))
			{
				string shown = g.Do("tap STORE", "wait 1.5", "tap GADGETS", "wait 1.5", "look");
				Assert.Contains("text FREEZEMINE: 1", shown);
				Assert.Contains("text STORE: 45", shown);
			}
		}

		[Fact]
		public void GadgetSlotsEquipOpenTheLockedPopUpAndAreBought()
		{
			// 1600 crystals, 7 SHURIKEN in inventory slot 1, gadget slot 1 at status 3 and gadget
			// slot 3 at status 1.
			string dir = GameProcess.SavedGame((Crystals, 1600), ("ePS_InventorySlot_1_Count", 7), ("ePS_GadgetSlot_1_Status", 3), ("ePS_GadgetSlot_3_Status", 1));
			using (GameProcess g = AtMainMenu(dir))
			{
				string shown = g.Do("tap STORE", "wait 1.5", "tap GADGETS", "wait 1.5", "tap EQUIP", "wait 0.5", "tap SLOT1", "wait 1.5", "look");
				Assert.Contains("text SHURIKEN: 2", shown);
				// Equipping slot 1 splits the 7 SHURIKEN into 5 in the slot and 2 left in
				// inventory.
				Assert.Contains("text SLOT1: 5", shown);
				Assert.Contains("REACH LEVEL 18", g.Do("tap SLOT2", "wait 1.5", "look"));
				Assert.Contains("text Price: 1500", g.Do("key Escape", "wait 1.5", "tap SLOT3", "wait 1.5", "look"));
				shown = g.Do("tap BUY", "wait 1.5", "tap EQUIP", "wait 0.5", "tap SLOT3", "wait 1.5", "look");
				// Buying slot 3 for 1500 leaves 1600 − 1500 = 100 crystals, and its saved status
				// moves from 1 to 2.
				Assert.Contains("text STORE: 100", shown);
				Assert.Contains("text SLOT3: 2", shown);
				Assert.Contains("ePS_GadgetSlot_3_Status\t2", g.Saved());
			}
			// With 999 crystals, BUY on slot 2 at status 1 opens the crystal store instead of
			// buying.
			using (GameProcess g = AtMainMenu(GameProcess.SavedGame((Crystals, 999), ("ePS_GadgetSlot_2_Status", 1))))
			{
				Assert.Contains("screen: CrystalStore", g.Do("tap STORE", "wait 1.5", "tap GADGETS", "wait 1.5", "tap SLOT2", "wait 1.5", "tap BUY", "wait 1.5", "look"));
			}
		}

		[Fact]
		public void EquipBeforeTheDashboardWasOpenedShowsTheGadgetAndItsCountInSlotOne()
		{
			using GameProcess g = AtMainMenu(GameProcess.SavedGame(("ePS_InventorySlot_1_Count", 7)));
			string shown = g.Do("tap STORE", "wait 1.5", "tap GADGETS", "wait 1.5", "tap EQUIP", "wait 0.5", "look");
			Assert.Contains("text SHURIKEN: 2", shown);
			Assert.Contains("text SLOT1: 5", shown);
		}

		[Fact]
		public void CrystalBundlesAskBillingWhichAnswersUnpaid()
		{
			using GameProcess g = AtMainMenu(GameProcess.SavedGame((Crystals, 30)));
			g.Do("tap STORE", "wait 1.5", "tap CRYSTALS_BUTTON", "wait 1.5");
			string rocks = g.Do("tap CRYSTAL_ROCKS");
			Assert.Contains("First crystal button was pressed.", rocks);
			Assert.Contains("purchaseFailedEvent", rocks);
			Assert.Contains("purchaseFailedEvent", g.Do("tap CRYSTAL_MONOLITH"));
			Assert.Contains("purchaseFailedEvent", g.Do("tap CRYSTAL_ASTEROID"));
			// No bundle was paid for, so the count stays at 30.
			Assert.Contains("text STORE: 30", g.Do("wait 1", "look"));
		}

		[Fact]
		public void SinglePlayerPurchaseDownloadsTheEpisodeOrOpensTheCrystalStore()
		{
			// 999 crystals is one short and 1000 is enough, which places the single-player price
			// at 1000.
			using (GameProcess g = AtMainMenu(GameProcess.SavedGame((Crystals, 999))))
			{
				Assert.Contains("screen: CrystalStore", g.Do("tap SP_BUY", "wait 1.5", "look"));
			}
			using (GameProcess g = AtMainMenu(GameProcess.SavedGame((Crystals, 1000)), GameProcess.Serving(GameProcess.Episode)))
			{
				string shown = g.Do("tap SP_BUY", "wait 0.3", "look");
				Assert.Contains("screen: SinglePlayerDownloadPopUp", shown);
				// After 0.3 seconds the download pop-up shows a two-digit percentage from 10% to
				// 99%.
				Assert.Matches("text Percentage: [1-9][0-9]%", shown);
				Assert.Contains("screen: SP_LocationSelection", g.Do("wait 2", "look"));
				// A finished download stores an SPULock entry in the data folder.
				Assert.Contains("SPULock", g.Saved());
			}
			// A download that fails goes back to the main menu, not on to the story's locations.
			using (GameProcess g = AtMainMenu(GameProcess.SavedGame((Crystals, 1000))))
			{
				string shown = g.Do("tap SP_BUY", "wait 3", "look");
				Assert.DoesNotContain("SP_LocationSelection", shown);
				Assert.Contains("screen: MainMenu", shown);
			}
		}

		[Fact]
		public void DashboardFriendsPurchaseTakesFiveHundredOrOpensTheCrystalStore()
		{
			// 499 crystals is one short of the 500 price.
			using (GameProcess g = AtMainMenu(GameProcess.SavedGame((Crystals, 499))))
			{
				Assert.Contains("screen: CrystalStore", g.Do("tap MULTIPLAYER", "wait 1.5", "tap IFB_BUY", "wait 1.5", "look"));
			}
			using (GameProcess g = AtMainMenu(GameProcess.SavedGame((Crystals, 600))))
			{
				string shown = g.Do("tap MULTIPLAYER", "wait 1.5", "tap IFB_BUY", "wait 0.5", "look");
				// 600 − 500 leaves 100, the buy button is gone, and an IFBLock entry is saved.
				Assert.Contains("text STORE: 100", shown);
				Assert.DoesNotContain("IFB_BUY", shown);
				Assert.Contains("IFBLock", g.Saved());
			}
		}

		[Fact]
		public void WatchAVideoAddsFiftyCrystalsSaved()
		{
			using GameProcess g = AtMainMenu(GameProcess.SavedGame((Crystals, 10)));
			// 10 crystals plus the video's 50 gives 60, which is shown and also saved.
			Assert.Contains("text STORE: 60", g.Do("tap WATCH_A_VIDEO", "wait 0.5", "look"));
			Assert.Contains(Crystals + "\t60", g.Saved());
		}

		[Fact]
		public void CharacterSelectionBuysFrogmanAndSendsKaalToTheCrystalStore()
		{
			using GameProcess g = AtMainMenu(GameProcess.SavedGame((Crystals, 1200)));
			// The list opens on Ixvoria; three steps down is Frogman, then two up is Kaal.
			string shown = g.Do("tap SINGLE PLAYER", "wait 1.5", "tap DOWN", "wait 0.5", "tap DOWN", "wait 0.5", "tap DOWN", "wait 0.5",
				"tap FRG_BUY", "wait 0.5", "tap FRG_YES", "wait 0.5", "look");
			// 1200 − 1000 for Frogman leaves 200.
			Assert.Contains("text STORE: 200", shown);
			shown = g.Do("tap TOP", "wait 0.5", "tap TOP", "wait 0.5", "tap FRG_BUY", "wait 0.5", "tap FRG_YES", "wait 1.5", "look");
			// 200 is not enough for Kaal, so the crystal store opens and the count stays at 200.
			Assert.Contains("screen: CrystalStore", shown);
			Assert.Contains("text STORE: 200", shown);
		}
	}
}
