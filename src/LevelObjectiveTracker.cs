using UnityEngine;

/// <summary>
/// Shows the level's current objective at the top of the screen for a while.
/// </summary>
public class LevelObjectiveTracker : MonoBehaviour
{
	private static LevelObjectiveTracker m_LevelObjectiveTracker = null;

	private string m_Objective = string.Empty;
	private float m_TimeLeft;

	public static LevelObjectiveTracker Get()
	{
		if (m_LevelObjectiveTracker == null)
		{
			m_LevelObjectiveTracker = new GameObject("LevelObjectiveTracker").AddComponent<LevelObjectiveTracker>();
		}
		return m_LevelObjectiveTracker;
	}

	public void ShowObjective(string objective, float duration)
	{
		m_Objective = objective;
		m_TimeLeft = duration;
	}

	void Update()
	{
		m_TimeLeft -= Time.deltaTime;
	}

	void OnGUI()
	{
		if (m_TimeLeft > 0.0f)
		{
			GUI.Label(new Rect(0.0f, 10.0f, Screen.width, 40.0f), m_Objective);
		}
	}
}
