// Stand-in for PathologicalGames' SpawnPool (package not available here): spawning reuses a despawned copy of the prefab or makes a new one; despawning hides it.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	/// <summary>
	/// Keeps a list of copies per prefab and reuses a despawned one before instantiating another;
	/// the package's per-prefab options, such as preloading, instance limits and culling, are not
	/// offered.
	/// </summary>
	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";

		readonly Dictionary<GameObject, List<Transform>> instances = new Dictionary<GameObject, List<Transform>>();
		readonly HashSet<Transform> spawned = new HashSet<Transform>();

		public Transform Spawn(GameObject prefab) { return Spawn(prefab, null, false, Vector3.zero, Quaternion.identity); }
		public Transform Spawn(GameObject prefab, Transform parent) { return Spawn(prefab, parent, false, Vector3.zero, Quaternion.identity); }
		public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab, null, true, pos, rot); }
		public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot, Transform parent) { return Spawn(prefab, parent, true, pos, rot); }

		Transform Spawn(GameObject prefab, Transform parent, bool placed, Vector3 pos, Quaternion rot)
		{
			List<Transform> list;
			if (!instances.TryGetValue(prefab, out list))
			{
				list = new List<Transform>();
				instances[prefab] = list;
			}
			// Copies destroyed elsewhere are forgotten.
			list.RemoveAll(t => t == null);
			spawned.RemoveWhere(t => t == null);

			Transform inst = list.Find(t => !spawned.Contains(t));
			if (inst == null)
			{
				inst = Instantiate(prefab).transform;
				inst.name = prefab.name + (list.Count + 1).ToString("000");
				list.Add(inst);
			}

			// Unplaced spawns keep the prefab's local placement under the parent (the pool when none).
			inst.SetParent(parent != null ? parent : transform, false);
			inst.localPosition = prefab.transform.localPosition;
			inst.localRotation = prefab.transform.localRotation;
			inst.localScale = prefab.transform.localScale;
			if (placed)
			{
				inst.position = pos;
				inst.rotation = rot;
			}

			spawned.Add(inst);
			inst.gameObject.SetActive(true);
			return inst;
		}

		public bool IsSpawned(Transform instance)
		{
			return instance != null && spawned.Contains(instance);
		}

		public void Despawn(Transform instance)
		{
			if (!IsSpawned(instance))
			{
				Debug.LogWarning(poolName + ": " + (instance == null ? "null" : instance.name) + " is not spawned by this pool");
				return;
			}

			spawned.Remove(instance);
			instance.gameObject.SetActive(false);
			instance.SetParent(transform, false);
		}
	}
}
