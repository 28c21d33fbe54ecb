using UnityEngine;

/// <summary>
/// What the touch is doing to the HUD this frame.
/// </summary>
public enum InputState
{
	eIS_None,
	eIS_Held,
	eIS_Released
}

/// <summary>
/// How a touch is matched to a HUD element: by a raycast on the elements' colliders.
/// </summary>
public enum InputMethod
{
	eIM_Accuracy
}

/// <summary>
/// Tells which HUD element the touch holds or has just let go. A press on an element makes it the
/// ActiveGameObject in eIS_Held; letting go reports eIS_Released for one frame and leaves the element
/// as InActiveGameObject, the last one pressed, whose pressed look InputHandler resets.
/// </summary>
public class UIInputHandler : MonoBehaviour
{
	/// <summary>
	/// The camera the HUD is seen through: this object's own, else the main camera.
	/// </summary>
	public Camera m_Camera;

	private InputMethod m_InputMethod = InputMethod.eIM_Accuracy;
	private InputState m_InputState = InputState.eIS_None;
	private GameObject m_ActiveGameObject;
	private GameObject m_InActiveGameObject;
	private RaycastHit hit;

	public InputMethod SetInputMethod
	{
		set { m_InputMethod = value; }
	}

	public InputState CurrentInputState
	{
		get { return m_InputState; }
		set { m_InputState = value; }
	}

	public GameObject ActiveGameObject
	{
		get { return m_ActiveGameObject; }
	}

	public GameObject InActiveGameObject
	{
		get { return m_InActiveGameObject; }
	}

	void Update()
	{
		if (m_Camera == null)
		{
			m_Camera = GetComponent<Camera>() != null ? GetComponent<Camera>() : Camera.main;
		}

		if (m_InputState == InputState.eIS_Released)
		{
			m_InputState = InputState.eIS_None;
		}

		if (Input.GetMouseButtonDown(0))
		{
			if (Physics.Raycast(m_Camera.ScreenPointToRay(Input.mousePosition), out hit))
			{
				m_ActiveGameObject = hit.collider.gameObject;
				m_InputState = InputState.eIS_Held;
			}
		}
		else if (Input.GetMouseButtonUp(0) && m_InputState == InputState.eIS_Held)
		{
			m_InputState = InputState.eIS_Released;
			m_InActiveGameObject = m_ActiveGameObject;
		}
	}
}
