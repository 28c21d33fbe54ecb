using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// This script is used to broadcast players updates in a network multiplayer game.
/// A message generator must be attached to any player object that will then push command messsages to 
/// this script, which can then send it over the network.
/// </summary>
public class NetworkPlayer : MonoBehaviour {

    #region VARIABLES
    public struct SyncData
    {
        public Vector3 pos;
        public float speed;
    };
    [HideInInspector]
    public float lerpVal;
    /// <summary>
    /// Start sets this back to 0.016, whatever the inspector holds.
    /// </summary>
    public float lerpTime = 0.016f;
    [HideInInspector]
    public NetworkMessageGenerator networkMessageGenerator;
    [HideInInspector]
    public MessageListener networkMessageListener;
    private string currentRoomName = string.Empty;
    private Vector3 networkPlayerPos = Vector3.zero;
    public GameObject currentPlayer;
    public GameObject networkPlayer;
    private Timer startTimer;
    private List<SyncData> syncDataList = new List<SyncData>();
    private bool timerEventReceived = false;
    private int frameCount = 0;
    public int networkCmd = 0;
    public bool isplayer2DataSyncing = false;
    
    private bool readyMessageSent = false;
    #endregion

    #region PROPERTIES
    #endregion




    #region FUNCTIONS
    /// <summary>
    /// Restarts the throttling counter when the component is re-enabled.
    /// </summary>
    void OnEnable()
    {
        frameCount = 0;
    }

    // Use this for initialization
    void Start()
    {
        lerpTime = 0.016f;
        startTimer = GameObject.Find("Timer").GetComponent<Timer>();
        // Clearing raceStart stops position sync until the timer starts this race.
        startTimer.raceStart = false;
        float[] Plrtransform = new float[2];
        Plrtransform[0] = currentPlayer.transform.position.y;
        Plrtransform[1] = currentPlayer.transform.position.z;
    }

    // Update is called once per frame
    void Update()
    {
        // The ready message is sent once, on the first Update.
        if(readyMessageSent == false)
        {
            MultiplayerGameManager.Instance.SendPlayerReady();
            readyMessageSent = true;
        }
        // Once the other participant is ready, the countdown and packet recording start, and only
        // once.
        if(MultiplayerGameManager.Instance.IsNetworkPlayerReady() && timerEventReceived == false)
        {
            startTimer.BeginTimer = true;
            timerEventReceived = true;
            GameGlobals.Get().StartPacketRecording();
        }
        frameCount++;
        // The check is "greater than", so with networkFactor 3 positions update every 4th frame.
        if (frameCount > NetworkMain.networkFactor)
        {
            UpdatePlayerPos();
            frameCount = 0;
        }
    }

    /// <summary>
    /// Moves the network player towards its last received position
    /// </summary>
    void UpdatePlayerPos()
    {
        // With no connected participant, or before the race starts, there is nothing to follow.
        if (MultiplayerGameManager.Instance == null || MultiplayerGameManager.Instance.GetConnectedPlayer() == null)
            return;

        if( startTimer.raceStart == false )
            return;

        float[] Plrtransform = new float[2];
        Plrtransform[0] = currentPlayer.transform.position.y;
        Plrtransform[1] = currentPlayer.transform.position.z;

        Vector3 tempPos = Vector3.zero;

        if( MultiplayerGameManager.Instance != null && MultiplayerGameManager.Instance.GetConnectedPlayer() != null)
            tempPos = MultiplayerGameManager.Instance.GetPlayerPos(MultiplayerGameManager.Instance.GetConnectedPlayer().ParticipantId);

        // Each update closes half of the remaining gap, so after three updates 87.5% of the
        // distance is covered.
        lerpVal = 0.5f;
        lerpVal = Mathf.Clamp(lerpVal, 0.0f, 1.0f);
        networkPlayer.transform.position = Vector3.Lerp(networkPlayer.transform.position, tempPos, lerpVal);


    }

    /// <summary>
    /// Sends Player Commands via network packet
    /// </summary>
    /// <param name="command"></param>
    public void SendNetworkCommand(int command)
    {
        // The command is recorded even without a session, but it is only sent when a participant
        // is connected.
        networkCmd = command;
        // if we are connected to a multiplayer session
        if( MultiplayerGameManager.Instance != null && MultiplayerGameManager.Instance.GetConnectedPlayer() != null)
            MultiplayerGameManager.Instance.SendPlayerCommand(command);
    }

    void OnDestroy()
    {

    }
    #endregion
}
