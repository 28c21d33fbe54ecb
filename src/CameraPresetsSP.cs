/*
 * Holds one serializable camera preset: position, look target, shake intensity and catch-up speed.
 */
using UnityEngine;

[System.Serializable]
public class CameraPresetsSP
{ 
 public Vector3 _position;
 public Vector3 _lookAt;
 public Vector3 _shakeIntensity;
 public float _cameraCatchUpSpeed = 0.05f; 
}
