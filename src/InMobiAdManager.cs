/*
 * Starts the ad plugin's session with the full-screen id on Awake. Static calls start a session
 * with the banner id and show a 320x50 banner at top centre, or remove that banner.
 */
using UnityEngine;

public class InMobiAdManager : MonoBehaviour 
{
	public static string androidAppId;
	public static string androidFullScreenAppId;
	void Awake()
	{		
		androidAppId = "YOUR_INMOBI_BANNER_APP_ID";
		androidFullScreenAppId = "YOUR_INMOBI_FULLSCREEN_APP_ID";
		InMobiAndroid.startSession(androidFullScreenAppId, null);
	}

	public static void StartBannerAd()
	{
		InMobiAndroid.startSession(androidAppId, null);
		InMobiAndroid.createBanner(InMobiAdPosition.topCenter, androidAppId, InMobiAdSize.s320x50, 20);
	}

	public static void StopBannerAd()
	{
		InMobiAndroid.destroyBanner();
	}
}
