using UnityEngine;

public class EnemyScript : MonoBehaviour {

	private GameObject objectsToKill = null;
	public Transform ragdollsToCreate = null;
	public Transform objectsToCreate = null;
	public float walkVelocity = 0.0f;
	public string pelvisTransformName = null;

	private AdvancedRagdoll ar = null;

	// Use this for initialization
	void Start () {
		// objectsToKill stays null until Start runs, so neither GetKilled method may be called
		// before then.
		objectsToKill = gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void GetKilled(Vector3 direction,float force){
		// The ragdoll spawns at the enemy's own position and rotation so it replaces it in place.
		Transform obj = (Transform)Instantiate (ragdollsToCreate,objectsToKill.transform.position,objectsToKill.transform.rotation);;

		if (!obj) {
			Debug.LogError("Example.Update() " + this.name + " could not Instantiate " + ragdollsToCreate.name);
			// The enemy is destroyed on every path, even when no ragdoll could be made.
			Destroy(objectsToKill);
			return;
		}

		ar = obj.GetComponent("AdvancedRagdoll") as AdvancedRagdoll;

		if (!ar) {
			Debug.LogError("Example.Update() " + this.name + " could not get AdvancedRagdoll from " + obj.name);
			Destroy(objectsToKill);
			return;
		}

		//get the skeletal to be synchronized with 
		ar.SynchRagdollIn(objectsToKill.transform);

		//apply a force to the pelvis part of the ragdoll that is synced to the kinematic body
		Transform bodyPart = ar.gameObject.transform.Find(pelvisTransformName);

		

		if (bodyPart) {
			// The direction is normalized, so force alone sets the push size; the pelvis part
			// needs a Rigidbody.
			bodyPart.GetComponent<Rigidbody>().AddForce(direction.normalized*force);
		} else {
			Debug.LogError("Can not find "+pelvisTransformName);
		}
		Destroy(objectsToKill);
	}
	//To rotate the ragdoll on getting killed due to shockwaveAttack with some random direction
	public void GetKilledByShockwaveAttack(float force)
	{
		Transform obj = (Transform)Instantiate (ragdollsToCreate,objectsToKill.transform.position,objectsToKill.transform.rotation);;
		
		if (!obj) {
			Debug.LogError("Example.Update() " + this.name + " could not Instantiate " + ragdollsToCreate.name);
			Destroy(objectsToKill);
			return;
		}
		
		ar = obj.GetComponent("AdvancedRagdoll") as AdvancedRagdoll;
		
		if (!ar) {
			Debug.LogError("Example.Update() " + this.name + " could not get AdvancedRagdoll from " + obj.name);
			Destroy(objectsToKill);
			return;
		}
		//Get the skeletal to be synchronized with 
		ar.SynchRagdollIn(objectsToKill.transform);
		//Apply a force in a random direction to the pelvis part of the ragdoll that is synced to the kinematic body
		Transform bodyPart = ar.gameObject.transform.Find(pelvisTransformName);
		if (bodyPart) {
			//Apply a random force
			float finalX = Random.Range(-1.0f,1.0f);
			// Y never goes negative, so the random push never points downward.
			float finalY = Random.Range(0.0f,1.0f);
			float finalZ = Random.Range(-1.0f,1.0f);
			Vector3 direction = new Vector3(finalX,finalY,finalZ);
			// An all-zero random vector normalizes to zero and gives no push.
			bodyPart.GetComponent<Rigidbody>().AddForce(direction.normalized*force);
		} else {
			Debug.LogError("Can not find "+pelvisTransformName);
		}
		Destroy(objectsToKill);
	}
}
