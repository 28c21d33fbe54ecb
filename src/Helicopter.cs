using UnityEngine;

/// <summary>
/// The chopper of the chase level: after its intro it escapes, and the hero has m_TimeToEscape
/// seconds to reach the climax; when the time runs out the chopper has escaped.
/// </summary>
public class Helicopter : MonoBehaviour
{
	public enum HelicopterBehaviour
	{
		START,
		ESCAPE,
		POST_CLIMAX,
		HELI_ESCAPED,
	}

	public float m_TimeToEscape = 120.0f;

	private HelicopterBehaviour m_State = HelicopterBehaviour.START;
	private float m_TimeRemaining;

	void Start()
	{
		m_TimeRemaining = m_TimeToEscape;
	}

	void Update()
	{
		if (m_State != HelicopterBehaviour.ESCAPE)
		{
			return;
		}
		m_TimeRemaining -= Time.deltaTime;
		if (m_TimeRemaining <= 0.0f)
		{
			m_TimeRemaining = 0.0f;
			m_State = HelicopterBehaviour.HELI_ESCAPED;
			CutSceneManager.Get().ChopperEscaped();
		}
	}

	public HelicopterBehaviour HelicopterState
	{
		get { return m_State; }
		set { m_State = value; }
	}

	public void StopAnimation()
	{
		if (GetComponent<Animation>() != null)
		{
			GetComponent<Animation>().Stop();
		}
	}

	public void PauseCopterAudio(bool pause)
	{
		AudioSource audioSource = GetComponent<AudioSource>();
		if (audioSource == null)
		{
			return;
		}
		if (pause)
		{
			audioSource.Pause();
		}
		else
		{
			audioSource.Play();
		}
	}

	public bool IsCopterAway()
	{
		return m_State == HelicopterBehaviour.ESCAPE;
	}

	public float GetTimeRemaining()
	{
		return m_TimeRemaining;
	}
}
