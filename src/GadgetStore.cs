/*
 * Runs a gadget store screen with three jobs: a swipeable carousel of gadgets, buying them with
 * crystals, and loading owned gadgets into three equip slots. Each frame, Update first lays out
 * the carousel from the swipe control's smoothed value. It then casts a ray from the UI camera on
 * mouse press and on release and acts on the name of the collider hit. A press only changes
 * textures to a pressed look. A release buys the item, selects it, opens a pop-up or equips it.
 * All counts live in the shared GameGlobals.player1Stats array: owned counts per gadget
 * (ePS_InventorySlot_1..4_Count, clamped to 0..99 and mirrored into coutnerText), each slot's
 * gadget code, its loaded count and its status. Equipping needs a set order of calls. An EQUIP
 * press lights the slot circles. A release on a lit slot calls slotEquip, slotEquip2 or
 * slotEquip3. That call returns the old load to its owner, writes the new code and tops the slot
 * up through the matching slotCapCaliculation method.
 */
using System;
using UnityEngine;

/// <summary>
/// OnEnable and OnDisable switch the menu bar's store entry off while this screen is shown and back
/// on when it is hidden.
/// </summary>
public class GadgetStore : ScreenManager
{
	public GameObject m_Inventory;				                                // The parent object for the store objects.
    public TextMesh m_lockedStatePrompt;                                        // The screen to display information for the buttons that are locked.
    public TextMesh m_unlockedPurchaseAmount;                                   // The purchase amount for unlocking the next tier.
	
	/// <summary>
	/// Set in Start to 1 / swipeCtrl.maxValue, for example 1/3 with four carousel items.
	/// ScrollListUpdate multiplies it by xDist to get the spacing between neighbouring items.
	/// </summary>
	private float swipeSmoothFactor = 1.0f;

	
	public GameObject   blackOverlay;
	public MeshRenderer blackRender;
	
	/// <summary>
	/// Added in Start when none is assigned. currentValue is the selected gadget index; smoothValue
	/// is the eased position that ScrollListUpdate reads each frame.
	/// </summary>
	public SwipeControl			swipeCtrl;
	/// <summary>
	/// Carousel items indexed by gadget id; the same id indexes equips, headings, coutnerText,
	/// counterSlots, orangeCircles, infos and gadgetPrice. Its length sets swipeCtrl.maxValue, and
	/// resetToOriginalTex and the Line placement read indices 0..3 and 2 directly.
	/// </summary>
	public Transform[]		    obj;
	/// <summary>
	/// With xDist = maxXPos - minXPos, the selected item is placed at minXPos, and each step away
	/// adds xDist * swipeSmoothFactor.
	/// </summary>
	public float			    minXPos; 
	public float			    maxXPos;
	/// <summary>
	/// Moved every frame in ScrollListUpdate to a fixed offset from obj[2].
	/// </summary>
	public Transform	        Line;
	/// <summary>
	/// Cached in Start, so the layout does not follow later changes to minXPos or maxXPos.
	/// </summary>
	float					    xDist;

	/// <summary>
	/// Indexed by slot id 0..2. Each holds a gadgetSlotIndicator whose Start is called again after
	/// an equip to redraw it.
	/// </summary>
	public GameObject[]		    slots; // equiped slots....
	public GameObject[]		    equips; // equip buttons....
	public GameObject[]		    headings; // heading texts....

	public Texture[]			slotTexts;  // all the four textures that changes in the head as we swipe.....
	/// <summary>
	/// resetToOriginalTex puts inventoryTex[i] back on obj[i]. Index 0 is also compared in
	/// buttonDownAction to tell the idle look from the pressed one.
	/// </summary>
	public Texture[]			inventoryTex; // slot  state textures when empty;

	public TextMesh				xpLevel; // play level like level 5/4/3/2.....
	public GameObject			  m_WindowsOnly;
	public TextMesh             vortexTextPrice;// will be there only in window phone....
									   
	/// <summary>
	/// Index 0 is the idle look and index 1 the pressed look. A press swaps 0 to 1, and a release
	/// buys only when index 1 is showing.
	/// </summary>
	public Texture[]			buyTex;  // buy button textures......
	public Texture[]			counterSlotTex; // 0 for  empty slot, just update when count is zero....
	/// <summary>
	/// Each text holds the clamped owned count. The literal "99" in it is what blocks both the
	/// pressed look and the purchase.
	/// </summary>
	public TextMesh[]			coutnerText; // text value for the counter placed under a particular egipment...
	/// <summary>
	/// Crystal cost by gadget id, read by buttonAction. Example: id 2 costs 200, so a player with
	/// 150 crystals is sent to the crystal store instead.
	/// </summary>
	private readonly int[] gadgetPrice = new int[4] { 50, 75, 200, 125 };

	/// <summary>
	/// When left unassigned, OnEnable takes the first TextMesh under the scene object named
	/// "STORE".
	/// </summary>
	public TextMesh				totalCrystalsText; // total sum of korns...
	

	public Texture[] gadgetTitles;		// each equipment textures and its refering text  like vertex headset etc.......
	public Texture[] gadgetHeadings;	// each equipment textures and its refering text  like vertex headset etc.......
	/// <summary>
	/// One circle per slot, 0..2. The active state of circle 0 serves as the equip-mode flag for
	/// ScrollListUpdate and for a SLOT1 release. commonEndforSlotEquip, and the end of slotEquip,
	/// switch all of them off.
	/// </summary>
	public GameObject[] slotsOrangesCircles;			// the orange circle which shows the equipment is equiped......
	/// <summary>
	/// One circle per carousel item. While the item's circle is active, buttonDownAction and
	/// buttonAction return at once, so nothing can be bought in equip mode.
	/// </summary>
	public GameObject[] orangeCircles;

	/// <summary>
	/// Boxes under each item. Their texture swaps between counterSlotTex[1] on press and
	/// counterSlotTex[0] on reset.
	/// </summary>
	public GameObject[] counterSlots;   //counter boxes under equipment.....
	
	/// <summary>
	/// Kept as fields and overwritten by each press and release raycast in Update.
	/// </summary>
	Ray ray;
	RaycastHit hit;
	
	public Renderer[] slotRenders;
    /// <summary>
    /// buttonAction compares it with Time.timeSinceLevelLoad, so the crystal store opens at most
    /// once per second.
    /// </summary>
    float lasttTime = 0;                                                         // Keeps track of the amount of time since the last button touch.
	
	/// <summary>
	/// Shown only for the selected item while equip mode is off.
	/// </summary>
	public GameObject[] infos;

    /// <summary>
    /// Runs each time the screen is enabled, so the counters and crystal total reflect purchases or
    /// equips made elsewhere since the last visit.
    /// </summary>
    void OnEnable()
    {
        xpLevel.text = string.Empty + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_XP_Total];
        // Pads to at least two characters: an XP total of 5 shows as "05", and 12 stays "12".
        xpLevel.text = xpLevel.text.PadLeft(2, '0');

        // Clamps the owned counts to 0..99 before display, so a stored 120 is written back as 99
        // and the counter never shows more than two digits.
        GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] = Mathf.Clamp(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count], 0, 99);
        GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] = Mathf.Clamp(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count], 0, 99);
        GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] = Mathf.Clamp(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count], 0, 99);
        GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] = Mathf.Clamp(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count], 0, 99);
        coutnerText[0].text = string.Empty + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count];
        coutnerText[1].text = string.Empty + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count];
        coutnerText[2].text = string.Empty + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count];
        coutnerText[3].text = string.Empty + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count];

        // Fallback lookup runs here only when the field is null. UpdateCrystals, called next,
        // needs it set.
        if (totalCrystalsText == null)
            totalCrystalsText = GameObject.Find("STORE").GetComponentInChildren<TextMesh>();
        UpdateCrystals();

        // Turns the store entry off for as long as this screen is up; OnDisable turns it back on.
        GameGlobals.Get().MenuBarRef.m_Store.IsActive = false;
        GameGlobals.Get().AdmanagerRef.ShowInGameInterstitial();
	}
	
	/// <summary>
	/// Start runs once after the first OnEnable, so the swipe control is configured after the
	/// counters have been filled.
	/// </summary>
	void Start()
	{
		xDist = maxXPos - minXPos;

		// Unity's implicit bool test on the component reference: an unassigned field is replaced
		// by a freshly added SwipeControl.
		if (!swipeCtrl)
		{
			swipeCtrl = gameObject.AddComponent<SwipeControl>();
		}
		
		// Swipes are read across the whole screen. The two edge rects have zero width and height,
		// so no click-to-switch area is left at either edge.
		swipeCtrl.SetMouseRect(new Rect(0.0f,0.0f,(float)UnityEngine.Screen.width,(float)UnityEngine.Screen.height));
		swipeCtrl.rightEdgeRectForClickSwitch	= new Rect(0.0f, 0f, 0f, 0f);
		swipeCtrl.leftEdgeRectForClickSwitch	= new Rect(0.01f, 0f, 0f, 0f);
		// With four carousel items maxValue is 3, so currentValue runs from 0 to 3.
		swipeCtrl.maxValue						= obj.Length - 1;
		swipeCtrl.currentValue					= 0;
		swipeCtrl.startValue					= 0;
		// One swipe step spans the screen width divided by the step count. Example: width 1920 and
		// maxValue 3 give 640 per step.
		swipeCtrl.partWidth						= UnityEngine.Screen.width / swipeCtrl.maxValue;
		// Example: with maxValue 3 the factor is 1/3. At xDist 12, neighbouring items then sit 4
		// units apart.
		swipeSmoothFactor						= 1.0f / swipeCtrl.maxValue;

		UpdateCrystals();
		// m_WindowsOnly is hidden as soon as the screen starts.
		m_WindowsOnly.SetActive(false);
	}

	/// <summary>
	/// Called from OnEnable, Start and after each purchase in buttonAction. The text is refreshed
	/// only at those points.
	/// </summary>
	void UpdateCrystals()
	{
		totalCrystalsText.text = string.Empty + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total];
	}

	void Update () 
	{		
		// Layout runs before input, so buttonDownAction's scale check sees this frame's scales.
		ScrollListUpdate();
		
		// this is touch pressed...
		if(Input.GetKeyDown(KeyCode.Mouse0))
		{
			// Casts from the UI camera through the mouse position and reaches at most 500 units.
			ray = UIHelper.Instance.UICam.ScreenPointToRay (Input.mousePosition); 
			if (Physics.Raycast (ray, out hit, 500.0f)) 
			{
                if (hit.collider == null)
                {
                    return;
                }
				// Dispatch uses the collider's GameObject name, so these strings must match the
				// scene objects exactly.
				string hitted = hit.collider.name;
				switch(hitted)
				{
				// An EQUIP press enters equip mode. It enables the black overlay and lights slot
				// circles: slots 2 and 3 light only when their status is 2 or 3, a status
				// slotCapCaliculation2 and slotCapCaliculation3 set to 3.
				case "EQUIP":
					blackRender.enabled = true;
					if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Status] != 0 || GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Status] != 1)	
						slotsOrangesCircles[0].SetActive(true);
					if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Status] == 2 || GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Status] == 3)
						slotsOrangesCircles[1].SetActive(true);
					if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Status] == 2 || GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Status] == 3)
						slotsOrangesCircles[2].SetActive(true);
                    // Lights the selected item's circle. From the next frame, ScrollListUpdate
                    // keeps it in step with slot circle 0.
                    orangeCircles[swipeCtrl.currentValue].SetActive(true);
					resetToOriginalTex();
					break;
					
				// A press on an item gives it only the pressed look, and only when it is centred;
				// the purchase waits for the release.
				case "SHURIKEN":
	                buttonDownAction (0);
					break;
					
				case "FREEZEMINE":
	                buttonDownAction (1);
					break;
					
				case "VERTEX":
	                buttonDownAction (2);
					break;
					
				case "FORCEPUNCH":
	                buttonDownAction (3);
					break;
				}
			}
		}

		// this is on touch released.....
		if (Input.GetKeyUp (KeyCode.Mouse0)) 
		{			
			ray = UIHelper.Instance.UICam.ScreenPointToRay (Input.mousePosition); 
			if (Physics.Raycast (ray, out hit, 500.0f)) 
			{		
				// When this branch returns, the rest of Update is skipped for this frame.
				if(hit.collider == null)
				{
					resetToOriginalTex();
					return;
				}
				
				string released = hit.collider.name;
				// Each release that hits a collider logs that collider's name.
				Debug.Log("returned "+ released);
                switch (released)
                {
                // A release on BACK only writes a log line.
                case "BACK":
                    Debug.Log("commited To server ");
                    break;

                case "Empty":
                    resetToOriginalTex();
                    break;
					
                case "info":
                    // The info object's parent name picks the pop-up's gadget. The Contains tests
                    // run in order, so the first matching name wins.
                    string infohitted = hit.collider.transform.parent.name; // will print Shuriken#####, Freezemine####, vertex#####,ForcePunch#####
                    // isInfo true tells the locked pop-up to show gadget info for slotID 0..3, not
                    // a slot lock.
                    GadgetSlotLockedPopUp.isInfo = true;
                    Debug.Log("hitted name " + infohitted);
                    if (infohitted.Contains("SHURIKEN"))
                    {
                        GadgetSlotLockedPopUp.slotID = 0;
                        UIHelper.Instance.GoTo(UIHelper.ScreenList.GadgetSlotLockedPopUp);
                    }
                    else if (infohitted.Contains("FREEZEMINE"))
                    {
                        GadgetSlotLockedPopUp.slotID = 1;
                        UIHelper.Instance.GoTo(UIHelper.ScreenList.GadgetSlotLockedPopUp);
                    }
                    else if (infohitted.Contains("VERTEX"))
                    {
                        GadgetSlotLockedPopUp.slotID = 2;
                        UIHelper.Instance.GoTo(UIHelper.ScreenList.GadgetSlotLockedPopUp);
                    }
                    else if (infohitted.Contains("FORCEPUNCH"))
                    {
                        GadgetSlotLockedPopUp.slotID = 3;
                        UIHelper.Instance.GoTo(UIHelper.ScreenList.GadgetSlotLockedPopUp);
                    }
                    break;

                // An EQUIP release equips the selected gadget straight into slot 1 (slotID 0), but
                // only while slot 1's status is 0 or 1.
                case "EQUIP":
                    if (GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Status] == 0 || GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Status] == 1)
                        slotEquip(swipeCtrl.currentValue, 0);
                    break;

                // Slot 1 equips only in equip mode, that is, after an EQUIP press has lit circle
                // 0.
                case "SLOT1":
                    if (slotsOrangesCircles[0].activeSelf)
                        slotEquip(swipeCtrl.currentValue, 0);
                    break;

                // Slot 2 state in ePS_GadgetSlot_2_Status: 0 opens the locked pop-up as id 4, 1 opens the
                // purchase pop-up at 1000 crystals. Equipping happens only when EQUIP has lit this
                // slot's circle.
                case "SLOT2":
                    if (GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Status] == 0)
                    {
                        GadgetSlotLockedPopUp.isInfo = false;
                        GadgetSlotLockedPopUp.slotID = 4;
                        UIHelper.Instance.GoTo(UIHelper.ScreenList.GadgetSlotLockedPopUp);
                        Debug.Log("slot2 clicked and id is 4");
                    }
                    else if (GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Status] == 1)
                    {
                        UIHelper.Instance.GoTo(UIHelper.ScreenList.GadgetPurchaseSlotPopUp);
                        m_unlockedPurchaseAmount.text = "1000";
                    }
                    if (slotsOrangesCircles[1].activeSelf)
                        slotEquip2(swipeCtrl.currentValue, 1);
                    break;

                // Slot 3 works like slot 2, with state ePS_GadgetSlot_3_Status, locked id 5 and price
                // 1500.
                case "SLOT3":
                    if (GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Status] == 0)
                    {
                        GadgetSlotLockedPopUp.isInfo = false;
                        GadgetSlotLockedPopUp.slotID = 5;
                        UIHelper.Instance.GoTo(UIHelper.ScreenList.GadgetSlotLockedPopUp);
                        Debug.Log("slot3 clicked and id is 5");
                    }
                    else if (GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Status] == 1)
                    {
                        UIHelper.Instance.GoTo(UIHelper.ScreenList.GadgetPurchaseSlotPopUp);
                        m_unlockedPurchaseAmount.text = "1500";
                    }
                    if (slotsOrangesCircles[2].activeSelf)
                        slotEquip3(swipeCtrl.currentValue, 2);
                    break;

                // The first tap on an item that is not selected scrolls the carousel to it. A tap
                // on the item already selected is a purchase attempt. The other three gadgets
                // follow the same rule with their own ids.
                case "SHURIKEN":
					if (swipeCtrl.currentValue != 0)
						swipeCtrl.currentValue = 0;
					else
						buttonAction(0);
					break;

                case "FREEZEMINE":
					if (swipeCtrl.currentValue != 1)
						swipeCtrl.currentValue = 1;
					else
						buttonAction(1);
					break;

                case "VERTEX":
					if (swipeCtrl.currentValue != 2)
						swipeCtrl.currentValue = 2;
					else
						buttonAction(2);
					break;

                case "FORCEPUNCH":
					if (swipeCtrl.currentValue != 3)
						swipeCtrl.currentValue = 3;
					else
						buttonAction(3);
					break;
				}
			}
		}
	}

    /// <summary>
    /// Gives item id its pressed look. It runs on press, before buttonAction runs on release for
    /// the same item.
    /// </summary>
    void buttonDownAction(int id )
	{
		// ScrollListUpdate sets the scale to 3 - |i - smoothValue|, so only an item within 0.2 of
		// the centre passes. Example: at smoothValue 1.1, item 1 has scale 2.9 and passes, while
		// item 2 has 2.1 and is ignored. Equip mode also blocks this.
		if( obj[id].localScale.x < 2.8f || orangeCircles[id].activeSelf  )
			return;
		
		// If the idle texture is showing, only the item's texture is swapped and the method
		// returns. The counter box and text keep their look.
		if(obj[id].GetComponent<Renderer>().material.mainTexture == buyTex[0])
		{
			obj[id].GetComponent<Renderer>().material.mainTexture = buyTex[1];
			return;
		}
		else 
		{
			// Owned counts are clamped to 99 elsewhere, so a counter reading "99" leaves the item
			// without a pressed look. buttonAction then does not buy it.
			if(coutnerText[id].text == string.Empty +99)
				return;
			
			obj[id].GetComponent<Renderer>().material.mainTexture = buyTex[1];
			counterSlots[id].GetComponent<Renderer>().material.mainTexture = counterSlotTex[1];
			// resetToOriginalTex undoes these three changes by restoring inventoryTex,
			// counterSlotTex[0] and white text.
			coutnerText[id].GetComponent<Renderer>().material.color = Color.black;
		}
	}

	/// <summary>
	/// Tops slot 1 (ePS_GadgetCount_in_Slot_1) up to five from the owned count of the carousel's current
	/// gadget. It reads swipeCtrl.currentValue, not the id given to slotEquip, so the two must
	/// agree. Example: slot holds 2 and 7 are owned, so empty is 3, the slot becomes 5 and 4 remain
	/// owned. With only 1 owned, the slot becomes 3 and owned becomes 0.
	/// </summary>
	public void slotCapCaliculation()
	{		
		// Unlike the slot 2 and 3 versions, this one leaves ePS_GadgetSlot_1_Status unchanged.
		switch(swipeCtrl.currentValue)
		{
		// Case n takes from ePS_InventorySlot_(n+1)_Count, which is gadget n's owned count.
		case 0:
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] < 5)
			{
				int  empty =  5 - GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1];
				if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] < 5)  // shuriken.....
				{
					if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] >= empty)
					{
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] = 5;
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] -= empty;
					}
					else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] < empty)
					{
						// Partial fill: loaded 1 and owned 2 gives empty 4, so the slot becomes 3
						// and owned drops to 0.
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count];
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] = 0;
					}
				}
			}
			break;
		// Gadget 1 here; the top-up takes from ePS_InventorySlot_2_Count.
		case 1:
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] < 5)
			{
				int  empty =  5 - GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1];
				if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] < 5) // freeze mine......
				{
					if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] >= empty)
					{
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] = 5;
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] -= empty;
					}
					else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] < empty)
					{
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count];
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] = 0;
					}
				}
			}
			break;

		// Gadget 2 here; the top-up takes from ePS_InventorySlot_3_Count.
		case 2:
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] < 5)
			{
				int  empty =  5 - GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1];
				if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] < 5) // vertex......
				{
					if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] >= empty)
					{
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] = 5;
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] -= empty;
					}
					else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] < empty)
					{
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count];
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] = 0;
					}
				}
			}
			break;

		// Gadget 3 here; the top-up takes from ePS_InventorySlot_4_Count.
		case 3:
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] < 5)
			{
				int  empty =  5 - GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1];
				if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] < 5) // Force punch......
				{
					if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] >= empty)
					{
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] = 5;
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] -= empty;
					}
					else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] < empty)
					{
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count];
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] = 0;
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Same top-up for slot 2 (ePS_GadgetCount_in_Slot_2), and it sets slot 2's state in ePS_GadgetSlot_2_Status to
	/// 3.
	/// </summary>
	public void slotCapCaliculation2()
	{
		// Status 3 is written before the top-up, whatever the counts are. It is one of the two
		// values that let a later EQUIP press light slot 2's circle.
		GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Status] = 3;
		
		// The source count follows currentValue, the same as in the slot 1 version.
		switch(swipeCtrl.currentValue)
		{
		case 0:
			// A slot already holding five or more is left unchanged.
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] < 5)
			{
				int  empty =  5 - GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2];
				if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] < 5)  // shuriken.....
				{
					if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] >= empty)
					{
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] = 5;
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] -= empty;
					}
					else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] < empty)
					{
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count];
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] = 0;
					}
				}
			}
			break;
		case 1:
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] < 5)
			{
				int  empty =  5 - GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2];
				if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] < 5) // freeze mine......
				{
					if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] >= empty)
					{
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] = 5;
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] -= empty;
					}
					else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] < empty)
					{
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count];
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] = 0;
					}
				}
			}
			break;
			
		case 2:
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] < 5)
			{
				int  empty =  5 - GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2];
				if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] < 5) // vertex......
				{
					if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] >= empty)
					{
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] = 5;
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] -= empty;
					}
					else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] < empty)
					{
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count];
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] = 0;
					}
				}
			}
			break;
			
		case 3:
			// The gadget 3 branch also logs the slot and owned counts before filling.
			Debug.Log ("control is here ");
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] < 5)
			{
				int  empty =  5 - GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2];
				if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] < 5)  // Force punch......
				{
					if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] >= empty)
					{
						Debug.Log("count in DDD"+  GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2]);
						Debug.Log("count forcepunch in DDD"+  GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count]);
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] = 5;
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] -= empty;
					}
					else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] < empty)
					{
						Debug.Log("count in"+  GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2]);
						Debug.Log("count forcepunch in"+  GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count]);
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count];
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] = 0;
					}
				}
			}
			break;
		}
	}
	/// <summary>
	/// Same top-up for slot 3 (ePS_GadgetCount_in_Slot_3), and it sets slot 3's state in ePS_GadgetSlot_3_Status to
	/// 3.
	/// </summary>
	public void slotCapCaliculation3()
	{
		// Status 3 is set first here too, which makes slot 3's circle eligible on the next EQUIP
		// press.
		GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Status] = 3;
		// Case n takes from ePS_InventorySlot_(n+1)_Count, as in the other two top-ups.
		switch(swipeCtrl.currentValue)
		{
		case 0:
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] < 5)
			{
				int  empty =  5 - GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3];
				if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] < 5)  // shuriken.....
				{
					if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] >= empty)
					{
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] = 5;
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] -= empty;
					}
					else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] < empty)
					{
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count];
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] = 0;
					}
				}
			}
			break;
		case 1:
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] < 5)
			{
				int  empty =  5 - GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3];
				if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] < 5) // freeze mine......
				{
					if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] >= empty)
					{
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] = 5;
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] -= empty;
					}
					else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] < empty)
					{
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count];
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] = 0;
					}
				}
			}
			break;
			
		case 2:
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] < 5)
			{
				int  empty =  5 - GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3];
				if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] < 5) // vertex......
				{
					if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] >= empty)
					{
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] = 5;
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] -= empty;
					}
					else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] < empty)
					{
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count];
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] = 0;
					}
				}
			}
			break;
			
		case 3:
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] < 5)
			{
				int  empty =  5 - GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3];
				if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] < 5) // Force punch......
				{
					if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] >= empty)
					{
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] = 5;
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] -= empty;
					}
					else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] < empty)
					{
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count];
						GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] = 0;
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Shared tail of slotEquip2 and slotEquip3; slotEquip carries the same steps inline. Owned
	/// counts can pass 99 once a slot's load has been returned, so they are clamped again here and
	/// redrawn. The slot circles go off, which ends equip mode, and on the next frame
	/// ScrollListUpdate clears the item circles.
	/// </summary>
	public void commonEndforSlotEquip()
	{
		// Example: 97 owned plus 4 returned from a slot gives 101, which is stored as 99.
		GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] = Mathf.Clamp(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count], 0, 99);
		GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] = Mathf.Clamp(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count], 0, 99);
		GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] = Mathf.Clamp(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count], 0, 99);
		GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] = Mathf.Clamp(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count], 0, 99);
		coutnerText[0].text = string.Empty + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count];
		coutnerText[1].text = string.Empty + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count];
		coutnerText[2].text = string.Empty + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count];
		coutnerText[3].text = string.Empty + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count];
		
		foreach(GameObject go in slotsOrangesCircles)
			go.SetActive(false);
	}
	
	/// <summary>
	/// Moves the carousel's current gadget into slot 1. Slot 1's gadget code is stored in
	/// ePS_GadgetSlot_1_Type: gadget 0 is 0, gadget 1 is 3, gadget 2 is 1 and gadget 3 is 2. The loaded
	/// count in ePS_GadgetCount_in_Slot_1 is first returned to the owned count of the old gadget. Then the
	/// new code is written and the slot is topped up. Keep this order, or the count goes back to
	/// the wrong gadget.
	/// </summary>
	public void slotEquip(int id, int slotID)
	{	
		// The indicator is fetched by slotID before the stats change; its Start at the end redraws
		// it from the new values.
		gadgetSlotIndicator p = slots[slotID].GetComponent<gadgetSlotIndicator>();
		switch(id)
		{
		case 0:
			// Equipping gadget 0 returns a code 3, 1 or 2 load to gadget 1, 2 or 3 respectively.
			// Example: code 1 with 4 loaded adds 4 to ePS_InventorySlot_3_Count and zeroes the
			// slot. Code 0 falls through, so gadget 0's own load stays in place and is only topped
			// up.
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Type] == 3)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Type] == 1)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Type] == 2)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] = 0;
			}
			// The code is written before slotCapCaliculation runs. That method picks its source
			// from currentValue, not from this code.
			GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Type] = 0;
			slotCapCaliculation();
			break;
			
		case 1:
			// Code 0 stands for gadget 0, so its loaded count goes back to ePS_InventorySlot_1_Count. When
			// the code already matches the chosen gadget, nothing is returned and the slot is only
			// topped up.
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Type] == 0)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Type] == 1)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Type] == 2)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] = 0;
			}
			GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Type] = 3;
			slotCapCaliculation();
			break;
			
		// Gadget 2 is stored as code 1. A slot already at code 1 keeps its load and is only topped
		// up.
		case 2:
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Type] == 0)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Type] == 3)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Type] == 2)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] = 0;
			}
			GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Type] = 1;
			slotCapCaliculation();
			break;
			
		// Gadget 3 is stored as code 2. A slot already at code 2 keeps its load and is only topped
		// up.
		case 3:
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Type] == 0)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Type] == 3)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Type] == 1)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_1] = 0;
			}
			GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_1_Type] = 2;
			slotCapCaliculation();
			break;
		}
		
		// Clamps to 0..99 after the load has been returned, so the counters below show at most 99.
		GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] = Mathf.Clamp(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count], 0, 99);
		GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] = Mathf.Clamp(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count], 0, 99);
		GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] = Mathf.Clamp(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count], 0, 99);
		GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] = Mathf.Clamp(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count], 0, 99);
		coutnerText[0].text = string.Empty + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count];
		coutnerText[1].text = string.Empty + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count];
		coutnerText[2].text = string.Empty + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count];
		coutnerText[3].text = string.Empty + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count];	
		
		// Re-runs the indicator's Start to redraw it from the stats, then pulses its scale by 1 on
		// x and y for one second.
		p.Start ();
		iTween.PunchScale(p.gameObject, new Vector3(1.0f,1.0f,0.0f), 1.0f);
		
		// Switching off every slot circle ends equip mode. The next ScrollListUpdate then turns
		// off the item circles and brings back the headings.
		foreach(GameObject go in slotsOrangesCircles)
			go.SetActive(false);
	}

	/// <summary>
	/// Slot 2 version of slotEquip: the gadget code is in ePS_GadgetSlot_2_Type, the loaded count in
	/// ePS_GadgetCount_in_Slot_2, with the same code mapping.
	/// </summary>
	public void slotEquip2(int id, int slotID)
	{	
		// Same flow as slotEquip, but on the slot 2 fields. Each case finishes with
		// slotCapCaliculation2, which also sets slot 2's status to 3.
		gadgetSlotIndicator p = slots[slotID].GetComponent<gadgetSlotIndicator>();
		switch(id)
		{
		case 0:
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Type] == 3)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Type] == 1)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Type] == 2)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] = 0;
			}
			// Gadget 0 is code 0 here as well, so a slot already holding gadget 0 keeps its load.
			GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Type] = 0;
			slotCapCaliculation2();
			break;
			
		case 1:
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Type] == 0)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Type] == 1)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Type] == 2)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] = 0;
			}
			GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Type] = 3;
			
			slotCapCaliculation2();
			break;
			
		case 2:
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Type] == 0)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Type] == 3)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Type] == 2)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] = 0;
			}
			GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Type] = 1;
			
			slotCapCaliculation2();
			break;
			
		case 3:
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Type] == 0)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Type] == 3)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Type] == 1)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_2] = 0;
			}
			GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_2_Type] = 2;
			
			slotCapCaliculation2();
			break;
			
		}


		// The indicator is redrawn before commonEndforSlotEquip clamps and redraws the counters
		// and clears the circles.
		p.Start ();
		iTween.PunchScale(p.gameObject, new Vector3(1.0f,1.0f,0.0f), 1.0f);
		commonEndforSlotEquip();
	}

	/// <summary>
	/// Slot 3 version of slotEquip: the gadget code is in ePS_GadgetSlot_3_Type, the loaded count in
	/// ePS_GadgetCount_in_Slot_3, with the same code mapping.
	/// </summary>
	public void slotEquip3(int id, int slotID)
	{	
		// Same flow on the slot 3 fields, finishing each case with slotCapCaliculation3.
		gadgetSlotIndicator p = slots[slotID].GetComponent<gadgetSlotIndicator>();
		switch(id)
		{
		case 0:
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Type] == 3)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Type] == 1)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Type] == 2)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] = 0;
			}
			GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Type] = 0;					
			slotCapCaliculation3();
			
			break;
			
		case 1:
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Type] == 0)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Type] == 1)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Type] == 2)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] = 0;
			}
			
			GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Type] = 3;
			slotCapCaliculation3();
			

			
			break;
			
		case 2:
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Type] == 0)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Type] == 3)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Type] == 2)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] = 0;
			}
			
			GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Type] = 1;
			slotCapCaliculation3();
			
			break;
			
		case 3:
			if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Type] == 0)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Type] == 3)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] = 0;
			}
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Type] == 1)
			{
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] += GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3];
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetCount_in_Slot_3] = 0;
			}
			
			GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_GadgetSlot_3_Type] = 2;
			slotCapCaliculation3();

			break;
		}
		
		// The same closing order as slotEquip2: redraw the indicator, pulse it, then the shared
		// tail.
		p.Start ();
		iTween.PunchScale(p.gameObject, new Vector3(1.0f,1.0f,0.0f), 1.0f);
		commonEndforSlotEquip();
	}
	
    /// <summary>
    /// Release half of a purchase. It acts only when the matching press left item id showing
    /// buyTex[1].
    /// </summary>
    void buttonAction( int id )
	{	
		// In equip mode, taps on items are only for choosing what to equip.
		if(orangeCircles[id].activeSelf)
			return;
		
		if(obj[id].GetComponent<Renderer>().material.mainTexture == buyTex[1])
		{
			// The idle texture comes back first, so a second release without a new press buys
			// nothing.
			obj[id].GetComponent<Renderer>().material.mainTexture = buyTex[0];

			// At 99 owned, nothing is bought and every item is reset to its idle look.
			if(coutnerText[id].text == string.Empty +99)
				resetToOriginalTex();
			else if(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total] < gadgetPrice[id])
			{
				// Throttles opening the crystal store. Example: releases at 10.2 s and 10.8 s
				// since the level loaded open it once, at 10.2 s.
				if(Time.timeSinceLevelLoad - lasttTime > 1.0f)
				{
					lasttTime = Time.timeSinceLevelLoad;
					UIHelper.Instance.GoTo(UIHelper.ScreenList.CrystalStore);
				}
			}
			else
			{
				// Buys exactly one unit per release. Example: 300 crystals buying gadget 1 at 75
				// leaves 225, and ePS_InventorySlot_2_Count goes up by one. Both new values are
				// passed to playerDataHandlerRef.UpdateData.
				switch(id)
				{			
				case 0:
					GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total] -= gadgetPrice[id];
					GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count]++;
					GameGlobals.Get().playerDataHandlerRef.UpdateData(GameGlobals.PlayerStats.ePS_InventorySlot_1_Count, GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count]);
					GameGlobals.Get().playerDataHandlerRef.UpdateData(GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total, GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total]);
					break;
				case 1:
					GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total] -= gadgetPrice[id];
					GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count]++;
					GameGlobals.Get().playerDataHandlerRef.UpdateData(GameGlobals.PlayerStats.ePS_InventorySlot_2_Count, GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count]);
					GameGlobals.Get().playerDataHandlerRef.UpdateData(GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total, GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total]);
					break;
				case 2:
					GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total] -= gadgetPrice[id];
					GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count]++;
					GameGlobals.Get().playerDataHandlerRef.UpdateData(GameGlobals.PlayerStats.ePS_InventorySlot_3_Count, GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count]);
					GameGlobals.Get().playerDataHandlerRef.UpdateData(GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total, GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total]);
					break;
				case 3:
					GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total] -= gadgetPrice[id];
					GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count]++;
					GameGlobals.Get().playerDataHandlerRef.UpdateData(GameGlobals.PlayerStats.ePS_InventorySlot_4_Count, GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count]);
					GameGlobals.Get().playerDataHandlerRef.UpdateData(GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total, GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_KrystalsRemaining_Total]);
					break;
				}
				// The clamp runs after UpdateData, so a raised count is capped at 99 here and
				// redrawn.
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count] = Mathf.Clamp(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count], 0, 99);
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count] = Mathf.Clamp(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count], 0, 99);
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count] = Mathf.Clamp(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count], 0, 99);
				GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count] = Mathf.Clamp(GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count], 0, 99);
				coutnerText[0].text = string.Empty + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_1_Count];
				coutnerText[1].text = string.Empty + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_2_Count];
				coutnerText[2].text = string.Empty + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_3_Count];
				coutnerText[3].text = string.Empty + GameGlobals.player1Stats[(int)GameGlobals.PlayerStats.ePS_InventorySlot_4_Count];
				// Refreshes the crystal total on screen after the purchase.
				UpdateCrystals();
			}
		}
	}

	/// <summary>
	/// Called first in every Update to lay out the carousel. It also switches the selected item's
	/// equip button, heading and info between normal mode and equip mode.
	/// </summary>
	void ScrollListUpdate()
	{
		for (int i = 0; i < obj.Length; i++) 
		{
			Vector3 pos 	= obj[i].localPosition;
			Vector3 scale 	= obj[i].localScale;
			
			// Equivalent to minXPos + (i - smoothValue) * xDist * swipeSmoothFactor. Example:
			// minXPos -6, xDist 12, factor 1/3, smoothValue 1 puts item 1 at -6, item 2 at -2 and
			// item 0 at -10.
			pos.x = minXPos + (i * (xDist * swipeSmoothFactor)) - (swipeCtrl.smoothValue * swipeSmoothFactor * xDist);
			// Scale falls by 1 per step from the centre: 3 at the centre, 2 one step away, and 0
			// three or more steps away.
			scale.x = scale.y = scale.z = 1.0f * (3.0f-Mathf.Clamp (Mathf.Abs (i - swipeCtrl.smoothValue), 0.0f, 3.0f));

			obj[i].localPosition = pos;
			obj[i].localScale = scale;	
			
			Line.position = obj[2].position - new Vector3(4.0f,0,-50);

			// While an item is selected, its circle follows slot circle 0, so EQUIP mode lights it
			// and the end of an equip clears it.
			if(i == swipeCtrl.currentValue)
				orangeCircles[i].SetActive(slotsOrangesCircles[0].activeSelf);
			// Outside equip mode, the selected item's equip button slides to local x -0.5 over one
			// second. Its heading switches to gadgetHeadings and its info object shows.
			if(i == swipeCtrl.currentValue && !slotsOrangesCircles[0].activeSelf)
			{
				iTween.MoveTo(equips[i],iTween.Hash(
					"position", new Vector3(-0.5f, 0.0f, 4.379723f),
					"time",1.0f, 
					"islocal",true));
				headings[i].GetComponent<Renderer>().material.mainTexture = gadgetHeadings[i];
				infos[i].SetActive(true);
			}
			else if(!slotsOrangesCircles[0].activeSelf)
			{
				iTween.MoveTo(equips[i],iTween.Hash(
					"position", new Vector3(0.0f, 0.0f, 4.379723f),
					"time",1.0f, 
					"islocal",true));
				headings[i].GetComponent<Renderer>().material.mainTexture = gadgetTitles[i];
				
				orangeCircles[i].SetActive(false);
				infos[i].SetActive(false);
			}
			
			// In equip mode, every equip button is sent back to local x 0.
			if(slotsOrangesCircles[0].activeSelf)
			{
				iTween.MoveTo(equips[i],iTween.Hash(
					"position", new Vector3(0.0f, 0.0f, 4.379723f),
					"time",1.0f, 
					"islocal",true));
			}
		}
		// Re-activates equips[2] after every layout pass.
		equips[2].SetActive(true);
	}
	
	/// <summary>
	/// Puts all four items, counter boxes and counter texts back to their idle look. Called on an
	/// EQUIP press, on an Empty release, and when a purchase is blocked at 99.
	/// </summary>
	public void resetToOriginalTex () 
	{
		for (int i = 0; i < 4; i++) 
		{
			obj[i].GetComponent<Renderer>().material.mainTexture = inventoryTex[i];
			counterSlots[i].GetComponent<Renderer>().material.mainTexture = counterSlotTex[0];
			coutnerText[i].GetComponent<Renderer>().material.color = Color.white;
		}
	}
	

#region buttons

    /// <summary>
    /// Handles a button by its name and, for the slot names, by its StoreButton state.
    /// </summary>
    public void OnClick(Transform button)
    {
        Debug.Log("Going OnClik");
        switch (button.name)
        {
            case "SLOT12":
            case "SLOT22":
            case "SLOT32":
                {
                    switch (button.GetComponent<StoreButton>().m_State)
                    {
                        // Locked state picks a level message by exact button name and opens the
                        // locked pop-up. A name matching none of the three leaves the prompt text
                        // as it was.
                        case StoreButton.ButtonState.eBS_Locked:
                            {
                                if (button.name == "SLOT1")
                                {
                                    m_lockedStatePrompt.text = "YOU HAVE TO REACH LEVEL 77 TO BE ABLE TO PURCHASE THIS SLOT.";
                                }
                                else if (button.name == "SLOT2")
                                {
                                    m_lockedStatePrompt.text = "YOU HAVE TO REACH LEVEL 88 TO BE ABLE TO PURCHASE THIS SLOT.";
                                }
                                else if (button.name == "SLOT3")
                                {
                                    m_lockedStatePrompt.text = "YOU HAVE TO REACH LEVEL 99 TO BE ABLE TO PURCHASE THIS SLOT.";
                                }
                                UIHelper.Instance.GoTo(UIHelper.ScreenList.GadgetSlotLockedPopUp);
                            }
                            break;
                        // Unlocked state writes the slot price by exact name and opens the
                        // purchase pop-up. A name matching none leaves the amount text unchanged.
                        case StoreButton.ButtonState.eBS_Unlocked:
                            {
                                if (button.name == "SLOT1")
                                {
                                    m_unlockedPurchaseAmount.text = "300";
                                }
                                else if (button.name == "SLOT2")
                                {
                                    m_unlockedPurchaseAmount.text = "1000";
                                }
                                else if (button.name == "SLOT3")
                                {
                                    m_unlockedPurchaseAmount.text = "1500";
                                }
                                UIHelper.Instance.GoTo(UIHelper.ScreenList.GadgetPurchaseSlotPopUp);
                            }
                            break;
                        case StoreButton.ButtonState.eBS_Empty:
                            {
                                Debug.Log("Empty button pressed.");
                            }
                            break;
                        case StoreButton.ButtonState.eBS_Occupied:
                            {
                                Debug.Log("Ocupied button pressed.");
                            }
                            break;
                    }
                }
                break;

            case "SHURIKEN 21":
            case "SHURIKEN 22":
            case "SHURIKEN 32":
            case "SHURIKEN 42":
                {
                    
                }
                break;
        }
    }

    /// <summary>
    /// Sends the camera's look-at target to y 5 over one second, unless it is already exactly at 5.
    /// It then turns off input rotation until EndTransition turns it back on.
    /// </summary>
    public void StartTransition()
    {
        if (RotateAroundObj.Instance.lookAtTarget.position.y != 5.0f)
        {
            iTween.MoveTo(RotateAroundObj.Instance.lookAtTarget.gameObject,
                           new Vector3(0.0f, 5.0f, 0.0f),
                           1.0f);
        }
        RotateAroundObj.Instance.rotateOnInput = false;
    }

    public void EndTransition()
    {
        RotateAroundObj.Instance.rotateOnInput = true;
    }

    /// <summary>
    /// Pairs with OnEnable, giving the menu bar's store entry back its active state when this
    /// screen hides.
    /// </summary>
    void OnDisable()
    {
        GameGlobals.Get().MenuBarRef.m_Store.IsActive = true;
    }
	
#endregion buttons

    /// <summary>
    /// Four values numbered 0 to 3 in declaration order.
    /// </summary>
    public enum Shuriken
    {
        eS_Shuriken_01,
        eS_Shuriken_02,
        eS_Shuriken_03,
        eS_Shuriken_04
    }
}
