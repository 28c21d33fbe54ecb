using UnityEngine;

/// <summary>
/// The menu's exit overlay. While it shows, UIInputManager takes no press, so it reads its own YES
/// and NO buttons; the screens with IMGUI text fields hide them while m_ShowHack is set.
/// </summary>
public class ExitScreen : MonoBehaviour
{
	public Camera m_Camera;
	public bool m_ShowHack;

	private static ExitScreen m_Instance;
	private Ray ray;
	private RaycastHit hit;

	/// <summary>
	/// The overlay starts inactive and so never wakes; GameGlobals finds it under the screens when
	/// the menu loads.
	/// </summary>
	public static ExitScreen Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = GameGlobals.Get().ExitScreenRef;
			}
			return m_Instance;
		}
	}

	void Awake()
	{
		m_Instance = this;
	}

	void OnEnable()
	{
		m_ShowHack = true;
	}

	void OnDisable()
	{
		m_ShowHack = false;
	}

	void Update()
	{
		if (m_Camera == null)
		{
			m_Camera = UIHelper.Instance.UICam;
		}

		if (Input.GetKeyUp(KeyCode.Mouse0))
		{
			ray = m_Camera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, Mathf.Infinity))
			{
				if (hit.collider.name == "YES")
				{
					Application.Quit();
				}
				else if (hit.collider.name == "NO")
				{
					gameObject.SetActive(false);
				}
			}
		}
	}
}
