using UnityEngine;

/// <summary>
/// The three gadget slots of the race HUD. A slot holds the gadget type and count kept in
/// player1Stats (filled in the gadget store); launching one sends its command through the human's
/// GameInputMessageGenerator, uses one up and starts the slot's cool-down. It sits beside
/// InputHandler on the HUD, and unlocks InputHandler's gadget buttons when the race starts.
/// </summary>
public class HUD_Gadgets : MonoBehaviour
{
	public TextMesh[] m_GadgetCountTexts;

	private float m_GadgetCoolDownTime = 5.0f;
	private float[] m_CoolDowns = new float[3];

	private void Update()
	{
		InputHandler inputHandler = GetComponent<InputHandler>();
		Player player = GameGlobals.Get().player1Script;
		if (inputHandler != null && !inputHandler.StartGame && player != null && player.m_timerComponent != null && player.m_timerComponent.raceStart)
		{
			inputHandler.StartGame = true;
		}
	}

	public void LaunchGadget(int slot)
	{
		int countIndex = (int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1 + slot;
		if (m_CoolDowns[slot] > 0.0f || GameGlobals.player1Stats[countIndex] <= 0)
		{
			return;
		}
		GameInputMessageGenerator generator = FindObjectOfType(typeof(GameInputMessageGenerator)) as GameInputMessageGenerator;
		if (generator == null)
		{
			return;
		}
		switch ((GameGlobals.GadgetType)GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Type + slot])
		{
		case GameGlobals.GadgetType.eGT_Shuriken:
			generator.SendCommand(Player.PlayerCommands.ePC_UseShuriken);
			break;
		case GameGlobals.GadgetType.eGT_Vortex:
			generator.SendCommand(Player.PlayerCommands.ePC_UseBlackHole);
			break;
		case GameGlobals.GadgetType.eGT_ForcePunch:
			generator.SendCommand(Player.PlayerCommands.ePC_UseForcePunchCarry);
			break;
		case GameGlobals.GadgetType.eGT_FreezeMine:
			generator.SendCommand(Player.PlayerCommands.ePC_UseFreezeMine);
			break;
		default:
			return;
		}
		GameGlobals.player1Stats[countIndex]--;
		m_CoolDowns[slot] = m_GadgetCoolDownTime;
	}

	public void AdjustCooldownsForGadget()
	{
		for (int slot = 0; slot < m_CoolDowns.Length; ++slot)
		{
			m_CoolDowns[slot] = Mathf.Clamp(m_CoolDowns[slot] - Time.deltaTime, 0.0f, m_GadgetCoolDownTime);
			if (m_GadgetCountTexts != null && slot < m_GadgetCountTexts.Length && m_GadgetCountTexts[slot] != null)
			{
				m_GadgetCountTexts[slot].text = string.Empty + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1 + slot];
			}
		}
	}
}
