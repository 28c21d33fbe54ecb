/*
 * Scrolls a vertical list of 3D child objects by dragging with the mouse, with momentum. Start
 * stacks the children downward from m_Size above the container. Update adds mouse drag to
 * m_Velocity, and MoveElements shifts the container by that velocity each frame. MoveElements
 * fades out and disables the collider of any child outside the band center ± m_Size, and eases the
 * list back when it runs past either end.
 */
using UnityEngine;

public class ScrollList_3D : MonoBehaviour {

	public GameObject m_objToScroll;

	public float m_Size;
	public float m_Speed;

	public bool isVertical;

	public Transform center;
	
	float m_Velocity;						// Current velocity
	Vector3 m_InitialPos;
	Vector3 m_EndListPos;

	bool isEndOfList = false;


	// Use this for initialization
	void Start () {
		m_InitialPos = m_objToScroll.transform.position;
		// Placement begins m_Size above the container. Each child then steps down by 1.5 times its
		// own localScale.y, so a child of height 2 moves the next one down by 3.
		Vector3 pos = m_objToScroll.transform.position + new Vector3(0, m_Size, 0);
		Transform[] childrens = m_objToScroll.GetComponentsInChildren<Transform>();
		foreach (Transform child in childrens)
		{
			if(child.gameObject.GetInstanceID() != m_objToScroll.GetInstanceID())
			{
				child.position = pos;
				pos.y -= child.localScale.y + child.localScale.y/2;
			}
			else
			{
				Debug.Log("GameObject: " + m_objToScroll.name + " Doesn't have any chidern");
			}
			
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetMouseButton(0))
		{
			// Velocity only grows while the button is held and is not reset on release, so the
			// list keeps coasting until one of the end checks below damps it.
			m_Velocity += m_Speed*Input.GetAxis("Mouse Y");					// Move the velocity in direction of force
		}

		MoveElements();
	}
	void MoveElements()
	{
		m_objToScroll.transform.position = m_objToScroll.transform.position + new Vector3(0, m_Velocity, 0);				// Move the wheel in direction of velocity

		for (int i=0; i < m_objToScroll.transform.childCount; i++)
		{
			Transform child = m_objToScroll.transform.GetChild(i);
			float childHeight = child.position.y;
			float topAxisHeight = center.position.y + m_Size;
			float bottomAxisHeight =center.position.y - m_Size;

			if((childHeight > topAxisHeight) || (childHeight < bottomAxisHeight))
			{
				// The collider's enabled state also marks whether the fade-out was already
				// started, so each crossing of the band edge starts only one 0.1 second fade
				// tween.
				if(child.GetComponent<Collider>().enabled)
				{
					iTween.FadeTo(child.gameObject, 0f, 0.1f);
					child.GetComponent<Collider>().enabled = false;
				}
			}
			else
			{
				if(!child.GetComponent<Collider>().enabled)
				{
					iTween.FadeTo(child.gameObject, 1f, 0.1f);
					child.GetComponent<Collider>().enabled = true;
				}
			}

			// When the first child has dropped below the top edge, the list has been pulled past
			// its start. Velocity loses 20% per frame (1 → 0.8 → 0.64) and the container eases
			// back toward its starting position.
			if(i == 0 && childHeight < (topAxisHeight))
			{
				m_Velocity = Mathf.Lerp(m_Velocity, 0, 0.2f);						// Simulate drag by decelerating the wheel
				m_objToScroll.transform.position = Vector3.Lerp(m_objToScroll.transform.position, m_InitialPos, 0.2f);
			}
			else if((i + 1) == m_objToScroll.transform.childCount && childHeight > (bottomAxisHeight))
			{
				// The first frame the last child rises above the bottom edge fixes m_EndListPos.
				// isEndOfList is never cleared, so later overshoots return to that same position.
				if(!isEndOfList)
				{
					m_EndListPos = m_objToScroll.transform.position;
					isEndOfList = true;
				}
				m_Velocity = Mathf.Lerp(m_Velocity, 0, 0.2f);						// Simulate drag by decelerating the wheel
				m_objToScroll.transform.position = Vector3.Lerp(m_objToScroll.transform.position, m_EndListPos, 0.2f);
			}
		}
	}

	void OnDrawGizmos()
	{
		// Draws the band center ± m_Size in the editor, showing where children stay visible.
		Gizmos.DrawLine(center.position, center.position + new Vector3(0, m_Size, 0));
		Gizmos.DrawLine(center.position, center.position - new Vector3(0, m_Size, 0));
		
	}
}
