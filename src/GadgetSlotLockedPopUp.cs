using UnityEngine;

/// <summary>
/// Pop-up of the gadget store. GadgetStore sets isInfo and slotID before opening it: with isInfo,
/// slotID 0..3 shows that gadget's info page (0 SHURIKEN, 1 FREEZEMINE, 2 VERTEX, 3 FORCEPUNCH);
/// otherwise slotID 4 or 5 tells the level that unlocks the second or third slot. It closes with
/// BACK.
/// </summary>
public class GadgetSlotLockedPopUp : ScreenManager
{
	public static bool isInfo;
	public static int slotID;

	public GameObject[] m_GadgetInfos = new GameObject[0];
	public TextMesh m_LockedText;

	/// <summary>
	/// The levels match the ones at which DashBoard makes slots 2 and 3 purchasable.
	/// </summary>
	void OnEnable()
	{
		for (int i = 0; i < m_GadgetInfos.Length; i++)
		{
			m_GadgetInfos[i].SetActive(isInfo && i == slotID);
		}

		m_LockedText.gameObject.SetActive(!isInfo);
		if (!isInfo)
		{
			m_LockedText.text = "YOU HAVE TO REACH LEVEL " + (slotID == 4 ? 18 : 34) + " TO BE ABLE TO PURCHASE THIS SLOT.";
		}
	}
}
