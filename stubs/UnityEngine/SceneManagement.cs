// Stand-in for UnityEngine.SceneManagement (engine not available here): scenes are what the host registered with Engine.RegisterScene.
using System;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal readonly int handle;
		internal Scene(int handle) { this.handle = handle; }

		public string name { get { return handle > 0 && handle <= SceneManager.loadedNames.Length ? SceneManager.loadedNames[handle - 1] : ""; } }
		public int buildIndex { get { return Engine.sceneNames.IndexOf(name); } }
		public bool IsValid() { return handle > 0; }
	}

	public static class SceneManager
	{
		internal static int activeHandle;
		internal static string[] loadedNames = new string[0];
		internal static bool loading;

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return new Scene(activeHandle); }

		public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(Engine.sceneNames[sceneBuildIndex], mode); }
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			if (!Engine.scenes.ContainsKey(sceneName)) throw new ArgumentException("Scene '" + sceneName + "' is not registered.");
			loading = true;
			Engine.AtEndOfFrame(() => Load(sceneName, mode));
		}

		static void Load(string sceneName, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in GameObject.all.ToList())
					if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) go.DestroyNow();
				Time.levelLoadTime = Time.time;
			}
			loadedNames = loadedNames.Concat(new[] { sceneName }).ToArray();
			int handle = loadedNames.Length;
			int previous = activeHandle;
			activeHandle = handle;
			Engine.scenes[sceneName]();
			if (mode == LoadSceneMode.Additive) activeHandle = previous;
			loading = false;
			if (sceneLoaded != null) sceneLoaded(new Scene(handle), mode);
		}

		internal static void Reset()
		{
			activeHandle = 0;
			loadedNames = new string[0];
			loading = false;
			sceneLoaded = null;
		}
	}
}
