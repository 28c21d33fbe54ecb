using UnityEngine;

public class Follower : MonoBehaviour
{
	public float desiredDistance;
	public GameObject target;
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
		// Find the vector from the object to the target and remove  any component in the direction of the object's up vector.
		// This gives us a vector that is in the object's local X-Z plane in the object's local space.
		Vector3 vecToTarget = target.transform.position - transform.position;
		// The length is reset to the full 3D distance, so height difference still counts toward
		// desiredDistance.
		vecToTarget = Util.ProjectOntoPlane( vecToTarget, transform.up ).normalized * vecToTarget.magnitude;
		// Uses a gain of 2, and goes negative when nearer than desiredDistance. For example,
		// distance 5 with desired 3 gives 4.
		float mag = (vecToTarget.magnitude - desiredDistance) * 2f;
		Vector3 movementDir = vecToTarget.normalized * mag;
		CharacterMotor motor = GetComponent(typeof(CharacterMotor)) as CharacterMotor;
		motor.desiredMovementDirection = movementDir;
		motor.desiredFacingDirection = vecToTarget;
	}
}
