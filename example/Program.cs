using System;
using UnityEngine;

/// <summary>The start: plays Unity's part for the first scene, runs frames and prints what the game did.</summary>
public static class Program
{
	public static void Main()
	{
		Console.WriteLine("save folder: " + Application.persistentDataPath);
		bool existing = System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "userData"));
		Scenes.StartGame();
		Engine.RunFrames(50);
		UserData user = DataClass.Instance.userData;
		Console.WriteLine("profile: " + (existing ? "loaded" : "created"));
		Console.WriteLine("bucks: " + user.Bucks + ", coins: " + user.Coin + ", level: " + user.Level);
		Console.WriteLine("language: " + Localization.language);
		Console.WriteLine("script errors: " + Engine.Exceptions.Count);
		Engine.Reset();
	}
}
