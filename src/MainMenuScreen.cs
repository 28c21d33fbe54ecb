/*
 * Builds the root menu. Start lays out six buttons, sends all their presses to one switch that
 * opens the matching screen, and empties the shared back-history so there is nothing to go back to
 * from here. Leaderboards, Achievements and Daily Challenges need the network. Start and every
 * active Update both set their isActive from NetworkMain's offline flag and UDP state. Quit is
 * delayed by half a second through Invoke.
 */
using UnityEngine;

public class MainMenuScreen : MenuScreens
{
	// Define all buttons inside the MainMenu
	public Buttons m_Leaderboards = new Buttons();
	public Buttons m_Achievements = new Buttons();
	public Buttons m_DailyChallenges = new Buttons();
	public Buttons m_Options = new Buttons();
	public Buttons m_Play = new Buttons();
	public Buttons m_Quit = new Buttons();

    public override void Start()
	{
		base.Start();
		screentype = GUIHelper.ScreenList.MainMenu;
        // Update the currentActive screen
        GUIHelper.currentActiveScreen = GUIHelper.ScreenList.MainMenu;
		// Clear the Prev Screen History globaly
		GUIHelper._prevScreens.Clear();
		// Add and configure all the defined buttons
		AddButtons();

		// Online-only features are disabled in offline mode
        if (NetworkMain.Get().OfflineMode || (!NetworkMain.Get().UDPIntitialized))
        {
            // Either flag is enough to disable all three online buttons.
            m_Leaderboards.isActive = false;
            m_Achievements.isActive = false;
            m_DailyChallenges.isActive = false;
        }
        else
        {
            m_Leaderboards.isActive = true;
            m_Achievements.isActive = true;
            m_DailyChallenges.isActive = true;
        }
	}

    public override void Update()
    {
        base.Update();
        if (!isScreenActive)
        {
            return;
        }

        // This repeats every frame while the screen is active, so the three buttons follow a
        // connection that comes up or drops after Start. Start's copy sets the right state before
        // the first Update.
        if (NetworkMain.Get().OfflineMode || (!NetworkMain.Get().UDPIntitialized))
        {
            m_Leaderboards.isActive = false ;
            m_Achievements.isActive = false ;
            m_DailyChallenges.isActive = false ;
        }
        else
        {
            m_Leaderboards.isActive = true ;
            m_Achievements.isActive = true ;
            m_DailyChallenges.isActive = true ;
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////
	private void AddButtons()
	{
		// All left-column buttons share x = 0, width 0.35 and height 0.18. Each y starts where the
		// previous button ends (0.1 + 0.18 = 0.28, 0.28 + 0.18 = 0.46, and so on), so Leaderboards
		// through Settings, and Quit at 0.82, form one column with no gaps that reaches 1.0.
		float originX = 0f;
		float width = 0.35f;
		float height = 0.18f;
		// Layer 0*************************************
		m_Leaderboards.Definedrect = new Rect(originX, 0.1f, width, height);
		m_Leaderboards.Name = "LEADERBOARDS";
		m_Leaderboards.type = Buttons.ButtonType.MainMenu_Leaderboards;

		m_Achievements.Definedrect = new Rect(originX, 0.28f, width, height);
		m_Achievements.Name = "ACHIEVEMENTS";
		m_Achievements.type = Buttons.ButtonType.MainMenu_Achievements;

		m_DailyChallenges.Definedrect = new Rect(originX, 0.46f, width, height);
		m_DailyChallenges.Name = "DAILY CHALLENGES";
		m_DailyChallenges.type = Buttons.ButtonType.MainMenu_DailyChallenges;
		
		m_Options.Definedrect = new Rect(originX, 0.64f, width, height);
		m_Options.Name = "SETTINGS";
		m_Options.type = Buttons.ButtonType.MainMenu_Settings;

		// Play sits alone at the right edge (0.84 + 0.14 = 0.98) and gets no Name; Stylize is set
		// instead.
		m_Play.Definedrect = new Rect(0.84f, 0.78f, 0.14f, 0.2f);
		m_Play.type = Buttons.ButtonType.MainMenu_Play;
		m_Play.Stylize = true;

		m_Quit.Definedrect = new Rect(originX, 0.82f, width, height);
		m_Quit.Name = "QUIT";
		m_Quit.type = Buttons.ButtonType.MainMenu_Quit;

		// Layer 0 was added
		buttons.Add(m_Leaderboards);
		buttons.Add(m_Achievements);
		buttons.Add(m_DailyChallenges);
		buttons.Add(m_Options);
		buttons.Add(m_Play);
		buttons.Add(m_Quit);

		// Subscribe all the available buttons on this screen to OnButtonPress
		foreach(Buttons button in buttons)
		{
			button.onTouched += OnButtonPress;
		}
	}

	private void OnButtonPress(Buttons button)
	{
		switch(button.type)
		{
		case Buttons.ButtonType.MainMenu_Leaderboards:
			// Switch to LeaderBoard Screen
			GUIHelper.SwitchScreenTo(GUIHelper.ScreenList.LeaderBoard, gameObject);
			break;
		case Buttons.ButtonType.MainMenu_Achievements:
			// Switch to Achievements Screen
			GUIHelper.SwitchScreenTo(GUIHelper.ScreenList.Acheivements, gameObject);
			break;
		case Buttons.ButtonType.MainMenu_DailyChallenges:
			// Switch to DailyChallenge Screen
			GUIHelper.SwitchScreenTo(GUIHelper.ScreenList.DailyChallenge, gameObject);
			break;
        case Buttons.ButtonType.MainMenu_Play:
            //Switch to DashBoard Screen
            GUIHelper.SwitchScreenTo(GUIHelper.ScreenList.DashBoard, gameObject);
            break;
        // Option button
		case Buttons.ButtonType.MainMenu_Settings:
			// Switch to Option Screen
			GUIHelper.SwitchScreenTo(GUIHelper.ScreenList.Option, gameObject);
			break;
		case Buttons.ButtonType.MainMenu_Quit:
			// Invoke looks up Quit by its string name after 0.5 seconds, so renaming the Quit
			// method stops this button from working without any compile error.
			Invoke("Quit", 0.5f);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Clears the history as Start does, so the main menu stays the first entry of any back chain.
	/// </summary>
	public override void Reset() 
	{
		// Clear the Prev Screen History
		GUIHelper._prevScreens.Clear();
	}

	void Quit()
	{
		Application.Quit();
	}
}
