using System.Collections.Generic;
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

/// <summary>
/// Shared network settings and state enums, and the game's session with its SmartFox server.
/// </summary>
public class NetworkMain : MonoBehaviour {

    // Used to modify the packet rate we send per sec. This is to just to control the packet rate
    // and is not directly related to our framepersec or syncrate. For example if we want to lower the
    // packet rate then we can bump up this value.
    public static int networkFactor = 3;

    // Used to target only top 15 users on facebook so that we do not make multiple fb queries and drain the resources
    public static int fbLeaderboardLimit = 15;

    /// <summary>
    /// Per-platform client version strings.
    /// </summary>
    public const string CLIENT_VERSION_ANDROID = "1.5.0";
    public const string CLIENT_VERSION_IOS = "1.0.0";
    public const string CLIENT_VERSION_WP8 = "1.0.0";


    /// <summary>
    /// The states a session passes through, from connecting and logging in, through rooms and level
    /// loading, to the race. Values follow member order, so inserting a member renumbers every
    /// later one.
    /// </summary>
    public enum NetworkStates
    {
        CONNECTING_TO_SERVER,
        CONNECTION_FAILED,
        CONNECTED_TO_SERVER,
        CONNECTION_LOST,
        CONNECTION_RETRY,
        LOGGIN_IN,
        LOGGED_IN,
        LOGGIN_FAILED,
        UDPINIT_RETRY,
        UDPINIT_FAILED,
        UDPINIT_PASSED,
        LOGGIN_OUT,
        LOGGED_OUT,
        CREATING_ROOM,
        TRYING_TO_JOIN_ROOM,
        JOINING_ROOM,
        JOINROOM_FAILED,
        EXIT_ROOM_REQUEST,
        EXITING_ROOM,
        EXITED_ROOM,
        OTHER_USER_EXITED_ROOM,
        ROOM_REMOVED,
        ROOM_ADDED,
        WAITING_IN_WAITING_ROOM,
        WAITING_FOR_OTHER_PLAYER_TO_JOIN,

        //SP 
        WAITING_FOR_INVITED_PLAYER_TO_JOIN,
        JOIN_BOT,
        OTHER_PLAYER_JOINED,
        

        LOAD_LEVEL,
        
        RACE_STARTED,

        INVALID,    
    }

    /// <summary>
    /// Standard rooms versus password-protected rooms.
    /// </summary>
    public enum RoomType
    {
        eRT_StandardRoom,
        eRT_PasswordRoom,
    }

    // ---- The session with the game's SmartFox server ----

    /// <summary>
    /// Where the server is and its zone and shared room; NetworkInit holds the same for the race
    /// scenes.
    /// </summary>
    public string ServerIP = "127.0.0.1";
    public int ServerPort = 9933;
    public string ZoneName = "ZennoNia";
    public string RoomName = "room1";

    /// <summary>
    /// Set before the session's first frame, it keeps the session from connecting by itself.
    /// </summary>
    public bool OfflineMode;
    public string userName = string.Empty;
    /// <summary>
    /// The code of the last password mail reply: 3 sent, 4 no such user or e-mail, 7 no e-mail saved.
    /// </summary>
    public int result;

    private static NetworkMain m_Instance;
    private SmartFox m_SmartFox;
    private NetworkStates m_NetworkState = NetworkStates.INVALID;
    private bool m_LoggedIn;
    private bool m_UDPInitialized;
    private EventListenerDelegate m_MessageListeners;
    private List<IRequest> m_PendingRequests = new List<IRequest>();

    public NetworkStates NetworkState
    {
        get { return m_NetworkState; }
    }

    public bool ConnectedToServer
    {
        get { return m_SmartFox != null && m_SmartFox.IsConnected; }
    }

    public bool UDPIntitialized
    {
        get { return m_UDPInitialized; }
    }

    /// <summary>
    /// The session is made on first use and lives across scene loads. The NetworkMain components on
    /// the player prefabs are not sessions: they never connect.
    /// </summary>
    public static NetworkMain Get()
    {
        if (m_Instance == null)
        {
            m_Instance = new GameObject("NetworkMain").AddComponent<NetworkMain>();
            DontDestroyOnLoad(m_Instance.gameObject);
        }
        return m_Instance;
    }

    void Awake()
    {
        userName = PlayerPrefs.GetString("username");
    }

    void Start()
    {
        if (this == m_Instance && !OfflineMode)
        {
            ConnectToServer();
        }
    }

    /// <summary>
    /// The client raises the server's answers here, once a frame.
    /// </summary>
    void Update()
    {
        if (m_SmartFox != null)
        {
            m_SmartFox.ProcessEvents();
        }
    }

    /// <summary>
    /// Connects and then logs in with the saved user name and password. With no saved name the
    /// server makes a guest account, whose name is saved for the next start.
    /// </summary>
    public void ConnectToServer()
    {
        if (m_NetworkState == NetworkStates.CONNECTING_TO_SERVER || m_NetworkState == NetworkStates.LOGGIN_IN || m_LoggedIn)
        {
            return;
        }
        if (m_SmartFox == null)
        {
            m_SmartFox = new SmartFox();
            m_SmartFox.AddEventListener(SFSEvent.CONNECTION, OnConnection);
            m_SmartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
            m_SmartFox.AddEventListener(SFSEvent.LOGIN, OnLogin);
            m_SmartFox.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
            m_SmartFox.AddEventListener(SFSEvent.LOGOUT, OnLogout);
            m_SmartFox.AddEventListener(SFSEvent.ROOM_JOIN, OnRoomJoin);
            m_SmartFox.AddEventListener(SFSEvent.USER_EXIT_ROOM, OnUserExitRoom);
            m_SmartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
        }
        if (m_SmartFox.IsConnected)
        {
            Login();
        }
        else
        {
            m_NetworkState = NetworkStates.CONNECTING_TO_SERVER;
            m_SmartFox.Connect(ServerIP, ServerPort);
        }
    }

    public void Logout()
    {
        if (m_LoggedIn)
        {
            m_NetworkState = NetworkStates.LOGGIN_OUT;
            m_SmartFox.Send(new LogoutRequest());
        }
    }

    public void CreateMatch()
    {
        m_NetworkState = NetworkStates.CREATING_ROOM;
        Send(new JoinRoomRequest(userName));
    }

    public void QuickMatch()
    {
        m_NetworkState = NetworkStates.TRYING_TO_JOIN_ROOM;
        Send(new JoinRoomRequest(RoomName));
    }

    public void LeaveRoom()
    {
        if (m_SmartFox != null && m_SmartFox.LastJoinedRoom != null)
        {
            m_NetworkState = NetworkStates.EXIT_ROOM_REQUEST;
            m_SmartFox.Send(new LeaveRoomRequest());
        }
    }

    // The extension commands; their replies reach the message listeners.
    public void SendInvite(string name) { SendExtension("SendInvite", Strings("username", name)); }
    public void FindFriend(string search) { SendExtension("FindFriends", Strings("search", search)); }
    public void GetFriendsList() { SendExtension("FriendsList", Strings()); }
    public void UpdateSettings(string password, string email) { SendExtension("ManageSettings", Strings("email", email, "password", password)); }
    public void sendPasswordEmail(string email) { SendExtension("SendPasswordMail", Strings("email", email)); }
    public void TalviLia_Register() { SendExtension("DMRegister", Strings()); }

    /// <summary>
    /// numRows rows of the board from startRow, the board named as in GameGlobals.Leaderboards.
    /// </summary>
    public void GetLeaderBoard(GameGlobals.Leaderboards board, int startRow, int numRows)
    {
        ISFSObject data = Strings("category", board.ToString());
        data.PutInt("startRow", startRow);
        data.PutInt("numRows", numRows);
        SendExtension("Leaderboard", data);
    }

    public void GetFacebookFriendsList(GameGlobals.Leaderboards board, string[] friendIDs)
    {
        ISFSObject data = Strings("category", board.ToString());
        data.PutUtfStringArray("usernameList", friendIDs);
        SendExtension("FacebookFriendsList", data);
    }

    /// <summary>
    /// A listener gets every extension reply, {"cmd", "params"}, and picks its own by cmd.
    /// </summary>
    public void AddMessageListener(EventListenerDelegate listener)
    {
        m_MessageListeners += listener;
    }

    public void RemoveMessageListener(EventListenerDelegate listener)
    {
        m_MessageListeners -= listener;
    }

    private ISFSObject Strings(params string[] keysAndValues)
    {
        ISFSObject data = SFSObject.NewInstance();
        for (int i = 0; i < keysAndValues.Length; i += 2)
        {
            data.PutUtfString(keysAndValues[i], keysAndValues[i + 1]);
        }
        return data;
    }

    private void SendExtension(string command, ISFSObject data)
    {
        Send(new ExtensionRequest(command, data));
    }

    /// <summary>
    /// A request made before the login is sent once the login is answered; the server answers only
    /// the password mail without one.
    /// </summary>
    private void Send(IRequest request)
    {
        if (m_LoggedIn)
        {
            m_SmartFox.Send(request);
        }
        else
        {
            m_PendingRequests.Add(request);
            ConnectToServer();
        }
    }

    private void SendPending()
    {
        List<IRequest> pending = m_PendingRequests;
        m_PendingRequests = new List<IRequest>();
        foreach (IRequest request in pending)
        {
            m_SmartFox.Send(request);
        }
    }

    private void Login()
    {
        m_NetworkState = NetworkStates.LOGGIN_IN;
        m_SmartFox.Send(new LoginRequest(PlayerPrefs.GetString("username"), PlayerPrefs.GetString("password"), ZoneName));
    }

    void OnConnection(BaseEvent evt)
    {
        if ((bool)evt.Params["success"])
        {
            m_NetworkState = NetworkStates.CONNECTED_TO_SERVER;
            Login();
        }
        else
        {
            m_NetworkState = NetworkStates.CONNECTION_FAILED;
        }
    }

    void OnConnectionLost(BaseEvent evt)
    {
        m_LoggedIn = m_UDPInitialized = false;
        m_NetworkState = NetworkStates.CONNECTION_LOST;
    }

    /// <summary>
    /// This client has no UDP channel of its own, so a logged in session counts as UDP ready.
    /// </summary>
    void OnLogin(BaseEvent evt)
    {
        userName = ((User)evt.Params["user"]).Name;
        if (PlayerPrefs.GetString("username") == string.Empty)
        {
            PlayerPrefs.SetString("username", userName);
            PlayerPrefs.Save();
        }
        Debug.Log("NetworkMain :: logged in as " + userName);
        m_LoggedIn = m_UDPInitialized = true;
        m_NetworkState = NetworkStates.UDPINIT_PASSED;
        SendPending();
    }

    void OnLoginError(BaseEvent evt)
    {
        Debug.Log("NetworkMain :: login failed: " + evt.Params["errorMessage"]);
        m_NetworkState = NetworkStates.LOGGIN_FAILED;
        SendPending();
    }

    void OnLogout(BaseEvent evt)
    {
        m_LoggedIn = m_UDPInitialized = false;
        m_NetworkState = NetworkStates.LOGGED_OUT;
    }

    void OnRoomJoin(BaseEvent evt)
    {
        m_NetworkState = NetworkStates.WAITING_FOR_OTHER_PLAYER_TO_JOIN;
    }

    void OnUserExitRoom(BaseEvent evt)
    {
        m_NetworkState = ((User)evt.Params["user"]).IsItMe ? NetworkStates.EXITED_ROOM : NetworkStates.OTHER_USER_EXITED_ROOM;
    }

    /// <summary>
    /// Without a login, the password mail's answer ends as a failed login with its result code,
    /// which ForgotPassword shows.
    /// </summary>
    void OnExtensionResponse(BaseEvent evt)
    {
        if ((string)evt.Params["cmd"] == "SendPasswordMail")
        {
            result = ((ISFSObject)evt.Params["params"]).GetInt("result");
            if (!m_LoggedIn)
            {
                m_NetworkState = NetworkStates.LOGGIN_FAILED;
            }
        }
        if (m_MessageListeners != null)
        {
            m_MessageListeners(evt);
        }
    }
}
