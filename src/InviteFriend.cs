/*
 * Runs a friends screen that lists either recently played names or Facebook friends. OnEnable
 * registers OnGetFriendList with the shared network object and requests the list. Each reply's
 * usernameList replaces the contents of whichever list _listToPopulate points at, and then the
 * scroll view is shown and told to refresh. While showLoadingSpinner is set, clicks are ignored
 * until a network message arrives. The static sendFriendRequest sends an invite and moves to the
 * sending screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InviteFriend : ScreenManager
{
	public GameObject m_ScrollTitle;
	public GameObject m_Button;

	public List<string> m_FaceBookFriends;
	public List<string> m_RecentlyPlayed;

	public List<GameObject> m_gameObjects;

	public Transform m_StartPos;
	public float m_ListHeight;
	public GameObject m_ScrollingList;
	public float m_ScrollSpeed;

	private TextMesh[] _elements;
	private int _startIndex;
	private float _scrollY;
	private Vector3 _targetPos;

	/// <summary>
	/// This field is static and refers to m_RecentlyPlayed or m_FaceBookFriends itself, not to a
	/// copy, so Clear and Add in OnGetFriendList rewrite the chosen list.
	/// </summary>
	public static List<string> _listToPopulate;

	// For Invite
	public GameObject m_ScrollView;
	public GameObject m_FaceBookInvite;

	private bool _GUIneeded;
	public Rect textBoxPos;
	public GUIStyle style;
	public GUIStyle buttonStyle;

	string facebookOption = "default";

	public string search;

	private Transform listItems;

	//For checking uid
	private  NetworkMain sfs;



	bool showLoadingSpinner = true; //start with a spinner until the list comes

	void Start () 
	{
		_listToPopulate = m_RecentlyPlayed;
		search = "SEARCH";

		m_ScrollTitle.GetComponent<TextMesh>().text = "Recently Played";
	}

	void FindFriend()
	{
		sfs.FindFriend(search);
	}
	
	/// <summary>
	/// Runs for every message the network object delivers while this screen is enabled, not only
	/// for friend replies. Whatever cmd arrives, the spinner is cleared and the scroll view is sent
	/// setFriendsList.
	/// </summary>
	void OnGetFriendList (Sfs2X.Core.BaseEvent evt)
	{
		string message = (string)evt.Params["cmd"];
		Sfs2X.Entities.Data.SFSObject dataObject = (Sfs2X.Entities.Data.SFSObject)evt.Params["params"];
		string[] reslts = null;
		if (message.Contains("FriendsList")) 
		{				
			reslts = dataObject.GetUtfStringArray("usernameList");
			// A reply without the array leaves the current list untouched, but the view below is
			// still refreshed.
			if (reslts != null)
			{
				_listToPopulate.Clear ();
				for (int i = 0; i < reslts.Length; i++) {
					_listToPopulate.Add (reslts [i]);
				}
			}

		} 
		else if (message.Contains("FacebookFriendsList"))
		{
			reslts = dataObject.GetUtfStringArray("usernameList");
			if(reslts != null)
			{
				_listToPopulate.Clear ();
				for (int i = 0; i < reslts.Length; i++)
				{
					_listToPopulate.Add (reslts [i]);
				}
			}
		}
		
		if(message.Contains("FindFriends"))
		{
			reslts = dataObject.GetUtfStringArray("usernameList");
			
			if(reslts != null)
			{
				
			}
		}
		showLoadingSpinner = false;
		
		m_ScrollView.SetActive(true);
		m_ScrollView.SendMessage("setFriendsList");
		
	}

	public void GetFriendsPlaying()
	{

		string query = "SELECT+uid,name,pic_square+FROM+user+WHERE+is_app_user=1+AND+uid+IN+" +
			"(SELECT+uid2+FROM+friend+WHERE+uid1+=+me())";

		// The query is already URL-encoded, with + standing for spaces. Its reply goes to
		// completionHandler, which only logs the result.
		Facebook.instance.graphRequest("/fql?q=" + query, completionHandler);
	}	
	
	void completionHandler(string error, object result)
	{
		if (error != null && result != null)
		{
			Debug.LogError(error);
		}
		else
		{
			Prime31.Utils.logObject(result);
			
			var resultDict = result as Dictionary<string, object>;
		}
	}

	public void OnClick(Transform button)
	{
		if(showLoadingSpinner)
			return;

		switch (button.name)
		{		
		case "FACEBOOK":
			m_ScrollTitle.GetComponent<TextMesh>().text = "FACEBOOK Friends";
			m_FaceBookInvite.SetActive(true);
			_listToPopulate = m_FaceBookFriends;
			// Renaming the button means the next press reaches the RECENT PLAYERS case below, so a
			// single button toggles between the two lists.
			button.name = "RECENT PLAYERS";
			button.GetComponentInChildren<TextMesh>().text = "RECENT PLAYERS";
			showLoadingSpinner = true;
			// With a valid session, the friend list goes to GetFriendsList; otherwise a login
			// starts instead. In both cases clicks stay blocked until a network message clears
			// showLoadingSpinner.
			if(FacebookAndroid.isSessionValid())
			{
				Facebook.instance.getFriends(GetFriendsList);
			}
			else
			{
				FacebookEventListener.rootName = "InviteScreen";
				FacebookAndroid.loginWithRequestedPermissions (new string[] { "publish_stream", "email", "user_birthday" });
			}




			break;
		case "FACEBOOK_INVITE":
			inviteFriends();
			Debug.Log ("inviteFriends");
			break;			
		case "RECENT PLAYERS":
			m_ScrollTitle.GetComponent<TextMesh>().text = "Recently Played";
			m_FaceBookInvite.SetActive(false);
			_listToPopulate = m_RecentlyPlayed;
			button.name = "FACEBOOK";
			button.GetComponentInChildren<TextMesh>().text = "FACEBOOK";
			showLoadingSpinner = true;
			// The reply lands in m_RecentlyPlayed because _listToPopulate was switched just above.
			sfs.GetFriendsList();
			break;
		}
	}

	void OnGUI()
	{
	}

	void OnEnable()
	{
		sfs = NetworkMain.Get();
		// sfs is assigned only here, so FindFriend, OnClick and OnDisable all rely on OnEnable
		// having run first. This listener is removed again in OnDisable.
		sfs.AddMessageListener(OnGetFriendList);

		sfs.GetFriendsList();

		
	}

	void OnDisable()
	{
		sfs.RemoveMessageListener(OnGetFriendList);

		
	}

	/// <summary>
	/// Reads the data list of friend entries and copies each id into resultsArray. An entry whose
	/// lookup throws is skipped without advancing count, so the tail of the array stays null.
	/// </summary>
	void GetFriendsList(string error, object result)
	{
		if (error == null)
		{		

			
			// result should be a Dictionary<string, object>
			// "data" = list of friends
			var resultDict = result as Dictionary<string, object>;
			var resultData = resultDict["data"] as System.Collections.IList;
			string[] resultsArray = new string[resultData.Count];
			
			int count=0;
			foreach (System.Collections.IDictionary entry in resultData)
			{
				try
				{
					var entryDict = entry as Dictionary<string, object>;
					var id = entry["id"].ToString();
					var name = entryDict["name"].ToString();
					resultsArray[count] = id;
					count++;
					
				}
				catch(System.Exception)
				{
				}

				

				
			}
			
		}
	}
	
	void getDetails()
	{
		Facebook.instance.graphRequest("me?fields=name,id,email", completionHandler);
	}
	
	void inviteFriends()
	{
		// Without a valid session the request dialog is not opened and nothing happens.
		if(FacebookAndroid.isSessionValid())
		{
			Dictionary<string,string> inviteParameters =
				new Dictionary<string, string>();
			
			inviteParameters.Add ("message", "check out my cool app");
			inviteParameters.Add ("link", "http://google.com/");
			

			
			FacebookAndroid.showDialog("apprequests",inviteParameters);
		}
	}
	
	void testPost(string error, object result)
	{
	}

	//***************************** Invite a friend

	public static void sendFriendRequest(string name)
	{
		NetworkMain.Get ().SendInvite (name);
		
		UIHelper.Instance.GoTo(UIHelper.ScreenList.SendingInvitation);

		Debug.Log(name);
	}	
	
	
	public void StartTransition()
	{
		_GUIneeded = true;
	}
	
	public void EndTransition()
	{
		_GUIneeded = false;

	}
}
