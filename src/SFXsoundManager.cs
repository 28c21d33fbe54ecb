using UnityEngine;

/// <summary>
/// Plays the sound effects through one AudioSource and keeps them across scene loads. The effects
/// setting saved by OptionScreen (GameGlobals.m_SfxOn) mutes them.
/// </summary>
public class SFXsoundManager : MonoBehaviour
{
	public AudioClip m_SfxCountDownNo_ac;
	public AudioClip m_SfxForcePunchCarry_ac;

	public static SFXsoundManager m_instance;
	private AudioSource m_AudioSource;

	public static SFXsoundManager GetInstance()
	{
		if (m_instance == null)
		{
			new GameObject("SFXsoundManager").AddComponent<SFXsoundManager>();
		}
		return m_instance;
	}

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

	public void PlaySFX(AudioClip clip, bool loop)
	{
		m_AudioSource.mute = !GameGlobals.Get().m_SfxOn;
		m_AudioSource.clip = clip;
		m_AudioSource.loop = loop;
		m_AudioSource.Play();
	}

	/// <summary>
	/// Stops the effect only when it is the one playing.
	/// </summary>
	public void StopSFX(AudioClip clip)
	{
		if (m_AudioSource.clip == clip)
		{
			m_AudioSource.Stop();
		}
	}

	/// <summary>
	/// OptionScreen passes true when it turns the effects on and false when it turns them off.
	/// </summary>
	public void SetSFXSoundMute(bool sfxOn)
	{
		m_AudioSource.mute = !sfxOn;
	}
}
