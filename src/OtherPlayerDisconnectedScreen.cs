using UnityEngine;
using System.Collections;

/// <summary>
/// The menu's message that the other player is gone, shown by MultiplayerGameManager while the
/// player waits in the lobby: it shows the reason for m_DisplayTime seconds, then hides.
/// </summary>
public class OtherPlayerDisconnectedScreen : MonoBehaviour
{
	public enum EDisconnectType
	{
		ROOM_lEFT,
		DECLINED_INVITATION
	}

	public TextMesh m_Message;
	public float m_DisplayTime = 3.0f;

	public void OnDisconnectionMessage(EDisconnectType type)
	{
		if (type == EDisconnectType.DECLINED_INVITATION)
		{
			m_Message.text = "YOUR FRIEND HAS DECLINED THE INVITATION";
		}
		else
		{
			m_Message.text = "YOUR OPPONENT HAS LEFT THE ROOM";
		}

		gameObject.SetActive(true);
		StopCoroutine("HideAfterDisplay");
		StartCoroutine("HideAfterDisplay");
	}

	IEnumerator HideAfterDisplay()
	{
		yield return new WaitForSeconds(m_DisplayTime);
		gameObject.SetActive(false);
	}
}
