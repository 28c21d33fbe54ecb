using UnityEngine;

/// <summary>
/// Makes the character's renderer flash in the blink colour for a while, as when it is hit.
/// </summary>
public class characterBlink : MonoBehaviour
{
	public enum BlinkType
	{
		eCB_BlinkSlow,
	}

	public Color m_BlinkColor = Color.red;
	public float m_BlinkDuration = 0.6f;
	public float m_SlowBlinkInterval = 0.15f;

	private Renderer m_Renderer;
	private Color m_NormalColor;
	private float m_BlinkTimeLeft;

	void Start()
	{
		m_Renderer = GetComponent<Renderer>();
		if (m_Renderer != null)
		{
			m_NormalColor = m_Renderer.material.color;
		}
	}

	public void Blink(BlinkType type)
	{
		m_BlinkTimeLeft = m_BlinkDuration;
	}

	void Update()
	{
		if (m_Renderer == null || m_BlinkTimeLeft <= 0.0f)
		{
			return;
		}
		m_BlinkTimeLeft -= Time.deltaTime;
		bool blinkOn = m_BlinkTimeLeft > 0.0f && (int)(m_BlinkTimeLeft / m_SlowBlinkInterval) % 2 == 0;
		m_Renderer.material.color = blinkOn ? m_BlinkColor : m_NormalColor;
	}
}
