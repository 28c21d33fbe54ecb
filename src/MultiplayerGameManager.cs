/*
 * Runs a two-player real-time match over Google Play Games. It signs the user in, creates or joins
 * a room with a fresh instance as the room listener, and swaps small binary packets with the peer.
 * Each packet is a one-character tag followed by fixed-size fields. OnRealTimeMessageReceived
 * dispatches on that tag into per-participant dictionaries, which game code reads through the Get*
 * accessors. Update drives the level-loading step and throttles outgoing positions. Instance is
 * null until a room method runs and again after CleanUp.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine.Events;

/// <summary>
/// The create/accept methods register an instance as the room listener, so the plugin calls the On*
/// methods below as the room forms, changes and delivers messages.
/// </summary>
public class MultiplayerGameManager: RealTimeMultiplayerListener {

    /// <summary>
    /// Quick games use this as both the minimum and the maximum, which gives exactly one opponent.
    /// The invitation screen uses it as the minimum.
    /// </summary>
    private const int QuickGameOpponents = 1;
    private const int GameVariant = 0;          // 0 as Invitation has no game variants specified.
    private const int MinOpponents = 1;
    private const int MaxOpponents = 2;

    private const float FakeProgressSpeed = 1f; // by how much we fake the progress bar per second
    private const float MaxFakeProgress = 30f;  // progress value after which we stop faking it

    private const float AnimMessageInterval = .3f;     // interval between anim messages in seconds
    private const float PositionMessageInterval = .1f;  // interval between pos messages in seconds
    private const float NetworkMessageInterval = .2f;   // interval between net cmd messages in seconds
    private const float CharacterMessageInterval = .1f; // interval between character messages in seconds

    /// <summary>
    /// Selects which packet SendData builds. The wire tag is the character written in each case,
    /// not this number.
    /// </summary>
    enum packetDataType {
        Position = 0,
        animation,
        character,
        playerCmd
    };

    /// <summary>
    /// SettingUp on creation, then SettingUpGame when the room connects or SetupFailed when it
    /// doesn't. LoadingLevel comes from loadLevel. Playing follows SetupPlayer or a peer's 'R'
    /// packet. Aborted follows a peer leaving mid-game, or CleanUp.
    /// </summary>
    public enum MultiplayerGameState
    {
        SettingUp,
        Playing, Finished, SettingUpGame, LoadingLevel, SetupFailed, Aborted
    };

    /// <summary>
    /// Raised from the Login callback with the sign-in result and a log message.
    /// </summary>
    public static event UnityAction<bool, string> OnGoogleSignedCallbackEvent;

    public static string playerName = "YOU";
    public static string opponentName = "BOT";

    /// <summary>
    /// Each room-starting method replaces it and CleanUp nulls it. Instance returns it unchecked.
    /// </summary>
    private static MultiplayerGameManager sInstance;
    private float mRoomSetupProgress;           // actual setup progress reported to us
    private float mRoomSetupStartTime;			// for fake progress so bar will increment automatically

    /// <summary>
    /// Static so that Authenticate can refuse a second call while the first sign-in callback is
    /// still pending.
    /// </summary>
    private static bool mAuthenticating = false;
    private MultiplayerGameState mMultiplayerGameState = MultiplayerGameState.SettingUp;

    /// <summary>
    /// Set from a peer's 'E' packet. playerWonTheGame is the inverse of the peer's own haveWon
    /// flag: a peer reporting a win means this player lost.
    /// </summary>
    bool playerWonTheGame;
    bool gameHasEnded;

    /// <summary>
    /// Countdowns in seconds. Update lowers the position, character and command timers toward zero
    /// each frame, and a send resets its timer to the matching interval.
    /// </summary>
    float AnimPacketTimer;
    float PositionPacketTimer;
    float NetworkCmdPacketTimer;
    float CharacterPacketTimer;

    NetworkPlayerControl.NetworkPlayerReciever mClient;

    public static bool Authenticated
    {
        get
        {
            // On Android the answer comes from a game-side flag rather than the plugin. Login and
            // Logout keep that flag in step with the sign-in result.
            return Application.platform == RuntimePlatform.Android ? GameGlobals.Get().signUserIn : PlayGamesPlatform.Instance.IsAuthenticated();
        }
    }

    /// <summary>
    /// Returns at once if already signed in or if sign-in is under way. Otherwise it sets
    /// OnInvitationRecieved as the invitation handler, makes the plugin the active Social platform
    /// and starts Login. The result arrives later through OnGoogleSignedCallbackEvent.
    /// </summary>
    public static void Authenticate() {
        if (Authenticated || mAuthenticating) {
            Debug.LogWarning("Ignoring repeated call to Authenticate().");
            return;
        }

        // Enable debugging output (recommended)
        PlayGamesPlatform.DebugLogEnabled = true;

        // Build config object
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .WithInvitationDelegate(OnInvitationRecieved)
            .Build();

        // Enable and initialize the platform (required before login)
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        // Attempt to log in
        mAuthenticating = true;
        Login();
    }

    private static void Login()
    {
        // The callback runs asynchronously. It stores the outcome in signUserIn, which
        // Authenticated reads on Android, before raising the event, so handlers see the updated
        // flag.
        Social.localUser.Authenticate((bool success) => {
            mAuthenticating = false;
            GameGlobals.Get().signUserIn = success;
            string msg = string.Empty;
            if(success)
            {
                msg = "Login successful!";
                Debug.Log(msg);
            }
            else
            {
                msg = "Failed to sign in with Google Play Games.";
                Debug.Log(msg);
            }

            if(OnGoogleSignedCallbackEvent!=null)
                OnGoogleSignedCallbackEvent(success, msg);
        });
    }

    /// <summary>
    /// Casts Social.Active to PlayGamesPlatform, so Authenticate must have activated the plugin
    /// first. Clearing signUserIn makes Authenticated report false on Android.
    /// </summary>
    public static void Logout()
    {
        ((PlayGamesPlatform) Social.Active).SignOut();
        GameGlobals.Get().signUserIn = false;
    }

    // To recieve Invitations
    public static void OnInvitationRecieved(Invitation inviter, bool autoAccept) {
        // Only logs the inviter. Joining happens through AcceptInvitation or AcceptFromInbox.
        Debug.Log("......................Invitation recieved from : " + inviter.Inviter.DisplayName);
    }

    /// <summary>
    /// A level's scene name plus the start and end zones that SendLevelID sends with it.
    /// </summary>
    struct levelInfo {
        public string levelName;
        public int zoneStart, zoneEnd;
    }
    /// <summary>
    /// The list index is the level id sent over the network and cast to GameGlobals.Environments.
    /// Reordering entries changes which level both peers agree on. The downloaded Dockyard tracks
    /// have no entry: their negative Environments values are sent as the id, with no zones.
    /// </summary>
    List<levelInfo> levels = new List<levelInfo>()
    {
        new levelInfo(){ levelName = "NewCity_01_SO", zoneStart = 4, zoneEnd = 8},
        new levelInfo(){ levelName = "NewCity_02_SO", zoneStart = 3, zoneEnd = 8},
        new levelInfo(){ levelName = "OldCity_01_SO", zoneStart = 1, zoneEnd = 6 },
        new levelInfo(){ levelName = "OldCity_02_SO", zoneStart = 3, zoneEnd = 8},
        new levelInfo(){ levelName = "Industry_01_SO", zoneStart = 3, zoneEnd = 6},
        new levelInfo(){ levelName = "Industrial_02_SO", zoneStart = 1, zoneEnd = 3}
    };

    /// <summary>
    /// Filled by OnRealTimeMessageReceived and keyed by the sender's participant id. Each accessor
    /// returns a default when an id has no entry.
    /// </summary>
    Dictionary<string, Vector3> mNetworkPos = new Dictionary<string, Vector3>();
    Dictionary<string, List<int>> mNetworkAnim = new Dictionary<string, List<int>>();
    Dictionary<string, int> mNetworkCharacter = new Dictionary<string, int>();
    /// <summary>
    /// SetupPlayer seeds 0 for each peer, and a peer's 'E' packet overwrites it with that peer's
    /// level time.
    /// </summary>
    Dictionary<string, float> mPlayerFinTime = new Dictionary<string, float>();
    Dictionary<string, ScoreCard.ScoreCardData> mPlayerScorecard = new Dictionary<string, ScoreCard.ScoreCardData>();
    Dictionary<string, Player.PlayerCommands> mPlayerCmd = new Dictionary<string, Player.PlayerCommands>();

    /// <summary>
    /// An index into levels, or a Dockyard track's negative value, which getLevelStart,
    /// GetLevelStartZone and loadLevel cannot index with.
    /// </summary>
    int currLevel = 1;
    int playerState = -1;

    int getLevelStart(int id) { return levels[id].zoneStart; }
    int getLevelEnd(int id) { return levels[id].zoneEnd; }
    int getLevelCount() { return levels.Count; }

    /* Internals */
    private MultiplayerGameManager() {
        // Start point for the fake part of RoomSetupProgress, so the bar grows from the moment a
        // room is requested.
        mRoomSetupStartTime = Time.time;
    }

    // Access to instance of game manager
    public static MultiplayerGameManager Instance
    {
        get
        {
            return sInstance;
        }
    }

    // Status of mp game
    public MultiplayerGameState State
    {
        get
        {
            return mMultiplayerGameState;
        }
    }

    // For Cleaning up
    public void CleanUp() {
        // Leaves the room, marks the game Aborted and drops the static instance, so Instance is
        // null until the next room method. The avatar flags are reset so the next match sends the
        // character id again. The menu is set to reopen on the dashboard.
        Debug.Log("Cleaning up the room.....");
        PlayGamesPlatform.Instance.RealTime.LeaveRoom();
        mMultiplayerGameState = MultiplayerGameState.Aborted;
        connectedPlayer = null;
        sInstance = null;
        avatarSelected = false;
        avatarDataSent = false;
        networkAvatarRecieved = false;
        MainMenuScreenSwitcher.gotoScreen = UIHelper.ScreenList.DashBoard;
        GameGlobals.Get().loadMainMenu = true;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        BgSoundManager.GetInstance().StopBg();
        Debug.Log("Room CleanUp done!!!");
        // Peer syncing is switched off only when a local runner exists.
        if (GameGlobals.Get().player1Script != null)
            GameGlobals.Get().player1Script.gameObject.GetComponent<NetworkPlayer>().isplayer2DataSyncing = false;
    }

    // Room setup progress
    public float RoomSetupProgress
    {
        get
        {
            // add a fake progress to the actual room setup progress
            float trueProgress = mRoomSetupProgress;
            // Example: 10 s after the constructor this is 10 * 1 = 10. From 30 s on it is held at
            // MaxFakeProgress.
            float fakeProgress = (Time.time - mRoomSetupStartTime) * FakeProgressSpeed;
            if (fakeProgress > MaxFakeProgress)
            {
                fakeProgress = MaxFakeProgress;
            }
            float result = trueProgress + fakeProgress;
            // Capped at 99 so the bar never shows completion. A true 80 plus a fake 30 gives 110,
            // which returns 99.
            return (result < 99f) ? result : 99f;
        }
    }

    bool otherPlayerReady;
    /// <summary>
    /// Static, so it can be set without an instance. Update sends the character id once this is
    /// true and a peer is connected.
    /// </summary>
    public static bool avatarSelected;
    bool avatarDataSent;
    /// <summary>
    /// Set when a peer's 'C' packet arrives. CleanUp resets it.
    /// </summary>
    public bool networkAvatarRecieved;

    /// <summary>
    /// Sends a reliable 'S' packet with the ints after the tag. The receiver reads six ints in this
    /// order: Krystals, GadgetsUsed, TakeDowns, TimeMinutes, TimeSeconds, XPEarned. Fewer than six
    /// entries fail the peer's length check, and extra entries are ignored.
    /// </summary>
    public static void SendPlayerObjectiveStats(int[] playerObjectiveStats) {
        byte[] bytes = null;

        MemoryStream ms = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(ms);
        int[] d = playerObjectiveStats;
        Debug.Log("Sending Stats data :: Stats data count : " + d.Length);

        // BinaryWriter writes this ASCII char as one byte. That is why receivers take the tag from
        // data[0] and the fields from offset 1.
        writer.Write('S');
        for (int i = 0; i < d.Length; i++)
            writer.Write(d[i]);
        writer.Flush();
        bytes = ms.ToArray();
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, bytes);
    }


    // Mono -----------------------
    public void Update()
    {
        // While in LoadingLevel, SetupPlayer switches state to Playing. So this block and its
        // ready message run on only one frame.
        if (State == MultiplayerGameState.LoadingLevel)
        {
            if (!Application.isLoadingLevel)
            {
                if (Application.loadedLevelName.Equals(levels[currLevel].levelName))
                {
                }
            }
            SetupPlayer();
            SendPlayerReady();
        }

        // Clamping at zero lets a send go out as soon as its interval has passed.
        PositionPacketTimer -= Time.deltaTime;
        if (PositionPacketTimer < 0) { PositionPacketTimer = 0; }
        CharacterPacketTimer -= Time.deltaTime;
        if (CharacterPacketTimer < 0) { CharacterPacketTimer = 0; }
        NetworkCmdPacketTimer -= Time.deltaTime;
        if (NetworkCmdPacketTimer < 0) { NetworkCmdPacketTimer = 0; }

        // A position is offered every frame while Playing, but SendData only transmits it once
        // PositionPacketTimer reaches zero, so about ten times a second at most.
        if (State == MultiplayerGameState.Playing)
        {
            SendData(packetDataType.Position);
        }

        // Calls SendCharacterID once per match, when a peer is connected and an avatar is chosen.
        if (GetConnectedPlayer() != null && avatarSelected && !avatarDataSent) {
            SendCharacterID();
            avatarDataSent = true;
        }
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so the six-entry table gives 0 to 5.
    /// </summary>
    int getRandomLevelID() { return UnityEngine.Random.Range(0, getLevelCount()); }

    /// <summary>
    /// Builds the packet for pktType. A position is sent unreliably because the next one replaces a
    /// lost one, and only when PositionPacketTimer is zero; the timer then restarts at
    /// PositionMessageInterval.
    /// </summary>
    void SendData(packetDataType pktType)
    {
        byte[] anim = null;
        byte[] pos = null;
        byte[] netCmd = null;

        MemoryStream ms = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(ms);

        switch (pktType)
        {
            case packetDataType.animation:
                {
                    List<int> animation = new List<int>();
                    writer.Write('A'); // each packet type starts with letter A if its animations.
                    for (int i = 0; i < 7; i++)
                        writer.Write(animation[i]);

                    writer.Flush();
                    anim = ms.ToArray();
                    break;
                }

            case packetDataType.Position:
                {
                    // Needs player1Script to exist. The 'P' tag plus three 4-byte floats makes 13
                    // bytes, matching the receiver's 12-byte payload check.
                    Vector3 pos3d = GameGlobals.Get().player1Script.transform.position;
                    writer.Write('P'); // each packet type starts with letter P if its position.
                    writer.Write(pos3d.x);
                    writer.Write(pos3d.y);
                    writer.Write(pos3d.z);
                    writer.Flush();
                    pos = ms.ToArray();
                    break;
                }

            case packetDataType.playerCmd:
                {
                    NetworkPlayer pNet = GameGlobals.Get().player1Script.gameObject.GetComponent<NetworkPlayer>();
                    if (pNet != null)
                    {
                        writer.Write('K'); // each packet type starts with letter K if its network commands.
                        writer.Write(pNet.networkCmd);
                        writer.Flush();
                        netCmd = ms.ToArray();
                    }
                    else
                    {
                        Debug.LogWarning("Network player not found");
                    }
                    break;
                }

            default: break;
        }

        if (PositionPacketTimer <= 0 && pos != null)
        {
            PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, pos);
            PositionPacketTimer = PositionMessageInterval;
        }
	}

    /// <summary>
    /// Sends 'K' and one 4-byte int reliably. The receiver ignores packets whose sender is itself.
    /// </summary>
    public void SendPlayerCommand(int cmd)
    {
        byte[] netCmd = null;

        MemoryStream ms = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(ms);

        writer.Write('K'); // each packet type starts with letter K if its network commands.
        writer.Write(cmd);
        writer.Flush();
        netCmd = ms.ToArray();

        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, netCmd);
    }


    /// <summary>
    /// Sends the model id as 'C' plus a 4-byte int, reliably, only when CharacterPacketTimer is
    /// zero. The timer then blocks another send for CharacterMessageInterval.
    /// </summary>
    public void SendCharacterID() {
        byte[] d = null;

        MemoryStream ms = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(ms);
        int modelID = (int)GameGlobals.Get().Player1Model;
        writer.Write('C'); // each packet type starts with letter C if its character id
        writer.Write(modelID);
        writer.Flush();
        d = ms.ToArray();

        if (CharacterPacketTimer <= 0 && d != null ) {
            PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, d);
            Debug.Log("Character data sent :: Player :: " + GameGlobals.Get().Player1Model);
            CharacterPacketTimer = CharacterMessageInterval;
        }
    }

    /// <summary>
    /// Sends 'E', a 1-byte bool and a 4-byte float, 6 bytes in all, reliably. The peer stores
    /// Leveltime as this player's finish time and sets its HasPlayerWon to the opposite of haveWon.
    /// </summary>
    public void SendGameEnd(float Leveltime = 1, bool haveWon = true)
    {
        byte[] d = null;

        MemoryStream ms = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(ms);
        writer.Write('E'); // each packet type starts with letter E if its game end
        writer.Write(haveWon);
        writer.Write(Leveltime);
        writer.Flush();
        d = ms.ToArray();

        if (d != null)
        {
            PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, d);
            Debug.LogWarning("I won the game");
        }
    }

    /// <summary>
    /// Wire format: 'L', level id, zoneStart, zoneEnd as three 4-byte ints, so the payload is 12
    /// bytes. A Dockyard track's negative levelID is sent with zero zones.
    /// </summary>
    private void SendLevelID(int levelID)
    {
        byte[] d = null;

        MemoryStream ms = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(ms);
        writer.Write('L'); // each packet type starts with letter L if its level id
        writer.Write(levelID);
        // The negative check comes first because levels[levelID] throws for a negative index.
        writer.Write(levelID < 0 ? 0 : levels[levelID].zoneStart);
        writer.Write(levelID < 0 ? 0 : levels[levelID].zoneEnd);
        writer.Flush();
        d = ms.ToArray();

        if (d != null)
        {
            PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, d);
            Debug.Log("Sent levelID: " + levelID);
        }
    }

    /// <summary>
    /// Sends the one-byte 'R' reliably. The peer then marks this player ready and switches straight
    /// to Playing.
    /// </summary>
    public void SendPlayerReady()
    {
        byte[] d = null;

        MemoryStream ms = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(ms);
        writer.Write('R'); // each packet type starts with letter R if its player ready
        writer.Flush();
        d = ms.ToArray();

        if (d != null)
        {
            PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, d);
            Debug.Log("Sent Player Ready");
        }
    }

    /* Quick Match */
    public static void CreateQuickGame() {
        // Leaves any current room, then makes a fresh instance in SettingUp and passes it as
        // listener, so the per-match dictionaries and instance flags start empty.
        PlayGamesPlatform.Instance.RealTime.LeaveRoom();
        sInstance = new MultiplayerGameManager();
        sInstance.mMultiplayerGameState = MultiplayerGameState.SettingUp;
        PlayGamesPlatform.Instance.RealTime.CreateQuickGame(QuickGameOpponents, QuickGameOpponents,
            GameVariant, (RealTimeMultiplayerListener)sInstance);
    }

    /* Invite Friends */
    public static void CreateWithInvitationScreen() {
        PlayGamesPlatform.Instance.RealTime.LeaveRoom();
        sInstance = new MultiplayerGameManager();
        sInstance.mMultiplayerGameState = MultiplayerGameState.SettingUp;
        // Allows one to MaxOpponents opponents. The packet handlers keep each peer's data
        // separately by participant id.
        PlayGamesPlatform.Instance.RealTime.CreateWithInvitationScreen(QuickGameOpponents, MaxOpponents, GameVariant, sInstance);
    }

    public static void AcceptFromInbox()
    {
        PlayGamesPlatform.Instance.RealTime.LeaveRoom();
        sInstance = new MultiplayerGameManager();
        sInstance.mMultiplayerGameState = MultiplayerGameState.SettingUp;
        PlayGamesPlatform.Instance.RealTime.AcceptFromInbox(sInstance);
    }

    public static void AcceptInvitation(string invitationId) {
        sInstance = new MultiplayerGameManager();
        sInstance.mMultiplayerGameState = MultiplayerGameState.SettingUp;
        PlayGamesPlatform.Instance.RealTime.AcceptInvitation(invitationId, sInstance);
    }

    public void OnRoomSetupProgress(float percent)
    {
        // Shows the waiting screen only in eMP_MAX mode, and only if it exists and is not already
        // active.
        if (GameGlobals.Get().MPMode == GameGlobals.MP_Modes.eMP_MAX && GameGlobals.Get().WaitingForOtherPlayerScreen != null && !GameGlobals.Get().WaitingForOtherPlayerScreen.activeInHierarchy)
        {
            GameGlobals.Get().WaitingForOtherPlayerScreen.SetActive(true);
        }
    }

    public void OnRoomConnected(bool success)
    {
        // On success, checkAuthority decides who sends the level. On failure, SetupFailed is left
        // for code that polls State.
        if (success)
        {
            mMultiplayerGameState = MultiplayerGameState.SettingUpGame;
            checkAuthority();
        }
        else
        {
            mMultiplayerGameState = MultiplayerGameState.SetupFailed;
        }
    }

    /// <summary>
    /// Gives every connected participant other than self an empty animation list (capacity 8) and a
    /// zero finish time, then marks the game Playing.
    /// </summary>
    void SetupPlayer() {
        List<Participant> Players = GetConnectedPlayers();
        Participant myself = GetSelf();
        for (int i = 0; i < Players.Count; i++) {
            if (Players[i].ParticipantId != myself.ParticipantId) {
                List<int> animationParameters = new List<int>(8);
                mNetworkAnim[Players[i].ParticipantId] = animationParameters;
                mPlayerFinTime[Players[i].ParticipantId] = 0;
            }
        }
        mMultiplayerGameState = MultiplayerGameState.Playing;
    }

    public void OnLeftRoom()
    {
        Debug.LogWarning(" :: MultiplayerGameManager.cs :: OnLeftRoom :: Network player left room.");
        // Only a Playing game becomes Aborted. A room left during setup keeps its state.
        if (mMultiplayerGameState == MultiplayerGameState.Playing) {
            mMultiplayerGameState = MultiplayerGameState.Aborted;
        }
        connectedPlayer = null;

    }

    public void OnPeersConnected(string[] peers) {
        // Peers connect in the menu, before any runner exists; CleanUp checks the same way.
        if (GameGlobals.Get().player1Script != null)
            GameGlobals.Get().player1Script.gameObject.GetComponent<NetworkPlayer>().isplayer2DataSyncing = true;
    }

    /// <summary>
    /// Cached opponent. GetConnectedPlayer refreshes it and the leave handlers clear it.
    /// </summary>
    Participant connectedPlayer;
    // Peers disconnected
    public void OnPeersDisconnected(string[] peers) {
        // Aborts a game in progress. On the lobby screen, or on character selection in eMP_MAX
        // mode, it shows the room-left message if that object and component exist.
        Debug.LogWarning(" :: MultiplayerGameManager.cs :: OnPeersDisconnected :: Player disconnected from the room.");
        List<Participant> Players = GetConnectedPlayers();
          if (mMultiplayerGameState == MultiplayerGameState.Playing) {
            mMultiplayerGameState = MultiplayerGameState.Aborted;
          }
          connectedPlayer = null;
        if (UIHelper.currentScreen == UIHelper.ScreenList.LobbyScreen || (GameGlobals.Get().MPMode == GameGlobals.MP_Modes.eMP_MAX && UIHelper.currentScreen == UIHelper.ScreenList.CharacterSelection)) {
          if(GameGlobals.Get().OtherPlayerDisconnectedMsg != null) {
            OtherPlayerDisconnectedScreen show = GameGlobals.Get().OtherPlayerDisconnectedMsg.GetComponent<OtherPlayerDisconnectedScreen>();
            if (show != null) { show.OnDisconnectionMessage(OtherPlayerDisconnectedScreen.EDisconnectType.ROOM_lEFT); }
          }
        }
    }

    // Peers Declined
    public void OnParticipantLeft(Participant participant) {
        Debug.LogWarning(" :: MultiplayerGameManager.cs :: OnParticipantLeft :: Participant declined the invitation.");
        // The declined message appears only in eMP_CreateMatch mode on the lobby screen.
        if (GameGlobals.Get().MPMode == GameGlobals.MP_Modes.eMP_CreateMatch && UIHelper.currentScreen == UIHelper.ScreenList.LobbyScreen ) {
            OtherPlayerDisconnectedScreen show = GameGlobals.Get().OtherPlayerDisconnectedMsg.GetComponent<OtherPlayerDisconnectedScreen>();
            if (show != null) { show.OnDisconnectionMessage(OtherPlayerDisconnectedScreen.EDisconnectType.DECLINED_INVITATION); }
        }
      
        /* if participant left in between, game should end */
        if (mMultiplayerGameState == MultiplayerGameState.Playing) {
            mMultiplayerGameState = MultiplayerGameState.Aborted;
        }
        connectedPlayer = null;
    }

    /// <summary>
    /// Decides who sends the level. In quick match only the participant listed first picks a random
    /// level, applies it locally and sends it; the other side waits for 'L'. In create-match mode
    /// each peer sends its own chosen Environment. In eMP_MAX mode nothing is sent and the UI opens
    /// character selection.
    /// </summary>
    private void checkAuthority() {
        List<Participant> Players = GetConnectedPlayers();

        if (GameGlobals.Get().MPMode == GameGlobals.MP_Modes.eMP_QuickMatch) {
            if (GetSelf().ParticipantId == Players[0].ParticipantId) {
                currLevel = getRandomLevelID();
                GameGlobals.Get().Environment = (GameGlobals.Environments)currLevel;
                Debug.Log(":: Sending level :" + GameGlobals.Get().Environment);
                SendLevelID(currLevel);
            }
        } else if (GameGlobals.Get().MPMode == GameGlobals.MP_Modes.eMP_CreateMatch) {
            currLevel = (int)GameGlobals.Get().Environment;
            Debug.Log(":: Sending level :" + (GameGlobals.Environments)currLevel);
            SendLevelID(currLevel);
        } else if (GameGlobals.Get().MPMode == GameGlobals.MP_Modes.eMP_MAX) {
            UIHelper.Instance.GoTo(UIHelper.ScreenList.CharacterSelection);
        }
    }

    /// <summary>
    /// True when data holds the tag plus payloadLength bytes. For example, a position needs 1 + 12
    /// = 13 bytes. Callers have already rejected empty data, so data[0] is readable.
    /// </summary>
    private static bool HasPayload(byte[] data, int payloadLength) {
        if (data.Length >= 1 + payloadLength) {
            return true;
        }
        Debug.LogWarning("Ignoring short packet of type " + (char)data[0]);
        return false;
    }

    /// <summary>
    /// IsRecievedPacket is set on every call, even for empty packets. Each typed branch checks
    /// length first, then reads fields with BitConverter from offset 1 in the order the matching
    /// sender wrote them.
    /// </summary>
    public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data) {
        GameGlobals.Get().IsRecievedPacket = true;
        if (data == null || data.Length == 0) {
            Debug.Log("Unknown Packet");
            return;
        }
        int index = 1; // Since index for first byte would be 'A'/'P'
        if (data[0] == 'P'){ // If it's Position data
            if (!HasPayload(data, 12)) return;
            Vector3 pos = Vector3.zero;
            pos.x = System.BitConverter.ToSingle(data, index); index += 4;
            pos.y = System.BitConverter.ToSingle(data, index); index += 4;
            pos.z = System.BitConverter.ToSingle(data, index);
            mNetworkPos[senderId] = pos;

        } else if (data[0] == 'A') { // If it's Animation data
            // Seven ints, 7 * 4 = 28 bytes. This replaces the list SetupPlayer created.
            if (!HasPayload(data, 28)) return;
            List<int> animation = new List<int>();
            for (int i = 0; i < 7; i++) {
                animation.Add(System.BitConverter.ToInt32(data, index));
                index += 4;
            }
            mNetworkAnim[senderId] = animation;
        }
        else if (data[0] == 'C') { // if its character id
            if (!HasPayload(data, 4)) return;
            mNetworkCharacter[senderId] = System.BitConverter.ToInt32(data, index);
            networkAvatarRecieved = true;
        }
        else if (data[0] == 'E') { // if the game has ended
            // A 1-byte bool then a 4-byte float, so 1 + 4 = 5 bytes.
            if (!HasPayload(data, 5)) return;
            gameHasEnded = true;
            playerWonTheGame = !System.BitConverter.ToBoolean(data, index); index += 1;
            mPlayerFinTime[senderId] = System.BitConverter.ToSingle(data, index);
            Debug.LogWarning("The Game has ended");
        }
        else if (data[0] == 'L') {//if its level id and stageNo
            // The range check runs before currLevel is assigned, so a rejected id leaves the
            // current level unchanged.
            if (!HasPayload(data, 12)) return;
            int levelId = System.BitConverter.ToInt32(data, index); index += 4;
            // Unknown ids are rejected; the Dockyard tracks' negative values are known.
            if (levelId < (int)GameGlobals.Environments.eE_Dockyard_Track02 || levelId >= getLevelCount()) {
                Debug.LogWarning("Ignoring unknown level id: " + levelId);
                return;
            }
            currLevel = levelId;
            int start = System.BitConverter.ToInt32(data, index); index += 4;
            int end = System.BitConverter.ToInt32(data, index);
            GameGlobals.Get().Environment = (GameGlobals.Environments)currLevel;
            Debug.Log("Loading Level : " + GameGlobals.Get().Environment.ToString());
        }
        else if (data[0] == 'R') { // if its player ready data
            // Carries no payload. Receiving it alone starts play.
            otherPlayerReady = true;
            mMultiplayerGameState = MultiplayerGameState.Playing;
        }
        else if (data[0] == 'S') {//if its stats data
            // Six ints, 6 * 4 = 24 bytes. Own stats are skipped. The scorecard starts from a fresh
            // ScoreCardData, is filled through a local variable and is written back, and then the
            // UI refreshes under the key P2_Ghost.
            if (!HasPayload(data, 24)) return;
            if (senderId != GetSelf().ParticipantId){
                Debug.Log("Player 2 Stats Recieved...................................."); 
                mPlayerScorecard[senderId] = new ScoreCard.ScoreCardData();
                ScoreCard.ScoreCardData tempScoreData = mPlayerScorecard[senderId];
                tempScoreData.Krystals = (System.BitConverter.ToInt32(data, index)); index += 4;
                tempScoreData.GadgetsUsed = (System.BitConverter.ToInt32(data, index)); index += 4;
                tempScoreData.TakeDowns = (System.BitConverter.ToInt32(data, index)); index += 4;
                tempScoreData.TimeMinutes = (System.BitConverter.ToInt32(data, index)); index += 4;
                tempScoreData.TimeSeconds = (System.BitConverter.ToInt32(data, index)); index += 4;
                tempScoreData.XPEarned = (System.BitConverter.ToInt32(data, index));
                mPlayerScorecard[senderId] = tempScoreData;
                Debug.Log("Krystals : " + mPlayerScorecard[senderId].Krystals);
                Debug.Log("GadgetsUsed : " + mPlayerScorecard[senderId].GadgetsUsed);
                Debug.Log("TakeDowns : " + mPlayerScorecard[senderId].TakeDowns);
                Debug.Log("TimeMinutes : " + mPlayerScorecard[senderId].TimeMinutes);
                Debug.Log("TimeSeconds : " + mPlayerScorecard[senderId].TimeSeconds);
                Debug.Log("XPEarned : " + mPlayerScorecard[senderId].XPEarned);
                
                WinLoose.GetInstance().UpdateScorecard("P2_Ghost");
            }
        }else if (data[0] == ('K')) {// if its network command data
            // One int, cast to Player.PlayerCommands and passed to the local player's
            // NetworkMessageGenerator. This needs player1Script to exist. The if test uses Unity's
            // object-to-bool check.
            if (!HasPayload(data, 4)) return;
            int nData = System.BitConverter.ToInt32(data, index);
            if (senderId != GetSelf().ParticipantId) {
                mPlayerCmd[senderId] = (Player.PlayerCommands)nData;
                NetworkMessageGenerator pCmd = GameGlobals.Get().player1Script.gameObject.GetComponent<NetworkPlayer>().networkMessageGenerator;
                if (pCmd)
                {
                    pCmd.NetworkCommand = mPlayerCmd[senderId];
                }
                else
                {
                    Debug.LogWarning("Network message generator not found.");
                }
            }
        }else {
            Debug.Log("Unknown Packet");
        }
    }

    void loadLevel(int levelId) {
        // LoadingLevel is set before the scene load so that Update then runs SetupPlayer and sends
        // the ready message.
        mMultiplayerGameState = MultiplayerGameState.LoadingLevel;
        Application.LoadLevel(levels[levelId].levelName);
    }

    public Vector3 GetPlayerPos(string participantId){
        // Vector3.zero until the first position from that participant arrives.
        if (mNetworkPos.ContainsKey(participantId))
        {
            return mNetworkPos[participantId];
        }
        else return Vector3.zero;
    }

    public List<int> GetPlayerAnim(string participantId) {
        // Null until SetupPlayer or an 'A' packet creates the entry. After SetupPlayer alone the
        // list is empty.
        if (mNetworkAnim.ContainsKey(participantId))
        {
            return mNetworkAnim[participantId];
        }
        else return null;
    }

    public int GetPlayerCharacterId(string participantId) {
        // -1 until a 'C' packet arrives from that participant.
        if (mNetworkCharacter.ContainsKey(participantId))
        {
            return mNetworkCharacter[participantId];
        }
        else return -1;
    }

    public float GetPlayerFinishTime(string participantId) {
        // 0 until SetupPlayer runs and stays 0 until the peer's 'E' packet arrives.
        if (mPlayerFinTime.ContainsKey(participantId)) {
            return mPlayerFinTime[participantId];
        }else return 0;
    }

    public bool IsNetworkPlayerReady() { return otherPlayerReady; }

    public bool GetGameEnd { get { return gameHasEnded; } }
    public bool HasPlayerWon { get { return playerWonTheGame; } }
    public int GetLevelStartZone() { return levels[currLevel].zoneStart;}
    public int GetLevelEndZone() { return levels[currLevel].zoneEnd; }

    // To access info regarding self and other players
    public Participant GetSelf() { return PlayGamesPlatform.Instance.RealTime.GetSelf(); }
    public List<Participant> GetConnectedPlayers() { return PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants(); }
    Participant GetPlayerByID(string participantId) { return PlayGamesPlatform.Instance.RealTime.GetParticipant(participantId); }

    public Participant GetConnectedPlayer()
    {
        // Caches the last participant other than self. If none is found, the earlier cached value
        // is returned, which the leave handlers reset to null.
        List<Participant> Players = GetConnectedPlayers();

        for (int i=0; i < Players.Count; i++)
        {
            if (Players[i].ParticipantId != GetSelf().ParticipantId)
            {
                connectedPlayer = Players[i];
            }
        }
        return connectedPlayer;
    }

    // To access the scorecard data of the network participant
    public ScoreCard.ScoreCardData getParticipantScore(string participantId) {
        // With no stats from that participant, logs and returns an empty ScoreCardData.
        if (mPlayerScorecard.ContainsKey(participantId)) {
            return mPlayerScorecard[participantId];
        } else {
            Debug.LogWarning(":: No participant to show scorecard.");
        }
        return new ScoreCard.ScoreCardData();
    }

    public static void ShowLeaderBoard() {
        // Falls back to the generic leaderboard UI when the id is empty. The cast needs the plugin
        // activated by Authenticate.
        Debug.Log(" Displaying leaderboard with id : " + ixvoria3.GPGSIds.leaderboard_high_score);
        if (!string.IsNullOrEmpty(ixvoria3.GPGSIds.leaderboard_high_score)) {
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(ixvoria3.GPGSIds.leaderboard_high_score);
        } else {
            Social.ShowLeaderboardUI();
        }
    }

    public static void PostScore(int score) {
        // Reads Instance.GetSelf(), so a room instance must exist. The report result only goes to
        // the log.
        Debug.Log(" Sending user "+ Instance.GetSelf().DisplayName + " score " + score + " in leaderboard with id : " + ixvoria3.GPGSIds.leaderboard_high_score);

        Social.ReportScore(score, ixvoria3.GPGSIds.leaderboard_high_score, (bool success) => {
            if (success) {
                Debug.Log("Score posted successfully.");
            } else {
                Debug.Log("Error posting score");
            }
        });
    }
}   
