/*
 * Builds a popup window with a change-password button, a close button and an info label. Start
 * sizes the window before adding the controls. Every button present after AddCloseButton is wired
 * to OnButtonPress, which only logs for the change-password type.
 */
using UnityEngine;

public class ChangePasswordPopUp : PopUpWindow
{
    public Buttons m_ChangePassword = new Buttons();

    public override void Start()
    {
        base.Start();
        screentype = GUIHelper.ScreenList.ChangePassword;
        m_PopUpWindowSize = new Rect(0.14f, 0.13f, 0.8f, 0.58f);

        AddButtons();
        AddLabels();
    }

    private void AddButtons()
    {

        m_ChangePassword.type = Buttons.ButtonType.ChangePasswordPopUp_ChangePassword;
        m_ChangePassword.Definedrect = new Rect(0.2f, 0.35f, 0.35f, 0.2f);
        m_ChangePassword.Name = "CHANGE PASSWORD";
        buttons.Add(m_ChangePassword);

        AddCloseButton();

        // This runs after AddCloseButton, so anything that call placed in buttons is subscribed to
        // this handler too.
        for (int j = 0; j < buttons.Count; j++)
        {
            buttons[j].onTouched += OnButtonPress;//Delegate Callback
        }

    }

    private void AddLabels()
    {
        Label l_Info = new Label();
        l_Info.Definedrect = new Rect(0.16f, 0.25f, 0.5f, 0.5f);
        l_Info.Name = "Your automatically generated Password:";
        labels.Add(l_Info);
    }


    void OnButtonPress(Buttons button)
    {
        switch (button.type)
        {

            case Buttons.ButtonType.ChangePasswordPopUp_ChangePassword:
                Debug.Log("ChangePasswordPopup: Change Password button is pressed...");
                break;
        }
    }

    public override void Reset()
    {
        // The popups here use layer 1 and false, while the menu screens use layer 0 and true.
        ScreenLayer = 1;
        addToPrevScrList = false;
    }
}
