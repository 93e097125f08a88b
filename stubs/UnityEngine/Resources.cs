// Stand-in for UnityEngine.Resources (engine not available here): art comes back as a blank placeholder named after the path; there are no prefab assets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			// Objects and their components would come from prefabs, and there are none.
			if (typeof(GameObject).IsAssignableFrom(systemTypeInstance) || typeof(Component).IsAssignableFrom(systemTypeInstance)
				|| systemTypeInstance.IsAbstract || systemTypeInstance.GetConstructor(Type.EmptyTypes) == null)
				return null;
			string key = systemTypeInstance.FullName + ":" + path;
			Object asset;
			if (loaded.TryGetValue(key, out asset) && asset != null) return asset;
			asset = (Object)Activator.CreateInstance(systemTypeInstance);
			int slash = path.LastIndexOf('/');
			asset.name = slash >= 0 ? path.Substring(slash + 1) : path;
			loaded[key] = asset;
			return asset;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (KeyValuePair<string, Object> pair in loaded)
				if (ReferenceEquals(pair.Value, assetToUnload)) { loaded.Remove(pair.Key); break; }
		}
	}
}
