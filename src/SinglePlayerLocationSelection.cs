/*
 * Single-player track picker: a horizontal carousel of track billboards driven by a SwipeControl.
 * The carousel item nearest the swipe position is drawn largest and fully opaque. Start and
 * OnEnable configure the swipe controls. OnEnable also locks the tracks above the saved chapter.
 * Update lays the carousel out each frame. A click on the centered, unlocked track stores it in
 * GameGlobals and loads the loading scene. StartTransition and EndTransition show and hide the
 * billboards and slide the BACK button in and out.
 */
using UnityEngine;
using System;

public class SinglePlayerLocationSelection : ScreenManager {

    public GameObject m_LocationBillBoards;

    public GameObject m_UICamera;

    private bool m_CanSwitch = false;
    public GameObject m_LeftArrow;
    public GameObject m_RightArrow;
    private enum Episode{
		eE_Episode01,
		el_MAX
	}

	private Episode selectedEpisode;
	private Episode currentEpisode;
	private GameObject prevEpisode;

    // HORIZONTAL SCROLLING - TRACK SELECTION
    public SwipeControl swipeCtrl;
    private float swipeSmoothFactor = 1f;
    public Transform[] obj;
    public Texture[] trackImgs;
    public float minXPos = +325f;
    public float maxXPos = -295f;
    float xDist;

    // HORIZONTAL SCROLLING - LOCATION SELECTION
    public SwipeControl Location_swipeCtrl;
    private float Location_swipeSmoothFactor = 1f;
    public Transform[] Location_obj;
    public float Location_minXPos = +325f;
    public float Location_maxXPos = -295f;
    float Location_xDist;

    bool justOnce;
    int frames;

    #region Variables
    public Transform[] m_CurrentChar;
    public Texture m_LockedTexture;
    #endregion
    // Use this for initialization
    void Start ()
    {
        ChildUIElements = GetComponentsInChildren<Transform>(true);
        selectedEpisode = Episode.eE_Episode01;

        // xDist is the signed span from minXPos to maxXPos. With the defaults it is -295 - 325 =
        // -620, so higher indices lie to the left.
        xDist = maxXPos - minXPos;

        if (!swipeCtrl)
        {
            swipeCtrl = gameObject.AddComponent<SwipeControl>();
        }

        swipeCtrl.SetMouseRect(new Rect(0f, 0f, Screen.width, Screen.height));
        swipeCtrl.leftEdgeRectForClickSwitch = new Rect(0.01f, 0f, 0f, 0f);

        // One swipe step per track. Four tracks give maxValue 3 and a smoothing factor of 1/3.
        swipeCtrl.maxValue = obj.Length/1 - 1;
        swipeCtrl.currentValue = 0;
        swipeCtrl.startValue = Mathf.RoundToInt(0f);
        // Unity calls Start after the first OnEnable, so on first activation this 0.5 factor
        // replaces the 2 set in OnEnable. Later re-enables keep the OnEnable value.
        swipeCtrl.partWidth = Screen.width / swipeCtrl.maxValue * 0.5f;
        
        swipeSmoothFactor = (1.0f / swipeCtrl.maxValue);

        Location_xDist = Location_maxXPos - Location_minXPos;

        if (!Location_swipeCtrl)
        {
            Location_swipeCtrl = gameObject.AddComponent<SwipeControl>();
        }
        // This second control takes no input itself. Its maxValue is the full item count rather
        // than count minus one.
        Location_swipeCtrl.allowInput = false;
        Location_swipeCtrl.maxValue = Location_obj.Length;
        Location_swipeCtrl.currentValue = 0;
        Location_swipeCtrl.startValue = Mathf.RoundToInt(0f);
        Location_swipeCtrl.partWidth = Screen.width / Location_swipeCtrl.maxValue;
        Location_swipeSmoothFactor = 1 * (1.0f / Location_swipeCtrl.maxValue);

        m_CanSwitch = false;

        justOnce = false;
        frames = 0;

        // Both arrows start at half alpha.
        iTween.FadeTo(m_LeftArrow, 0.5f, 0.1f);
        iTween.FadeTo(m_RightArrow, 0.5f, 0.1f);
    }
    void OnEnable()
    {
        // Sets the single-player flag in GameGlobals and resets the carousel to the first track
        // each time the screen is shown.
        GameGlobals.Get().isSinglePlayerMode = true;
        xDist = maxXPos - minXPos;

        if (!swipeCtrl)
        {
            swipeCtrl = gameObject.AddComponent<SwipeControl>();
        }

        swipeCtrl.SetMouseRect(new Rect(0f, 0f, Screen.width, Screen.height));
        swipeCtrl.leftEdgeRectForClickSwitch = new Rect(0.01f, 0f, 0f, 0f);
        swipeCtrl.maxValue = obj.Length-1;
        swipeCtrl.currentValue = 0;
        swipeCtrl.startValue = Mathf.RoundToInt(0f);
        swipeCtrl.partWidth = Screen.width / swipeCtrl.maxValue * 2f;

        swipeSmoothFactor = (1.0f / swipeCtrl.maxValue);
        
        Vector3 pos = new Vector3(0, -0.9f, 0.16f);
        foreach (Transform child in m_CurrentChar)
        {
           
            // Any character other than Ixvoria that sits below y 1 is moved up out of view, the
            // first character moves into place, and the choice is saved as 3.
            if (child.transform.localPosition.y<1 && !child.name.Contains("Ixvoria"))
            {
                // The iTween callbacks are sent to this screen's gameObject.
                iTween.MoveTo(child.gameObject, iTween.Hash("position", new Vector3(0, 100, 0), "onstart", "OnCurrentCharItweenStart", "onstarttarget", gameObject, "time", 0.3f));
                iTween.MoveTo(m_CurrentChar[0].gameObject, iTween.Hash("position", pos, "onstart", "OnItweenStart", "onstarttarget", gameObject, "oncompletetarget", gameObject, "oncomplete", "OnItweenComplete", "time", 0.3f));
                PlayerPrefs.SetInt("CurrentCharInUI", 3);
                PlayerPrefs.Save();
            }
                
        }
        // Unlock state is refreshed on every activation, so progress saved since the last visit is
        // shown.
        LockOrUnlockChapters();
    }
	
    void Update()
    {
        TrackScrollListUpdate();  
    }
    
	
	public void OnClick (Transform button)
	{
        switch (button.name)
        {
            case "TRACK 1":
            // TrackScrollListUpdate sets scale.x to 7.9 minus the distance from the swipe
            // position, so only a track within 0.9 of center passes. At smoothValue 1.0, track 1
            // has 7.9 and track 0 has 6.9, so a click on track 0 does nothing.
            if (button.transform.localScale.x < 7)
                return;
			// Episode holds only eE_Episode01 and el_MAX, so a track is stored only for episode
			// 01. The loading scene is entered either way.
			if(selectedEpisode != Episode.el_MAX){
				if(selectedEpisode == Episode.eE_Episode01){
					GameGlobals.Get().SinglePlayerTrack = GameGlobals.SinglePlayerTracks.eSPT_Episode01_ComicStart;
				}
			}
			GoToLoadingScreen();
			break;

		case "TRACK 2":
            if (button.transform.localScale.x < 7)
                return;
            if (selectedEpisode != Episode.el_MAX){
				if(selectedEpisode == Episode.eE_Episode01){
					GameGlobals.Get().SinglePlayerTrack = GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track02;
				}
			}
			GoToLoadingScreen();
            break;

		case "TRACK 3":
            if (button.transform.localScale.x < 7)
                return;
            
            if (selectedEpisode != Episode.el_MAX){
				if(selectedEpisode == Episode.eE_Episode01){
					GameGlobals.Get().SinglePlayerTrack = GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track03;
				}
			}
			GoToLoadingScreen();
            break;

		case "TRACK 4":
            if (button.transform.localScale.x < 7)
                return;           
            if (selectedEpisode != Episode.el_MAX){
				if(selectedEpisode == Episode.eE_Episode01){
					GameGlobals.Get().SinglePlayerTrack = GameGlobals.SinglePlayerTracks.eSPT_Episode01_Track04;
				}
			}
			GoToLoadingScreen();
            break;
        }
	}


    private void TrackScrollListUpdate()
    {
        // For the first six frames after Start the layout always runs. frames reaches 6, which
        // sets justOnce, and that frame still lays out.
        if (!justOnce)
        {
            frames++;
            if (frames > 5)
            {
                justOnce = true;
            }
        }
        else
        {
            // Mouse y counts up from the screen bottom, and the threshold is a quarter of the
            // height in integer math. After the first frames, layout runs only while the pointer
            // is in the bottom quarter.
            if (Input.mousePosition.y > Screen.height/2 - Screen.height/4)
            {
                return;
            }
        }
        for (int i = 0; i < obj.Length; i++)
        {
            // Only the track at the current swipe index, and only when it does not show the locked
            // texture, keeps a clickable collider.
            if (i == swipeCtrl.currentValue && obj[i].GetComponent<Renderer>().material.mainTexture != m_LockedTexture)
            {
                obj[i].gameObject.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                obj[i].gameObject.GetComponent<BoxCollider>().enabled = false;
            }
            Vector3 pos = obj[i].localPosition;
            Vector3 scale = obj[i].localScale;
            // x = minXPos + (i - smoothValue) × xDist / maxValue. With the defaults, four tracks
            // and smoothValue 0, track 0 sits at 325 and track 1 at about 118.3.
            pos.x = minXPos + i * (xDist * (swipeSmoothFactor))- swipeCtrl.smoothValue * (swipeSmoothFactor) * xDist;
            // Size shrinks by one unit per step from the swipe position. The clamps stop at
            // distance 16 for x and 6 for y, and the base values are 7.9 and 3.9.
            scale.x = 1f * (7.9f - Mathf.Clamp(Mathf.Abs(i - swipeCtrl.smoothValue),0f,16f));
            scale.y = 1f * (3.9f - Mathf.Clamp(Mathf.Abs(i - swipeCtrl.smoothValue), 0f, 6f));
            obj[i].localPosition = pos;
            obj[i].localScale = scale;
            // Outside ±12 local x the track fades out, between ±5 and ±12 it is half transparent,
            // and inside ±5 it is opaque. Each branch compares the current alpha so a tween is not
            // restarted every frame.
            if(obj[i].localPosition.x < -12.0f || obj[i].localPosition.x > 12.0f)
            {
                if(obj[i].GetComponent<Renderer>().material.color.a > 0.0f)
                {
                    iTween.FadeTo(obj[i].gameObject, 0.0f, 0.2f);
                }
            }
            else if(obj[i].localPosition.x < -5.0f || obj[i].localPosition.x > 5.0f)
            {
                if (obj[i].GetComponent<Renderer>().material.color.a != 0.5f)
                {
                    iTween.FadeTo(obj[i].gameObject, 0.5f, 0.2f);
                }
            }
            else
            {
                if (obj[i].gameObject.GetComponent<Renderer>().material.color.a < 1.0f)
                {
                    if (obj[i].GetComponent<Renderer>().material.color.a < 1.0f)
                    {
                        iTween.FadeTo(obj[i].gameObject, 1, 0.2f);
                    }
                }
            }
        }   
    }

    private void LocationScrollListUpdate()
    {
        for (int i = 0; i < Location_obj.Length; i++)
        {
            Vector3 pos = Location_obj[i].localPosition;
            // Same spacing formula as the track carousel, but with the result negated.
            pos.x = -(Location_minXPos + i * (Location_xDist * (Location_swipeSmoothFactor)) - Location_swipeCtrl.smoothValue * (Location_swipeSmoothFactor) * Location_xDist);
            Location_obj[i].localPosition = pos;
        }
    }

    void LockOrUnlockChapters()
    {
        int i;
        switch (selectedEpisode)
        {
            case Episode.eE_Episode01:
                // Every track first gets the locked texture. Indices up to the saved
                // "CurrentChapter" then get their Button's m_Normal texture. PlayerPrefs returns 0
                // when the key is missing, so track 0 is always unlocked.
                for (i = 0; i < obj.Length; i++)
                {
                    obj[i].GetComponent<Renderer>().material.mainTexture = m_LockedTexture;
                    if (i <= PlayerPrefs.GetInt("CurrentChapter"))
                    {
                        obj[i].GetComponent<Renderer>().material.mainTexture = obj[i].GetComponent<Button>().m_Normal;
                    }
                }
                break;
        }
    }

    void SetArrowsVisibility ()
    {
        m_LeftArrow.SetActive(true);
        m_RightArrow.SetActive(true);
        // Hides the left arrow at the first position and the right arrow at maxValue. With
        // else-if, a maxValue of 0 hides only the left one.
        if (Location_swipeCtrl.currentValue == 0)
        {
            m_LeftArrow.SetActive(false);
        }
        else if(Location_swipeCtrl.currentValue == Location_swipeCtrl.maxValue)
        {
            m_RightArrow.SetActive(false);
        }

    }
    void GoToLoadingScreen()
    {
        // Frees unused assets and forces a garbage collection before the scene switch.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        
        Application.LoadLevel("loadScene");
    }

    public void StartTransition()
    {
        // Child transforms, including inactive ones, are cached on demand, because this may run
        // before Start has filled them.
        if (ChildUIElements == null)
        {
            ChildUIElements = GetComponentsInChildren<Transform>(true);  
        }
        
        // Adds MainMenu to UIHelper._previousScreens at most once, however often this screen
        // opens.
        if (!UIHelper._previousScreens.Contains(UIHelper.ScreenList.MainMenu))
        {
            UIHelper._previousScreens.Add(UIHelper.ScreenList.MainMenu);
        }

        m_LocationBillBoards.SetActive(true);
        // Stops free rotation of the camera rig, sets its target angle to 180, and over one second
        // moves the rig's offset and look-at targets to fixed positions for this screen.
        RotateAroundObj.Instance.canRotate = false;
        RotateAroundObj.Instance.RotateTo = 180.0f;
        iTween.MoveTo(RotateAroundObj.Instance.offsetTarget.gameObject, new Vector3(0.0f, 1.07f, -8.3f), 1.0f);
        iTween.MoveTo(RotateAroundObj.Instance.lookAtTarget.gameObject, new Vector3(0.0f, 0.7f, 0.0f), 1.0f);
        foreach (Transform child in ChildUIElements)
        {
            switch (child.name)
            {
                case "BACK":
                    // Slides BACK by +23 on x. EndTransition slides it by -23, so the two calls
                    // must stay paired or the button drifts.
                    iTween.MoveTo(child.gameObject,child.position + new Vector3(+23.0f,0.0f,0.0f), 0.3f);
                    break;
            }
        }
    }

    public void EndTransition()
    {
        m_LocationBillBoards.SetActive(false);
        ScreenManager.Instance.Title.text = string.Empty;
        foreach (Transform child in ChildUIElements)
        {
            switch (child.name)
            {
                case "BACK":
                    iTween.MoveTo(child.gameObject, child.position + new Vector3(-23.0f, 0.0f, 0.0f), 0.3f);
                    break;
            }
        }
    }
}
