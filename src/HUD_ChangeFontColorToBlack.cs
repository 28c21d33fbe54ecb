using UnityEngine;

/// <summary>
/// Changes font color to black
/// </summary>
/// 

public class HUD_ChangeFontColorToBlack : MonoBehaviour {
	
	void Start() {
		// Runs once at start; later material changes on this text are not undone.
		gameObject.GetComponent<TextMesh>().GetComponent<Renderer>().material.color = Color.black;
	}
}
