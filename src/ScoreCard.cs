/*
 * Drives the end-of-match score card. `Start` dims the overlay, whitens the texts and sizes the XP
 * bar from the stored bar progress. Each `Update` calls `CalculateXP_LevelUP`, which folds earned
 * XP into levels one pass per frame, queues bar targets in `xpBarRunningvalue`, and then passes
 * the result to `SetDataPlayer1`. `IncreaseXpBarBasedOnValue` then animates the bar through the
 * queue. `SetDataPlayer1` and `SetDataPlayer2` take effect once per enable, because `OnEnable`
 * clears their flags; they fill the labels and start count-up coroutines. Mouse press and release
 * work like the other menus, and DASHBOARD leaves the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ScoreCard : MonoBehaviour {

	#region Public Variable Structures
	/// <summary>
	/// A struct, so each assignment or argument is a copy. The setters change their parameter copy
	/// and then store it.
	/// </summary>
	public struct ScoreCardData
	{
		public string PlayerName;
		public int XP;
		public int XPbar;
		public int XPEarned;
		public int TimeSeconds;
		public int TimeMinutes;
		public int Krystals;
		public int TakeDowns;
		public int GadgetsUsed;
	};
	#endregion

	#region Public Variables
	public GameObject m_Overlay;
	public Camera m_camera;
	public LayerMask layer;

	public GameObject TextObjects;
	public Transform xpBar;
	public TextMesh m_ScoreCardTitle;

	public TextMesh m_PlayerName;
	public TextMesh m_PlayerLevel;
	public TextMesh m_Player_Time;
	public TextMesh m_Player_Krystals;
	public TextMesh m_Player_Takedowns;
	public TextMesh m_Player_GadgetsUsed;
	public TextMesh m_Player_XPEarned;

	public TextMesh m_OpponentName;
	public TextMesh m_OpponentLevel;
	public TextMesh m_Opponent_Time;
	public TextMesh m_Opponent_Krystals;
	public TextMesh m_Opponent_Takedowns;
	public TextMesh m_Opponent_GadgetsUsed;
	public TextMesh m_Opponent_XPEarned;

	public GameObject m_RestartButton;
	public GameObject m_PlayerWinlogo;
	public GameObject m_OpponentWinLogo;
	#endregion

	#region Private Variables
	private Ray ray;
	private RaycastHit hit;
	private Transform _clickedObj = null;
	private InGameDummyUI hudInstance;
	/// <summary>
	/// Level-up logic edits `XP`, `XPbar` and `XPEarned` on this copy in place.
	/// </summary>
	private ScoreCardData Player1Data;
	private bool hasPlayer1dataupdated;
	private ScoreCardData Player2Data;
	private bool hasPlayer2dataupdated;
	/// <summary>
	/// Bar targets in order: one threshold per level gained, then the final partial amount. The
	/// front entry is consumed first.
	/// </summary>
	private List<int> xpBarRunningvalue = new List<int>();
	private bool isXPOneShotvalueInit;
	/// <summary>
	/// Amount the bar currently shows while animating. It grows by 20 per frame and drops to 0 each
	/// time a target is reached.
	/// </summary>
	private int XPTickingValue;
	private int ticker;
	/// <summary>
	/// `CalculateFinalXPBarValue` zeroes `XPEarned` after the first pass, so the earned amount is
	/// kept here and restored when level-up finishes.
	/// </summary>
	private int xpEarnedTotal;
	#endregion

	/// <summary>
	/// Only the first call per enable applies. The player name is always replaced by
	/// `MultiplayerGameManager.playerName`, whatever the caller passed.
	/// </summary>
	public void SetDataPlayer1(ScoreCardData player1Data)
	{
		if(!hasPlayer1dataupdated)
		{			
			player1Data.PlayerName = MultiplayerGameManager.playerName;
			Debug.Log("Scorecard.cs :: SetDataPlayer1..............................................");
			Debug.Log("Krystals : " + player1Data.Krystals);
			Debug.Log("GadgetsUsed : " + player1Data.GadgetsUsed);
			Debug.Log("TakeDowns : " + player1Data.TakeDowns);
			Debug.Log("TimeMinutes : " + player1Data.TimeMinutes);
			Debug.Log("TimeSeconds : " + player1Data.TimeSeconds);
			Debug.Log("XPEarned : " + player1Data.XPEarned);
			Player1Data = player1Data;
			
			m_PlayerName.text = MultiplayerGameManager.playerName;
			// Pads both parts to two digits, so 3 minutes 7 seconds shows "03:07".
			m_Player_Time.text = Player1Data.TimeMinutes.ToString().PadLeft(2,'0') + ":" + player1Data.TimeSeconds.ToString().PadLeft(2,'0');
			StartCoroutine(ScoreTicker(m_Player_Krystals, Player1Data.Krystals));
			StartCoroutine(ScoreTicker(m_Player_Takedowns, Player1Data.TakeDowns));
			StartCoroutine(ScoreTicker(m_Player_GadgetsUsed, Player1Data.GadgetsUsed));
			StartCoroutine(ScoreTicker(m_Player_XPEarned, Player1Data.XPEarned));
			hasPlayer1dataupdated = true;
		}
	}
	/// <summary>
	/// Only the first call per enable applies. Outside PvB, when a connected player exists, the
	/// passed stats are replaced by that participant's stored score, while `XP` keeps the passed
	/// value. In PvB the argument is used as given.
	/// </summary>
	public void SetDataPlayer2(ScoreCardData player2Data)
	{
		if(!hasPlayer2dataupdated)
		{
			Debug.Log( " :: Scorecard :: SetDataPlayer2 :: In function");
			player2Data.PlayerName = MultiplayerGameManager.opponentName;
			Player2Data = player2Data;
			
			m_OpponentName.text = MultiplayerGameManager.opponentName;

			if(GameGlobals.Get().PlayMode != GameGlobals.PlayModes.ePM_PvB && MultiplayerGameManager.Instance != null)
			{
				if(MultiplayerGameManager.Instance.GetConnectedPlayer() != null)
				{
					string participantID = MultiplayerGameManager.Instance.GetConnectedPlayer().ParticipantId;
					ScoreCard.ScoreCardData data = MultiplayerGameManager.Instance.getParticipantScore(participantID);
					Debug.Log(" :: Scorecard :: SetDataPlayer2 :: Updating player 2 data");
					Debug.Log("Krystals : " + data.Krystals);
					Debug.Log("GadgetsUsed : " + data.GadgetsUsed);
					Debug.Log("TakeDowns : " + data.TakeDowns);
					Debug.Log("TimeMinutes : " + data.TimeMinutes);
					Debug.Log("TimeSeconds : " + data.TimeSeconds);
					Debug.Log("XPEarned : " + data.XPEarned);
					
					Player2Data.Krystals = data.Krystals;
					Player2Data.GadgetsUsed = data.GadgetsUsed;
					Player2Data.TakeDowns = data.TakeDowns;
					Player2Data.TimeMinutes = data.TimeMinutes;
					Player2Data.TimeSeconds = data.TimeSeconds;
					Player2Data.XPEarned = data.XPEarned;
					// The player's own XP earned, from the runner: the XP bar spends Player1Data's.
					MultiplayerGameManager.PostScore(GameGlobals.Get().player1Script.m_playerScoreCardData.XPEarned);
				}
				else 
				{
					Debug.LogWarning("::...............Empty participant id or no participant available.");
				}
			}
			// Same mm:ss padding as the player's time.
			m_Opponent_Time.text = Player2Data.TimeMinutes.ToString().PadLeft(2,'0') + ":" + Player2Data.TimeSeconds.ToString().PadLeft(2,'0');

			StartCoroutine(ScoreTicker(m_Opponent_Krystals, Player2Data.Krystals));
			StartCoroutine(ScoreTicker(m_Opponent_Takedowns, Player2Data.TakeDowns));
			StartCoroutine(ScoreTicker(m_Opponent_GadgetsUsed, Player2Data.GadgetsUsed));
			StartCoroutine(ScoreTicker(m_Opponent_XPEarned, Player2Data.XPEarned));
			hasPlayer2dataupdated = true;
		}		
	}
	
	/// <summary>
	/// Unlike `SetDataPlayer2`, there is no once-guard and no PvB check. Stats come only from the
	/// connected participant; without a manager, the stored `Player2Data` is kept and the tickers
	/// count up again from 0.
	/// </summary>
	public void UpdateOpponentData(ScoreCardData player2Data)
	{
		if(MultiplayerGameManager.Instance != null)
		{
			if(MultiplayerGameManager.Instance.GetConnectedPlayer() != null)
			{
				string participantID = MultiplayerGameManager.Instance.GetConnectedPlayer().ParticipantId;
				ScoreCard.ScoreCardData data = MultiplayerGameManager.Instance.getParticipantScore(participantID);
				Debug.Log(" :: Scorecard :: SetDataPlayer2 :: Updating player 2 data");
				Debug.Log("Krystals : " + data.Krystals);
				Debug.Log("GadgetsUsed : " + data.GadgetsUsed);
				Debug.Log("TakeDowns : " + data.TakeDowns);
				Debug.Log("TimeMinutes : " + data.TimeMinutes);
				Debug.Log("TimeSeconds : " + data.TimeSeconds);
				Debug.Log("XPEarned : " + data.XPEarned);
				
				Player2Data.Krystals = data.Krystals;
				Player2Data.GadgetsUsed = data.GadgetsUsed;
				Player2Data.TakeDowns = data.TakeDowns;
				Player2Data.TimeMinutes = data.TimeMinutes;
				Player2Data.TimeSeconds = data.TimeSeconds;
				Player2Data.XPEarned = data.XPEarned;
				MultiplayerGameManager.PostScore(GameGlobals.Get().player1Script.m_playerScoreCardData.XPEarned);
			}
			else 
			{
				Debug.LogWarning("::...............Empty participant id or no participant available.");
			}
		}
		m_Opponent_Time.text = Player2Data.TimeMinutes.ToString().PadLeft(2,'0') + ":" + Player2Data.TimeSeconds.ToString().PadLeft(2,'0');
		StartCoroutine(ScoreTicker(m_Opponent_Krystals, Player2Data.Krystals));
		StartCoroutine(ScoreTicker(m_Opponent_Takedowns, Player2Data.TakeDowns));
		StartCoroutine(ScoreTicker(m_Opponent_GadgetsUsed, Player2Data.GadgetsUsed));
		StartCoroutine(ScoreTicker(m_Opponent_XPEarned, Player2Data.XPEarned));
	}
	                                                    
	// Use this for initialization
	void Start () {
		#region XPBAR FORMAT
		Debug.Log(":: ScoreCard.cs :: Start() :: Play mode : " + GameGlobals.Get().PlayMode);
		BgSoundManager.GetInstance().PlayBG(BgSoundManager.GetInstance().m_Win_DashboardBgMusic_ac, false);
		 
		Color tempOvelayColor = m_Overlay.GetComponent<Renderer>().material.color;
		tempOvelayColor.a = 0.5f;
		m_Overlay.GetComponent<Renderer>().material.color = tempOvelayColor;
		
		foreach(var textObjects in TextObjects.GetComponentsInChildren<TextMesh>())
		{
			textObjects.GetComponent<Renderer>().material.color = Color.white;
		}
		
		float currentXPBarValue = 0;

		// The bar starts at the progress stored before this match. For example, an `XPbar` of 1500
		// at level 0 gives 1500 / 3000 = 0.5 scale.
		XPTickingValue = Player1Data.XPbar;
		currentXPBarValue = ((float)XPTickingValue) / (float)(getCurrentXPlevelValue());

		Vector3 tempScale = xpBar.localScale;
		
		tempScale.x = currentXPBarValue;
		
		xpBar.localScale = tempScale;
		#endregion

		#region Disabling victory banners
		// Both victory banners start hidden.
		m_PlayerWinlogo.SetActive(false);
		m_OpponentWinLogo.SetActive(false);
		#endregion
	}
	
	// Update is called once per frame
	#region XP BAR FORMAT
	void Update () {

		// Runs before input handling, every frame, so level-up and bar animation advance even
		// while buttons are in use.
		CalculateXP_LevelUP();

		#region mouse input functionality
		if(Input.GetKeyDown(KeyCode.Mouse0))
		{
			ray = m_camera.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, layer))
			{
				switch(hit.collider.name)
				{
				case "NEXT":
				case "DASHBOARD":
				case "RESTART":
					// Remembered so a release over another collider on the layer can restore its
					// look.
					_clickedObj = hit.transform;
					if(hit.transform.gameObject.GetComponent<Button>() != null)
					{
						hit.transform.GetComponent<Renderer>().material.mainTexture = hit.transform.gameObject.GetComponent<Button>().m_Active;
						if(hit.transform.gameObject.GetComponentInChildren<TextMesh>()!=null)
						{
							hit.transform.gameObject.GetComponentInChildren<TextMesh>().GetComponent<Renderer>().material.color = Color.white;
						}
					}
					break;                    
				}
			}
		}
		
		else if(Input.GetKeyUp(KeyCode.Mouse0))
		{
			ray = m_camera.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, layer))
			{
				switch(hit.collider.name)
				{
					// NEXT and RESTART do nothing on release beyond the shared look reset after
					// the switch.
					case "NEXT":
						break;
					case "DASHBOARD":
						GameGlobals.Get().loadMainMenu = true;
						GameGlobals.Get().FromGameScorecardToMenu = true;
						PlayerPrefs.SetInt("CurrentCharInUI", 3);
						PlayerPrefs.Save();
						// In PvP the scene is left only when the multiplayer manager exists and is
						// authenticated, and it is cleaned up first. Otherwise the click only
						// resets the button's look.
						if(GameGlobals.Get().PlayMode == GameGlobals.PlayModes.ePM_PvP)
						{
							if(MultiplayerGameManager.Instance != null && MultiplayerGameManager.Authenticated)
							{
								MultiplayerGameManager.Instance.CleanUp();
								Application.LoadLevel("loadScene");
							}
						}
						else
						{
							// Outside PvP, the dashboard screen is requested, assets are unloaded,
							// a GC pass is forced and the music is stopped before the load scene.
							MainMenuScreenSwitcher.gotoScreen = UIHelper.ScreenList.DashBoard;
							GameGlobals.Get().loadMainMenu = true;
							Resources.UnloadUnusedAssets();
							System.GC.Collect();
							BgSoundManager.GetInstance().StopBg();
							Application.LoadLevel("loadScene");
						}
						
						break;
					case "RESTART":
						break;
					default:
						if(_clickedObj != null)
						{
							_clickedObj.transform.GetComponent<Renderer>().material.mainTexture = _clickedObj.transform.gameObject.GetComponent<Button>().m_Normal;
							if(_clickedObj.transform.gameObject.GetComponentInChildren<TextMesh>() != null)
							{
								_clickedObj.transform.gameObject.GetComponentInChildren<TextMesh>().GetComponent<Renderer>().material.color = Color.black;
							}
						}
						break;
				}
				// Restores the normal texture and black text on any hit object that has a
				// `Button`.
				if(hit.transform.gameObject.GetComponent<Button>() != null)
				{
					hit.transform.GetComponent<Renderer>().material.mainTexture = hit.transform.gameObject.GetComponent<Button>().m_Normal;
					if(hit.transform.gameObject.GetComponentInChildren<TextMesh>() != null)
					{
						hit.transform.gameObject.GetComponentInChildren<TextMesh>().GetComponent<Renderer>().material.color = Color.black;
					}
				}
			}
		}
		#endregion                                         
		
	}
	#endregion

	void OnEnable()
	{
		// Hides the restart button and the first object tagged TAG_HUD. Clearing both flags lets
		// the next `SetDataPlayer1` and `SetDataPlayer2` calls apply.
		m_RestartButton.SetActive(false);
		if (GameObject.FindGameObjectWithTag("TAG_HUD") != null)
			GameObject.FindGameObjectWithTag("TAG_HUD").SetActive(false);

		hasPlayer1dataupdated = false;
		hasPlayer2dataupdated = false;

	}

	#region SCORE TICK COROUTINE

	/// <summary>
	/// Counts a label up by 20 per step and clamps at the target. For example, 45 shows 20, 40, 45.
	/// A target of 0 or below is shown at once. The wait is a tenth of the last frame's time, so in
	/// practice it steps about once per frame.
	/// </summary>
	IEnumerator ScoreTicker(TextMesh ms, int number)
	{
		int currentScore = 0;
		bool tickerComplete = false;
		while(!tickerComplete)
		{
			if(currentScore < number)
				currentScore += 20;
			
			if(currentScore > number)
				currentScore = number;

			ms.text = currentScore.ToString();
			if(currentScore == number)
			{
				tickerComplete = true;
			}
			yield return new WaitForSeconds(Time.deltaTime/10);
		}
	}

	#endregion

	#region XPBAR FORMAT
	/// <summary>
	/// Adds the earned XP to the bar once, then zeroes it, so later passes only carry the leftover.
	/// For example, `XPbar` 2500 plus `XPEarned` 4000 gives 6500.
	/// </summary>
	private int CalculateFinalXPBarValue()
	{
		int totalTemp = 0;
		totalTemp = Player1Data.XPbar + Player1Data.XPEarned;
		xpEarnedTotal += Player1Data.XPEarned;
		Player1Data.XPEarned = 0;
		return totalTemp;
	}
	
	/// <summary>
	/// The threshold is 3000 × 1.07^XP, truncated: level 0 gives 3000, level 1 gives 3210 and level
	/// 2 gives 3434. A negative XP skips the loop and gives 3000.
	/// </summary>
	private int getCurrentXPlevelValue()
	{		
		float thresholdValue = 3000;
		float differenceFactor = 1.07f;
		
		int tempLevelValue = Player1Data.XP;
		for(int i = 0; i < tempLevelValue; i++)
		{
			thresholdValue *= differenceFactor;
		}
		return (int)thresholdValue;
	}
	
	/// <summary>
	/// One pass per frame until finished. Trace: XP 0, bar 2500, earned 4000. Pass one: 6500 ≥
	/// 3000, so 3000 is queued, XP becomes 1 and the bar becomes 3500. Pass two: 3500 ≥ 3210, so
	/// 3210 is queued, XP becomes 2 and the bar becomes 290. Pass three: 290 &lt; 3434, so 290 is
	/// stored, `XPEarned` is restored to 4000, the data is applied and 290 is queued. The queue
	/// ends as [3000, 3210, 290].
	/// </summary>
	private void CalculateXP_LevelUP()
	{
		if(!isXPOneShotvalueInit)
		{
			int finalXPBarValue = getCurrentXPlevelValue();
			int totalXPBarValue = CalculateFinalXPBarValue();
			if(totalXPBarValue >= finalXPBarValue)
			{
				xpBarRunningvalue.Add(finalXPBarValue);
				Player1Data.XP +=1;
				int tempLeftoverValue = totalXPBarValue - finalXPBarValue;
				Player1Data.XPbar = tempLeftoverValue;
			}
			else
			{
				Player1Data.XPbar = totalXPBarValue;
				Player1Data.XPEarned = xpEarnedTotal;
				SetDataPlayer1(Player1Data);
				xpBarRunningvalue.Add(totalXPBarValue);
				isXPOneShotvalueInit = true;
				ticker = 0;
			}
		}
		IncreaseXpBarBasedOnValue();
		
		m_PlayerLevel.text = Player1Data.XP.ToString().PadLeft(2,'0');
		m_OpponentLevel.text = Player2Data.XP.ToString().PadLeft(2,'0');
	}
	
	/// <summary>
	/// Does nothing until level-up is finished. While more than one target remains, the bar shows
	/// progress against the front threshold. For the last entry it divides by the new level's
	/// threshold, so in the trace 290 ends near 290 / 3434 ≈ 0.08. Reaching a target pops it and
	/// restarts the count from 0.
	/// </summary>
	private void IncreaseXpBarBasedOnValue()
	{
		if(xpBarRunningvalue.Count > 0 && isXPOneShotvalueInit)
		{
			if(xpBarRunningvalue[0] > XPTickingValue)
			{
				float tempCurrentXPBarValue = 0;
				if(xpBarRunningvalue.Count > 1)
				{
					tempCurrentXPBarValue = ((float)XPTickingValue) / (float)(xpBarRunningvalue[0]);
				}
				else
				{
					int tempXPLevelValue = getCurrentXPlevelValue();
					tempCurrentXPBarValue = ((float)XPTickingValue) / (float) (tempXPLevelValue);
				}
				XPTickingValue += 20;
				Vector3 tempScale = xpBar.localScale;
				
				tempScale.x = tempCurrentXPBarValue;
				
				xpBar.localScale = tempScale;
			}
			else
			{
				xpBarRunningvalue.RemoveAt(0);
				XPTickingValue = 0;
				if(xpBarRunningvalue.Count > 0)
				{
					// Counts the levels passed during the animation.
					ticker++;
					m_PlayerLevel.text = ticker.ToString();
				}
			}
		}
	}
	#endregion

	void OnDisable()
	{
	}
}
