using UnityEngine;

public enum OverlayPhase
{
	eOS_Hidden,
	eOS_FadeIn,
	eOS_FadeOut
}

/// <summary>
/// The overlay shown over the HUD while the player is frozen. FadeIn brings it up, FadeOut takes
/// it down over the given time and then deactivates it; the phase stays eOS_FadeOut until the next
/// FadeIn. Instance stays valid while the object is inactive.
/// </summary>
public class HUD_OverlaySize : MonoBehaviour
{
	private static HUD_OverlaySize m_Instance = null;

	private OverlayPhase m_Phase = OverlayPhase.eOS_Hidden;
	private float m_FadeTime;
	private float m_FadeTimeLeft;

	public static HUD_OverlaySize Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = FindObjectOfType(typeof(HUD_OverlaySize)) as HUD_OverlaySize;
			}
			return m_Instance;
		}
	}

	public OverlayPhase phase
	{
		get { return m_Phase; }
	}

	private void Awake()
	{
		m_Instance = this;
	}

	public void FadeIn(float time)
	{
		StartFade(OverlayPhase.eOS_FadeIn, time);
	}

	public void FadeOut(float time)
	{
		StartFade(OverlayPhase.eOS_FadeOut, time);
	}

	private void StartFade(OverlayPhase fadePhase, float time)
	{
		m_Phase = fadePhase;
		m_FadeTime = (time > 0.0f) ? time : 0.0001f;
		m_FadeTimeLeft = m_FadeTime;
	}

	private void Update()
	{
		if (m_Phase == OverlayPhase.eOS_Hidden)
		{
			return;
		}
		if (m_FadeTimeLeft > 0.0f)
		{
			m_FadeTimeLeft -= Time.deltaTime;
			float done = Mathf.Clamp01(1.0f - m_FadeTimeLeft / m_FadeTime);
			SetAlpha((m_Phase == OverlayPhase.eOS_FadeIn) ? done : 1.0f - done);
		}
		else if (m_Phase == OverlayPhase.eOS_FadeOut)
		{
			gameObject.SetActive(false);
		}
	}

	private void SetAlpha(float alpha)
	{
		Renderer overlayRenderer = GetComponent<Renderer>();
		if (overlayRenderer != null)
		{
			Color color = overlayRenderer.material.color;
			color.a = alpha;
			overlayRenderer.material.color = color;
		}
	}
}
