// Stand-in for the Unity player loop (engine not available here): the host runs frames of 0.02 s through Engine.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>The host's side of the engine: runs frames, registers scene content, resets between runs.</summary>
	public static class Engine
	{
		public const float FrameStep = 0.02f;

		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Action> endOfFrame = new List<Action>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> sceneNames = new List<string>();

		/// <summary>Exceptions that scripts threw inside a frame (Unity logs them and goes on).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static bool InFrame { get; private set; }

		/// <summary>Registers what a scene holds: the action builds its objects when the scene loads. Build indexes follow registration order.</summary>
		public static void RegisterScene(string name, Action build)
		{
			if (!sceneNames.Contains(name)) sceneNames.Add(name);
			scenes[name] = build;
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Console.Error.WriteLine(e);
		}

		internal static void QueueDestroy(Object obj) { destroyQueue.Add(obj); }
		internal static void AtEndOfFrame(Action action)
		{
			if (InFrame) endOfFrame.Add(action); else action();
		}

		public static void RunFrames(int count) { for (int i = 0; i < count; i++) RunFrame(); }

		/// <summary>Runs frames until the condition holds; false if it did not within maxFrames.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				RunFrame();
			}
			return condition();
		}

		/// <summary>One frame: Start, FixedUpdate, Update, coroutines, LateUpdate, end of frame, destroys.</summary>
		public static void RunFrame()
		{
			InFrame = true;
			try
			{
				Time.Advance(FrameStep);
				RunStarts();
				if (Time.timeScale > 0f) Call("FixedUpdate");
				Call("Update");
				RunCoroutines(false);
				Call("LateUpdate");
				RunCoroutines(true);
			}
			finally
			{
				InFrame = false;
			}
			FinishFrame();
			Input.EndFrame();
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabledState && b.gameObjectValue.activeInHierarchy; }

		static void RunStarts()
		{
			List<MonoBehaviour> pending;
			while ((pending = behaviours.Where(b => !b.started && Live(b)).ToList()).Count > 0)
				foreach (MonoBehaviour b in pending)
				{
					if (b.started || !Live(b)) continue;
					b.started = true;
					b.CallMessage("Start");
				}
		}

		static void Call(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToList())
				if (b.started && Live(b)) b.CallMessage(message);
		}

		static void RunCoroutines(bool endOfFrameOnly)
		{
			foreach (MonoBehaviour b in behaviours.ToList())
			{
				if (b.destroyed || !b.gameObjectValue.activeInHierarchy) continue;
				foreach (Coroutine c in b.coroutines.ToList())
					if (c.Ready(endOfFrameOnly)) c.Step();
			}
		}

		static void FinishFrame()
		{
			while (destroyQueue.Count > 0 || endOfFrame.Count > 0)
			{
				foreach (Object o in destroyQueue.ToList())
				{
					destroyQueue.Remove(o);
					try { o.DestroyNow(); } catch (Exception e) { Report(e); }
				}
				foreach (Action a in endOfFrame.ToList())
				{
					endOfFrame.Remove(a);
					try { a(); } catch (Exception e) { Report(e); }
				}
			}
		}

		/// <summary>Sends OnApplicationQuit, then destroys every object and clears time, input, scenes and timers: a fresh start.</summary>
		public static void Reset()
		{
			foreach (MonoBehaviour b in behaviours.ToList()) if (!b.destroyed) b.CallMessage("OnApplicationQuit");
			foreach (GameObject go in GameObject.all.ToList()) if (go.transform.parent == null) go.DestroyNow();
			GameObject.all.Clear();
			behaviours.Clear();
			destroyQueue.Clear();
			endOfFrame.Clear();
			scenes.Clear();
			sceneNames.Clear();
			Exceptions.Clear();
			Time.Reset();
			Application.quitRequested = false;
			Input.EndFrame();
			SceneManager.Reset();
		}
	}

	public static class Time
	{
		static float scale = 1f;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static int frameCount { get; private set; }

		public static float timeScale
		{
			get { return scale; }
			set { scale = Mathf.Max(0f, value); }
		}

		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			unscaledTime += step;
			deltaTime = step * scale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
			frameCount = 0;
			scale = 1f;
		}
	}
}
