/*
 * Drives the game's scripted camera sequences as a state machine stepped once per frame.
 * m_IsCutScene says whether a scene is running, and m_NextCutScene says which one. Each step
 * cross-fades a clip on the cut scene camera, and sometimes on the gate or crane. When that clip
 * ends, the step either moves to the next enum value, ends the cut scene, or both. Steps that only
 * end the scene wait for SetNextCutSceneReady plus IsCutScene = true, as CutsceneTrigger does, or
 * for ChopperEscaped, which jumps straight to the escape scene. The climax finishes on a
 * full-screen texture drawn in OnGUI for five real-time seconds, after which the player's health
 * is set to zero.
 */
using UnityEngine;

public class CutSceneManager : MonoBehaviour
{
    /// <summary>
    /// Static reference set by the first instance's Start; Get returns null until then.
    /// </summary>
    private static CutSceneManager m_CutSceneManager = null;
    /// <summary>
    /// Steps advance by adding one to the int value, so the declared order is the play order;
    /// inserting or reordering members changes which scene follows which.
    /// </summary>
    enum CutSceneEvents
    {
        CUT_SCENE_HELICOPTER_INTRO,
        CUT_SCENE_IXVORIA_INTRO,


        CUT_SCENE_RAILYARD_INTRO,
        CUT_SCENE_RAILYARD_GATE_OPENS,

        CUT_SCENE_CONTAINER_YARD_INTRO,
        CUT_SCENE_CONTAINER_YARD_GATE_OPENS,

        CUT_SCENE_CLIMAX_RUN,
        CUT_SCENE_CLIMAX_JUMP,
        CUT_SCENE_CLIMAX_FALL,

        CUT_SCENE_END_SCREEN,

        CUT_SCENE_CHOPPER_ESCAPED
    };
	
	/// <summary>
	/// True while a scene runs; Update enables the cut scene camera only then and otherwise only
	/// disables it.
	/// </summary>
	private bool m_IsCutScene;
	public Camera m_Camera;
	public Transform  m_Helicopter;
	public Transform  m_RailyardGate;
	public Transform  m_Crane;
	
	public PlayerSP      m_Player;
	public PlayerCamera m_InGameCamera;
	
	CutSceneEvents  m_NextCutScene;
	
	/// <summary>
	/// World position the player is moved to when the Ixvoria intro clip starts.
	/// </summary>
	private Vector3 m_PlayerSpawnPosition = new Vector3(0f,70.0f,-3750f);
	
	public Texture2D m_EndGameScreenTexture;
	/// <summary>
	/// One slot, index 0, used as the end screen countdown; it is started when the fall scene ends
	/// and checked in OnGUI.
	/// </summary>
	private SimpleTimerArray m_EndGameScreenTimer = new SimpleTimerArray(1);
	
	public AudioClip m_ScreenSlapAudio;
	
	void Start()
    {
        // A second instance logs an error and pauses the editor, but the static reference keeps
        // pointing at the first one.
        if( m_CutSceneManager != null )
        {
            Debug.LogError("MULTIPLE INSTANCE OF CUT SCENE MANAGER CAN NOT BE CREATED");
            Debug.Break();
        }
        else
        {
            m_CutSceneManager = this;
        }
        
		// Scenes start at once: the helicopter intro plays on the first Update.
		m_NextCutScene = CutSceneEvents.CUT_SCENE_HELICOPTER_INTRO;
        m_IsCutScene = true;

    }
	
	
	void Update()
    {
		// Dividing by the time scale turns scaled frame time back into real time, so slow motion
		// doesn't stretch the end screen countdown; at timeScale 0.1 a 0.0016 s scaled delta
		// counts as 0.016 s.
		m_EndGameScreenTimer.Update( Time.deltaTime / Time.timeScale );
		if( m_IsCutScene  )
		{
			m_Camera.enabled= true;
			switch( m_NextCutScene )
			{
			case CutSceneEvents.CUT_SCENE_HELICOPTER_INTRO :
			{
				Helicopter heliCopter = m_Helicopter.GetComponent("Helicopter") as Helicopter;
				// The clip is started only when it is not already playing, so later frames of the
				// same step don't restart it; the helicopter is set to START at that moment.
				if( !m_Camera.GetComponent<Animation>().IsPlaying("HelicopterIntro")  )
				{
					m_Camera.GetComponent<Animation>().CrossFade("HelicopterIntro",0.5f);
					heliCopter.HelicopterState = Helicopter.HelicopterBehaviour.START;
				}
				
				// The step ends when the clip has stopped, or when its time has reached its length
				// while it still reports playing. This step advances without clearing
				// m_IsCutScene, so the Ixvoria intro follows on the next frame.
				if( !m_Camera.GetComponent<Animation>().IsPlaying("HelicopterIntro") ||
				   m_Camera.GetComponent<Animation>()["HelicopterIntro"].time >= m_Camera.GetComponent<Animation>()["HelicopterIntro"].length   )
				{
					
					m_NextCutScene = (CutSceneEvents)((int)m_NextCutScene+1);	
					heliCopter.HelicopterState = Helicopter.HelicopterBehaviour.ESCAPE;
					heliCopter.StopAnimation();
					m_Camera.GetComponent<Animation>().Stop();
					heliCopter.PauseCopterAudio(true);
				}
			}
			break;
			case CutSceneEvents.CUT_SCENE_IXVORIA_INTRO :
				// Starting the clip also teleports the player to the spawn point; the MoveUp input
				// below is fed on every frame of the step.
				if( !m_Camera.GetComponent<Animation>().IsPlaying("IxvoriaIntro")  )
				{
					m_Camera.GetComponent<Animation>().CrossFade("IxvoriaIntro",0.5f);
					m_Player.transform.position=  m_PlayerSpawnPosition;
				}
				m_Player.GiveInput("MoveUp", 0.95f, -1.2f);
				//Setup the camera movement to face the player all times
				m_Camera.transform.LookAt(m_Player.transform.position + new Vector3(0.0f, 1.0f, 0.0f));
				
				
				if( !m_Camera.GetComponent<Animation>().IsPlaying("IxvoriaIntro") ||
				   m_Camera.GetComponent<Animation>()["IxvoriaIntro"].time >= m_Camera.GetComponent<Animation>()["IxvoriaIntro"].length   )
				{
					
					// Advancing and clearing m_IsCutScene hands control back to play; the
					// helicopter audio paused at the end of the intro resumes here.
					m_NextCutScene = (CutSceneEvents)((int)m_NextCutScene+1);	
					m_Camera.GetComponent<Animation>().Stop();
					m_IsCutScene = false;
					LevelObjectiveTracker.Get().ShowObjective("chase the chopper.",15.0f);
		
					Helicopter heliCopter = m_Helicopter.GetComponent("Helicopter") as Helicopter;
					heliCopter.PauseCopterAudio(false);
				}
				// From 1.1 seconds into the clip the in-game camera's StartBG is called, and it is
				// called again on every frame after that point.
				if( m_Camera.GetComponent<Animation>()["IxvoriaIntro"].time >= 1.1f )
				{
					m_InGameCamera.StartBG();
				}
				break;
			case CutSceneEvents.CUT_SCENE_RAILYARD_INTRO :
				// The gate clip runs on the gate object alongside the camera clip; the objective
				// text is shown only when the camera clip is started.
				if( !m_RailyardGate.GetComponent<Animation>().IsPlaying("RailyardGateClose")  )
				{
					m_RailyardGate.GetComponent<Animation>().CrossFade("RailyardGateClose",0.5f);
				}
				
				if( !m_Camera.GetComponent<Animation>().IsPlaying("RailyardIntro")  )
				{
					m_Camera.GetComponent<Animation>().CrossFade("RailyardIntro",0.5f);
					LevelObjectiveTracker.Get().ShowObjective("take out the thugs before your time runs out.",15.0f);
				}
				
				if( !m_Camera.GetComponent<Animation>().IsPlaying("RailyardIntro") ||
				   m_Camera.GetComponent<Animation>()["RailyardIntro"].time >= m_Camera.GetComponent<Animation>()["RailyardIntro"].length   )
				{
					
					m_NextCutScene = (CutSceneEvents)((int)m_NextCutScene+1);	
					m_Camera.GetComponent<Animation>().Stop();
					m_IsCutScene = false;
				}
				break;
			case CutSceneEvents.CUT_SCENE_RAILYARD_GATE_OPENS:
				if( !m_RailyardGate.GetComponent<Animation>().IsPlaying("RailYardGateOpen")  )
				{
					m_RailyardGate.GetComponent<Animation>().CrossFade("RailYardGateOpen",0.5f);
				}
				
				if( !m_Camera.GetComponent<Animation>().IsPlaying("RailyardGateCloses")  )
				{
					m_Camera.GetComponent<Animation>().CrossFade("RailyardGateCloses",0.5f);
					LevelObjectiveTracker.Get().ShowObjective("area secured.",15.0f);
				}
				
				if( !m_Camera.GetComponent<Animation>().IsPlaying("RailyardGateCloses") ||
				   m_Camera.GetComponent<Animation>()["RailyardGateCloses"].time >= m_Camera.GetComponent<Animation>()["RailyardGateCloses"].length   )
				{
					
					m_NextCutScene = (CutSceneEvents)((int)m_NextCutScene+1);	
					m_Camera.GetComponent<Animation>().Stop();
					m_IsCutScene = false;
				}
				break;
			case CutSceneEvents.CUT_SCENE_CONTAINER_YARD_INTRO :
				if( !m_Camera.GetComponent<Animation>().IsPlaying("ContainerYardIntro")  )
				{
					m_Camera.GetComponent<Animation>().CrossFade("ContainerYardIntro",0.5f);
					LevelObjectiveTracker.Get().ShowObjective("take out enemies to proceed.",15.0f);
				}
				
				if( !m_Camera.GetComponent<Animation>().IsPlaying("ContainerYardIntro") ||
				   m_Camera.GetComponent<Animation>()["ContainerYardIntro"].time >= m_Camera.GetComponent<Animation>()["ContainerYardIntro"].length   )
				{
					
					m_NextCutScene = (CutSceneEvents)((int)m_NextCutScene+1);	
					m_Camera.GetComponent<Animation>().Stop();
					m_IsCutScene = false;
				}
				break;
			case CutSceneEvents.CUT_SCENE_CONTAINER_YARD_GATE_OPENS:
				// The crane and the camera each play their own clip named ContainerYardCraneLift.
				if( !m_Crane.GetComponent<Animation>().IsPlaying("ContainerYardCraneLift")  )
				{
					m_Crane.GetComponent<Animation>().CrossFade("ContainerYardCraneLift",0.5f);
				}
				
				if( !m_Camera.GetComponent<Animation>().IsPlaying("ContainerYardCraneLift")  )
				{
					m_Camera.GetComponent<Animation>().CrossFade("ContainerYardCraneLift",0.5f);
				}
				
				// Unlike the other timed steps, this one ends the cut scene without advancing
				// m_NextCutScene, so the next step depends on SetNextCutSceneReady.
				if( !m_Camera.GetComponent<Animation>().IsPlaying("ContainerYardCraneLift") ||
				   m_Camera.GetComponent<Animation>()["ContainerYardCraneLift"].time >= m_Camera.GetComponent<Animation>()["ContainerYardCraneLift"].length   )
				{
					m_Camera.GetComponent<Animation>().Stop();
					m_IsCutScene = false;
					LevelObjectiveTracker.Get().ShowObjective("area secured.",15.0f);
				}
				break;
			// This step has no end test of its own; it runs until SetNextCutSceneReady advances
			// it. Each frame the player is pushed forward and the camera eased toward a point 4.5
			// units to the player's +x and 1 unit above.
			case CutSceneEvents.CUT_SCENE_CLIMAX_RUN:
				m_Player.GiveInput("MoveForward",0.99f,1.0f);
				
				// Per-axis step in units per frame, divided by the time scale so it keeps
				// real-time speed; at 60 fps and timeScale 1 it is about 0.17, which is also the
				// Slerp fraction (Slerp clamps it to 1).
				float deltaSpeed = Time.deltaTime * 10.0f / Time.timeScale;
				float zPos = Mathf.MoveTowards(m_Camera.transform.position.z,m_Player.transform.position.z,deltaSpeed);
				float yPos = Mathf.MoveTowards(m_Camera.transform.position.y,m_Player.transform.position.y + 1.0f,deltaSpeed);
				float xPos = Mathf.MoveTowards(m_Camera.transform.position.x,m_Player.transform.position.x + 4.5f,deltaSpeed);
				
				m_Camera.transform.position = new Vector3(xPos,yPos,zPos);
				
				Quaternion currentRot = m_Camera.transform.rotation;
				Quaternion targetRotation = Quaternion.LookRotation( m_Player.transform.position - m_Camera.transform.position + new Vector3(0.0f, 1.0f, 0.0f) );
				m_Camera.transform.rotation = Quaternion.Slerp(currentRot,targetRotation,deltaSpeed);
				
				// When the clip is not playing, as on the first frame, the camera snaps to 5 units
				// on the player's +x before the clip starts, and the helicopter switches to
				// POST_CLIMAX.
				if( !m_Camera.GetComponent<Animation>().IsPlaying("EndCutScene")  )
				{
					m_Camera.GetComponent<Animation>().CrossFade("EndCutScene",0.5f);
					m_Camera.transform.position = m_Player.transform.position + new Vector3(5.0f, 0.0f, 0.0f);
					Helicopter heliCopter = m_Helicopter.GetComponent("Helicopter") as Helicopter;
					heliCopter.HelicopterState = Helicopter.HelicopterBehaviour.POST_CLIMAX;
				}
				break;
			case CutSceneEvents.CUT_SCENE_CLIMAX_JUMP:
				
				// Not divided by the time scale, so once slow motion is running the camera moves
				// at the slowed pace toward 8 units +x, 8 units +z and 1 unit below the player.
				float deltaSpeed2 = Time.deltaTime * 10.0f;
				float zPos2 = Mathf.MoveTowards(m_Camera.transform.position.z,m_Player.transform.position.z + 8.0f, deltaSpeed2);
				float yPos2 = Mathf.MoveTowards(m_Camera.transform.position.y,m_Player.transform.position.y - 1.0f,deltaSpeed2);
				float xPos2 = Mathf.MoveTowards(m_Camera.transform.position.x,m_Player.transform.position.x + 8.0f,deltaSpeed2);
				
				m_Camera.transform.position = new Vector3(xPos2,yPos2,zPos2);
				
				Quaternion currentRot2 = m_Camera.transform.rotation;
				Quaternion targetRotation2 = Quaternion.LookRotation( m_Player.transform.position - m_Camera.transform.position + new Vector3(0.0f, 1.0f, 0.0f) );
				m_Camera.transform.rotation = Quaternion.Slerp(currentRot2,targetRotation2,deltaSpeed2);
				
				m_Player.GiveInput("MoveForward",0.99f,2.0f);
				
				// Slow motion is started at 0.1 only if it is not already on, so this block runs
				// once per entry. The jump input is given only if the player is grounded at that
				// moment. Like the run step, this one waits for SetNextCutSceneReady.
				if( !SlowMotionManager.Get().IsInSlowMotion() )
				{
					SlowMotionManager.Get().StartSlowMotion(0.1f);
					CharacterController characterController = m_Player.GetComponent<CharacterController>();
		            if (characterController != null && characterController.isGrounded)
		            {
		                m_Player.GiveInput("Jump", 0.05f, 1.0f);
		            }
				}
				
				break;
			case CutSceneEvents.CUT_SCENE_CLIMAX_FALL:
				m_Player.GiveInput("MoveForward",0.99f,1.0f);
				
				
				if( !m_Camera.GetComponent<Animation>().IsPlaying("EndCutSceneThirdPerson")  )
				{
					m_Camera.GetComponent<Animation>().CrossFade("EndCutSceneThirdPerson", 1.0f);
				}
				
				// At the end of the third-person clip the helicopter audio pauses, the slap clip
				// plays 3 units above the in-game camera, the 5-second end timer starts, and the
				// state moves to the end screen.
				if( !m_Camera.GetComponent<Animation>().IsPlaying("EndCutSceneThirdPerson") ||
				   m_Camera.GetComponent<Animation>()["EndCutSceneThirdPerson"].time >= m_Camera.GetComponent<Animation>()["EndCutSceneThirdPerson"].length   )
				{
					
					Helicopter heliCopter = m_Helicopter.GetComponent("Helicopter") as Helicopter;
					heliCopter.PauseCopterAudio(true);
				
					if( m_ScreenSlapAudio != null  )
						AudioSource.PlayClipAtPoint(m_ScreenSlapAudio, m_InGameCamera.transform.position + new Vector3(0,3.0f,0.0f) );
					
					m_EndGameScreenTimer.StartTimer(0,5.0f);
					m_NextCutScene = (CutSceneEvents)((int)m_NextCutScene+1);	
				}
				break;
			// Update does nothing here; OnGUI draws the end screen while this state is active.
			case CutSceneEvents.CUT_SCENE_END_SCREEN :				
				break;
			// Entered by ChopperEscaped from any step, which also turns scene playback back on.
			case CutSceneEvents.CUT_SCENE_CHOPPER_ESCAPED :
				if( !m_Camera.GetComponent<Animation>().IsPlaying("HelicopterEscapes")  )
				{
					// On clip start the camera is placed at offset (7, -8, 15) from the
					// helicopter; afterward it keeps facing the helicopter while its height eases
					// toward y = 0 at 2 units per second.
					m_Camera.transform.position = m_Helicopter.transform.position + new Vector3(7.0f,-8.0f,15.0f);
					m_Camera.GetComponent<Animation>().CrossFade("HelicopterEscapes",0.5f);
					
					Helicopter heliCopter = m_Helicopter.GetComponent("Helicopter") as Helicopter;
					heliCopter.HelicopterState = Helicopter.HelicopterBehaviour.HELI_ESCAPED;
				}
				
				m_Camera.transform.LookAt(m_Helicopter.transform.position);
				float yMove = Mathf.MoveTowards(m_Camera.transform.position.y,0,Time.deltaTime * 2.0f);
				
				m_Camera.transform.position = new Vector3(m_Camera.transform.position.x,yMove,m_Camera.transform.position.z);
				
				// This end test checks only the clip time; when it passes, the cut scene ends and
				// the player's health is set to zero.
				if( m_Camera.GetComponent<Animation>()["HelicopterEscapes"].time >= m_Camera.GetComponent<Animation>()["HelicopterEscapes"].length )
				{
					m_IsCutScene = false;
					m_Player.CurrHealth = 0f;
					LevelObjectiveTracker.Get().ShowObjective("the chopper has escaped. mission failed.",15.0f);
				}
				
				break;
				
			}
		}
		else
		{
			m_Camera.enabled= false;
		}
		


    }
	
	void OnGUI()
	{
		// Drawn only while the end screen state is active. Once timer slot 0 has run its 5
		// seconds, the player's health is set to zero instead of drawing. With no texture
		// assigned, nothing is drawn before then.
		if (m_IsCutScene
		    && m_NextCutScene == CutSceneEvents.CUT_SCENE_END_SCREEN)
		{
			if (m_EndGameScreenTimer.IsTimeEnded(0))
			{
				m_Player.CurrHealth = 0f;
			}
			else if (m_EndGameScreenTexture)
			{
				float width = (float)Screen.width;
				float height = (float)Screen.height;
				GUI.BeginGroup(new Rect(0.0f, 0.0f, (float)Screen.width, (float)Screen.height));
				GUI.DrawTexture(new Rect(0f, 0f, width, height), m_EndGameScreenTexture);

				GUI.EndGroup();
			}
		}
	}
	
	public static CutSceneManager Get()
	{
		return m_CutSceneManager;
	}
	
	/// <summary>
	/// The setter lets outside code such as CutsceneTrigger restart scene playback after stepping
	/// m_NextCutScene.
	/// </summary>
	public bool IsCutScene
	{
		get { return m_IsCutScene;}
		set { m_IsCutScene = value;}
	}
	
	/// <summary>
	/// Moves to the next declared step but doesn't set m_IsCutScene, so callers also set IsCutScene
	/// to play it.
	/// </summary>
	public void SetNextCutSceneReady()
	{
		m_NextCutScene = (CutSceneEvents) ((int)m_NextCutScene + 1);
	}
	
	/// <summary>
	/// Replaces whatever step is current, so the escape scene starts playing on the next Update.
	/// </summary>
	public void ChopperEscaped()
	{
		m_NextCutScene = CutSceneEvents.CUT_SCENE_CHOPPER_ESCAPED;
		m_IsCutScene = true;
	}
		
}
