using UnityEngine;

/// <summary>
/// Slows the game's time for a while (real seconds), and tells whether the game is paused (time
/// stopped, as the pause menu does).
/// </summary>
public class SlowMotionManager : MonoBehaviour
{
	private static SlowMotionManager m_SlowMotionManager = null;

	public float m_SlowMotionDuration = 1.0f;

	private bool m_InSlowMotion;
	private float m_SlowMotionTimeScale = 1.0f;
	private float m_SlowMotionEndTime;

	public static SlowMotionManager Get()
	{
		if (m_SlowMotionManager == null)
		{
			m_SlowMotionManager = new GameObject("SlowMotionManager").AddComponent<SlowMotionManager>();
		}
		return m_SlowMotionManager;
	}

	void Update()
	{
		if (m_InSlowMotion && !IsGamePaused() && Time.realtimeSinceStartup >= m_SlowMotionEndTime)
		{
			m_InSlowMotion = false;
			Time.timeScale = 1.0f;
		}
	}

	void OnDestroy()
	{
		if (m_InSlowMotion)
		{
			Time.timeScale = 1.0f;
		}
	}

	public bool IsInSlowMotion()
	{
		return m_InSlowMotion;
	}

	public void StartSlowMotion(float timeScale)
	{
		m_InSlowMotion = true;
		m_SlowMotionTimeScale = timeScale;
		m_SlowMotionEndTime = Time.realtimeSinceStartup + m_SlowMotionDuration;
		Time.timeScale = timeScale;
	}

	public bool IsGamePaused()
	{
		return Time.timeScale == 0.0f;
	}

	public void UnPause()
	{
		Time.timeScale = m_InSlowMotion ? m_SlowMotionTimeScale : 1.0f;
	}
}
