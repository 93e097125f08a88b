using System;
using System.IO;
using UnityEngine;

/// <summary>The start: plays Unity's part for the first scene, runs frames and prints what the game did; then starts again on the same save.</summary>
public static class Program
{
	public static void Main()
	{
		Console.WriteLine("save folder: " + Application.persistentDataPath);
		for (int run = 0; run < 2; run++)
		{
			bool existing = File.Exists(Path.Combine(Application.persistentDataPath, "userData"));
			Scenes.Relaunch();
			Engine.RunFrames(50);
			UserData user = DataClass.Instance.userData;
			Console.WriteLine("profile: " + (existing ? "loaded" : "created"));
			Console.WriteLine("  bucks: " + user.Bucks + ", coins: " + user.Coin + ", level: " + user.Level);
			Console.WriteLine("  language: " + Localization.language);
			Console.WriteLine("  script errors: " + Engine.Exceptions.Count);
			if (Engine.Exceptions.Count > 0) Environment.ExitCode = 1;
		}
		Engine.Reset();
	}
}
