// Stand-in for the Unity Ads SDK (outside code, absent here): plain. A shown ad "plays" for a few frames
// on a hidden runner object and then reports ShowResult.Finished through the options' resultCallback.
using System;
using System.Collections;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static AdRunner s_Runner;

		static bool isInitialized, isShowing;

		public static void Initialize(string appId)
		{
			isInitialized = true;
			Debug.Log("Unity Ads: initialized " + appId);
		}

		public static bool IsReady(string zoneId)
		{
			return isInitialized && !isShowing;
		}

		public static void Show(string zoneId, ShowOptions options = null)
		{
			if (!IsReady(zoneId))
			{
				if (options != null && options.resultCallback != null)
					options.resultCallback(ShowResult.Failed);
				return;
			}
			if (s_Runner == null)
			{
				GameObject host = new GameObject("UnityAdsRunner");
				Object.DontDestroyOnLoad(host);
				s_Runner = host.AddComponent<AdRunner>();
			}
			isShowing = true;
			Debug.Log("Unity Ads: showing " + zoneId + " ad");
			s_Runner.StartCoroutine(Play(options));
		}

		static IEnumerator Play(ShowOptions options)
		{
			for (int i = 0; i < 3; i++)
				yield return null;
			isShowing = false;
			if (options != null && options.resultCallback != null)
				options.resultCallback(ShowResult.Finished);
		}
	}

	// Hidden object whose coroutines play the ads.
	internal class AdRunner : MonoBehaviour
	{
	}
}
