using UnityEngine;

/// <summary>
/// A fixed number of count-down timers, advanced by Update. A timer never started, reset or run
/// out counts as ended.
/// </summary>
public class SimpleTimerArray
{
	private float[] m_TimeLeft;
	private bool[] m_Paused;
	private bool[] m_Started;

	public SimpleTimerArray(uint count)
	{
		m_TimeLeft = new float[count];
		m_Paused = new bool[count];
		m_Started = new bool[count];
	}

	public void StartTimer(uint index, float time)
	{
		m_TimeLeft[index] = time;
		m_Paused[index] = false;
		m_Started[index] = true;
	}

	public bool IsTimeEnded(uint index)
	{
		return m_TimeLeft[index] <= 0.0f;
	}

	/// <summary>
	/// Started and not reset since, also once its time has run out: PlayerSP asks for a running
	/// timer whose time has ended.
	/// </summary>
	public bool IsTimerRunning(uint index)
	{
		return m_Started[index];
	}

	public float GetTimeLeft(uint index)
	{
		return (m_TimeLeft[index] > 0.0f) ? m_TimeLeft[index] : 0.0f;
	}

	public void ResetTimer(uint index)
	{
		m_TimeLeft[index] = 0.0f;
		m_Paused[index] = false;
		m_Started[index] = false;
	}

	public void ResetAllTimers()
	{
		for (uint i = 0; i < m_TimeLeft.Length; ++i)
		{
			ResetTimer(i);
		}
	}

	public void PauseTimer(uint index)
	{
		m_Paused[index] = true;
	}

	public void ResumeTimer(uint index)
	{
		m_Paused[index] = false;
	}

	public void Update(float deltaTime)
	{
		for (int i = 0; i < m_TimeLeft.Length; ++i)
		{
			if (!m_Paused[i] && m_TimeLeft[i] > 0.0f)
			{
				m_TimeLeft[i] -= deltaTime;
			}
		}
	}
}
