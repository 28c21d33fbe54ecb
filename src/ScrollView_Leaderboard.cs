/*
 * Shows leaderboard entries in a fixed pool of row objects that are recycled as the player drags,
 * so the list can be longer than the pool. setFriendsList lays out and fills the pool from the
 * shared Leaderboards list plus a "SHOW MORE" sentinel entry. PopulateList writes one
 * comma-separated entry into a row and records that row and position as the last changed. Each
 * frame CheckInput turns a drag into a scroll speed or a tap into a show-more request, Update
 * stops scrolling at either end of the list, and moveRows slides every row while moveUp or
 * moveDown moves rows that left view to the opposite end and refills them. The recycling
 * arithmetic parses row names, which are expected to be 1-based pool indices.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollView_Leaderboard : MonoBehaviour
{
    public Camera m_CurrentCamera;
    private GameObject currentGameObject;
	public string gameObjectName = "default";
	public GameObject[] rows = null;
	private TextMesh[] _elements;
	private bool isMove;
	private bool isMoveUp = true;
	private bool isMoveDown = false;
	public int totalRows = 0;
	private Vector3 mouseDown;
	private Vector3 mouseUp;
	public float distance = 0.0f;
	private Vector3 dis;
	private int temp1;
	public GameObject toast = null;
	public GameObject texttoChange;
	public GameObject Talvilia = null;
	public static int userRank;
	public Material[] Row_Textures;
	private List<string> listToPopulate;
	private List<string> templistToPopulate;
	/// <summary>
	/// The list index most recently written by PopulateList; Update compares it with the list ends
	/// to stop scrolling, and moveUp and moveDown use it to tell whether more entries exist.
	/// </summary>
	private int lastDisplayedListPosition = 0;
	private GameObject lastDisplayChangedRow = null;
	/// <summary>
	/// Signed scroll speed, clamped to -2..2 by CheckInput; positive moves rows up, and moveRows
	/// decays it toward zero.
	/// </summary>
	private float _scorllSpeed = 1f;
	private float _scrollY;
	public float m_ScrollSpeed;
	private int count = 0;
	/// <summary>
	/// How many trailing entries AddMoreList removed (1 or 2); addFriendsList reads it to choose
	/// which rows to refill.
	/// </summary>
	private int removecount = 0;
	public GameObject root;

	private bool firstTimeMovedUp = false;

	// Use this for initialization
	void Start () 
	{
		foreach(TextMesh modeStatus in texttoChange.GetComponentsInChildren<TextMesh>(true)){
			modeStatus.renderer.material.color = Color.white;
		}
		
		_scorllSpeed = 0;
		firstTimeMovedUp = false;
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}
    
    private void setFriendsList() //CREATE A LIST
    {
		_scorllSpeed = 0;
		lastDisplayedListPosition = -1;
		removecount = 0;
		listToPopulate = null;
		isMoveUp = true;
		isMoveDown = false;
		firstTimeMovedUp = false;
		
	  	listToPopulate = new List<string>();
		
		// listToPopulate is the same List object as Leaderboards.m_listData, so the sentinel added
		// below is added to that shared list too.
		listToPopulate = Leaderboards.m_listData;
		if( Leaderboards.currentActive_friendObject  == 0 )
		{
			listToPopulate.Add(",SHOW MORE,,");
		}
		else if( Leaderboards.fb_FriendsLeaderboards.Length > Leaderboards.fb_FreindsDisplayLimitIndex )
		{
			listToPopulate.Add(",SHOW MORE,,");
		}
		toast.SetActive(false);
		
		if(listToPopulate !=  null) {
			if(listToPopulate.Count > rows.Length) {
				count = rows.Length;
			} else {
				count = listToPopulate.Count;
			}
			
			Debug.Log ("LIST TO POP COUNT IS "+listToPopulate.Count);
			for(int i=0; i<rows.Length; i++)
				rows[i].SetActive(false);
			
			for(int i=0; i<count; i++) {
				rows[i].SetActive(true);
				// Rows stack downward from y 5; with distance 2 the third row (i = 2) sits at y 1.
				rows[i].transform.localPosition = new Vector3(0f,5 - (distance*(i)),5);
				lastDisplayedListPosition++;
				PopulateList(rows[i],lastDisplayedListPosition);
			}
		} else {
			toast.SetActive(true);
		}
	}

	private void addFriendsList()
	{
		isMoveUp = true;
		isMoveDown = true;
		int count = Leaderboards.m_listData.Count;
		
		listToPopulate = new List<string>();
		listToPopulate = Leaderboards.m_listData;

		if( Leaderboards.totalRows > listToPopulate.Count + 1 )
		{
			listToPopulate.Add(",SHOW MORE,,");
		}

		if(removecount==1) {
			PopulateList(lastDisplayChangedRow,lastDisplayedListPosition);
			removecount =0;
		}
		else
		{
			// Row names are 1-based, so temp becomes this row's array index; the row before it,
			// wrapping from index 0 to the last row, gets the previous position.
			int temp = int.Parse(lastDisplayChangedRow.name);
			temp--;
			int tempIndex = lastDisplayedListPosition;
			if(temp - 1 < 0)
				PopulateList(rows[totalRows - 1],tempIndex - 1);
			else
				PopulateList(rows[temp-1],tempIndex - 1);
			PopulateList(rows[temp],tempIndex);
		
			removecount = 0 ;
		}
	}

	void PopulateList(GameObject row, int position ) {
		
		if(position == 0) {
			if(Leaderboards.currentCategory == 0 && Leaderboards.currentActive_TimeObject == 2) {
				Parent(row,Talvilia);
			} else {
				Talvilia.SetActive(false);
			}
		}
		
		lastDisplayChangedRow = row;
		lastDisplayedListPosition = position;
		
		// Entries are "name,level,lastPlayed"; the sentinel splits into an empty name, Level "SHOW
		// MORE" and empty last-played text, which AddMoreList looks for.
		string str = listToPopulate[position];
		string[] data = str.Split(',');
		
		_elements = row.GetComponentsInChildren<TextMesh>(true);
		foreach( TextMesh te in _elements )
		{
			if( te.name == "S.No" )
			{
				if( position >= listToPopulate.Count - 1 )
				te.gameObject.transform.localPosition = new Vector3(8f, te.gameObject.transform.localPosition.y , te.gameObject.transform.localPosition.z);
				else
				te.gameObject.transform.localPosition = new Vector3(4.5f, te.gameObject.transform.localPosition.y , te.gameObject.transform.localPosition.z);
				
				te.text = (position+1).ToString();
				// For the second-to-last entry above the user's rank, position becomes userRank-1
				// so the highlight matches that rank. Example: userRank 40 and 11 entries on the
				// non-friends board, position 9 shows 40 and is highlighted because 39+1 == 40.
				if(position == listToPopulate.Count-2 && position < userRank)
                {
                    if(Leaderboards.currentActive_friendObject == 0)
                        te.text = userRank.ToString();
                    else
                        te.text = (position+1).ToString();
                    position = userRank-1;
                }
			}
			else if (te.name == "Name")
			{
				te.text = data[0];
			}
			else if (te.name == "Level")
			{
				te.text = data[1];
			}
			else if (te.name == "LastPlayed")
			{
                te.text = data[2];
			}
		}

				row.renderer.material = Row_Textures[0];
                if (Leaderboards.currentActive_friendObject == 1)
                {
					if(position == userRank) {
						row.renderer.material = Row_Textures[1];
					} else {
						row.renderer.material = Row_Textures[0];
					}
				} 
				else
				{
					if(position+1 == userRank) {
						row.renderer.material = Row_Textures[1];
					} else {
						row.renderer.material = Row_Textures[0];
					}
				}
	}

	private bool m_Accept = false;
	
	// Update is called once per frame
	void Update () 
	{
		m_Accept = false;
	    CheckInput();
		
		if(_scorllSpeed != 0)
		{
			// Upward scrolling stops once the last entry is shown and its row has risen above y
			// -5; downward scrolling stops at entry 0 once its row is below y 5.
			if(isMoveUp && (lastDisplayedListPosition >= listToPopulate.Count - 1))
			{
				if(lastDisplayChangedRow.transform.localPosition.y > -5)
				{
					isMoveUp = false;
					_scorllSpeed = 0;
				}
			}
			if(isMoveDown && (lastDisplayedListPosition <= 0))
			{
				if(lastDisplayChangedRow.transform.localPosition.y < 5)
				{
					isMoveDown = false;
					_scorllSpeed = 0;
				}
			}
		}
		moveRows();
	}
	
	void moveRows() {
 		// The 0.1 dead band halts motion; speed decays by 1.5 per second, so a speed of 2 falls to
 		// 0.1 after about 1.27 seconds.
 		if(_scorllSpeed > .1f) {
			for(int i=0; i<totalRows; i++)
				rows[i].transform.localPosition += new Vector3(0,(m_ScrollSpeed*_scorllSpeed*Time.deltaTime),0);
			
			_scorllSpeed -= Time.deltaTime*1.5f;
			
			moveUp();
		} else if (_scorllSpeed < -.1f && firstTimeMovedUp){
			
			for(int i=0; i<totalRows; i++)
				rows[i].transform.localPosition += new Vector3(0,(m_ScrollSpeed*_scorllSpeed*Time.deltaTime),0);
		
			_scorllSpeed += Time.deltaTime*1.5f;
			
			moveDown();
		} else {
			_scorllSpeed = 0;
		}
	}
	
	int listPosintion(GameObject row) {
		int position = -1;
		_elements = row.GetComponentsInChildren<TextMesh>();
		foreach( TextMesh te in _elements )
		{
			if( te.name == "S.No" )
			{
				// int.Parse reads the 1-based S.No, so "4" gives index 3; a row with no S.No child
				// yields -2.
				position = int.Parse(te.text);
			}
		}
		
		return (position-1);
	}
	
	void AddMoreList(GameObject gameObject) {
		_elements = gameObject.GetComponentsInChildren<TextMesh>();
		foreach( TextMesh te in _elements ) {
			if( te.name == "Level" && te.text.Equals("SHOW MORE") ) {
				// When userRank lies past the last list index, the two trailing entries are
				// removed, otherwise only the last one.
				if(userRank > listToPopulate.Count -1) {
					listToPopulate.RemoveAt(listToPopulate.Count-1);
					listToPopulate.RemoveAt(listToPopulate.Count-1);
					removecount = 2;
				} else {
					listToPopulate.RemoveAt(listToPopulate.Count-1);
					removecount = 1;
				}
				root.SendMessage("addMoreList");
			}
		}
	}
	
	void moveDown() {
		for( int i = 0; i < totalRows; i++ ){
			if(rows[i].transform.localPosition.y < -7.5f && lastDisplayedListPosition>0) {
				// Name minus totalRows-1, wrapped, gives another row's 1-based name; with 6 rows,
				// row "3" gives -2, wrapped to 4, so it is placed distance above rows[3].
				int nextRowIndex = int.Parse(rows[i].name);
				nextRowIndex -= (totalRows-1);
				
				if(nextRowIndex<=0)
					nextRowIndex+=totalRows;
				
				float y = rows[nextRowIndex-1].transform.localPosition.y + distance;
				
				rows[i].transform.localPosition = new Vector3(0,y,5);
				nextRowIndex = listPosintion(rows[i]);
				
				// The new entry is totalRows before the old one, after clamping an index past the
				// end to Count-2; nothing is written below 0.
				if(nextRowIndex >= listToPopulate.Count)
					nextRowIndex = listToPopulate.Count - 2;
				
				nextRowIndex -= totalRows;
				if(nextRowIndex >=0) {
					PopulateList(rows[i],nextRowIndex);
				}
			}
		}
	}
	
	void moveUp() {
		for( int i = 0; i < totalRows; i++ ){
			if(rows[i].transform.localPosition.y > 7.5f && lastDisplayedListPosition+1 < listToPopulate.Count) {
				firstTimeMovedUp = true;
				// Name plus totalRows-1, wrapped; with 6 rows, row "2" gives 7, wrapped to 1, so
				// it goes distance below rows[0] and shows the entry totalRows after its old one.
				int nextRowIndex = int.Parse(rows[i].name);
				nextRowIndex += (totalRows-1);
				
				if(nextRowIndex > totalRows)
					nextRowIndex -= totalRows;
				
				float y = rows[nextRowIndex-1].transform.localPosition.y - distance;
				
				rows[i].transform.localPosition = new Vector3(0,y,5);
				nextRowIndex = listPosintion(rows[i]);
				if(nextRowIndex == 0) {
					Talvilia.SetActive(false);
				}
				nextRowIndex += totalRows;
				if(nextRowIndex < listToPopulate.Count) {
					PopulateList(rows[i],nextRowIndex);
					// isMove, set on the first refill here, lets CheckInput accept downward drags.
					isMove = true;
				}
			}
		}
	}
	
	void Parent( GameObject parentOb, GameObject childOb ) 
    {
			Talvilia.SetActive(true);
			childOb.transform.parent = parentOb.transform;
    }
	
	void CheckInput() 
	{
		// Input is handled only while the pointer, cast through the UI camera, is over an object
		// whose name contains SwipeSetionCollider.
		Ray ray = UIHelper.Instance.UICam.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();

		if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
			if(hit.transform.gameObject.name.Contains("SwipeSetionCollider")){
				m_Accept = true;
			}
			
		}
		if(!m_Accept){
			return;
		}
		
		if (Input.GetMouseButtonDown(0))
		{
			mouseDown = Input.mousePosition;
		}

		if (Input.GetMouseButtonUp(0))
		{
			mouseUp = Input.mousePosition;
			float dis = Vector3.Distance(mouseDown,mouseUp);

			// A release within 2 pixels of the press counts as a tap and is raycast through
			// m_CurrentCamera to find a show-more row.
			if(dis < 2)
			{
				Ray new_ray = m_CurrentCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit new_hit = new RaycastHit();
				if (Physics.Raycast(new_ray, out new_hit, Mathf.Infinity))
				{
					AddMoreList(new_hit.transform.gameObject);
				}
			}
		}
		// A drag counts once the pointer is over 30 pixels vertically from the last press point.
		if(Vector3.Distance(new Vector3(0f, mouseDown.y, 0f), new Vector3(0f, Input.mousePosition.y, 0f)) > 30 ) {
			if (Input.GetMouseButton(0))
			{
				_scrollY = Input.GetAxis("Mouse Y");
				_scorllSpeed = _scrollY;
				
				_scorllSpeed = Mathf.Clamp(_scorllSpeed, -2f, 2f);
				
				if(_scrollY > 0)
				{
					isMoveUp = true;
					isMoveDown = false;
				}
				else if(_scrollY < 0)
				{
					if(isMove)
					{
						isMoveUp = false;
						isMoveDown = true;
					}
				}
			}
		}
	}

}
