using System;
using UnityEngine;

/// <summary>The start: plays Unity's part for the first scene, runs frames and prints what the game did.</summary>
public static class Program
{
	public static void Main()
	{
		new GameObject("StartFlag").AddComponent<StartFlag>();
		Engine.RunFrames(10);
		Console.WriteLine("started: " + StartFlag.isStart);
	}
}
