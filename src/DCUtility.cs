using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Shared helpers: one-shot sounds, deep copies, shuffling, number and time strings.
/// </summary>
public static class DCUtility
{
	static GameObject soundHolder;
	static Dictionary<string, AudioSource> soundSources = new Dictionary<string, AudioSource>();

	/// <summary>
	/// Plays the clip Resources/sound/name once, at the effect volume SettingData holds; nothing
	/// plays while effects are off. With randomPitch the pitch varies a little (0.95 to 1.05).
	/// </summary>
	public static void soundPopAtOrigin(string name, bool randomPitch = true)
	{
		soundPopAtOrigin(name, randomPitch ? Random.Range(0.95f, 1.05f) : 1f);
	}

	public static void soundPopAtOrigin(string name, float pitch)
	{
		if (string.IsNullOrEmpty(name))
			return;

		float volume = (SettingData.Instance != null) ? SettingData.Instance.effectVolume : 1f;
		if (volume <= 0f)
			return;

		AudioClip clip = Resources.Load<AudioClip>("sound/" + name);
		if (clip == null)
			return;

		// One source per sound name on a holder kept across scenes.
		if (soundHolder == null)
		{
			soundHolder = new GameObject("DCSoundPop");
			Object.DontDestroyOnLoad(soundHolder);
			soundSources.Clear();
		}

		AudioSource source;
		if (!soundSources.TryGetValue(name, out source) || source == null)
		{
			source = soundHolder.AddComponent<AudioSource>();
			soundSources[name] = source;
		}

		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		source.Play();
	}

	public static void SoundPopAtOrigin(string name, bool randomPitch = true)
	{
		soundPopAtOrigin(name, randomPitch);
	}

	/// <summary>
	/// A copy made by serializing and deserializing, so T and everything it holds must be
	/// [Serializable]; [NonSerialized] fields come back empty.
	/// </summary>
	public static T DeepCopy<T>(this T obj)
	{
		if (obj == null)
			return default(T);

		using (MemoryStream stream = new MemoryStream())
		{
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.Serialize(stream, obj);
			stream.Position = 0;
			return (T)formatter.Deserialize(stream);
		}
	}

	/// <summary>
	/// Shuffles the list in place (Fisher-Yates).
	/// </summary>
	public static void Shuffle<T>(IList<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			T temp = list[i];
			list[i] = list[j];
			list[j] = temp;
		}
	}

	/// <summary>
	/// The number the string ends with: "h-Item01" gives 1, "coin3" gives 3; 0 when it ends in
	/// no digit.
	/// </summary>
	public static int getPostFixOfNumberedString(string str)
	{
		if (string.IsNullOrEmpty(str))
			return 0;

		int start = str.Length;
		while (start > 0 && char.IsDigit(str[start - 1]))
			start--;

		if (start == str.Length)
			return 0;

		return int.Parse(str.Substring(start));
	}

	/// <summary>
	/// Whole seconds as "m:ss", e.g. 599.5 gives "9:59"; negative times read as 0.
	/// </summary>
	public static string GetTimeStringSimple(float time)
	{
		int total = Mathf.Max(0, Mathf.FloorToInt(time));
		return string.Format("{0}:{1:00}", total / 60, total % 60);
	}

	/// <summary>
	/// Seconds with hundredths, the hundredths drawn at milliSecondFontSize: 52.348 gives
	/// "52<size=32>.34</size>". With sign, a "+" or "-" leads (a gap behind the leader).
	/// </summary>
	public static string GetSecString(float time, int milliSecondFontSize, bool sign = false)
	{
		string prefix = sign ? (time < 0f ? "-" : "+") : (time < 0f ? "-" : string.Empty);
		int hundredths = Mathf.FloorToInt(Mathf.Abs(time) * 100f + 0.0001f);
		return string.Format("{0}{1}<size={2}>.{3:00}</size>", prefix, hundredths / 100, milliSecondFontSize, hundredths % 100);
	}

	/// <summary>
	/// Minutes, seconds and hundredths, the hundredths drawn at milliSecondFontSize: 83.5 gives
	/// "1:23<size=32>.50</size>".
	/// </summary>
	public static string GetTimeString(float time, int milliSecondFontSize)
	{
		string prefix = time < 0f ? "-" : string.Empty;
		int hundredths = Mathf.FloorToInt(Mathf.Abs(time) * 100f + 0.0001f);
		int seconds = hundredths / 100;
		return string.Format("{0}{1}:{2:00}<size={3}>.{4:00}</size>", prefix, seconds / 60, seconds % 60, milliSecondFontSize, hundredths % 100);
	}

	/// <summary>
	/// English ordinal suffix: st, nd, rd or th (11th, 12th, 13th, 21st, 112th).
	/// </summary>
	static string GetOrdinalSuffix(int number)
	{
		int lastTwo = Mathf.Abs(number) % 100;
		if (lastTwo >= 11 && lastTwo <= 13)
			return "th";

		switch (Mathf.Abs(number) % 10)
		{
		case 1:
			return "st";
		case 2:
			return "nd";
		case 3:
			return "rd";
		default:
			return "th";
		}
	}

	/// <summary>
	/// A rank as its ordinal, e.g. 1 gives "1st", 22 gives "22nd".
	/// </summary>
	public static string getNumberSeqString(int number)
	{
		return number.ToString() + GetOrdinalSuffix(number);
	}

	/// <summary>
	/// A rank as its ordinal; upperCase gives "1ST" instead of "1st".
	/// </summary>
	public static string numberToOrdinary(int number, bool upperCase)
	{
		string suffix = GetOrdinalSuffix(number);
		return number.ToString() + (upperCase ? suffix.ToUpper() : suffix);
	}

	/// <summary>
	/// A rank as its ordinal in rich text: the number in numberColor, the suffix in suffixColor at
	/// suffixSize, e.g. "<color=white>1</color><size=80><color=white>st</color></size>".
	/// </summary>
	public static string numberToOrdinary(int number, string numberColor, string suffixColor, int suffixSize)
	{
		return string.Format("<color={0}>{1}</color><size={2}><color={3}>{4}</color></size>",
			numberColor, number, suffixSize, suffixColor, GetOrdinalSuffix(number));
	}

	/// <summary>
	/// Activates the object at index and deactivates the others; an index outside the list
	/// deactivates them all.
	/// </summary>
	public static void TabSelect(int index, params Transform[] objs)
	{
		for (int i = 0; i < objs.Length; i++)
		{
			if (objs[i] != null)
				objs[i].gameObject.SetActive(i == index);
		}
	}
}
