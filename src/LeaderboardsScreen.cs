/*
 * Locks the leaderboard screen's back button for backButtonActivateTime seconds, 3 by default,
 * after each enable; hiding the screen first cancels the unlock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LeaderboardsScreen : ScreenManager {

	[SerializeField] private Button buttonLeaderBoardBack;

	[SerializeField] private float backButtonActivateTime = 3f;

	void OnEnable()
	{
		EnableBackButton (false);
		StartCoroutine ("WaitToActivateBackButton");
	}

	IEnumerator WaitToActivateBackButton()
	{
		yield return new WaitForSeconds (backButtonActivateTime);
		EnableBackButton (true);
	}

	void EnableBackButton(bool isActivate)
	{
		buttonLeaderBoardBack.IsActive = isActivate;
	}

	public void OnClick(Transform button)
	{
	}

	void OnDisable()
	{
		// Stopping by name works because the coroutine was started by the same name.
		StopCoroutine ("WaitToActivateBackButton");
	}
}
