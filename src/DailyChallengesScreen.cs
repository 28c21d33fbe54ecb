/*
 * Sets up a menu screen that holds only a back button. Start sets the screen type, and Reset
 * restores layer 0 with addToPrevScrList true.
 */
using UnityEngine;

public class DailyChallengesScreen : MenuScreens {
	
	// Use this for initialization
	public override void Start ()
    {
        base.Start();
        screentype = GUIHelper.ScreenList.DailyChallenge;
        AddButtons();
	}

    private void AddButtons()
    {
        AddBackButton();
    }

    //Actions on pressing each button
    void OnButtonPress(Buttons button)
    {
        switch (button.type)
        {
            default:
                print("No buttons present in this screen");
                break;
        }
    }

    public override void Reset()
    {
        ScreenLayer = 0;
        addToPrevScrList = true;
    }
}
