using UnityEngine;

/// <summary>
/// One pose of the race camera: its offset from the runner, its angles and field of view, how fast
/// it blends to them, and an optional shake.
/// </summary>
[System.Serializable]
public class CameraPresets
{
	// The side view: the runner goes along +z, the camera stands at +x looking back at it.
	public Vector3 CamPosition = new Vector3(7.0f, 1.5f, 0.0f);
	public float Pitch = 5.0f;
	public float Yaw = -90.0f;
	public float Roll = 0.0f;
	public float FOV = 60.0f;

	// Smoothing times handed to SmoothDamp.
	public float CameraMovementSpeed = 0.1f;
	public float CameraRotationSpeed = 0.1f;
	public float CameraFOVChangeSpeed = 0.2f;
	public float zoomMultiplier = 1.0f;

	public bool DoShake = false;
	public float xShakeRange = 0.1f;
	public float yShakeRange = 0.1f;
	public float zShakeRange = 0.1f;
	public float pitchShakeRange = 1.0f;
	public float yawShakeRange = 1.0f;
	public float rollShakeRange = 1.0f;
	public float ShakeOnceTime = 0.2f;
	public float ShakeOnceTimer = 0.0f;

	public Vector3 GetResultant_CamPosition_Value()
	{
		return CamPosition;
	}

	public float GetResultant_Pitch_Value()
	{
		return Pitch;
	}

	public float GetResultant_Yaw_Value()
	{
		return Yaw;
	}

	public float GetResultant_Roll_Value()
	{
		return Roll;
	}

	public float GetResultant_FOV_Value()
	{
		return FOV;
	}
}
