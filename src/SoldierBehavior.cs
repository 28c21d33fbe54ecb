using UnityEngine;

public class SoldierBehavior : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Space wins when both keys are held, since Z is checked only otherwise.
		if(Input.GetKey(KeyCode.Space)){
			GetComponent<Animation>().Stop();
		}
		else if(Input.GetKey(KeyCode.Z)){
			GetComponent<Animation>().Play();
		}
	}
}
