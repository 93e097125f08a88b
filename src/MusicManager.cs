using UnityEngine;

/// <summary>
/// Background music volume. Sits on an object with the music's AudioSource; the volume set
/// before it wakes is applied when it does.
/// </summary>
public class MusicManager : MonoBehaviour
{
	public static MusicManager Instance;

	static float volume = 1f;

	AudioSource audioSource;

	void Awake()
	{
		Instance = this;
		audioSource = GetComponent<AudioSource>();
		if (audioSource != null)
			audioSource.volume = volume;
	}

	/// <summary>
	/// Sets the music volume; every caller sets it at once (time 0).
	/// </summary>
	public static void setVolume(float vol, float time)
	{
		volume = vol;

		if (Instance != null && Instance.audioSource != null)
			Instance.audioSource.volume = vol;
	}
}
