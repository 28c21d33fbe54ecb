using UnityEngine;

/// <summary>
/// The component on each 3-D menu button. UIManager and UIInputManager swap its two textures on
/// press and release; a toggled button keeps the pressed look, and an inactive one takes no press.
/// </summary>
public class Button : MonoBehaviour
{
	public Texture m_Normal;
	public Texture m_Active;
	/// <summary>
	/// A button with no highlight keeps its texture and text colour when pressed.
	/// </summary>
	public bool m_noHighlight;
	/// <summary>
	/// The text stays white after release instead of going back to black.
	/// </summary>
	public bool m_TextColorWhite;

	private bool m_IsTogled;
	private bool m_IsActive = true;

	/// <summary>
	/// Release puts the normal texture back before the screen's OnClick runs, so setting the toggle
	/// puts the pressed texture on again.
	/// </summary>
	public bool IsTogled
	{
		get { return m_IsTogled; }
		set
		{
			m_IsTogled = value;
			if (GetComponent<Renderer>() != null && !m_noHighlight)
			{
				GetComponent<Renderer>().material.mainTexture = m_IsTogled ? m_Active : m_Normal;
			}
		}
	}

	/// <summary>
	/// The press is found by a raycast on the colliders, so an inactive button turns its collider
	/// off.
	/// </summary>
	public bool IsActive
	{
		get { return m_IsActive; }
		set
		{
			m_IsActive = value;
			if (GetComponent<Collider>() != null)
			{
				GetComponent<Collider>().enabled = m_IsActive;
			}
		}
	}
}
