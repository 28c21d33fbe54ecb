/*
 * Runs a menu panel through a disable, come-in, running and go-out cycle toggled by Escape,
 * playing its own Animation clips, and while running moves a selection through m_Buttons with the
 * up arrow. Escape is read before the state switch, so a change it makes takes effect in the same
 * Update. Buttons are driven only through ButtonState: the chosen one goes to hover and any other
 * non-idle one to unselect, and each GUIButton then animates itself to select or idle.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour
{
    public enum GUIState
    {
        GUISTATE_DISABLE,
        GUISTATE_COMEIN,
        GUISTATE_RUNNING,
        GUISTATE_GOOUT

    }

    public GUIButton[] m_Buttons;
    private GUIState m_State;
    /// <summary>
    /// -1 means nothing is selected yet.
    /// </summary>
    private int m_CurrentButtonSelected;

	// Use this for initialization
	void Start ()
    {

        m_CurrentButtonSelected = -1;
        // The panel starts running and visible, without playing the come-in clip.
        m_State = GUIState.GUISTATE_RUNNING;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // A hidden panel comes in, and a panel that is coming in or running goes out; Escape
            // during go-out is ignored so the exit clip is not restarted.
            if(m_State == GUIState.GUISTATE_DISABLE)
            {
                m_State = GUIState.GUISTATE_COMEIN;
            }
            else if(m_State != GUIState.GUISTATE_GOOUT)
            {
                m_State = GUIState.GUISTATE_GOOUT;
            }

        }

        switch(m_State)
        {
            case GUIState.GUISTATE_DISABLE:
                {

                }
                break;
            case GUIState.GUISTATE_COMEIN:
                {
                    if (!GetComponent<Animation>().IsPlaying("GUIComeIn"))
                    {
                        GetComponent<Animation>().CrossFade("GUIComeIn", 0.7f);
                    }

                    if (!GetComponent<Animation>().IsPlaying("GUIComeIn") || GetComponent<Animation>()["GUIComeIn"].time >= GetComponent<Animation>()["GUIComeIn"].length)
                    {
                        m_State = GUIState.GUISTATE_RUNNING;
                    }
                }
                break;
            case GUIState.GUISTATE_RUNNING:
                {
                    if (Input.GetKeyDown(KeyCode.UpArrow))
                    {
                        {
                            // Each up press steps forward and holds at the last button; with three
                            // buttons, presses from -1 give 0, 1, 2, 2.
                            m_CurrentButtonSelected++;
                            m_CurrentButtonSelected = Mathf.Clamp(m_CurrentButtonSelected, 0, m_Buttons.Length - 1);

                            if (m_Buttons[m_CurrentButtonSelected].ButtonState != GUIButton.GUIButtonState.BUTTON_STATE_HOVER)
                            {
                                m_Buttons[m_CurrentButtonSelected].ButtonState = GUIButton.GUIButtonState.BUTTON_STATE_HOVER;
                            }
                            
                            for(int i = 0; i < m_Buttons.Length; i++)
                            {
                                if(i != m_CurrentButtonSelected)
                                {
                                    // Idle buttons are left alone, so only a button that was
                                    // hovered or selected plays its idle clip back.
                                    if(m_Buttons[i].ButtonState != GUIButton.GUIButtonState.BUTTON_STATE_IDLE)
                                    { 
                                        m_Buttons[i].ButtonState = GUIButton.GUIButtonState.BUTTON_STATE_UNSELECT;
                                    }
                                    
                                }
                            }
                        }
                    }


                }
                break;

            case GUIState.GUISTATE_GOOUT:
                {
                    if (!GetComponent<Animation>().IsPlaying("GUIGoOut"))
                    {
                        GetComponent<Animation>().CrossFade("GUIGoOut", 0.7f);
                    }

                    if (!GetComponent<Animation>().IsPlaying("GUIGoOut") || GetComponent<Animation>()["GUIGoOut"].time >= GetComponent<Animation>()["GUIGoOut"].length)
                    {
                        // The panel then waits hidden until the next Escape.
                        m_State = GUIState.GUISTATE_DISABLE;
                    }
                }
                break;

            default:

                break;
        }
    }
}
