using System;
using UnityEngine;

/// <summary>
/// The player's settings, on an object of the first scene. They are kept in the file
/// "settingData" and saved with SaveSetting.
/// </summary>
public class SettingData : MonoBehaviour
{
	public static SettingData Instance;

	const string FileName = "settingData";

	/// <summary>
	/// What is saved. A new one (no file yet) holds the defaults.
	/// </summary>
	[Serializable]
	public class SaveData
	{
		public string language;
		public float musicVolume;
		public float effectVolume;
		public int tipEnable;
		public string nationFlagCode;
		public int camFavoritNum;
		public int camReplayFavoritNum;
		public int isReview;
		public string lastFreeBucksVideoAd;
		public string lastAttendanceDate;

		public SaveData()
		{
			// The first start follows the device language: korean on a Korean device, else english.
			language = (Application.systemLanguage == SystemLanguage.Korean) ? "korean" : "english";
			musicVolume = 1;
			effectVolume = 1;
			tipEnable = 1;
			nationFlagCode = FlagCodeEnum.undefined.ToString();
			camFavoritNum = 0;
			camReplayFavoritNum = 0;
			isReview = 0;
			lastFreeBucksVideoAd = string.Empty;
			lastAttendanceDate = string.Empty;
		}
	}

	SaveData data;

	/// <summary>
	/// Sent with the name of what changed ("flagCode").
	/// </summary>
	public DCAction<string> OnSettingChange;

	void Awake()
	{
		if (Instance != null)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;

		data = DCFileManager.readFileBodyT<SaveData>(FileName);

		// The free-bucks ad time is kept only here, so it goes back to GameData on load and the
		// 10-minute wait goes on across restarts. The field is set directly: the property would
		// save and notify again.
		double lastTime;
		if (double.TryParse(lastFreeBucksVideoAd, out lastTime))
			GameData.lastFreeBucksGetTime = lastTime;

		// Stored volume 1 plays music at 0.5, as OptionUI sets it.
		MusicManager.setVolume((musicVolume > 0) ? 0.5f : 0, 0);
		Localization.language = language;
	}

	public string language
	{
		get { return data.language; }
		set { data.language = value; }
	}

	/// <summary>
	/// 0 or 1.
	/// </summary>
	public float musicVolume
	{
		get { return data.musicVolume; }
		set { data.musicVolume = value; }
	}

	/// <summary>
	/// 0 or 1; sound effects play at this volume.
	/// </summary>
	public float effectVolume
	{
		get { return data.effectVolume; }
		set { data.effectVolume = value; }
	}

	public int tipEnable
	{
		get { return data.tipEnable; }
		set { data.tipEnable = value; }
	}

	/// <summary>
	/// A FlagCodeEnum name; "undefined" for none.
	/// </summary>
	public string nationFlagCode
	{
		get { return data.nationFlagCode; }
		set { data.nationFlagCode = value; }
	}

	public int camFavoritNum
	{
		get { return data.camFavoritNum; }
		set { data.camFavoritNum = value; }
	}

	public int camReplayFavoritNum
	{
		get { return data.camReplayFavoritNum; }
		set { data.camReplayFavoritNum = value; }
	}

	/// <summary>
	/// 0 and 1: the review request may still be shown; 2: the player went to review.
	/// </summary>
	public int IsReview
	{
		get { return data.isReview; }
		set { data.isReview = value; }
	}

	/// <summary>
	/// The OLE date of the last free-bucks ad, as text; written by GameData.LastFreeBucksGetTime.
	/// </summary>
	public string lastFreeBucksVideoAd
	{
		get { return data.lastFreeBucksVideoAd; }
		set { data.lastFreeBucksVideoAd = value; }
	}

	public void SaveSetting()
	{
		DCFileManager.writeCacheFile(FileName);
	}

	/// <summary>
	/// True when no attendance reward has been given today (local date).
	/// </summary>
	public bool CheckLastAttendanceDate()
	{
		return data.lastAttendanceDate != DateTime.Now.ToString("yyyyMMdd");
	}

	/// <summary>
	/// Marks today as rewarded and saves.
	/// </summary>
	public void UpdateLastAttendanceDate()
	{
		data.lastAttendanceDate = DateTime.Now.ToString("yyyyMMdd");
		SaveSetting();
	}

	/// <summary>
	/// The saved language (on the very first start, the device language). It works before the
	/// SettingData object wakes: the settings file is cached, so this is the same data.
	/// </summary>
	public static string GetLanCodeAtAppStart()
	{
		return DCFileManager.readFileBodyT<SaveData>(FileName).language;
	}
}
