/*
 * Store screen for buying moves. It has Ixvoria and Kaya buttons on top, a Buy button, and five
 * move buttons held by a ScrollList rather than the screen's own buttons. Pressing a move records
 * that a move is selected and sets m_Info's text. Update then enables Buy only while a selection
 * exists, and Buy opens the purchase confirmation pop-up. Reset clears the selection and disables
 * Buy again.
 */
using UnityEngine;
using System.Collections.Generic;

public class MovesScreen : MenuScreens
{
    // Define all buttons on this screen
    public Buttons m_Ixvoria = new Buttons();
	public Buttons m_Kaya = new Buttons();
    public Buttons m_Buy = new Buttons();

    public Buttons m_Move1 = new Buttons();
    public Buttons m_Move2 = new Buttons();
    public Buttons m_Move3 = new Buttons();
    public Buttons m_Move4 = new Buttons();
    public Buttons m_Move5 = new Buttons();

    public Buttons m_ArrowLeft = new Buttons();
    public Buttons m_ArrowRight = new Buttons();
   

    public Panel m_Panel = new Panel();
    public ScrollList m_MovesList = new ScrollList();
    public Label m_Info = new Label();

    /// <summary>
    /// Set by any move press and cleared only by Reset; Update reads it to show or hide Buy.
    /// </summary>
    private bool isSelectedMove = false;
    public override void Start()
    {
        base.Start();
        screentype = GUIHelper.ScreenList.Store_Moves;
        AddButtons();
        AddScrollList();
    }

    private void AddButtons()
    {
        m_Ixvoria.Definedrect = new Rect(0.25f, 0.10f, 0.3f, 0.2f);
        m_Ixvoria.Name = "Ixvoria";
        m_Ixvoria.type = Buttons.ButtonType.Moves_Ixvoria;

        m_Kaya.Definedrect = new Rect(0.55f, 0.10f, 0.3f, 0.2f);
        m_Kaya.Name = "Kaya";
        m_Kaya.type = Buttons.ButtonType.Moves_Kaya;

        m_Buy.Definedrect = new Rect(0.42f, 0.75f, 0.2f, 0.2f);
        m_Buy.Name = "BUY";
        m_Buy.type = Buttons.ButtonType.Moves_Buy;

        // Move buttons are 0.5 wide and placed end to end at x 0, 0.5, 1.0, 1.5 and 2.0, making a
        // row 2.5 wide, much more than the list's 1.05 width.
        m_Move1.Definedrect = new Rect(0f, 0.05f, 0.5f, 0.4f);
        m_Move1.Name = "Move 1";
        m_Move1.type = Buttons.ButtonType.Moves_Move1;

        m_Move2.Definedrect = new Rect(0.5f, 0.05f, 0.5f, 0.4f);
        m_Move2.Name = "Move 2";
        m_Move2.type = Buttons.ButtonType.Moves_Move2;

        m_Move3.Definedrect = new Rect(1f, 0.05f, 0.5f, 0.4f);
        m_Move3.Name = "Move 3";
        m_Move3.type = Buttons.ButtonType.Moves_Move3;

        m_Move4.Definedrect = new Rect(1.5f, 0.05f, 0.5f, 0.4f);
        m_Move4.Name = "Move 4";
        m_Move4.type = Buttons.ButtonType.Moves_Move4;

        m_Move5.Definedrect = new Rect(2f, 0.05f, 0.5f, 0.4f);
        m_Move5.Name = "Move 5";
        m_Move5.type = Buttons.ButtonType.Moves_Move5;
        
        // Attach buttons to List
        m_MovesList.buttons.Add(m_Move1);
        m_MovesList.buttons.Add(m_Move2);
        m_MovesList.buttons.Add(m_Move3);
        m_MovesList.buttons.Add(m_Move4);
        m_MovesList.buttons.Add(m_Move5);

        buttons.Add(m_Ixvoria);
        buttons.Add(m_Kaya);
        buttons.Add(m_Buy);

        // Subscribe all the available buttons on this screen to OnButtonPress
        foreach (Buttons button in buttons)
        {
            button.onTouched += OnButtonPress;
        }
        //MovesList event 
        foreach (Buttons button in m_MovesList.buttons)
        {
            button.onTouched += OnButtonPress;
        }

        // Called last, so Ixvoria, Kaya and Buy are also subscribed to the base class's handler,
        // which ignores their types.
        AddBackButton();

    }
    private void AddPanels()
    {
        // Move info panel
        m_Panel.Definedrect = new Rect(0f, 0.3f, 1f, 0.4f);
        Panels.Add(m_Panel);
    }

    private void AddScrollList()
    {
        // Update the buttons inside MovesList (getting reference from the buttons which are created in the start func on this screen)
        m_MovesList.Definedrect = new Rect(-0.02f, 0.28f, 1.05f, 0.49f);
        Scroll.Add(m_MovesList);
    }

    private void OnButtonPress(Buttons button)
    {
        switch (button.type)
        { 
            case Buttons.ButtonType.Moves_Ixvoria:
                break;
            case Buttons.ButtonType.Moves_Kaya:

                break;
            case Buttons.ButtonType.Moves_Buy:
                GUIHelper.SwitchScreenTo(GUIHelper.ScreenList.Store_Moves_Buy_PopUp, gameObject);
                break;
            case Buttons.ButtonType.Moves_Move1:
                // Every move case sets the same flag; only the text put in m_Info tells the moves
                // apart.
                isSelectedMove = true;
                m_Info.Name = "Move 1";
                break;
            case Buttons.ButtonType.Moves_Move2:
                isSelectedMove = true;
                m_Info.Name = "Move 2";
                break;
            case Buttons.ButtonType.Moves_Move3:
                isSelectedMove = true;
                m_Info.Name = "Move 3";
                break;
            case Buttons.ButtonType.Moves_Move4:
                isSelectedMove = true;
                m_Info.Name = "Move 4";
                break;
            case Buttons.ButtonType.Moves_Move5:
                isSelectedMove = true;
                m_Info.Name = "Move 5";
                break;
            default:
                break;
        }
    }

    public override void Update()
    {
        base.Update();
        if(!isScreenActive)
        {
            return;
        }
        // update buy button based on the move select -- Just a precaution once the user has moved back and forth
        if(!isSelectedMove)
        {
            // This is rechecked every active frame, so Buy stays hidden after Reset until a move
            // is pressed again.
            m_Buy.isActive = false;
        }
        else
        {
            m_Buy.isActive = true;
        }
    }
    public override void Reset()
    {
        // setting screen layer 0 for all screens in this track
        ScreenLayer = 0;
        // Prev screen identification
        addToPrevScrList = true;
        // Initial buttons state
        m_Buy.isActive = false;

        isSelectedMove = false;

    }
}
