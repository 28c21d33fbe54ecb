using UnityEngine;


/// <summary>
/// Per-frame state machine that plays a hover or idle animation on its Animation component and
/// settles into select or idle once that clip has finished.
/// </summary>
public class GUIButton : MonoBehaviour
{
    public enum GUIButtonState
    {
        BUTTON_STATE_IDLE,
        BUTTON_STATE_HOVER,
        BUTTON_STATE_SELECT,
        BUTTON_STATE_UNSELECT
    }

    private Vector3 m_InitialPosition;
    private GUIButtonState m_State;

    void Start()
    {
        m_State = GUIButton.GUIButtonState.BUTTON_STATE_IDLE;
        m_InitialPosition = transform.position;
    }

    public GUIButtonState ButtonState
    {
        get { return m_State; }
        set { m_State = value; }
    }

    void Update()
    {

        switch (m_State)
        {
            case GUIButtonState.BUTTON_STATE_IDLE:
                {

                }
                break;
            case GUIButtonState.BUTTON_STATE_HOVER:
                {
                    // The clip is started only when not already playing, so repeated frames in
                    // this state do not restart the crossfade.
                    if (!GetComponent<Animation>().IsPlaying("ButtonHover"))
                    {
                        GetComponent<Animation>().CrossFade("ButtonHover", 0.7f);
                    }

                    // Leaves the state once the clip stops or its time reaches its length; a
                    // missing or zero-length clip moves on to select on the same frame.
                    if (!GetComponent<Animation>().IsPlaying("ButtonHover") ||  GetComponent<Animation>()["ButtonHover"].time >= GetComponent<Animation>()["ButtonHover"].length)
                    {
                        m_State = GUIButtonState.BUTTON_STATE_SELECT;
                    }

                }
                break;
            case GUIButtonState.BUTTON_STATE_SELECT:
                {

                }
                break;
            case GUIButtonState.BUTTON_STATE_UNSELECT:
                {
                    // Mirrors the hover case with the idle clip, so an unselected button animates
                    // back before its state becomes idle.
                    if (!GetComponent<Animation>().IsPlaying("ButtonIdle"))
                    {
                        GetComponent<Animation>().CrossFade("ButtonIdle", 0.7f);
                    }

                    if (!GetComponent<Animation>().IsPlaying("ButtonIdle") || GetComponent<Animation>()["ButtonIdle"].time >= GetComponent<Animation>()["ButtonIdle"].length)
                    {
                        m_State = GUIButtonState.BUTTON_STATE_IDLE;
                    }

                }
                break;

            default:

                break;
        }
    }
}
