// Stand-in for the SwipeControlY carousel script (outside code, absent here): SwipeControl along the
// screen's vertical axis.
using UnityEngine;

public class SwipeControlY : SwipeControl
{
	protected override float Axis(Vector2 delta)
	{
		return delta.y;
	}
}
