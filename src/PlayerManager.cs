/*
 * Sets up the players when the scene starts: it removes the scene's "Main Camera" object, then
 * hands spawning to GameGlobals.Get().SpawnPlayers() and returns. Below that return, Start and
 * LoadPlayerModel hold a setup path of their own. It builds a timer, picks two character prefabs
 * from the inspector enum fields and wires input per play mode. In that wiring, a message
 * generator holds a list of listeners, and each listener is pointed at a player's BufferedInput
 * component.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour 
{
	#region
	/// <summary>
	/// PM_MAX sits after the two models, so its value equals the model count (2), and
	/// LoadPlayerModel has no prefab for it.
	/// </summary>
	public enum PlayerModel
	{
		PM_Ixvoria,
		PM_Kaya,
		PM_MAX
	}
	#endregion
	
	private GameObject player1 = null, player2 = null;
	private Timer timer = null;
	private GameInputMessageGenerator mg_player = null;
	private GameAIMessageGenerator mg_bot = null;
	private NetworkMessageGenerator mg_network = null;	
	private GameInputMessageListener ml_player = null, ml_bot = null, ml_network = null;	
	private PlayerMainCamera pcamera = null;

	public PlayerModel player1Model;
	/// <summary>
	/// player1Model has no initializer, so it defaults to the first enum value, PM_Ixvoria, unless
	/// set in the inspector.
	/// </summary>
	public PlayerModel player2Model = PlayerManager.PlayerModel.PM_Kaya;
	
	void Start () 
	{
		Debug.Log("Player Manager Called");
		
		// GameObject.Find returns null when no active object has this exact name, so the guard
		// skips the removal then.
		GameObject cObj = GameObject.Find("Main Camera");			
		if(cObj != null)
		{
			Camera cam = cObj.GetComponent<Camera>();
			if(cam.gameObject != null)
			{
				// DestroyImmediate removes the whole camera object at once, not at the end of the
				// frame as Destroy would.
				Object.DestroyImmediate(cam.gameObject);
				cam = null;
			}
		}

		// GameGlobals' spawn takes every step the runners need; the shorter spawn below stays unused.
		GameGlobals.Get().SpawnPlayers();
		return;

		timer = Instantiate( Resources.Load("Timer", typeof(Timer))) as Timer; 
		timer.name = "Timer";

		if(GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvB)
		{
			// Each model value maps to one prefab name loaded through LoadPlayerModel.
			player1 = LoadPlayerModel(player1Model);
			player2 = LoadPlayerModel(player2Model);			

			player1.tag = "Player_1";
			player2.tag = "Player_2";

			player1.layer = player2.layer = LayerMask.NameToLayer("Layer_Player");

			// Input chain for player1: the generator sends to its listener list, and this listener
			// delivers to player1's BufferedInput.
			mg_player = Instantiate(Resources.Load("GameInputMessageGenerator", typeof(GameInputMessageGenerator))) as GameInputMessageGenerator;
			ml_player = Instantiate(Resources.Load("GameInputMessageListener", typeof(GameInputMessageListener))) as GameInputMessageListener;
			ml_player.m_TargetBufferedInput = player1.GetComponent<BufferedInput>();
			mg_player.m_Listeners.Add(ml_player);

			// Same chain shape for player2, with an AI generator in place of the input generator,
			// giving each player its own listener.
			mg_bot = Instantiate(Resources.Load("GameAIMessageGenerator", typeof(GameAIMessageGenerator))) as GameAIMessageGenerator;
			ml_bot = Instantiate(Resources.Load("GameInputMessageListener", typeof(GameInputMessageListener))) as GameInputMessageListener;
			ml_bot.m_TargetBufferedInput = player2.GetComponent<BufferedInput>();
			mg_bot.m_Listeners.Add(ml_bot);

			player1.transform.name = "Player1_human";
			player2.transform.name = "Player2_bot";

			mg_player.transform.name = "GameInputMessageGenerator";
			ml_player.transform.name = "GameInputMessageListener";
			mg_bot.transform.name = "GameAIMessageGenerator";
			ml_bot.transform.name = "GameAIInputMessageListener";			
			
			// Both NetworkMain components are switched off in this mode, whereas the PvP branch
			// enables player1's.
			player1.GetComponent<NetworkMain>().enabled = false;
			player2.GetComponent<NetworkMain>().enabled = false;						

			timer.raceStart = false;
		    timer.BeginTimer = true;
		}
		else if(GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvP)
		{		
			player1 = LoadPlayerModel(player1Model);
			player2 = LoadPlayerModel(player2Model);	

			// In PvP both players get the player layer, so the ignore rule below covers both
			// players.
			player1.layer = player2.layer = LayerMask.NameToLayer("Layer_Player");

			mg_player = Instantiate(Resources.Load("GameInputMessageGenerator", typeof(GameInputMessageGenerator))) as GameInputMessageGenerator;
			ml_player = Instantiate(Resources.Load("GameInputMessageListener", typeof(GameInputMessageListener))) as GameInputMessageListener;
			ml_player.m_TargetBufferedInput = player1.GetComponent<BufferedInput>();
			mg_player.m_Listeners.Add(ml_player);

			// The prefab is loaded by the name "GameNetworkMessageGenerator" but cast to
			// NetworkMessageGenerator.
			mg_network = Instantiate(Resources.Load("GameNetworkMessageGenerator", typeof(NetworkMessageGenerator))) as NetworkMessageGenerator;
			ml_network = Instantiate(Resources.Load("GameInputMessageListener", typeof(GameInputMessageListener))) as GameInputMessageListener;
			mg_network.m_Listeners.Add(ml_network);

			// The tag string is used as it stands, spelling included; any tag lookup must match it
			// exactly.
			mg_network.gameObject.tag = "Tag_NeworkMessageGenerator";

			player1.GetComponent<NetworkMain>().enabled = true;

			player1.transform.name = "Player1_human";
						
			mg_network.transform.name = "GameNetworkMessageGenerator";
			ml_network.transform.name = "GameNetworkMessageListener";
			
			mg_player.transform.name = "GameInputMessageGenerator";
			ml_player.transform.name = "GameInputMessageListener";
				
			timer.raceStart = false;
			// Unlike PvB, BeginTimer is left false here; raceStart is false in both modes.
			timer.BeginTimer = false;
		}
		
		int ignoreLayer = LayerMask.NameToLayer("Layer_Player");
		// Ignoring the layer against itself stops collisions between any two objects on
		// Layer_Player while they still collide with other layers.
		Physics.IgnoreLayerCollision(ignoreLayer, ignoreLayer, true);
						
		pcamera = Instantiate( Resources.Load("PlayerCamera", typeof(PlayerMainCamera))) as PlayerMainCamera; 
		pcamera.name = "PlayerCamera";
	
		// Both characters start at the world origin, overlapping, which the layer rule above keeps
		// from producing collisions.
		player1.transform.position = new Vector3(0, 0, 0);
		if(player2 != null)
		{
			player2.transform.position = new Vector3(0, 0, 0);
		}
	}
	
	/// <summary>
	/// Instantiates the prefab named after the model from a Resources folder. For PM_MAX or any
	/// other value no branch matches, so null is returned without a log.
	/// </summary>
	GameObject LoadPlayerModel(PlayerModel playerModel)
	{
		GameObject pmodel = null;

		if(playerModel == PlayerModel.PM_Ixvoria)
		{			
			pmodel = Instantiate(Resources.Load("Ixvoria", typeof(GameObject) )) as GameObject;

			if(pmodel == null)
			{
				Debug.LogError("No Ixvoria Prefab found in resources folder");
			}
		}
		else if(playerModel == PlayerModel.PM_Kaya)
		{
			pmodel = Instantiate(Resources.Load("Kaya", typeof(GameObject) )) as GameObject;

			if(pmodel == null)
			{
				Debug.LogError("No Kaya Prefab found in resources folder");
			}
		}
		
		return pmodel;
	}
		
	void Update () 
	{
		
	}
}
