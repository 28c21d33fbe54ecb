using UnityEngine;

/// <summary>
/// Swaps between two child objects for a HUD button. Both fields must be assigned, and after either
/// call exactly one of them is active.
/// </summary>
public class IsHUDElementPressed : MonoBehaviour {

    //We want to display a different GUI if the HUD element is pressed, this enables the GUi on press
    public GameObject m_ActiveState;

    //This is the default state that should be returned once the above button is pressed
    public GameObject m_InactiveState;

    // Use this for initialization
	void Start () 
    {
        // Starts unpressed, so the pressed art never shows before the first touch.
        SetInactiveState();	
	}

    //Chnages the state to reflect pressed
    public void SetActiveState()
    {
        m_ActiveState.SetActive(true);
        m_InactiveState.SetActive(false);
    }

    //Chnages the state to reflect not pressed
    public void SetInactiveState()
    {
        m_ActiveState.SetActive(false);
        m_InactiveState.SetActive(true);
    }
}
