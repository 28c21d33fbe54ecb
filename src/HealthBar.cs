/*
 * Draws a health bar with IMGUI while the game is unpaused and runs a keyboard pause menu of
 * GUITextures while it is paused. Update computes the fill fraction and, when paused, shows and
 * tints the buttons and applies the current one's action on Return. OnGUI draws the bar and, on
 * every unpaused call, hides the menu and controls panel and resets the selection, so each pause
 * opens on the first button.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour
{
    public PlayerSP m_Player;

    public Texture2D healthBarEmpty;
    public Texture2D healthBarFull;

    private float barDisplay;

    private Vector2 position = new Vector2(40, 40);
    private Vector2 size = new Vector2(100, 10);
    private Vector2 pauseButtonPosition = new Vector2(-15, 300);
    private Vector2 pauseButtonSize;  
    private float guiRatio;
    private float sWidth;
    private Vector3 GUIsF;
    public GUITexture[] m_PauseMenuButtons;
    public GUITexture m_ControlsPanel;
    private int m_CurrentButtonSelected;
    public AudioClip m_ButtonHoverSound;
    public AudioClip m_ButtonSelectedSound;
    private float m_TimerSinceLastInput;

    void Awake()
    {
        sWidth = Screen.width;

        // Aspect ratio used as a uniform GUI scale, about 1.78 at 1920x1080.
        guiRatio = sWidth/Screen.height;

        GUIsF = new Vector3(guiRatio, guiRatio, 1.0f);

        pauseButtonSize = new Vector2(Screen.width, 50);

    }

    void  Start()
    {
        m_CurrentButtonSelected = 0;
        m_TimerSinceLastInput = Time.realtimeSinceStartup;
    }
    void Update()
    {
        if(m_Player)
        {
            // Fill fraction read by OnGUI: 50 of 100 health gives 0.5.
            barDisplay = m_Player.CurrHealth / m_Player.Health;
        }

        // Out-of-range indices wrap to the other end, so -1 becomes the last button and Length
        // becomes 0.
        if (SlowMotionManager.Get().IsGamePaused() && m_PauseMenuButtons.Length > 0)
        {
            // Clamp Pause Button
            if (m_CurrentButtonSelected < 0)
                m_CurrentButtonSelected = m_PauseMenuButtons.Length - 1;
            else if (m_CurrentButtonSelected >= m_PauseMenuButtons.Length)
                m_CurrentButtonSelected = 0;

            m_CurrentButtonSelected = Mathf.Clamp(m_CurrentButtonSelected, 0, m_PauseMenuButtons.Length - 1);

            // All buttons are reset to gray each frame and only the current one is tinted green
            // afterwards, leaving a single highlight.
            foreach (GUITexture t in m_PauseMenuButtons)
            {
                t.enabled = true;
                t.color = Color.gray;
            }

            // The current button's action and its sound are applied only on the frame the select
            // key is pressed.
            bool selectPressed = Input.GetKeyDown(KeyCode.Return);
            // Index 0 resumes the game, 1 sets player health to zero, 2 toggles the controls
            // panel; other indices have no action.
            if (selectPressed && m_CurrentButtonSelected == 0)
            {
                AudioSource.PlayClipAtPoint(m_ButtonSelectedSound, CutSceneManager.Get().m_InGameCamera.transform.position);
                SlowMotionManager.Get().UnPause();
            }
            else if (selectPressed && m_CurrentButtonSelected == 1)
            {
                AudioSource.PlayClipAtPoint(m_ButtonSelectedSound, CutSceneManager.Get().m_InGameCamera.transform.position);
                m_Player.CurrHealth = 0;
            }
            else if (selectPressed && m_CurrentButtonSelected == 2)
            {
                AudioSource.PlayClipAtPoint(m_ButtonSelectedSound, CutSceneManager.Get().m_InGameCamera.transform.position);
                m_ControlsPanel.enabled = !m_ControlsPanel.enabled;
            }

            m_PauseMenuButtons[m_CurrentButtonSelected].color = Color.green;
        }
           
    }

   

    void OnGUI()
    {
        // Nothing is drawn while paused; the bar also needs positive health and no cut scene.
        if (!SlowMotionManager.Get().IsGamePaused())
        {
            //Health Bar
            if (m_Player.CurrHealth > 0 && !CutSceneManager.Get().IsCutScene)
            {
                GUIContent _BoxContent = new GUIContent();


                // With a ratio of 1.78 the 100x10 bar at (40,40) draws about 178x18 near (73,73),
                // as the translation is scaled too.
                GUI.matrix = Matrix4x4.TRS(new Vector3(GUIsF.x, GUIsF.y, 0), Quaternion.identity, GUIsF);

                GUI.BeginGroup(new Rect(position.x, position.y, size.x, size.y));

                GUI.Box(new Rect(0, 0, size.x, size.y), healthBarEmpty);

                // The inner group clips the full texture to barDisplay times the width, 50 of 100
                // pixels at 0.5, over the empty box.
                GUI.BeginGroup(new Rect(0, 0, size.x * barDisplay, size.y));

                GUI.Box(new Rect(0, 0, size.x, size.y), healthBarFull);   

                GUI.EndGroup();

                GUI.EndGroup();
            }

            //Pause
            if (m_PauseMenuButtons.Length > 0)
            {
                // Undoes what Update enabled while paused, so the menu is hidden as soon as the
                // game resumes.
                foreach (GUITexture t in m_PauseMenuButtons)
                {
                    t.enabled = false;
                }

                m_ControlsPanel.enabled = false;
                m_CurrentButtonSelected = 0;
            }   
        }
    }
}
