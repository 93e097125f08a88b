using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Text by key in the current language. The table is Localization.json beside the game's
/// assembly: { "key": { "english": "...", "korean": "..." }, ... }. A language the table lacks
/// reads english; a key the table lacks reads as the key itself.
/// </summary>
public static class Localization
{
	const string TableFileName = "Localization.json";
	const string DefaultLanguage = "english";

	static Dictionary<string, Dictionary<string, string>> table;
	static string mLanguage = DefaultLanguage;

	/// <summary>
	/// Setting a different language sends "OnLocalize" to every active object, so texts redraw.
	/// </summary>
	public static string language
	{
		get { return mLanguage; }
		set
		{
			if (string.IsNullOrEmpty(value) || value == mLanguage)
				return;

			mLanguage = value;

			foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
			{
				if (go.transform.parent == null)
					go.BroadcastMessage("OnLocalize", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public static string Get(string key)
	{
		if (string.IsNullOrEmpty(key))
			return key;

		if (table == null)
			LoadTable();

		Dictionary<string, string> values;
		if (!table.TryGetValue(key, out values))
			return key;

		string text;
		if (values.TryGetValue(mLanguage, out text) || values.TryGetValue(DefaultLanguage, out text))
			return text;

		return key;
	}

	static void LoadTable()
	{
		string path = Path.Combine(AppContext.BaseDirectory, TableFileName);
		table = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(path));
	}
}
