using UnityEngine;

/// <summary>
/// The runner's reward pop-up, e.g. "OVERTAKE +30 XP". It stays up for m_DisplayTime seconds, and
/// m_IsGratificationActive tells Player to wait with the score card until it is gone.
/// </summary>
public class PlayerGratification : MonoBehaviour
{
	public TextMesh m_GratificationText;
	public float m_DisplayTime = 1.5f;
	public bool m_IsGratificationActive;

	private float m_TimeLeft;

	private void Start()
	{
		if (m_GratificationText != null && !m_IsGratificationActive)
		{
			m_GratificationText.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// A new event replaces the one shown. isBonus is accepted as the callers pass it.
	/// </summary>
	public void CallGratifyEvent(string eventName, int xp, bool isBonus)
	{
		m_IsGratificationActive = true;
		m_TimeLeft = m_DisplayTime;
		if (m_GratificationText != null)
		{
			m_GratificationText.text = eventName + " +" + xp + " XP";
			m_GratificationText.gameObject.SetActive(true);
		}
	}

	private void Update()
	{
		if (!m_IsGratificationActive)
		{
			return;
		}
		m_TimeLeft -= Time.deltaTime;
		if (m_TimeLeft <= 0.0f)
		{
			m_IsGratificationActive = false;
			if (m_GratificationText != null)
			{
				m_GratificationText.gameObject.SetActive(false);
			}
		}
	}
}
