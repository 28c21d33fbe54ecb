/*
 * Each frame, logs the name of the object under each of two UIInputHandler components while its
 * input is held: one on the main camera, one on the object named Main Camera 2.
 */
using UnityEngine;

public class InputTesting : MonoBehaviour {

    public Camera cam1;
    public Camera cam2;
    UIInputHandler handler1;
    UIInputHandler handler2;

    

    // Use this for initialization
	void Start () {

        // Both lookups run once, in Start, so both cameras must already exist when this component
        // starts.
        handler1 = Camera.main.GetComponent<UIInputHandler>();
        handler2 = GameObject.Find("Main Camera 2").GetComponent<UIInputHandler>();
	}
	
	// Update is called once per frame
	void Update () {

        if (handler1.CurrentInputState == InputState.eIS_Held)
        {
            if (handler1.ActiveGameObject != null)
                Debug.Log(handler1.ActiveGameObject.name);
        }

        if (handler2.CurrentInputState == InputState.eIS_Held)
        {
            if (handler2.ActiveGameObject != null)
                Debug.Log(handler2.ActiveGameObject.name);
        }
	}

}
