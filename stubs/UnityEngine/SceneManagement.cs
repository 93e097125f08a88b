// Stand-in for UnityEngine.SceneManagement (engine not available here): scenes are what the host registered with Engine.RegisterScene.
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal Scene(string name) { this.name = name; }

		public string name { get; }
	}

	public static class SceneManager
	{
		internal static bool loading;

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		/// <summary>
		/// Internal here; Unity's SceneManager.LoadScene is public.
		/// </summary>
		internal static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(sceneBuildIndex < Engine.sceneNames.Count ? Engine.sceneNames[sceneBuildIndex] : "#" + sceneBuildIndex, mode); }
		internal static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			if (!Engine.scenes.ContainsKey(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered.");
				return;
			}
			loading = true;
			Engine.AtEndOfFrame(() => Load(sceneName, mode));
		}

		static void Load(string sceneName, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
				foreach (GameObject go in GameObject.all.ToList())
					if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) go.DestroyNow();
			Engine.scenes[sceneName]();
			loading = false;
			if (sceneLoaded != null) sceneLoaded(new Scene(sceneName), mode);
		}

		/// <summary>
		/// Not in Unity: resets the loading flag and drops every sceneLoaded subscriber.
		/// </summary>
		internal static void Reset()
		{
			loading = false;
			sceneLoaded = null;
		}
	}
}
