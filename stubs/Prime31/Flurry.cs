// Stand-in for Prime31's Flurry analytics plug-in (outside code, absent here): events are only logged.
using UnityEngine;

public static class FlurryAndroid
{
	public static void logEvent(string eventName)
	{
		Debug.Log("Flurry event: " + eventName);
	}
}
