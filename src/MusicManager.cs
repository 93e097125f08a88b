using System.Collections;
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
	/// Sets the music volume, at once when time is 0, else fading over time seconds of real time.
	/// </summary>
	public static void setVolume(float vol, float time)
	{
		volume = vol;

		if (Instance == null || Instance.audioSource == null)
			return;

		Instance.StopAllCoroutines();
		if (time <= 0f)
			Instance.audioSource.volume = vol;
		else
			Instance.StartCoroutine(Instance.FadeTo(vol, time));
	}

	IEnumerator FadeTo(float target, float time)
	{
		float start = audioSource.volume;
		float elapsed = 0f;
		while (elapsed < time)
		{
			elapsed += Time.unscaledDeltaTime;
			audioSource.volume = Mathf.Lerp(start, target, elapsed / time);
			yield return null;
		}
		audioSource.volume = target;
	}
}
