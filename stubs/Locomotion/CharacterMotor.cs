// Stand-in for the Locomotion System's CharacterMotor (outside code, absent here): the movement wishes
// (direction, facing) and settings that a concrete motor such as NormalCharacterMotor turns into motion.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
	public float maxForwardSpeed = 1.5f;
	public float maxVelocityChange = 0.2f;
	public float gravity = 10.0f;
	public bool canJump = true;
	public float jumpHeight = 1.0f;
	public Quaternion alignCorrection = Quaternion.identity;
	public bool grounded;
	public bool jumping;

	Vector3 m_DesiredMovementDirection;
	Vector3 m_DesiredFacingDirection;

	// Local to the character; longer than 1 is cut to 1.
	public Vector3 desiredMovementDirection
	{
		get { return m_DesiredMovementDirection; }
		set { m_DesiredMovementDirection = value.magnitude > 1f ? value.normalized : value; }
	}

	// World space; its length (at most 1) weighs it against the movement direction.
	public Vector3 desiredFacingDirection
	{
		get { return m_DesiredFacingDirection; }
		set { m_DesiredFacingDirection = value.magnitude > 1f ? value.normalized : value; }
	}

	public Vector3 desiredVelocity
	{
		get { return transform.rotation * desiredMovementDirection * maxForwardSpeed; }
	}
}
