/*
 * On start, downloads the small Graph profile picture for m_FBUsername and sets it as this
 * renderer's main texture.
 */
using UnityEngine;

public class FBProfilePicGenerator : MonoBehaviour {
	bool _rotate = false;
	public string m_FBUsername = string.Empty;
	
	private System.Collections.IEnumerator Start() {
		WWW www = new WWW("https://graph.facebook.com/"+m_FBUsername+"/picture?type=small");
    	yield return www;

    	GetComponent<Renderer>().material.mainTexture = www.texture;

		_rotate = false;

	}
}
