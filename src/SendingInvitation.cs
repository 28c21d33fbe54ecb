/*
 * Counts down ten seconds each time the screen is enabled, showing whole seconds left, then
 * returns to the invite-friend screen.
 */
using UnityEngine;

/// <summary>
/// Invite friend.
/// </summary>
public class SendingInvitation : ScreenManager
{
	// Wait time before giving up on yet-to-be-accepted invitations
	private const float invitationWaitTime = 10;
	
	public TextMesh info;
	
	private float timer;
	
	private void Start()
	{
		info.renderer.material.color = Color.white;
	}
	
	private void OnEnable()
	{
		timer = invitationWaitTime;
	}
	
	private void Update()
	{
		// Once the timer reaches zero this block stops running, so navigation happens once per
		// enable.
		if(timer > 0f) {
			timer -= Time.deltaTime;
		
			if(timer <= 0f) {
				DebugStreamer.Log ("Invite expired ... going back");
				UIHelper.Instance.GoTo(UIHelper.ScreenList.InviteFriend);
			}
			
			info.text = "Waiting " + Mathf.FloorToInt(timer);
		}
	}
	
	public void OnClick(Transform button)
	{
	}
}
