// Stand-in for UnityEngine's AudioSource (engine not available here): settings are kept, nothing is heard; clips have no length, so only a looping source stays playing.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		bool playing;

		public bool isPlaying { get { return playing && loop && clip != null; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}
}
