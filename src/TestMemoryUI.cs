using UnityEngine;

public class TestMemoryUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        Rect detRect = GUIHelper.screenRect(new Rect(0.1f, 0.1f, 0.2f, 0.2f), true);
        if (GUI.Button(detRect, "Click Me!!"))
        {
            // Each click loads NewCity_01_SO and replaces the current scene.
            Application.LoadLevel("NewCity_01_SO");
        }
    }
}
