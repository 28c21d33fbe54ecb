/*
 * Downloads a JSON version manifest from a URL as a coroutine started on Start, parses it with
 * JsonUtility into a VersionJsonData holding one VersionData entry per platform, and hands the
 * result to whichever IVersionDataCallback is assigned. The listener has to be set before the
 * download finishes, because the callback field is read only once, after the text arrives.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Privador{
    public class VersionChecker : MonoBehaviour {
        public IVersionDataCallback onDataRecievedCallback;
        public string versionJsonPath = "file://D:/Projects/IxvoriaMultiplayer 5.4.0f3/Assets/TorsavoAppVersionCheck/Test/Version.json";
        private void Start() {
            StartCoroutine(FetchDataFromLink(versionJsonPath));
        }
        public IEnumerator FetchDataFromLink(string linkData){
            WWW www = new WWW(linkData);
            // Polls once per frame until the request reports full progress.
            while (www.progress < 1)
            {
                yield return null;
            }

            if (!string.IsNullOrEmpty(www.error))
            {
                // Throwing ends the coroutine here, so the callback is not invoked when the
                // download fails.
                throw new Exception("WWW download had an error:" + www.error);
            }
            
            string jsonString = www.text; 
            Debug.Log(jsonString);
            // With no listener assigned, the downloaded text is logged but never parsed.
            if (onDataRecievedCallback != null) {
                onDataRecievedCallback.OnVersionDataRecieved<VersionJsonData>(JsonUtility.FromJson<VersionJsonData>(jsonString));
            }
        }
    }
    
    [Serializable]
    public class VersionData{
        /// <summary>
        /// JsonUtility matches these private fields by their names; any key missing from the JSON
        /// leaves its initial value.
        /// </summary>
        [SerializeField]
        private string platform = "Android";
        [SerializeField]
        private int appversion = 1;
        [SerializeField]
        private string playStoreLink = string.Empty;
        public string Platform{
            get{
                return platform;
            }
            set{
                platform = value;
            }
        }

        public int Appversion{
            get{
                return appversion;
            }
            set{
                appversion = value;
            }
        }

        public string PlayStoreLink{
            get{
                return playStoreLink;
            }
            set{
                playStoreLink = value;
            }
        }
    }

    [Serializable]
    public class VersionJsonData{
        [SerializeField]
        private List<VersionData> versionDetails;

        public List<VersionData> VersionDetails{
            get{
                return versionDetails;
            }
            set{
                versionDetails = value;
            }
        }
    }
}
