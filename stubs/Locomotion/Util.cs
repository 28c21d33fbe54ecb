// Stand-in for the Locomotion System's Util helpers (outside code, absent here): vector projection and
// turning at a capped angle.
using UnityEngine;

public static class Util
{
	public static Vector3 ProjectOntoPlane(Vector3 v, Vector3 normal)
	{
		Vector3 n = normal.normalized;
		return v - n * Vector3.Dot(v, n);
	}

	// Turns "from" towards "to" by at most maxAngle degrees.
	public static Vector3 ConstantSlerp(Vector3 from, Vector3 to, float maxAngle)
	{
		float cos = Mathf.Clamp(Vector3.Dot(from.normalized, to.normalized), -1f, 1f);
		float angle = Mathf.Acos(cos) * Mathf.Rad2Deg;
		if (angle <= maxAngle)
			return to;
		return Quaternion.Slerp(Quaternion.identity, Quaternion.FromToRotation(from, to), maxAngle / angle) * from;
	}
}
