/*
 * Runs a pause overlay over a frozen game. Enabling the component sets the time scale to 0 and
 * disabling it sets it back to 1. A left-button press is raycast against `layer`, and a hit on
 * RESTART, RESUME or QUIT shows that button as pressed. A release casts a new ray and acts on
 * whatever it hits. `_clickedObj` carries the pressed button from the press frame to the release
 * frame, so its look can be put back if the release lands on a different collider.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

    public GameObject m_Overlay;
    public Camera m_camera;
    public LayerMask layer;
    private Ray ray;
    private RaycastHit hit;
    
    private Transform _clickedObj = null;

    void Start()
    {
        // `Color` is a struct, so the copy is edited and written back. The 0.5 alpha lets the
        // scene show through the overlay.
        Color tempOvelayColor = m_Overlay.GetComponent<Renderer>().material.color;
        tempOvelayColor.a = 0.5f;
        m_Overlay.GetComponent<Renderer>().material.color = tempOvelayColor;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            // The press and the release each cast their own ray, so they can hit different
            // colliders.
            ray = m_camera.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit, Mathf.Infinity, layer))
            {
                switch (hit.collider.name)
                {
                    case "RESTART":
		    case "RESUME":
	            case "QUIT":
						// Kept so that a later release over another collider on `layer` can
						// restore this button's normal texture and black text.
						_clickedObj = hit.transform;
                        if (hit.transform.gameObject.GetComponent<Button>() != null)
                        {
                            // The highlight only happens when the hit object has a `Button`, whose
                            // `m_Active` texture shows the pressed state.
                            hit.transform.GetComponent<Renderer>().material.mainTexture = hit.transform.gameObject.GetComponent<Button>().m_Active;
                            if(hit.transform.gameObject.GetComponentInChildren<TextMesh>()!=null)
                            {
                                hit.transform.gameObject.GetComponentInChildren<TextMesh>().GetComponent<Renderer>().material.color = Color.white;
                            }
                        }
                        break;                    
                }
            }
        }

        else if(Input.GetKeyUp(KeyCode.Mouse0))
        {
            // Actions fire on release, not on press, and only if the release ray hits one of the
            // named colliders.
            ray = m_camera.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit, Mathf.Infinity, layer))
            {
                switch (hit.collider.name)
                {
                    case "RESTART":
                        // Unused assets are unloaded and a GC pass is forced before the load scene
                        // is loaded.
                        Resources.UnloadUnusedAssets();
                        System.GC.Collect();
                        Application.LoadLevel("loadScene");
                        break;
		    case "RESUME":
			
                        // RESUME puts its own look back before the menu object is turned off. This
                        // call assumes the RESUME object has a `Button` component.
                        hit.transform.GetComponent<Renderer>().material.mainTexture = hit.transform.gameObject.GetComponent<Button>().m_Normal;
                        if (hit.transform.gameObject.GetComponentInChildren<TextMesh>() != null)
                        {
                            hit.transform.gameObject.GetComponentInChildren<TextMesh>().GetComponent<Renderer>().material.color = Color.black;
                            
                        }
                                           
                        Time.timeScale = 1.0f;
                        // Deactivating the menu also triggers `OnDisable`, which sets the time
                        // scale to 1 as well.
                        transform.gameObject.SetActive(false);
                        break;
		    case "QUIT":
                        // Tells the menu side which screen to open and flags a main-menu load. It
                        // stores 3 under "CurrentCharInUI" before going through the load scene.
                        MainMenuScreenSwitcher.gotoScreen = UIHelper.ScreenList.SP_LocationSelection;
                        GameGlobals.Get().loadMainMenu = true;
                        Resources.UnloadUnusedAssets();
                        System.GC.Collect();
                        PlayerPrefs.SetInt("CurrentCharInUI", 3);
                        PlayerPrefs.Save();
                        Application.LoadLevel("loadScene");
                
                        break;	
                    default:
						// A release over any other collider on the layer resets the button
						// remembered at press time.
						if(_clickedObj != null)
						{
							_clickedObj.transform.GetComponent<Renderer>().material.mainTexture = _clickedObj.transform.gameObject.GetComponent<Button>().m_Normal;
							if(_clickedObj.transform.gameObject.GetComponentInChildren<TextMesh>() != null)
							{
								_clickedObj.transform.gameObject.GetComponentInChildren<TextMesh>().GetComponent<Renderer>().material.color = Color.black;
							}
						}
                        break;
                }
                // After the switch, any hit object that has a `Button` is shown in its normal
                // state again.
                if (hit.transform.gameObject.GetComponent<Button>() != null)
                {
                    hit.transform.GetComponent<Renderer>().material.mainTexture = hit.transform.gameObject.GetComponent<Button>().m_Normal;
                    if (hit.transform.gameObject.GetComponentInChildren<TextMesh>() != null)
                    {
                        hit.transform.gameObject.GetComponentInChildren<TextMesh>().GetComponent<Renderer>().material.color = Color.black;
                    }
                }

               
            }
            
           

        }
    }
 void OnEnable()
{
     // A time scale of 0 stops scaled time while the menu is open. The menu's input still works
     // because it reads key state every frame.
     Time.timeScale = 0f;
}
 void OnDisable()
 {
     Time.timeScale = 1f;
 }

}
