using UnityEngine;

/// <summary>
/// State of a gadget store slot button, read by GadgetStore.OnClick to choose between the locked
/// prompt, the purchase pop-up and nothing.
/// </summary>
public class StoreButton : MonoBehaviour
{
	public enum ButtonState
	{
		eBS_Locked,
		eBS_Unlocked,
		eBS_Empty,
		eBS_Occupied
	}

	public ButtonState m_State;
}
