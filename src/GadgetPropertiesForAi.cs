using UnityEngine;

/// <summary>
/// One of the bot's gadgets: how many it has, the wait between two uses, the count-down of that
/// wait, and the distance to the opponent at which it works best.
/// </summary>
[System.Serializable]
public class GadgetPropertiesForAi
{
	public int GadgetCount = 3;
	public float GadgetCoolDownTime = 5.0f;
	public float GetCountdownTimer = 0.0f;
	public float IdealDistance = 10.0f;
}
