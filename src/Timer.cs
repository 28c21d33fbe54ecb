using UnityEngine;

/// <summary>
/// The race's start countdown, on the prefab "Timer". It counts down from m_CountDownTime once
/// BeginTimer (both players ready) or forceBeginTimer (the objective screen is done) is set, then
/// sets raceStart. seconds is the number to show, 0 meaning GO, and alpha fades it out within each
/// second.
/// </summary>
public class Timer : MonoBehaviour
{
	public bool raceStart;
	public bool BeginTimer;
	public bool forceBeginTimer;

	public float m_CountDownTime = 3.0f;
	public int seconds;
	public float alpha = 1.0f;

	private float m_TimeLeft;
	private bool m_ShowWaitingMessage;

	void Start()
	{
		m_TimeLeft = m_CountDownTime;
		seconds = Mathf.CeilToInt(m_TimeLeft);
	}

	/// <summary>
	/// Example with 3 seconds: 3, 2 and 1 each show for a second, then raceStart is set and GO (0)
	/// fades out over one more second.
	/// </summary>
	void Update()
	{
		if (!BeginTimer && !forceBeginTimer)
		{
			return;
		}

		m_TimeLeft -= Time.deltaTime;
		if (m_TimeLeft > 0.0f)
		{
			seconds = Mathf.CeilToInt(m_TimeLeft);
			alpha = m_TimeLeft % 1.0f;
		}
		else
		{
			seconds = 0;
			alpha = Mathf.Clamp01(1.0f + m_TimeLeft);
			if (!raceStart)
			{
				raceStart = true;
				m_ShowWaitingMessage = false;
			}
		}
	}

	/// <summary>
	/// Called by the player every frame while it waits in the intro for the other player.
	/// </summary>
	public void DisplayWaitingForPlayerMessage()
	{
		m_ShowWaitingMessage = true;
	}

	public void Disable_WaitingForPlayerMessage()
	{
		m_ShowWaitingMessage = false;
	}

	void OnGUI()
	{
		if (m_ShowWaitingMessage)
		{
			GUI.Label(GUIHelper.screenRect(new Rect(0.3f, 0.45f, 0.4f, 0.1f), true), "WAITING FOR OTHER PLAYER");
		}
	}
}
