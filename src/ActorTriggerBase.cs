using UnityEngine;

/// <summary>
/// A hitbox (trigger collider) of an Actor: it belongs to the nearest Actor above it unless one is
/// set in the inspector, and starts with the enabled state of m_DefaultEnabled.
/// </summary>
public class ActorTriggerBase : MonoBehaviour
{
	public Actor m_ParentActorAttachedTo;
	public bool m_DefaultEnabled;

	private bool m_Enabled;

	protected virtual void Awake()
	{
		Transform parent = transform;
		while (m_ParentActorAttachedTo == null && parent != null)
		{
			m_ParentActorAttachedTo = parent.GetComponent<Actor>();
			parent = parent.parent;
		}
	}

	protected virtual void Start()
	{
		m_Enabled = m_DefaultEnabled;
	}

	protected virtual void Update()
	{
	}

	public bool Enabled
	{
		get { return m_Enabled; }
		set { m_Enabled = value; }
	}
}
