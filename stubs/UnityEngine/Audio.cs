// Stand-in for UnityEngine's AudioSource (engine not available here): settings are kept, nothing is heard.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;

		public void Play() { }
	}
}
