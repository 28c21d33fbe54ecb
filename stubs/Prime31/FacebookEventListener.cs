// Stand-in for the game's Prime31 Facebook event listener (plug-in code, absent here): after a login it
// sends "getDetails" to the object named by rootName.
using UnityEngine;

public static class FacebookEventListener
{
	public static string rootName;

	internal static void loginSucceeded()
	{
		GameObject root = string.IsNullOrEmpty(rootName) ? null : GameObject.Find(rootName);
		if (root != null)
			root.SendMessage("getDetails", SendMessageOptions.DontRequireReceiver);
		else
			Debug.Log("Facebook: login succeeded, no object named " + rootName);
	}
}
