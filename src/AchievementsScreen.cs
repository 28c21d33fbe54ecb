/*
 * Sets up a menu screen with a back button and one scroll list that holds a single placeholder
 * label. Start runs the base setup, sets the screen type, then builds the buttons and the scroll
 * list.
 */
using UnityEngine;

public class AchievementsScreen : MenuScreens
{
    public ScrollList m_AchievementsList = new ScrollList();

    //labels.
    public Label m_Achievement1 = new Label();
	
	// Use this for initialization
	public override void Start ()
    {
        base.Start();
        screentype = GUIHelper.ScreenList.Acheivements;
        AddButtons();
        AddScrollList();
	}

    private void AddButtons()
    {
        AddBackButton();
    }

    private void AddScrollList()
    {
        m_AchievementsList.Definedrect = new Rect(0.36f, 0.15f, 0.58f, 0.8f);

        m_Achievement1.Name = "Achievement 1";
        m_Achievement1.Definedrect = new Rect(0.0f, 0.05f, 0.2f, 0.5f);

        // The label goes into the scroll list's own labels rather than the screen's labels, and
        // the list is then registered through Scroll.
        m_AchievementsList.labels.Add(m_Achievement1);

        this.Scroll.Add(m_AchievementsList);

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
