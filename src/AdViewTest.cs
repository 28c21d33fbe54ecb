using UnityEngine;

#if UNITY_ANDROID
public class AdViewTest:MonoBehaviour{
	
	AndroidJavaClass jc ;
	AndroidJavaObject jo;
	AndroidJavaObject activityContext = null;    
	//Application ID 
	string APP_ID="YOUR_APP_ID";
}
#endif
