using UnityEngine;

/// <summary>
/// Put on the "AdView" object by PrivadorAdView.Initialize, so the ad plug-in has an object of that
/// name to send its messages to.
/// </summary>
public class PrivadorAdViewReceiver : MonoBehaviour
{
}
