/*
 * Registers itself as the VersionChecker's listener when enabled, takes the parsed manifest, picks
 * the entry for the running platform and compares its version number with currentAppVersion. The
 * outcome goes to onVersionCheck together with the inspector-set forceUpdate flag. The stored
 * manifest is later reused to look up the store link.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Privador;
using System.Linq;
using System;

public class VersionTest : MonoBehaviour, IVersionDataCallback {
    [SerializeField]
    private VersionChecker verCheckRef;
    [SerializeField]
    private VersionJsonData versionJson;
    public GetVersionCheck onVersionCheck;
    public int currentAppVersion = 164;
    public bool forceUpdate;

    void IVersionDataCallback.OnVersionDataRecieved<T>(T item) {
        // Turns the generic item back into VersionJsonData before handing it to the platform
        // lookup.
        GetParsedData((VersionJsonData)Convert.ChangeType(item, typeof(VersionJsonData)));
    }

    private void OnEnable() {
        verCheckRef.onDataRecievedCallback = this;
    }

    public virtual void GetParsedData(VersionJsonData serverData)
    {
        versionJson = serverData;
        VersionData platformVersion = null;
        if(Application.platform == RuntimePlatform.Android){
            // First throws when no entry carries the platform name.
            platformVersion = versionJson.VersionDetails.Where(i=>i.Platform == "Android").First();
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer){
            platformVersion = versionJson.VersionDetails.Where(i=>i.Platform == "iOS").First();
        }
        // On platforms other than Android and iOS this passes null, which VersionCheck counts as
        // up to date.
        VersionCheck(platformVersion);
    }

    private void VersionCheck(VersionData verData) {
        bool isAppRunningLatest = false;
        // With currentAppVersion 164, a server value of 165 marks the app outdated, while 164 or
        // lower counts as latest.
        if (verData != null && verData.Appversion > currentAppVersion) {
            Debug.LogWarning("You are running older version of the game.");
            isAppRunningLatest = false;
        }
        else {
            isAppRunningLatest = true;
        }
        if (onVersionCheck != null) {
            // forceUpdate comes from this component, not from the manifest.
            onVersionCheck.Invoke(isAppRunningLatest, forceUpdate);
        }
    }

    /// <summary>
    /// Reads versionJson, so on Android or iOS it needs manifest data already stored.
    /// </summary>
    public string GetPlayStoreLinkPath()
    {
        string playStoreLink = string.Empty;
        if(Application.platform == RuntimePlatform.Android){
            playStoreLink = versionJson.VersionDetails.Where(i=>i.Platform == "Android").First().PlayStoreLink;
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer){
            playStoreLink = versionJson.VersionDetails.Where(i=>i.Platform =="iOS").First().PlayStoreLink;
        }
        else{
            playStoreLink = "Play store link for "+ Application.platform+" not available.";
        }
        Debug.Log(playStoreLink);
        return playStoreLink;
    }

}
