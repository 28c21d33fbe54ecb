/*
 * Holds the server and room settings for a race scene. Each fixed step, it eases the other player
 * towards otherPlayerPos, and OnGUI prints a status line. Start looks up the tagged
 * NetworkMessageGenerator and the object named Timer, so both must be in the scene before it runs.
 * FixedUpdate also counts frames and elapsed time, and it lets the M key snap the local player
 * onto the other one.
 */
using UnityEngine;

public class NetworkInit : MonoBehaviour
{
    public string ServerIP = string.Empty;
    public int SerrverPort = 9933;

    private string info = string.Empty;
    public string infoMessage = "Waiting for Players";

    private int roomcount = 0;

    public Material testmat;
    public Texture texture;

    public string zoneName = "ZennoNia";
    public string userName = string.Empty;
    public string roomName = "room1";

    public string id = "NO ID";

    /// <summary>
    /// Start only warns when this is empty; nothing else here reads it.
    /// </summary>
    public string RoomExtensionClass = "ZennoNia.CreateNextRoom_Main";

    public GameObject playerPrefab;
    public GameInputMessageListener GameNetworkMessageListenerObj;

    private NetworkMessageGenerator networkMessageGenerator;
    private bool joinroomfailed = false;
    private bool roomAdded = false;
    private string currentRoomName = string.Empty;

    private Transform playerTransform;
    public Transform PlayerTransform
    {
        get { return playerTransform; }
    }

    private Player currPlayerScript;
    public Transform otherPlayer;
    private Player otherPlayerScript;



    private Vector3 otherPlayerPos = Vector3.zero;
    private Vector3 prevOtherPlayerPos;
    public float lerpTime = 0.2f;

    private float totalElapsedTime = 0.0f;
    private int frameCount = 0;
    private Timer startTimer;

    public GUIStyle m_DebugText;

    // Use this for initialization
    void Start()
    {
        DisconnectNetwork();

        if (RoomExtensionClass == string.Empty)
        {
            Debug.LogWarning("Room extension not initialized respectable sir");
        }


        // An object with this tag must exist: FindGameObjectWithTag returns null otherwise, and
        // the GetComponent call on the next line then throws.
        GameObject networkMessageGenObj = GameObject.FindGameObjectWithTag("Tag_NeworkMessageGenerator");
        networkMessageGenerator = networkMessageGenObj.GetComponent<NetworkMessageGenerator>();
        startTimer = GameObject.Find("Timer").GetComponent<Timer>();
    }

    void FixedUpdate()
    {

        totalElapsedTime += Time.deltaTime;
        frameCount++;

        if (currentRoomName != string.Empty)
        {

        }

        // Runs only once a local player transform is known and the Timer reports raceStart; it
        // also resets frameCount.
        if ((playerTransform != null)&&(startTimer.raceStart))
        {
            frameCount = 0;
            float[] Plrtransform = new float[7];
            Plrtransform[0] = 0;
            Plrtransform[1] = playerTransform.position.x;
            Plrtransform[2] = playerTransform.position.y;
            Plrtransform[3] = playerTransform.position.z;
            Plrtransform[4] = 0;
            Plrtransform[5] = 0;
            Plrtransform[6] = 0;
        }

        // frameCount is reset once it passes 5, so it keeps cycling through 0 to 5.
        if (frameCount > 5)
        {
            frameCount = 0;
        }


        // The other player moves only when the target changed since the last step. With a
        // horizontal speed of 10 and a 0.02 s step, the factor is 0.2, closing a fifth of the gap;
        // speeds over 50 give a factor above 1, which Vector3.Lerp clamps to the target.
        if (otherPlayerPos != prevOtherPlayerPos)
        {
            otherPlayer.position = Vector3.Lerp(otherPlayer.position, otherPlayerPos, otherPlayer.GetComponent<Player>().GetCurrentHorizontalSpeed() * Time.deltaTime);
        }

        // Reads playerTransform directly, so it must be set before M is pressed.
        if (Input.GetKeyDown(KeyCode.M))
        {
            playerTransform.position = otherPlayer.position;
        }

        if (Input.GetKeyDown(KeyCode.N))
        {
        }

        // Stored after the comparison above, so the next step can tell whether a new target
        // arrived.
        prevOtherPlayerPos = otherPlayerPos;
    }

    public void SendNetworkCommand(int command)
    {
        int[] transform = new int[10];
        for (int i = 0; i < 10; ++i)
        {
            transform[i] = command;
        }
    }

    void OnDestroy()
    {
        DisconnectNetwork();
    }

    public void DisconnectNetwork()
    {
    }


    private Vector3 getObjScreenCoord(Transform obj)
    {
        // Projects through the main camera; z is the distance in world units in front of it.
        return Camera.main.WorldToScreenPoint(obj.position);
    }

    void OnGUI()
    {
        if (roomcount > 0)
        {
            // Drawn at the horizontal centre of the screen, with this object's tag put before
            // info.
            GUI.Label(new Rect(Screen.width/2, 10, 100, 100), tag + info,m_DebugText);
        }
        Rect r = new Rect(10, 60, 500, 500);
        // An empty currentRoomName means no room is known, so only infoMessage is shown.
        if (currentRoomName != string.Empty)
        {
            GUI.Label(r, new GUIContent(infoMessage + "\n Current Room: " + currentRoomName),m_DebugText);
        }
        else
        {
            GUI.Label(r, new GUIContent(infoMessage),m_DebugText);
        }
    }
}
