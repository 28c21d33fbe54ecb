/*
 * Kills any Enemy-tagged collider entering this trigger, picking the ragdoll push direction from
 * the distance between the enemy's position and the nearest bounds point.
 */
using UnityEngine;

public class RagdollHitTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider collisionInfo)
	{
		if (collisionInfo.tag == "Enemy") {
			EnemyScript s = collisionInfo.GetComponent("EnemyScript") as EnemyScript;
			
			Vector3 collisionPoint = collisionInfo.ClosestPointOnBounds(transform.position);
			float distance = Vector3.Distance (s.transform.position,collisionPoint);
			Debug.Log(distance);
			
			// Example: distance 0.3 pushes up and forward, 1.0 pushes straight forward, and 2.0
			// pushes forward and slightly down.
			if(distance < 0.5f){
				s.GetKilled(new Vector3(0,2,1),6000.0f);
			}
			else if(distance < 1.4f){
				s.GetKilled(new Vector3(0,0,2),6000.0f);
			}
			else {
				s.GetKilled(new Vector3(0,-1,4),6000.0f);
			}
		}
	}

}
