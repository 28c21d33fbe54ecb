/*
 * Draws scrollable terms-and-conditions text inside an immediate-mode GUI window. Update rebuilds
 * the window rect every frame from the screen positions of the top menu bar and close button,
 * which are captured in OnEnable, so the window fits between them. StartTransition and
 * EndTransition turn drawing on and off.
 */
using UnityEngine;

public class TalviLiaTermsAndConditions : ScreenManager
{
	public Vector2 scrollPosition;
	
	public TextAsset m_TermsAndConditions_Page1;
	
	public Rect m_WindowRect;
	public GUIStyle style;
	public GUIStyle contentStyle;
	public GUIStyle buttonStyle;
	public float pos;

	public float offsetY;

	public GameObject topMenuBar;
	public GameObject CloseButton;

	private Vector2 _scrollStartPos;
	private Vector2 _scrollEndPos;

	private bool isGUIRequired = true; 

	void Start () 
	{
		m_WindowRect = new Rect(50, 100, Screen.width - 100, Screen.height - offsetY);
	}

	void OnEnable()
	{		
		// WorldToScreenPoint measures y up from the bottom of the screen, while GUI rects measure
		// down from the top, so Update flips it using Screen.height minus y.
		_scrollStartPos = (Vector2)UIHelper.Instance.UICam.WorldToScreenPoint(topMenuBar.transform.position);
		_scrollEndPos = (Vector2)UIHelper.Instance.UICam.WorldToScreenPoint(CloseButton.transform.position);
		Debug.Log(_scrollStartPos);
		Debug.Log(_scrollEndPos);


		offsetY = 200;

		// Scale font size accordingly to the device
		contentStyle.fontSize = Mathf.CeilToInt(Screen.dpi / 10.0f);
		Debug.Log(contentStyle.fontSize);
	}

	void Update()
	{
		// Height is the gap between the two points less 55. For example, a bar at y 900 and a
		// button at y 100 give a height of 745, with the top edge at Screen.height minus 900, plus
		// 40.
		m_WindowRect = new Rect(50, (Screen.height - (_scrollStartPos).y) + 40 , Screen.width - 100, (_scrollStartPos).y - (_scrollEndPos).y - 55);
	}

	void OnGUI()
	{
		if(isGUIRequired)
		{
			m_WindowRect = GUILayout.Window(0, m_WindowRect, WindowFunc, string.Empty, style);
		}
	}
	
	void WindowFunc(int windowID)
	{
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(m_WindowRect.width - 10), GUILayout.Height(m_WindowRect.height + pos), GUILayout.MinHeight(pos));
		GUILayout.Label(m_TermsAndConditions_Page1.text, contentStyle);	
		GUILayout.EndScrollView();
	}

	public void StartTransition()
	{
		isGUIRequired = true;
	}
	public void EndTransition()
	{
		isGUIRequired = false;
	}
}
