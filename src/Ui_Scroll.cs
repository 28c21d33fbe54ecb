using System;
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;

public class Ui_Scroll : MonoBehaviour
{
	/// <summary>
	/// Gate for dragging: CheckInput moves the rows only while dragging up with isMoveUp set or
	/// dragging down with isMoveDown set, and setFriendsList resets both so a fresh list can scroll
	/// up but not down.
	/// </summary>
	private bool isMoveUp = true;
	private bool isMoveDown = false;
	public Camera m_CurrentCamera;
	private GameObject currentGameObject;
	/// <summary>
	/// Fixed pool of row objects reused as the list scrolls. rows[k-1] must be named "k" because
	/// CheckInput parses the names as integers and uses them as indexes into this array.
	/// </summary>
	public GameObject[] rows;
	private TextMesh[] _elements;
	public GameObject upArrow;
	public GameObject downArrow;
	public GameObject toast;
	public GameObject texttoChange;
	/// <summary>
	/// Pool size used in the wrap-around arithmetic on row names. It has to equal rows.Length for
	/// that arithmetic to pick the right neighbour row.
	/// </summary>
	private int totalRows = 7;
	public Texture[] Row_Textures;
	public bool isclickable = false;
	/// <summary>
	/// Vertical spacing between rows. Rows start at y = 5 - 2.5*i, so seven rows sit at 5, 2.5, 0,
	/// -2.5, -5, -7.5 and -10.
	/// </summary>
	private float distance = 2.5f;
	private Vector3 mouseDown;
	private Vector3 mouseUp;
	private Vector3 dis;
	private int temp1 = 0;
	private List<string> listToPopulate;
	static Dictionary<string, int> ch = null;
	static Dictionary<string, int> ci = null;

	public string gameObjectName = "default";

  /// <summary>
  /// Sets every TextMesh under texttoChange to white, including inactive children.
  /// </summary>
  void Start() {
		foreach(TextMesh text in this.texttoChange.GetComponentsInChildren<TextMesh>(true)) {
			text.renderer.material.color = Color.white;
		}
	}

	void OnEnable () {
		setFriendsList ();
	}
	void OnDisable () {
	}
	/// <summary>
	/// Chooses the data list by gameObjectName and fills up to rows.Length rows from the top. A
	/// null list shows the toast instead. Any other name leaves an empty list, so no rows are
	/// activated and the toast stays hidden.
	/// </summary>
	void setFriendsList() {
		listToPopulate = null;

		isMoveUp = true;
		isMoveDown = false;

		listToPopulate = new List<string>();
		if(gameObjectName.Equals("InviteScreen")) {
			listToPopulate = InviteFriend._listToPopulate;
		} else if(gameObjectName.Equals("LeaderboardsScreen")) {
			listToPopulate = Leaderboards.m_listData;
		}
		toast.SetActive(false);
	  if(listToPopulate != null) {
	    int length;
	    // The up arrow is shown only when the list has more entries than the pool can display at
	    // once.
	    if(listToPopulate.Count > rows.Length) {
	      length = rows.Length;
				upArrow.SetActive(true);
	    } else {
	      length = listToPopulate.Count;
	    }
	    for(int i = 0; i < length; i++) {
	      rows[i].SetActive(true);
				rows[i].transform.localPosition = new Vector3(0.0f, 5-distance*i, 5);
	      PopulateList(rows[i], i);
	    }
	  }
	  else {
	    toast.SetActive(true);
	  }
	}

  /// <summary>
  /// Fills one row from list entry position (0-based). Each entry needs at least three
  /// comma-separated fields. For example, "A,4,B" at position 0 gives S.No "1", Name "A", Level "4"
  /// and LastPlayed "B".
  /// </summary>
  void PopulateList(GameObject row, int position) {
		string s = listToPopulate[position];
		string[] words = s.Split(',');
		_elements = row.GetComponentsInChildren<TextMesh>(true);
		foreach (TextMesh m in _elements) {
			if(m.name == "S.No") {
				m.text = (position + 1).ToString();
			}
			else if (m.name == "Name"){
				m.text = words[0];
			}
			else if (m.name == "Level"){
				m.text = words[1];
			}
			else if (m.name == "LastPlayed"){
				m.text = words[2];
			}
		}
		if(gameObjectName.Equals("InviteScreen")) {
		} else if (gameObjectName.Equals("LeaderboardsScreen")){
			if(position<3) {
			} else {

			}
		}
  }

	void Update () {
    CheckInput();
	}

	/// <summary>
	/// Returns the 1-based list number stored in the row's S.No text, or -1 if no active S.No child
	/// exists. Throws if the text is not an integer.
	/// </summary>
	int listPosintion(GameObject row) {
		int listNumber = -1;
		_elements = row.GetComponentsInChildren<TextMesh>();
				foreach (TextMesh m in _elements) {
					if(m.name == "S.No") {
						listNumber = int.Parse(m.text);
					}
				}
		return listNumber;
	}

	bool isMoveNext() {
		return true;
	}

  /// <summary>
  /// Sends a request using the clicked row's Name text.
  /// </summary>
  void inviteFriendRequest(GameObject gameObject) {
  	_elements = gameObject.GetComponentsInChildren<TextMesh>();
			foreach (TextMesh m in _elements) {
				if(m.name == "S.No") {
					continue;
				}
				else if(m.name == "Name"){
					InviteFriend.sendFriendRequest(m.text);
				}
				else if(m.name == "Level"){
					continue;
				}
				else if(m.name == "LastPlayed"){
				}
			}
  }

	/// <summary>
	/// While the button is held, rows that leave the visible band are recycled to the opposite end
	/// with new data. After that, all rows shift by the vertical mouse delta if that direction is
	/// allowed.
	/// </summary>
	void CheckInput() {
		if( Input.GetMouseButton(0)){
			bool bCheck = true;
			float dy = Input.GetAxis("Mouse Y");

			for (int i = 0; i < rows.Length; i++){
				if(dy > 0) {
					// A row above 7.5 is recycled to the bottom, but only if list entries remain
					// below the pool.
					if( rows[i].transform.localPosition.y > 7.5f ) {
	      		int id = int.Parse(rows[i].name);
	      		if(listPosintion(rows[i]) + rows.Length <= listToPopulate.Count) {
							upArrow.SetActive(true);
					    // Adding totalRows-1 and wrapping picks the row before this one in cyclic
					    // order, which is the current bottom row. For example, row "3" gives
					    // 3+6=9, wraps to 2, and goes 2.5 below row "2".
					    id += totalRows - 1;
					    if(id > totalRows) {
					    	id -= totalRows;
					    }
					    Debug.Log("link to "+ id);
					    float y = rows[id-1].transform.localPosition.y - distance;
					    rows[i].transform.localPosition = new Vector3(0.0f, y, 5);
					    // The new 0-based index is the old number plus pool size minus one. For
					    // example, S.No 1 with 7 rows gives index 7, which displays as S.No 8.
					    id = listPosintion(rows[i]) + rows.Length - 1;
					    PopulateList(rows[i], id);
					    if(isMoveDown == false) {
					    	isMoveDown = true;
					    	downArrow.SetActive(true);
					    }
	      		}
	      		else if(listPosintion(rows[i]) + rows.Length - 1 > listToPopulate.Count)
	      		{
		      		isMoveUp = false;
							upArrow.SetActive(false);
	      		}
		    		continue;
		    	}
		    }
		    else if(dy < 0) {
      		// A row below -7.5 is recycled to the top while earlier entries exist. For example,
      		// row "2" gives 2-6=-4, wraps to 3, and goes 2.5 above row "3".
      		if( rows[i].transform.localPosition.y < -7.5f ) {
	      		int id = int.Parse(rows[i].name);
	      		if(listPosintion(rows[i]) - rows.Length > 0) {
						    id -= totalRows - 1;
						    if(id <= 0) {
						    	id += totalRows;
						    }
						    Debug.Log("link to "+ id);
						    float y = rows[id-1].transform.localPosition.y + distance;
						    rows[i].transform.localPosition = new Vector3(0.0f, y, 5);
						    // For example, S.No 9 with 7 rows gives index 1, which displays as
						    // S.No 2.
						    id = listPosintion(rows[i]) - rows.Length - 1;
						    PopulateList(rows[i], id);
						    if(isMoveUp == false) {
						    	isMoveUp = true;
									upArrow.SetActive(true);
						    }
				  	}
	      		else if(listPosintion(rows[i]) - rows.Length < 0)
	      		{
							downArrow.SetActive(false);
		      		isMoveDown = false;
		      	}
					}
				}
	   	}
	    // Reads the Mouse Y axis a second time in the same frame for the actual shift.
	    if((dy > 0 && isMoveUp == true) || (dy < 0 && isMoveDown == true)) {
		    for (int i = 0; i < rows.Length; i++){

		      rows[i].transform.localPosition = rows[i].transform.localPosition + new Vector3(0.0f,Input.GetAxis("Mouse Y"),0.0f);
		    }
	    }
	  }
	  // On press, a ray of length 7 that hits a row named "1" to "7" switches that row to the
	  // pressed texture, Row_Textures[1].
	  if( Input.GetMouseButtonDown(0)){
	    mouseDown = Input.mousePosition;
	    if(isclickable)
	    {
	    	Ray _ray = m_CurrentCamera.ScreenPointToRay(Input.mousePosition);
		    RaycastHit _rcchit;
		    _rcchit = new RaycastHit();
		    if (Physics.Raycast(_ray, out _rcchit, 7)) {
		      switch (_rcchit.transform.gameObject.name){
		        case "1":
		          currentGameObject = _rcchit.transform.gameObject;
		          currentGameObject.GetComponent<MeshRenderer>().material.mainTexture = Row_Textures[1];

		          break;
		          case "2":
		            currentGameObject = _rcchit.transform.gameObject;
		            currentGameObject.GetComponent<MeshRenderer>().material.mainTexture = Row_Textures[1];

		            break;
		         case "3":
		            currentGameObject = _rcchit.transform.gameObject;
		            currentGameObject.GetComponent<MeshRenderer>().material.mainTexture = Row_Textures[1];

		            break;
		          case "4":
		            currentGameObject = _rcchit.transform.gameObject;
		            currentGameObject.GetComponent<MeshRenderer>().material.mainTexture = Row_Textures[1];

		            break;
		            case "5":
		            currentGameObject = _rcchit.transform.gameObject;
		            currentGameObject.GetComponent<MeshRenderer>().material.mainTexture = Row_Textures[1];

		            break;
		            case "6":
		            currentGameObject = _rcchit.transform.gameObject;
		            currentGameObject.GetComponent<MeshRenderer>().material.mainTexture = Row_Textures[1];

		            break;
		            case "7":
		            currentGameObject = _rcchit.transform.gameObject;
		            currentGameObject.GetComponent<MeshRenderer>().material.mainTexture = Row_Textures[1];

		            break;
		        }
		    }
	    }
	  }
	  // On release, the last pressed row gets Row_Textures[0] back. currentGameObject is not
	  // cleared here, so later releases reset it again.
	  if(Input.GetMouseButtonUp(0)) {
    	if(currentGameObject != null) {
    		currentGameObject.GetComponent<MeshRenderer>().material.mainTexture = Row_Textures[0];
    	}
	    if( isclickable)
	    {
				mouseUp = Input.mousePosition;
				float dragDistance = Vector3.Distance(mouseDown, mouseUp);
				Debug.Log(dragDistance);
				// Only a release less than 2 screen pixels from the press counts as a click, which
				// keeps drags from firing requests. The name check does not look at
				// gameObjectName.
				if (dragDistance < 2) {
					Ray _ray = m_CurrentCamera.ScreenPointToRay(Input.mousePosition);
					RaycastHit _rcchit;
					_rcchit = new RaycastHit();
					if (Physics.Raycast(_ray, out _rcchit, 7)) {
						switch (_rcchit.transform.gameObject.name){
						case "1":
							inviteFriendRequest(_rcchit.transform.gameObject);
							break;
						case "2":
							inviteFriendRequest(_rcchit.transform.gameObject);
							break;
						case "3":
							inviteFriendRequest(_rcchit.transform.gameObject);
							break;
						case "4":
							inviteFriendRequest(_rcchit.transform.gameObject);
							break;
						case "5":
							inviteFriendRequest(_rcchit.transform.gameObject);
							break;
						case "6":
							inviteFriendRequest(_rcchit.transform.gameObject);
							break;

						case "7":
							inviteFriendRequest(_rcchit.transform.gameObject);
							break;
						}
					}
				}
			}

		}
    }


}
