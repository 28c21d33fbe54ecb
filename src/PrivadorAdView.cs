using UnityEngine;

#if UNITY_ANDROID
public class PrivadorAdView : MonoBehaviour {
    private bool isInitCalled = false;

    public bool IsInterstitialReady { get; set; }

    private AndroidJavaObject jo;
    private AndroidJavaObject activityContext = null;

    public void Initialize() {
        if (isInitCalled) {
            Debug.LogWarning("VROOVYADVIEW - Initialization called twice");
            return;
        }

        GameObject adviewObject = new GameObject("AdView");
        adviewObject.AddComponent<PrivadorAdViewReceiver>();

        IsInterstitialReady = false;

        using (var activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            if (activityClass == null) {
                Debug.LogError("activityClass is NULL !!");
            }
            activityContext = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
            if (activityContext == null) {
                Debug.LogError("activityContext is NULL !!");
            }
        }
        using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.privador.adviewnetwork.AdViewUnityActivity")) {
            if (pluginClass != null) {
                jo = pluginClass.CallStatic<AndroidJavaObject>("instance");
                jo.Call("Init", activityContext);
            } else {
                Debug.LogError("pluginClass is NULL !!");
            }
        }
        isInitCalled = true;
    }

    public void RequestInterstitial(string adID) {
        jo.Call("requestInterstitial", adID);
    }

    public void ShowInterstitial() {
        jo.Call("showInterstitial");
    }
}
#endif
