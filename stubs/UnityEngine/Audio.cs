// Stand-in for UnityEngine.AudioClip and AudioSource: no sound is made; a playing source's time
// advances with the frames, and without loop it stops at the clip's end.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		float m_fLength;

		AudioClip()
		{
		}

		public float length
		{
			get { return m_fLength; }
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.m_fLength = (float)lengthSamples / frequency;
			return clip;
		}
	}

	public sealed class AudioSource : Behaviour
	{
		bool m_bPlaying;

		public AudioClip clip;
		public bool loop;
		public float time;
		public float volume = 1f;
		public bool mute;

		public AudioSource()
		{
		}

		public bool isPlaying
		{
			get { return m_bPlaying; }
		}

		public void Play()
		{
			m_bPlaying = clip != null;
		}

		public void Stop()
		{
			m_bPlaying = false;
			time = 0;
		}

		internal override void Tick(float deltaTime)
		{
			if (!m_bPlaying) return;
			time += deltaTime;
			if (time < clip.length) return;
			if (loop) time -= clip.length;
			else Stop();
		}
	}
}
