using UnityEngine;

/// <summary>
/// Handles the UI for the comic book sliding screen
/// 
///</summary> 
public class ComicUIMgr : MonoBehaviour {
	#region Variables
	
	/// <summary>
	/// The level mgr.
	/// </summary>
	public Transform _lvlMgr;
	
	/// <summary>
	/// The UI cam.
	/// </summary>
	public Camera _uiCam;
	#endregion
	
	#region Start
	
	// Use this for initialization
	void Start(){
	}
	#endregion

	
	#region Declarations
	
	// time stamp of the last time clicked on the button
	private float _tsClickedButton = 0.0f;
	#endregion

	
	#region Update
	
	// Update is called once per frame
	void Update(){
		//if touch corrd
		for (int i=0; i<Input.touchCount; ++i) {
          	if (Input.GetTouch(i).phase == TouchPhase.Began) {
				Vector3 touchLoc3=new Vector3(Input.GetTouch(i).position.x,Input.GetTouch(i).position.y,0);
              	// While the cooldown runs, new touches are ignored, which debounces double taps.
              	if (_tsClickedButton==0.0f) {
          	  		bool buttonPressed=Handle3DButtonInput(touchLoc3,i);
         		}
			}
		}
		
		// A handled press sets the timer to 0.1, which counts up and resets after passing 0.5,
		// giving about 0.4 seconds of lockout.
		if (_tsClickedButton>0.0f){
		    _tsClickedButton+=Time.deltaTime;
		    if (_tsClickedButton>0.5f){
		        _tsClickedButton=0.0f;
		    }
		}
	}
	#endregion

	
	#region Handle Button Input
	bool Handle3DButtonInput(Vector3 touchPos,int touchId){
	    bool hitButton= false;	
		Ray cameraRay = _uiCam.ScreenPointToRay (touchPos);
	    RaycastHit hit;
		// No layer mask, so any collider in front of the UI camera can block the buttons.
		if (Physics.Raycast (cameraRay.origin,cameraRay.direction, out hit)) {
      		string _strName=hit.collider.name;
			GameObject _go = hit.collider.gameObject;
  		  	// Reading .material makes a per-object material copy even though mat is unused.
  		  	Renderer _rend = _go.GetComponent<Renderer>();
  		  	Material mat = _rend != null ? _rend.material : null;
  	  		switch (_strName) {
		      	case "NextButton":
      	  			hitButton=true;	
	        		// SendMessage needs a NextImage method on a component of _lvlMgr; the name
	        		// must match exactly.
	        		_lvlMgr.SendMessage("NextImage");
	        		_tsClickedButton=0.1f;
        	  		break;

		      	case "PrevButton":
      	  			hitButton=true;				
	        		_lvlMgr.SendMessage("PrevImage");
	        		_tsClickedButton=0.1f;
        	  		break;
				case "SkipButton":
					Debug.Log("Skip Button pressed");
					hitButton = true;
		      		_lvlMgr.SendMessage("SkipImage");
        			_tsClickedButton=0.1f;
         		break;
      	  	}
	  	}
		return hitButton;
		  
	}
	#endregion

	/// <summary>
	/// CALLED THROUGH MESSAGING. hide the buttons
	/// </summary>
	/// <param name='btnName'>
	/// Button name.
	/// </param>
    void DisableButtons(string btnName)
    {
       // Hiding both collider and renderer keeps a hidden button from still catching raycasts.
       transform.FindChild(btnName).GetComponent<BoxCollider>().enabled = false; 
       transform.FindChild(btnName).GetComponent<MeshRenderer>().enabled = false;
       
    }
	
	/// <summary>
	/// CALLED THROUGH MESSAGING. enabled buttons
	/// </summary>
	/// <param name='btnName'>
	/// Button name.
	/// </param>
    void EnableButtons(string btnName)
    {
        transform.FindChild(btnName).GetComponent<BoxCollider>().enabled = true;
        transform.FindChild(btnName).GetComponent<MeshRenderer>().enabled = true;
    }
}
