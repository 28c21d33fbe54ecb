/*
 * Holds an invitation pop-up that stays hidden until the m_ShowPopUp flag is raised; after that,
 * Update shows it every frame. Enabling or disabling the component clears the flag and the stored
 * opponent name. OnClick routes ACCEPT and REJECT by button name and acts only while the pop-up is
 * flagged and a name is stored.
 */
using UnityEngine;

public class InvitationPopUp : ScreenManager
{
    NetworkMain sfs;
    bool m_ShowPopUp;
    string m_OpponentName;

    // References
    public GameObject m_PopUpObject;

    void OnEnable()
    {
        m_ShowPopUp = false;
        m_PopUpObject.SetActive(false);

        m_OpponentName = string.Empty;
    }

    void OnDisable()
    {
        m_ShowPopUp = false;
        m_OpponentName = string.Empty;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_ShowPopUp)
        {
            m_PopUpObject.SetActive(true);
        }
    }

    void StartTransition()
    {
    }

    void EndTransition()
    {
    }

    void OnClick(Transform button)
    {
        switch (button.name)
        {
            case "ACCEPT":
                if (m_ShowPopUp && m_OpponentName != string.Empty)
                {
                }
                break;

            case "REJECT":
                if (m_ShowPopUp && m_OpponentName != string.Empty)
                {
                    m_OpponentName = string.Empty;
                }
                break;

            default:
                break;
        }
    }
}
