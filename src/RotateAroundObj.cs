using UnityEngine;


/// <summary>
/// 
/// This script controls the camera to rotate around the lookAtTarget object
/// This allows the users to rotate around the character when they are in UI mode
/// 
/// </summary>


public class RotateAroundObj : MonoBehaviour {

	public Transform offsetTarget,lookAtTarget;	// the offset target is the position of the object , the lookAt target is where the camera is looking

	public float xSpeed = 120.0f;												//how fast to rotate

	public Transform bgCamera;													// the main camera used

	public float normalSpeed;													// the normal speed of the rotation
	
	public bool canRotate = false;												// can the script auto rotate (in carousel)

	public float rotateTo;														// the value that the camera is going to rotate to 
	
	public bool rotateOnInput = false;											// should we rotate on mouse/touch input
	
	public float smoothTime = 2.0f;												// smoothing time
	
	private float rotationYAxis = 0.0f;											// used for rotating , set y axis 
	private float rotationXAxis = 0.0f;											// used for rotating , set x axis
	
	private float velocityX = 0.0f;												// velocity of the rotation
	private float velocityY = 0.0f;												// velocity of the y

	private static RotateAroundObj myInstance;									// Singleton
	
	//calcualtions
	private Quaternion rotation;
	public Vector3 posModifier;
	private float _tempRotationY;
	Vector3 position;
	Quaternion toRotation;
	
	//setter and getter for rotateTo
	public float RotateTo{
        get{
            return rotateTo;
        }
        set{
            rotateTo = value;
        }
    }
	
	//setter and getters for can rotate
	public bool CanRotate{
        get{
            return canRotate;
        }
        set{
            canRotate = value;
        }
    }
	
	/// <summary>
	/// Rotate Around Object Instance
	/// </summary>

	public static RotateAroundObj Instance{
		get{
			if (myInstance == null){
				myInstance = FindObjectOfType(typeof(RotateAroundObj)) as RotateAroundObj;
			}
			return myInstance;
		}
	}

	
	/// <summary>
	/// when the script starts
	/// </summary>	
	void Start () {
		var angles =  transform.eulerAngles;
		rotationYAxis = angles.y;
		rotationXAxis = angles.x;
		
		rotateOnInput = true;
	}
	
	
	/// <summary>
	/// LateUpdate is for script that is already running in the scene
	/// </summary>
	void LateUpdate()
	{
		if (lookAtTarget)
        {

			//if the camera is suppose to rotate on input
			if(rotateOnInput){
				//for input , if greater than zero
				if (Input.touchCount > 0){
					//get the touch and times it by the speed
					for (int i = 0; i < Input.touches.Length; i++){
						if (Input.touches[i].phase == TouchPhase.Moved)
						{
							// Each moving touch adds to the velocity, so two fingers dragging
							// together spin twice as fast.
							velocityX += xSpeed * Input.touches[i].deltaPosition.x * Time.deltaTime;
						}
					}
				//else we don't have any input so normal
				}else{
					//normal speed
					velocityX = Mathf.Lerp(velocityX, normalSpeed, Time.deltaTime);
				}
			//else we don't have any input so normal
			}else{
				//normal speed
				velocityX = Mathf.Lerp(velocityX, normalSpeed, Time.deltaTime);
			}
			
            //define the quaternion angles
            toRotation = Quaternion.Euler(0, rotationYAxis, 0);
			
			//define the rotation based on the angle
            rotation = toRotation;
			
			// offsetTarget's world position is rotated about the world origin, so the orbit centre
			// is the origin, not lookAtTarget.
			position = rotation *  offsetTarget.position ;
			
			// The angle is advanced after the position is computed, so the camera lags its angle
			// by one frame.
			if(canRotate){
				rotationYAxis += velocityX;
				// Wraps to the opposite end rather than by 360, so e.g. 361 becomes 0 and -1
				// becomes 360, losing the excess.
				if(rotationYAxis > 360){
					rotationYAxis = 0;
				}
				if(rotationYAxis < 0){
					rotationYAxis = 360;
				}
			}else{
				// With auto rotation off the angle eases 20% toward rotateTo each frame, e.g. 0
				// toward 100 gives 20, then 36.
				rotationYAxis = Mathf.Lerp(rotationYAxis, rotateTo, 0.2f);
			}
			
			//set the position
            transform.position = position;
			
			//look at the char
            transform.LookAt(lookAtTarget);
        }
	}

	
	/// <summary>
	/// Get the clamp angle
	/// </summary>	
	/// <returns>The clamp angle.</returns>
	public static float ClampAngle(float angle, float min, float max)
	{
		// One wrap only; an angle beyond ±720 is still out of range before the clamp.
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}
	
    /// <summary>
	/// After it rotates around the student, resume the automatic rotation
	/// </summary>
    void OnComplete()
    {
        // Resumes auto rotation at full normal speed instead of easing up from zero.
        velocityX = normalSpeed;
		toRotation = transform.rotation;
		position = transform.position;
		CanRotate = true; 
    }
}
