// Stand-in for UnityEngine.Input, KeyCode, Touch and TouchPhase (engine not available here): the host sets the input, EndFrame clears one-frame events.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<string> buttonsDown = new HashSet<string>();
		static readonly HashSet<string> buttonsUp = new HashSet<string>();
		static readonly bool[] mouseHeld = new bool[3];
		static readonly bool[] mouseDown = new bool[3];
		static readonly bool[] mouseUp = new bool[3];
		static Touch[] touchList = new Touch[0];

		public static Vector3 mousePosition { get; set; }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static int touchCount { get { return touchList.Length; } }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return buttonsUp.Contains(buttonName); }
		public static bool GetMouseButton(int button) { return mouseHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }

		// Host side: a key or button pressed or released in the coming frame.
		public static void SetKeyDown(KeyCode key) { keysDown.Add(key); }
		public static void SetButtonDown(string buttonName) { buttonsDown.Add(buttonName); }
		public static void SetButtonUp(string buttonName) { buttonsUp.Add(buttonName); }

		// Host side: presses (true) or releases (false) a mouse button; it stays held until released.
		public static void SetMouseButton(int button, bool pressed)
		{
			if (mouseHeld[button] == pressed) return;
			mouseHeld[button] = pressed;
			if (pressed) mouseDown[button] = true;
			else mouseUp[button] = true;
		}

		// Host side: the touches of the coming frame.
		public static void SetTouches(params Touch[] current) { touchList = current == null ? new Touch[0] : (Touch[])current.Clone(); }

		// Called by the frame loop after each frame: one-frame events and touches end.
		public static void EndFrame()
		{
			keysDown.Clear();
			buttonsDown.Clear();
			buttonsUp.Clear();
			for (int i = 0; i < mouseDown.Length; i++) { mouseDown[i] = false; mouseUp[i] = false; }
			touchList = new Touch[0];
		}
	}
}
