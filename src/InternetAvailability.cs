using UnityEngine;

/// <summary>
/// Added to GameGlobals at start; tells whether the device has a network connection.
/// </summary>
public class InternetAvailability : MonoBehaviour
{
	public bool IsReachable
	{
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}
}
