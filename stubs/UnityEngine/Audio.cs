// Stand-in for the Unity engine (UnityEngine): AudioClip and AudioSource; no sound device: what plays goes to Host.PlayedClips.
namespace UnityEngine
{
	public sealed class AudioClip : Object { }

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip;
			if (clip) Host.PlayedClips.Add(clip.name);
		}

		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip) Host.PlayedClips.Add(clip.name);
		}
	}
}
