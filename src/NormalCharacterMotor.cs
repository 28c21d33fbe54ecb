/*
 * Moves a CharacterController from the desired movement, facing and velocity that CharacterMotor
 * keeps. Each frame it first turns the body and then computes and applies velocity. Turning blends
 * the movement and facing directions, flattens the result onto the body's ground plane and steps
 * towards it by maxRotationSpeed times the frame time. Velocity starts from the controller's own
 * velocity and limits the change towards desiredVelocity to maxVelocityChange. It then adds any
 * jump and gravity, and grounded is refreshed from the move's collision flags.
 */
using UnityEngine;


[RequireComponent(typeof(CharacterController))]

public class NormalCharacterMotor : CharacterMotor
{
    public float maxRotationSpeed = 270.0f;
    private bool firstframe = true;
    void OnEnable()
    {
        // Makes the first frame after enabling ignore the controller's last velocity.
        firstframe = true;
    }

    void UpdateFacingDirection()
    {
        float directionLength = desiredFacingDirection.magnitude;

        // A facing direction of length 1 wins outright, and length 0 uses the movement direction
        // turned into world space; 0.5 takes half of each.
        Vector3 tempCurrentDesiredDirection = transform.rotation * desiredMovementDirection * (1.0f - directionLength) + desiredFacingDirection * directionLength;
        // Make sure the current desired direction is perpendicular to the current up direction.
        // The direction gets projected to the ground plane.
        tempCurrentDesiredDirection = Util.ProjectOntoPlane(tempCurrentDesiredDirection, transform.up);

        tempCurrentDesiredDirection = alignCorrection * tempCurrentDesiredDirection;

        // Below a length of 0.1 the direction is too short to steer, so the rotation is left as it
        // is.
        if (tempCurrentDesiredDirection.sqrMagnitude > 0.01f)
        {
            Vector3 newForward = Util.ConstantSlerp(transform.forward, tempCurrentDesiredDirection, maxRotationSpeed * Time.deltaTime);
            newForward = Util.ProjectOntoPlane(newForward, transform.up);
            Quaternion look = new Quaternion();
            look.SetLookRotation(newForward, transform.up);
            transform.rotation = look;
        }
    }

    void UpdateVelocity()
    {
        // Update velocity based on input
        CharacterController charController = base.GetComponent(typeof(CharacterController)) as CharacterController;
        Vector3 velocity = charController.velocity;
        if (firstframe)
            velocity = Vector3.zero;
        firstframe = false;

        if (grounded)
        {
            velocity = Util.ProjectOntoPlane(velocity, transform.up);
        }

        Vector3 actualVelocity = velocity;

        jumping = false;

        if (grounded)
        {
            Vector3 velocityChange = (desiredVelocity - velocity);
            // With maxVelocityChange 10 and a gap of (20,0,0), the change is cut to (10,0,0).
            if (velocityChange.magnitude > maxVelocityChange)
            {
                velocityChange = velocityChange.normalized * maxVelocityChange;
            }
            actualVelocity += velocityChange;

            if (canJump && Input.GetButton("Jump"))
            {
                // This launch speed reaches jumpHeight under gravity: a height of 2 with gravity
                // 20 gives the square root of 80, about 8.9.
                actualVelocity += transform.up * Mathf.Sqrt(2 * jumpHeight * gravity);

                jumping = true;
            }
        }

        actualVelocity += transform.up * -gravity * Time.deltaTime;

        if (jumping)
        {
            // On the jump frame, half of this frame's gravity is given back.
            actualVelocity -= transform.up * -gravity * Time.deltaTime / 2;
        }
        
        // Move the controller
        CollisionFlags collisionFlag = charController.Move(actualVelocity * Time.deltaTime);
        // grounded comes only from this move, so it is true only when the controller hit something
        // below.
        grounded = (collisionFlag & CollisionFlags.CollidedBelow) != 0;
    }

    void Update()
    {
        UpdateFacingDirection();
        UpdateVelocity();
    }
    
}
