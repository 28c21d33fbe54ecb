using UnityEngine;

/// <summary>
/// The gadget store's slot purchase pop-up. GadgetStore writes the price into its
/// m_unlockedPurchaseAmount text before opening it (300 slot 1, 1000 slot 2, 1500 slot 3); BUY takes
/// that many crystals and unlocks the slot, or opens the crystal store when they are short.
/// </summary>
public class GadgetPurchaseSlotPopUp : ScreenManager
{
	public void OnClick(Transform button)
	{
		switch (button.name)
		{
		case "BUY":
			GadgetStore store = (GadgetStore)UIHelper.GetScreen(UIHelper.ScreenList.GadgetStore);
			int price = int.Parse(store.m_unlockedPurchaseAmount.text);
			if (GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total] < price)
			{
				// UIHelper's pop-up to menu transition only returns to the screen underneath, so the
				// pop-up is closed by hand and the crystal store opened from the gadget store.
				ScreenManager.Instance.Overlay.SetActive(false);
				gameObject.SetActive(false);
				UIHelper.currentScreen = UIHelper.ScreenList.GadgetStore;
				UIHelper.Instance.GoTo(UIHelper.ScreenList.CrystalStore);
				break;
			}

			// Status 2 is a bought, empty slot; equipping a gadget later makes it 3.
			int slot = price == 300 ? 0 : (price == 1000 ? 1 : 2);
			GameGlobals.PlayerStats status = GameGlobals.PlayerStats.ePS_GadgetSlot_1_Status + slot;
			GameGlobals.player1Stats[(int)status] = 2;
			GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total] -= price;
			GameGlobals.Get().playerDataHandlerRef.UpdateData(status, 2);
			GameGlobals.Get().playerDataHandlerRef.UpdateData(GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total, GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total]);
			PlayerPrefs.Save();

			store.slots[slot].GetComponent<gadgetSlotIndicator>().Start();
			UIHelper.Instance.GoBack(UIHelper.currentScreen);
			break;

		case "CANCEL":
			UIHelper.Instance.GoBack(UIHelper.currentScreen);
			break;
		}
	}
}
