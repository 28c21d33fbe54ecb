/*
 * Once a Facebook session is valid, asks the Graph API for the user's username, then downloads
 * that user's small profile picture as this renderer's main texture. Update sends the request,
 * completionHandler stores the reply's username in _fbUsername and starts GetFBPic, which reads
 * that field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GetFBProfilePic : MonoBehaviour {
	string _fbUsername;
	bool m_Got;
	void Start(){
		m_Got = false;
	}
	void completionHandler(string error, object result){
		Debug.LogError("REQUEST RETURNED");
		if (error != null)
        {
			Debug.LogError(error);
        } else {
			Debug.Log ("NO ERROR");
			if (result == null){
				Debug.Log("RESULT IS NULL");
			}
			IDictionary<string, object> graph = result as IDictionary<string, object>;
			if (graph == null){
				Debug.Log ("DIC IS NULL");
				return;
			}
			_fbUsername = graph["username"].ToString();

			DebugStreamer.Log(_fbUsername + "is now went to get its Profile Pic");
			// Started by name, so the string must match the GetFBPic method.
			StartCoroutine("GetFBPic");
		}
	}

	void Update () {
		if (!m_Got && FacebookAndroid.isSessionValid()){
			Facebook.instance.graphRequest("me?fields=username", completionHandler);
			// Set right after sending so later frames never repeat the request.
			m_Got = true;
		}
	}
	
	private IEnumerator GetFBPic(){
			WWW www = new WWW("https://graph.facebook.com/"+_fbUsername+"/picture?type=small");
	    	yield return www;

	    	GetComponent<Renderer>().material.mainTexture = www.texture;
	}
}
