using UnityEngine;

public class NetworkStart : MonoBehaviour {

    // Use this for initialization
    void Start () {
    
	}
	
	// Update is called once per frame
	void Update () {

        // Loads the menu scene on the first Update under the name GameGlobals looks for, so this
        // scene only passes control to the menu.
        Application.LoadLevel("MainMenu_SD");
	}
}
