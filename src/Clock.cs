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
