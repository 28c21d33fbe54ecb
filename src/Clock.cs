// Stand-in for the game's Clock (its source is absent), written from its callers ObjectiveStats and Player: a race time in minutes and seconds.
using UnityEngine;

/// <summary>
/// A value, so an ObjectiveStats always has one to fill.
/// </summary>
[System.Serializable]
public struct Clock
{
	public int minutes;
	public int seconds;
}
