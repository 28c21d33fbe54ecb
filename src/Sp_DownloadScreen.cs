/*
 * Downloads an asset bundle through Unity's cache each time the screen is enabled and shows
 * progress each frame as a bar scale and a percentage. On success it keeps the bundle in a static
 * field and opens location selection; on error it logs and returns to the main menu. Transitions
 * hide or show the menu bar and item parent.
 */
using System.Collections;
using UnityEngine;

public class Sp_DownloadScreen : ScreenManager
{	
	public TextMesh percetageNumber;
	public static AssetBundle bundle;
	public Transform Scaler;
	public Transform ItemParent;

	private bool enableDisableScreen;
	private GameObject MenuBar;

	public static WWW www=null;

	IEnumerator loadAssetBundlesFromUrlAndCache()
	{
		// The cache must be ready before a cached download can start.
		while(!Caching.ready)
			yield return null;

		www = WWW.LoadFromCacheOrDownload("https://content.example/sp/Android/1.4/SP_EP1.unity3d" ,1);

		while (!www.isDone)
		{
			yield return null;
		}

		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.LogError(www.error);
			UIHelper.Instance.GoTo(UIHelper.ScreenList.MainMenu);
			yield break;
		}
		
		// The flag, reset in OnEnable, lets the bundle be taken once per enable.
		if (www.isDone && !enableDisableScreen) {	
			enableDisableScreen = true;		
			bundle =  www.assetBundle;
			yield return new WaitForSeconds(.5f);
			UIHelper.Instance.GoTo(UIHelper.ScreenList.SP_LocationSelection);
		}
	}

	void OnEnable()
	{
		enableDisableScreen = false;

		StartCoroutine("loadAssetBundlesFromUrlAndCache");
	}

	void Start()
	{
		MenuBar = GameObject.Find("MenuBar");

	}

	void Update()
	{
		if(Scaler == null){
			// With no bar, the label stays at 0% even while downloading.
			percetageNumber.text = 0 + "%";
		}
		else if(www!=null && percetageNumber!=null)
		{
			Scaler.localScale = new Vector3(www.progress,1,1);
			// Truncates, so a progress of 0.437 shows 43%.
			int percent=(int)(www.progress *100);
			percetageNumber.text = percent + "%";
		}
	}

	public void StartTransition()
	{
		if(MenuBar != null)
		{
			MenuBar.SetActive(false);
		}

		iTween.MoveTo(RotateAroundObj.Instance.lookAtTarget.gameObject, new Vector3(0, 5, 0), 3);
		ItemParent.gameObject.SetActive(true);
	}

	public void EndTransition()
	{
		MenuBar.SetActive(true);	
		ItemParent.gameObject.SetActive(false);
	}
}
