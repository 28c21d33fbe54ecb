/*
 * Runs the start-up screen: a spinner turns each frame while a short timer runs, then a
 * touch-to-start prompt appears, and the first click sends the player to the tutorial or the main
 * menu. The ShowTouchToStart property is the one switch that keeps the prompt text, the spinner
 * and UIManager's click gate in step. Start arms the timer, Update counts it down and then waits
 * for input, and OnEnable fades the screen in from black.
 */
using UnityEngine;
using System;

public class InitialScreen : ScreenManager
{
    public GameObject spinner;
    public GameObject text;

    bool goingToOtherScreens;

    String username, password;

    /// <summary>
    /// Set true on the first accepted click and never cleared here, so the prompt can send the
    /// player on only once.
    /// </summary>
    bool touch = false;

    UIHelper.ScreenList gotoScreen;
    bool showTouchToStart;

    public GameObject blackFadeObj;
    public GameObject m_overlay;

    /// <summary>
    /// Seconds before the prompt appears; Start overwrites this with 1 second.
    /// </summary>
    float forceOfflineTimer = 6;
    int udpInit_tryCount = 0;

    public GameObject m_MenuBar;
	
    public bool ShowTouchToStart
    {
        get
        {
            return showTouchToStart;
        }
        // Turning the prompt on also enables UI clicks and hides the spinner; turning it off does
        // the reverse.
        set
        {
            showTouchToStart = value;
            text.SetActive(value);
            text.GetComponent<Renderer>().material.color = Color.white;
            UIManager.Instance.canClick = value;
            spinner.SetActive(!value);
        }
    }

    void Start()
    {
        forceOfflineTimer = 1.0f;
        username = String.Empty;
        password = String.Empty;
        goingToOtherScreens = false;
        ShowTouchToStart = false;
        RotateAroundObj.Instance.CanRotate = false;
        RotateAroundObj.Instance.RotateTo = 0;
        text.SetActive(false);
        spinner.SetActive(true);

        FacebookAndroid.init("YOUR_FACEBOOK_APP_ID");

        // make overlay semi-transparent
        Color tmpRend = m_overlay.GetComponent<Renderer>().material.color;
        tmpRend.a = 0.3f;
        m_overlay.GetComponent<Renderer>().material.color = tmpRend;

        udpInit_tryCount = 0;
    }

    void Update()
    {
        // Counts down only while the prompt is hidden; at expiry the timer is pinned at 0, so this
        // block never fires again. At 60 fps a 1 second timer expires after about 60 frames.
        if(forceOfflineTimer > 0 && !ShowTouchToStart)
        {
            forceOfflineTimer -= Time.deltaTime;
            if(forceOfflineTimer <= 0)
            {
                forceOfflineTimer = 0;

                // A stored ShowTutorial of 1 routes to the tutorial; any other value, including a
                // missing key, which GetInt returns as 0, routes to the main menu and shows the
                // menu bar.
                if(PlayerPrefs.GetInt("ShowTutorial") == 1)
                {
                    gotoScreen = UIHelper.ScreenList.Tutorial;
                }
                else
                {
                    gotoScreen = UIHelper.ScreenList.MainMenu;
                    if (m_MenuBar)
                    {
                        m_MenuBar.SetActive(true);
                    }
                }
                ShowTouchToStart = true;
            }
        }
        
        // Turns 10 degrees per frame, so the spin speed follows the frame rate.
        spinner.transform.Rotate(0, 0, -10);	
	
        if(ShowTouchToStart)
        {
            // Hiding the prompt right after navigating also turns clicks off again through the
            // property setter.
            if(Input.GetMouseButtonDown(0) && !touch)
            {
                UIHelper.Instance.GoTo(gotoScreen);
                touch = true;
                if(BgSoundManager.GetInstance()!=null)
                {
                    BgSoundManager.GetInstance().PlayBG(BgSoundManager.GetInstance().m_MainmenuBgMusic_ac);
                }
                ShowTouchToStart = false;
            }
            return;
        }
    }

    public void EndTransition()
    {
    }

    void OnEnable()
    {
        iTween.FadeTo(blackFadeObj, 0, 2.0f);
        ShowTouchToStart = false;
    }

    void OnDisable()
    {
    }
}
