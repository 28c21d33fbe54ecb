/*
 * Shows a message when the opponent leaves a match and removes itself after three seconds. If a
 * WinLoose instance exists, the text says the opponent won when a winner was already recorded, and
 * otherwise that they abandoned the match.
 */
using UnityEngine;
using System.Collections;

public class OpponentDisconnected : MonoBehaviour {
	[SerializeField]
	private TextMesh message;

	string disconnectMessage = "YOUR OPPONENT HAS ABANDONED THE MATCH";
	string alreadyWonOnDisconnectMessage = "YOUR OPPONENT HAS WON THE MATCH";

	// Use this for initialization
	void Start () 
	{
		if(WinLoose.GetInstance())
		{
			if(WinLoose.GetInstance().anyone_won_already)
			{
				message.text = alreadyWonOnDisconnectMessage;
			}
			else
			{
				message.text = disconnectMessage;
			}
		}

		StartCoroutine("WaitForDisplay");
	}
	
	IEnumerator WaitForDisplay () {
	
		yield return new WaitForSeconds(3);
		Destroy (gameObject);
	}
}
