// Stand-in for Prime31's Facebook plug-in (outside code, absent here): a plain local sign-in service.
// Nothing reaches the network: login signs in one local player, graph requests answer from that player
// (with no friends), and dialogs are only logged.
using System.Collections.Generic;
using UnityEngine;

public static class FacebookAndroid
{
	internal static bool s_LoggedIn;

	public static void init(string appId)
	{
		Debug.Log("Facebook: init " + appId);
	}

	public static bool isSessionValid()
	{
		return s_LoggedIn;
	}

	public static void loginWithRequestedPermissions(string[] permissions)
	{
		s_LoggedIn = true;
		Debug.Log("Facebook: signed in as " + Facebook.LocalName);
		FacebookEventListener.loginSucceeded();
	}

	public static void showDialog(string dialogType, Dictionary<string, string> parameters)
	{
		Debug.Log("Facebook: dialog " + dialogType + " " + Prime31.Utils.Describe(parameters));
	}

	public static void showPostMessageDialogWithOptions(string link, string linkName, string linkToImage, string caption)
	{
		Debug.Log("Facebook: post dialog \"" + caption + "\": " + linkName + " " + link);
	}
}

public class Facebook
{
	internal const string LocalName = "Player";
	public static Facebook instance = new Facebook();

	// "me" answers the local player; FQL queries answer an empty "data" list (the player has no friends here).
	public void graphRequest(string graphPath, P31RestKit.GraphCompletion completionHandler)
	{
		if (!FacebookAndroid.s_LoggedIn)
			completionHandler("Facebook: not signed in", null);
		else if (graphPath.StartsWith("me"))
			completionHandler(null, new Dictionary<string, object> { { "id", "1" }, { "name", LocalName }, { "username", LocalName.ToLower() }, { "email", LocalName.ToLower() + "@localhost" } });
		else
			completionHandler(null, new Dictionary<string, object> { { "data", new List<object>() } });
	}

	public void getFriends(P31RestKit.GraphCompletion completionHandler)
	{
		graphRequest("me/friends", completionHandler);
	}
}

namespace P31RestKit
{
	public delegate void GraphCompletion(string error, object result);
}
