using UnityEngine;

/// <summary>
/// Tips screen; only caches the tips text mesh.
/// </summary>
public class TipsScreen : ScreenManager {

	TextMesh _tips;

	// Use this for initialization
	void Start () {
		// Throws if no Tips_Tricks object with a TextMesh exists when Start runs.
		_tips = GameObject.Find("Tips_Tricks").GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
