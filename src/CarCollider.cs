/*
 * Trigger handler that reacts only to colliders whose object has a CharacterController. Objects on
 * the "Enemy" layer that have an EnemyScript get GetKilled with a z-direction pointing away from
 * the car. Objects on the "Krish" layer are pushed along z away from the car. Entering also takes
 * 10 health from a PlayerSP unless a cut scene is running, while staying repeats the kill and the
 * push but not the damage.
 */
using UnityEngine;

public class CarCollider : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		CharacterController cont = other.gameObject.GetComponent (typeof(CharacterController)) as CharacterController;
		if (cont) {
			if (other.gameObject.layer == LayerMask.NameToLayer ("Enemy")) {
				EnemyScript er = other.gameObject.GetComponent ("EnemyScript") as EnemyScript;
				if (er) {
					// Example: car at z=0 and enemy at z=3 gives (0,2,1), pointing further from
					// the car; equal z takes the else branch.
					if (transform.position.z < other.transform.position.z) {
						er.GetKilled (new Vector3 (0, 2, 1), 5000f);
					} else {
						er.GetKilled (new Vector3 (0, 2, -1), 5000f);
					}
				}
			}

			if (other.gameObject.layer == LayerMask.NameToLayer ("Krish")) {
				// Damage is applied on entry only, so it happens once per contact rather than
				// every physics step.
				if (!CutSceneManager.Get().IsCutScene) {
					PlayerSP p = other.gameObject.GetComponent (typeof(PlayerSP)) as PlayerSP;
					if (p) {
						p.CurrHealth -= 10;
					}
				}

				if (transform.position.z < other.transform.position.z) {
					cont.SimpleMove (new Vector3 (0, 0, 50));
				} else {
					cont.SimpleMove (new Vector3 (0, 0, -50));
				}
			}
		
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		CharacterController cont = other.gameObject.GetComponent (typeof(CharacterController)) as CharacterController;
		if (cont) {
			if (other.gameObject.layer == LayerMask.NameToLayer ("Enemy")) {
				EnemyScript er = other.gameObject.GetComponent ("EnemyScript") as EnemyScript;
				if (er) {
					if (transform.position.z < other.transform.position.z) {
						er.GetKilled (new Vector3 (0, 2, 1), 5000f);
					} else {
						er.GetKilled (new Vector3 (0, 2, -1), 5000f);
					}
				}
			}
			
			if (other.gameObject.layer == LayerMask.NameToLayer ("Krish")) {
				if (transform.position.z < other.transform.position.z) {
					cont.SimpleMove (new Vector3 (0, 0, 50));
				} else {
					cont.SimpleMove (new Vector3 (0, 0, -50));
				}
			}
			
		}
	}
}
