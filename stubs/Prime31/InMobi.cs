// Stand-in for Prime31's InMobi ads plug-in (outside code, absent here): sessions and banners are only logged.
using UnityEngine;

public enum InMobiAdPosition { topCenter }

public enum InMobiAdSize { s320x50 }

public static class InMobiAndroid
{
	public static void startSession(string appId, object options)
	{
		Debug.Log("InMobi: session " + appId);
	}

	public static void createBanner(InMobiAdPosition position, string appId, InMobiAdSize size, int refreshInterval)
	{
		Debug.Log("InMobi: banner " + size + " at " + position);
	}

	public static void destroyBanner()
	{
		Debug.Log("InMobi: banner removed");
	}
}
