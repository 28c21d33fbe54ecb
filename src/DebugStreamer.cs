using UnityEngine;

/// <summary>
/// Debug messages of the network screens.
/// </summary>
public class DebugStreamer : MonoBehaviour
{
	public static void Log(string message)
	{
		Debug.Log("DebugStreamer :: " + message);
	}
}
