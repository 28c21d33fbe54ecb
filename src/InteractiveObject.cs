using UnityEngine;
using System.Collections.Generic;

// This class defines how we interact with objects - the simplest interaction is to collide with
// an object
public abstract class InteractiveObject : MonoBehaviour
{
	// What are the actors that we will interact with it.
	public Actor[] 	m_ActorsToInteract;
	
	// Indicates if this interactive object is enabled
	private bool	m_Enabled;

	private List<Actor> m_ActorsToInteractList = new List<Actor>();
	
	protected virtual void Awake()
	{
		// prepare the list for faster testing.
		for (int i = 0; i < m_ActorsToInteract.Length; i++)
		{
			m_ActorsToInteractList.Add (m_ActorsToInteract[i]);
		}
	}
	
	protected virtual void Start()
	{
		// Enabled only turns true in Start, so triggers before that are ignored.
		m_Enabled = true;
	}

	protected virtual void OnTriggerEnter(Collider other)
	{
		if (Enabled)
		{
			// Colliders with no Actor on their own object are ignored.
			Actor actor = other.GetComponent<Actor>();
			if (actor != null)
			{
				// Only actors listed in m_ActorsToInteract get the callback; other actors pass
				// through with no reaction.
				if (m_ActorsToInteractList.Contains(actor))
				{
					actor.OnInteractingObject(this);
				}
			}
		}
	}
	
	// Update is called once per frame
	protected abstract void Update();
	
	// Enabled - get/set the variable.
	public bool Enabled
	{
		get { return m_Enabled; } 
		set { m_Enabled = value; }
	}
}
