using UnityEngine;

/// <summary>
/// The runner's own sounds. Each state plays its sound once: a play call after the first is
/// ignored until ResetAudioEvenets, which Player calls on entering a state.
/// </summary>
public class AudioPlayerObject : MonoBehaviour
{
	public AudioClip m_Slide_ac;
	public AudioClip m_InclinedSlide_ac;
	public AudioClip m_ShurikenGetHit_ac;

	private AudioSource m_AudioSource;
	private bool m_HasPlayedEvent;

	private void Awake()
	{
		m_AudioSource = GetComponent<AudioSource>();
		if (m_AudioSource == null)
		{
			m_AudioSource = gameObject.AddComponent<AudioSource>();
		}
	}

	// Follows the sound effects setting of the options screen.
	public void VolumeControl()
	{
		m_AudioSource.mute = !GameGlobals.Get().m_SfxOn;
	}

	public void ResetAudioEvenets()
	{
		m_HasPlayedEvent = false;
	}

	public void playSlide()
	{
		PlayEvent(m_Slide_ac);
	}

	public void playInclinedSlide()
	{
		PlayEvent(m_InclinedSlide_ac);
	}

	public void playShurikenGetHit()
	{
		PlayEvent(m_ShurikenGetHit_ac);
	}

	private void PlayEvent(AudioClip clip)
	{
		if (m_HasPlayedEvent || clip == null)
		{
			return;
		}
		m_AudioSource.clip = clip;
		m_AudioSource.Play();
		m_HasPlayedEvent = true;
	}
}
