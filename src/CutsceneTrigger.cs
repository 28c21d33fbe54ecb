using UnityEngine;

public class CutsceneTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other)
    {
        // Only an object on the "Pellelin" layer sets off the next scene; the trigger then deletes
        // itself so it can fire only once.
        if (other.gameObject.layer == LayerMask.NameToLayer("Pellelin"))
        {
			CutSceneManager.Get().SetNextCutSceneReady();
			CutSceneManager.Get().IsCutScene = true;
			Destroy(gameObject);
        }
    }
}
