using UnityEngine;

/// <summary>
/// The menu's loading overlay. It hides itself after m_AutoDisableTime seconds unless AutoDisable
/// was cleared before it was shown, as DashBoard does when it waits for an invitation; hiding it
/// sets AutoDisable again for the next time.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
	public bool AutoDisable = true;
	public float m_AutoDisableTime = 5.0f;

	private float m_ShownTime;

	void OnEnable()
	{
		m_ShownTime = 0.0f;
	}

	void Update()
	{
		m_ShownTime += Time.deltaTime;
		if (AutoDisable && m_ShownTime >= m_AutoDisableTime)
		{
			gameObject.SetActive(false);
		}
	}

	void OnDisable()
	{
		AutoDisable = true;
	}
}
