using UnityEngine;

/// <summary>
/// Main class that handles all the button inputs for the GUI.
/// </summary>

public class UIInputManager : MonoBehaviour {
	#region variables
	
	[HideInInspector]
	public bool isButtonDown;
	
	[HideInInspector]
	public bool isButtonUp;
	
	public Transform m_Button;
	//UI camera object
	public Camera m_UICamera;
	
	//layer to filter by
	public LayerMask m_Layer;
	
	public string m_ClickedObjName;
	
	//ray to shoot
	private Ray ray;
	
	//stores where the raycast hits
	private RaycastHit hit;
	private UIInputHandler m_InputHandler;
	public Transform m_BackButton;
	#endregion
	
	#region startup
	
	// Use this for initialization
	void Start () {
		if(m_UICamera == null){
			Debug.LogError("Camera is not attached in the inspector for the GameObject: " + gameObject.name);
		}
	}
	
	#endregion

	
	#region Update
	// Update is called once per frame
	void Update () {
		//if the exit screen is showing we don't want to click back and forth
		if(ExitScreen.Instance != null && ExitScreen.Instance.gameObject.activeInHierarchy) {
			return;	
		}
		
		//mouse down input
		if(Input.GetKeyDown(KeyCode.Mouse0)){
			//obtain the ray
			ray = m_UICamera.ScreenPointToRay(Input.mousePosition);
			
			// Only colliders on m_Layer count, so scene objects on other layers never capture a
			// press.
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, m_Layer)) {
				if (hit.collider == null) {
					m_Button = null;
					return;
				} else {
					m_Button = hit.transform;
					UIManager.Instance.ButtonDown(m_Button);
				}
			} else {
				m_Button = null;
			}
		}
		
		//if the mouse is released
		else if(Input.GetKeyUp(KeyCode.Mouse0)){
			// A release with no captured press, or one already handled, does nothing.
			if(m_Button == null) {
				return;
			}
			
			// The pressed look is reset before the release raycast, so the button returns to
			// normal even when the finger slides off it.
			if(m_Button.tag == "GUI_Button") {
				
				if(m_Button.gameObject.GetComponent<Button>() != null && !m_Button.gameObject.GetComponent<Button>().IsTogled && !m_Button.gameObject.GetComponent<Button>().m_noHighlight) {
					m_Button.gameObject.GetComponent<Renderer>().material.mainTexture = m_Button.gameObject.GetComponent<Button>().m_Normal;
				}
				
				if(m_Button.GetComponentInChildren<TextMesh>() != null && !m_Button.gameObject.GetComponent<Button>().IsTogled && !m_Button.gameObject.GetComponent<Button>().m_noHighlight && !m_Button.GetComponent<Button>().m_TextColorWhite) {
					m_Button.GetComponentInChildren<TextMesh>().font = UIHelper.Instance.m_BlackFont;
					m_Button.GetComponentInChildren<TextMesh>().GetComponent<Renderer>().material = UIHelper.Instance.m_BlackMat;
				}
			}
			
			
			ray = m_UICamera.ScreenPointToRay(Input.mousePosition);
			
			// The press only completes when the release lands on an object with the same name as
			// the pressed one; otherwise m_Button stays set until the next press replaces it.
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, m_Layer)) {
				if(hit.transform.gameObject.name == m_Button.gameObject.name) {
					UIManager.Instance.ButtonUp(m_Button);
					m_Button = null;
				}
			}
		} else if(Input.GetKeyDown(KeyCode.Escape)) {
			// Only treat the ESC key for back buttons when not on the single player shop after downloading new content
			if(UIHelper.currentScreen != UIHelper.ScreenList.SinglePlayerDownloadPopUp)
        	{
                // The back key sends m_BackButton through the same path as a tap, so that field
                // must be the scene's BACK button object.
                UIManager.Instance.ButtonUp(m_BackButton);
			}
		}
		
	}
	#endregion
}
