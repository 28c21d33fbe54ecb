using UnityEngine;

/// <summary>
/// Moves between two points by easing a fraction of the remaining distance each frame, so it slows
/// near each end.
/// </summary>
public class MovePlatform : MonoBehaviour 
{
	// From which point platform need to move
	public Transform m_StartPoint;

	// At which point platform need to move to
	public Transform m_EndPoint;

	// To detect which direction platform need to move
	private bool m_movingTowardsEnd;


	// Use this for initialization
	void Start () 
	{
		// Initially platform need to move towards the end point
		m_movingTowardsEnd = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Move platform towards end point
		if( m_movingTowardsEnd == true )
			this.transform.position = Vector3.Lerp( this.transform.position, m_EndPoint.position, Time.deltaTime );
		else
			this.transform.position = Vector3.Lerp( this.transform.position, m_StartPoint.position, Time.deltaTime );

		// Stop moving when target is few units away from the end point, and make the direction to move towards start point
		if( Mathf.Abs(Vector3.Distance( this.transform.position, m_EndPoint.position )) < 0.1f )
		{
			// The 0.1 threshold is needed because Lerp toward a target only approaches it and may
			// never reach it exactly.
			m_movingTowardsEnd = false;
		}
		// Stop moving when target is few units away from the start point, and make the direction to move towards end point
		else if( Mathf.Abs(Vector3.Distance( this.transform.position, m_StartPoint.position )) < 0.1f )
		{
			// Checked only when not near the end point, so if both points lie within 0.1 the end
			// check wins.
			m_movingTowardsEnd = true;
		}
	}
}
