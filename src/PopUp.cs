/*
 * Routes pop-up button clicks by the clicked Transform's name, sending ManageAccount presses to
 * UIHelper's ManageAccount screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopUp : ScreenManager {
    static Dictionary<string, int> pp;

    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void OnClick(Transform button) {
        // Any other button name matches no case, so the click does nothing.
        switch (button.name) {
        case "ManageAccount":
            UIHelper.Instance.GoTo(UIHelper.ScreenList.ManageAccount);
            break;
        }

    }

}
