using UnityEngine;

public class NetworkStart : MonoBehaviour {

    // Use this for initialization
    void Start () {
    
	}
	
	// Update is called once per frame
	void Update () {

        // Loads MainMenu on the first Update, so this scene only passes control to the menu.
        Application.LoadLevel("MainMenu");
	}
}
