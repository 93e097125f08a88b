// Stand-in for UnityEngine.Application, RuntimePlatform, SystemLanguage and NetworkReachability (engine not available here).
using System;
using System.Globalization;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		IPhonePlayer = 8,
		Android = 11
	}

	public enum SystemLanguage
	{
		English = 10,
		Korean = 23
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaLocalAreaNetwork = 2
	}

	public static class Application
	{
		// Folder for saved files: $GAME_DATA_PATH when set, else ~/.local/share/SledGame. Created on first use.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "SledGame");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		// The machine's language: Korean for a Korean culture, English for any other.
		public static SystemLanguage systemLanguage
		{
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ko" ? SystemLanguage.Korean : SystemLanguage.English; }
		}

		public static bool isEditor { get { return false; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		// True only while a scene load is running.
		public static bool isLoadingLevel { get { return SceneManager.loading; } }

		// Set by Quit; the host decides what to do with it.
		public static bool quitRequested { get; internal set; }
		public static void Quit() { quitRequested = true; }

		public static void OpenURL(string url) { }

		public static void LoadLevel(string name) { SceneManager.LoadScene(name, LoadSceneMode.Single); }
		public static void LoadLevel(int index) { SceneManager.LoadScene(index, LoadSceneMode.Single); }
		public static void LoadLevelAdditive(string name) { SceneManager.LoadScene(name, LoadSceneMode.Additive); }
	}
}
