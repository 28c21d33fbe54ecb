using UnityEngine;

/// <summary>
/// Ends the race on screen: the first finisher sets anyone_won_already, ShowScoreCard shows the
/// ScoreCard once with the outcome as its title, and UpdateScorecard fills it with the data of the
/// player with the given tag. Data given before the card shows is filled in when it shows.
/// </summary>
public class WinLoose : MonoBehaviour
{
	public bool anyone_won_already;
	/// <summary>
	/// The race scene's score card; without one the prefab "ScoreCard" is loaded.
	/// </summary>
	public ScoreCard m_ScoreCard;

	private static WinLoose m_Instance;
	private bool m_IsShown;
	private bool m_Player1Pending;
	private bool m_Player2Pending;
	private bool m_Player2Set;
	private ScoreCard.ScoreCardData m_OpponentScore;

	public static WinLoose GetInstance()
	{
		if (m_Instance == null)
		{
			m_Instance = FindObjectOfType(typeof(WinLoose)) as WinLoose;
		}
		if (m_Instance == null)
		{
			m_Instance = new GameObject("WinLoose").AddComponent<WinLoose>();
		}
		return m_Instance;
	}

	void Awake()
	{
		m_Instance = this;
	}

	/// <summary>
	/// status is SUCCESS, FAILED, DRAW or DISCONNECTED. The players call this every frame of their
	/// outro, so only the first call counts.
	/// </summary>
	public void ShowScoreCard(string status)
	{
		if (m_IsShown)
		{
			return;
		}
		m_IsShown = true;

		if (m_ScoreCard == null)
		{
			GameObject card = Instantiate(Resources.Load("ScoreCard", typeof(GameObject))) as GameObject;
			m_ScoreCard = card.GetComponent<ScoreCard>();
		}
		m_ScoreCard.gameObject.SetActive(true);
		m_ScoreCard.m_ScoreCardTitle.text = status;

		if (m_Player1Pending)
		{
			UpdateScorecard("Player_1");
		}
		if (m_Player2Pending)
		{
			UpdateScorecard("Player_2");
		}
	}

	/// <summary>
	/// Player_1 is the local player; any other tag (Player_2, the bot, or P2_Ghost, the online
	/// opponent) is the opponent. The opponent's side is refilled only when the score received from
	/// the online opponent changes.
	/// </summary>
	public void UpdateScorecard(string tag)
	{
		bool isPlayer1 = tag.Contains("Player_1");
		if (!m_IsShown)
		{
			m_Player1Pending |= isPlayer1;
			m_Player2Pending |= !isPlayer1;
			return;
		}

		if (isPlayer1)
		{
			m_ScoreCard.SetDataPlayer1(GameGlobals.Get().player1Script.m_playerScoreCardData);
		}
		else if (!m_Player2Set)
		{
			m_Player2Set = true;
			m_OpponentScore = OpponentScore();
			m_ScoreCard.SetDataPlayer2(GameGlobals.Get().player2Script.m_playerScoreCardData);
		}
		else if (!OpponentScore().Equals(m_OpponentScore))
		{
			m_OpponentScore = OpponentScore();
			m_ScoreCard.UpdateOpponentData(GameGlobals.Get().player2Script.m_playerScoreCardData);
		}
	}

	private ScoreCard.ScoreCardData OpponentScore()
	{
		if (MultiplayerGameManager.Instance != null && MultiplayerGameManager.Instance.GetConnectedPlayer() != null)
		{
			return MultiplayerGameManager.Instance.getParticipantScore(MultiplayerGameManager.Instance.GetConnectedPlayer().ParticipantId);
		}
		return m_OpponentScore;
	}
}
