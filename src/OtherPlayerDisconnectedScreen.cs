using UnityEngine;
using System.Collections;

/// <summary>
/// The menu's message that the other player is gone, shown by MultiplayerGameManager while the
/// player waits in the lobby: the reason shows for m_DisplayTime seconds, then the player leaves
/// for the dashboard as the lobby's BACK does. While it shows, no race starts.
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

	void Update()
	{
		// Held every frame: the opponent's arrival in the lobby and the lobby's leaving turn its
		// countdown on again.
		GameGlobals.Get().LobbyRef.StartCountDownTimer = false;
	}

	IEnumerator HideAfterDisplay()
	{
		yield return new WaitForSeconds(m_DisplayTime);
		GameGlobals.Get().LobbyRef.OnClickLobbyback();
		// The lobby hides this message as it closes; shown from another screen, it hides here.
		while (GameGlobals.Get().LobbyRef.gameObject.activeInHierarchy)
		{
			yield return null;
		}
		gameObject.SetActive(false);
	}
}
