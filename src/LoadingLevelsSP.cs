/*
 * Shows a splash sequence on first boot and then loads the level that LevelManager names. On boot,
 * Update advances m_CurrentScreen each time the one-slot timer runs out. OnGUI draws that texture
 * full-screen, and once it is past the last texture it clears m_gameBoot and starts the async
 * load. Later instances skip the splashes and load from Start.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// This is single-player version, where we loaded all levels in the build.
/// </summary>
public class LoadingLevelsSP : MonoBehaviour
{
	public Texture2D[] m_screenTextures;

	int m_ScreenCount;
	int m_CurrentScreen;

	SimpleTimerArray m_Timer = new SimpleTimerArray(1);
	float m_ScreenInterval = 4;

	bool m_IsLevelLoading;

	/// <summary>
	/// Static, so once the splashes have run it stays false for every later instance in the same
	/// run.
	/// </summary>
	public static bool m_gameBoot = true;
	
	void Start()
	{
		m_ScreenCount = m_screenTextures.Length;
		m_CurrentScreen = 0;
		
		if( m_gameBoot == true )
		{
			m_Timer.StartTimer( 0, m_ScreenInterval );
		}
		else
		{
			StartCoroutine("StartLevelLoading");
			m_IsLevelLoading = true;
		}
		
		m_IsLevelLoading = false;
	}
	void Update()
	{
		if( m_gameBoot == true )
		{
			m_Timer.Update(Time.deltaTime);
			if (m_Timer.IsTimeEnded(0))
			{
				// With three textures and a 4 second interval, the third shows until 12 s; then
				// OnGUI sees index 3 and begins loading.
				m_CurrentScreen++;
				m_Timer.StartTimer( 0, m_ScreenInterval );
			}
		}
	}
	void OnGUI()
	{
		if( m_gameBoot == true)
		{
			if (m_CurrentScreen < m_ScreenCount)
			{
				GUI.BeginGroup(new Rect(0,0,Screen.width, Screen.height));
					GUI.DrawTexture( new Rect(0,0,Screen.width, Screen.height), m_screenTextures[m_CurrentScreen]);	
				GUI.EndGroup();
			}
			else
			{
				m_gameBoot = false;
				if (!m_IsLevelLoading)
				{
					StartCoroutine("StartLevelLoading");
					m_IsLevelLoading = true;
				}
			}
		}
	}
	IEnumerator StartLevelLoading()
	{
		Debug.Log("Loading Game Level" + LevelManager.Instance.CurrentLevel);
		AsyncOperation async = Application.LoadLevelAsync(LevelManager.Instance.CurrentLevel);
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		yield return async; 
	}
		
	IEnumerator StartVideoLoading()
	{
		Debug.Log("Loading Video Level" + LevelManager.Instance.CurrentLevel);
		AsyncOperation async = Application.LoadLevelAsync("PS3 Video");
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		yield return async; 
	}
}
