using UnityEngine;

public class StoreScreen : MenuScreens 
{
	public Buttons m_Koins = new Buttons();
	public Buttons m_Gadgets = new Buttons();
	public Buttons m_Moves = new Buttons();

	public override void Start()
	{
		base.Start();
		// Set screentype here
		screentype = GUIHelper.ScreenList.Store;
		GUIHelper.currentActiveScreen = GUIHelper.ScreenList.Store;
		ScreenTitle.Name = "STORE";
		// Buttons are created here rather than in the editor, so screentype must already be set by
		// the time they exist.
		AddButtons();
	}
	
	private void AddButtons()
	{
		// Rects are fractions of the screen: KOINS and GADGETS share the top row side by side,
		// MOVES sits centred below them (x 0.3 to 0.7).
		m_Koins.Definedrect = new Rect(0.1f, 0.2f, 0.4f, 0.3f);
		m_Koins.Name = "KOINS";
		m_Koins.type = Buttons.ButtonType.StoreScreen_Koins;

		m_Gadgets.Definedrect = new Rect(0.5f, 0.2f, 0.4f, 0.3f);
		m_Gadgets.Name = "GADGETS";
		m_Gadgets.type = Buttons.ButtonType.StoreScreen_Gadgets;

		m_Moves.Definedrect = new Rect(0.3f, 0.5f, 0.4f, 0.3f);
		m_Moves.Name = "MOVES";
		m_Moves.type = Buttons.ButtonType.StoreScreen_Moves;
		
		buttons.Add(m_Koins);
		buttons.Add(m_Gadgets);
		buttons.Add(m_Moves);


		// Handlers are attached after all three are added so each button is subscribed exactly
		// once, because Start runs once per instance.
		foreach(Buttons button in buttons)
		{
			button.onTouched += OnButtonPress;
		}
		
		AddBackButton();
	}
	
	private void OnButtonPress(Buttons button)
	{			
		switch(button.type)
		{			
		case Buttons.ButtonType.StoreScreen_Koins:			
			GUIHelper.SwitchScreenTo(GUIHelper.ScreenList.Store_Koins, gameObject);
			break;

		case Buttons.ButtonType.StoreScreen_Gadgets:			
			GUIHelper.SwitchScreenTo(GUIHelper.ScreenList.Store_Gadgets, gameObject);
			break;

		case Buttons.ButtonType.StoreScreen_Moves:			
			GUIHelper.SwitchScreenTo(GUIHelper.ScreenList.Store_Moves, gameObject);
			break;		
		
		default:
			Debug.Log("This button is not registered...");
			break;
		}
	}

	/// <summary>
	/// Layer 0 and addToPrevScrList keep the store reachable again through the back button.
	/// </summary>
	public override void Reset()
	{
		ScreenLayer = 0;	
		addToPrevScrList = true;
	}
}
