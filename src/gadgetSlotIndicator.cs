using UnityEngine;

/// <summary>
/// Draws one equipped-gadget slot of the gadget store from the player stats: the slot status
/// (0 locked, 1 purchasable, 2 empty, 3 occupied), the gadget type and the loaded count. GadgetStore
/// calls Start again after every change, so it is public.
/// </summary>
public class gadgetSlotIndicator : MonoBehaviour
{
	/// <summary>
	/// 0, 1 or 2: which of the three slots this is.
	/// </summary>
	public int m_SlotID;
	public Texture m_LockedTexture;
	public Texture m_EmptyTexture;
	/// <summary>
	/// One texture per GameGlobals.GadgetType, the value stored as the slot's type.
	/// </summary>
	public Texture[] m_GadgetTextures = new Texture[0];
	public TextMesh m_CountText;

	public void Start()
	{
		int status = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Status + m_SlotID];
		int type = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Type + m_SlotID];
		int count = GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1 + m_SlotID];
		// Slot 1 is open at any status: GadgetStore's EQUIP fills it while its status is 0 or 1 (the
		// dashboard later sets it to 3). The other slots open at 2.
		bool open = status >= 2 || m_SlotID == 0;
		bool occupied = open && count > 0;

		Texture texture = open ? m_EmptyTexture : m_LockedTexture;
		if (occupied && type >= 0 && type < m_GadgetTextures.Length)
		{
			texture = m_GadgetTextures[type];
		}
		if (GetComponent<Renderer>() != null)
		{
			GetComponent<Renderer>().material.mainTexture = texture;
		}
		if (m_CountText != null)
		{
			m_CountText.text = occupied ? string.Empty + count : string.Empty;
		}
	}
}
