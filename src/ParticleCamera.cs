/*
 * Each frame, keeps this object's own x and y but takes the z of m_CameraTransform, which must be
 * set.
 */
using UnityEngine;

public class ParticleCamera : MonoBehaviour {

    public Transform m_CameraTransform;    

    ParticleEmitter m_ParticleEmitter;

    void Start() 
    {
    }
	
	// Update is called once per frame
	void Update () 
    {
        Vector3 modPosition = transform.position;
        modPosition.z = m_CameraTransform.position.z;

        transform.position = modPosition;
    }
}
