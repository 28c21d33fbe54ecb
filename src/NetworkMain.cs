using UnityEngine;

/// <summary>
/// Shared network settings and state enums.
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
}
