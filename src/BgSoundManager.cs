using UnityEngine;

/// <summary>
/// Plays the background music through one AudioSource and keeps playing across scene loads. The
/// music setting saved by OptionScreen (GameGlobals.m_MusicOn) mutes it.
/// </summary>
public class BgSoundManager : MonoBehaviour
{
	public AudioClip m_MainmenuBgMusic_ac;
	public AudioClip m_Intro_TitleBgMusic_ac;
	public AudioClip m_LobbyScreenBgMusic_ac;
	public AudioClip m_Lobby_CharacterSelectBgMusic_ac;
	public AudioClip m_Win_DashboardBgMusic_ac;
	public AudioClip m_CurrentIngameTrack_ac;

	private static BgSoundManager m_instance;
	private AudioSource m_AudioSource;

	/// <summary>
	/// The menu scene holds one; a scene started without it gets a silent one.
	/// </summary>
	public static BgSoundManager GetInstance()
	{
		if (m_instance == null)
		{
			new GameObject("BgSoundManager").AddComponent<BgSoundManager>();
		}
		return m_instance;
	}

	/// <summary>
	/// Reloading the menu scene makes another copy, which removes itself so the music goes on.
	/// </summary>
	void Awake()
	{
		if (m_instance != null && m_instance != this)
		{
			Destroy(gameObject);
			return;
		}
		m_instance = this;
		DontDestroyOnLoad(gameObject);
		m_AudioSource = GetComponent<AudioSource>();
		if (m_AudioSource == null)
		{
			m_AudioSource = gameObject.AddComponent<AudioSource>();
		}
	}

	/// <summary>
	/// The clip already playing goes on without a restart.
	/// </summary>
	public void PlayBG(AudioClip clip, bool loop = true)
	{
		m_AudioSource.mute = !GameGlobals.Get().m_MusicOn;
		if (m_AudioSource.clip == clip && m_AudioSource.isPlaying)
		{
			return;
		}
		m_AudioSource.clip = clip;
		m_AudioSource.loop = loop;
		m_AudioSource.Play();
	}

	public void PlayIngameMusicTrack()
	{
		PlayBG(m_CurrentIngameTrack_ac, true);
	}

	public void StopBg()
	{
		m_AudioSource.Stop();
	}

	/// <summary>
	/// OptionScreen passes true when it turns the music on and false when it turns it off.
	/// </summary>
	public void SetBgMusicMute(bool musicOn)
	{
		m_AudioSource.mute = !musicOn;
	}
}
