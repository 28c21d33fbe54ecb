using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the Unity Ads videos: skippable interstitials between menu screens and the rewarded video
/// whose completion raises onAdRewardedEvent (MainMenu gives 50 crystals for it).
/// </summary>
public class AdsManager : MonoBehaviour
{
	public string m_GameID = string.Empty;
	public string m_InterstitialZone = "video";
	public string m_RewardedZone = "rewardedVideo";

	public event Action onAdRewardedEvent;

	private static AdsManager m_Instance;

	/// <summary>
	/// Initialised on wake, so the first screen already knows whether a video is ready. It is kept
	/// across scene loads like the music: the copy in a reloaded menu scene removes itself, so
	/// GameGlobals' reference stays good while the menu's screens enable.
	/// </summary>
	void Awake()
	{
		if (m_Instance != null && m_Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		m_Instance = this;
		DontDestroyOnLoad(gameObject);
		Advertisement.Initialize(m_GameID);
	}

	public void ShowInGameInterstitial()
	{
		ShowInterstitial();
	}

	public void ShowSplashInterstitial()
	{
		ShowInterstitial();
	}

	private void ShowInterstitial()
	{
		if (Advertisement.IsReady(m_InterstitialZone))
		{
			Advertisement.Show(m_InterstitialZone);
		}
	}

	public bool IsVideoAdLoaded()
	{
		return Advertisement.IsReady(m_RewardedZone);
	}

	public void ShowRewardedVideo()
	{
		if (IsVideoAdLoaded())
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = OnRewardedVideoResult;
			Advertisement.Show(m_RewardedZone, options);
		}
	}

	/// <summary>
	/// Only a video watched to the end earns the reward; a skipped or failed one gives nothing.
	/// </summary>
	private void OnRewardedVideoResult(ShowResult result)
	{
		Debug.Log("AdsManager :: rewarded video " + result);
		if (result == ShowResult.Finished && onAdRewardedEvent != null)
		{
			onAdRewardedEvent();
		}
	}
}
