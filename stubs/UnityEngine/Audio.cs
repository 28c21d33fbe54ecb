// Stand-in for UnityEngine's AudioClip and AudioSource (engine absent): silent; a source counts as playing for its
// clip's length (game time, Time.time), a clip without art lasting AudioClip.DefaultLength seconds.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public const float DefaultLength = 1f;
		public float length = DefaultLength;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool mute, loop;
		float m_End = -1f, m_Left = -1f;

		public bool isPlaying { get { return m_End >= 0f && (loop || Time.time < m_End); } }
		// after Pause, Play resumes where the clip stopped
		public void Play()
		{
			m_End = clip == null ? -1f : Time.time + (m_Left >= 0f ? m_Left : clip.length / System.Math.Max(System.Math.Abs(pitch), 0.01f));
			m_Left = -1f;
		}
		public void Stop() { m_End = m_Left = -1f; }
		public void Pause()
		{
			if (!isPlaying) return;
			m_Left = loop ? 0f : m_End - Time.time;
			m_End = -1f;
		}
		public void PlayOneShot(AudioClip clip) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}
}
