// Stand-in for PathologicalGames' PoolManager (package not available here): the named pools, created on request.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		// A pool whose object was destroyed (with its scene) no longer counts.
		public bool ContainsKey(string poolName)
		{
			SpawnPool pool;
			return pools.TryGetValue(poolName, out pool) && pool != null;
		}

		public SpawnPool Create(string poolName)
		{
			GameObject owner = new GameObject(poolName + "Pool");
			SpawnPool pool = owner.AddComponent<SpawnPool>();
			pool.poolName = poolName;
			pools[poolName] = pool;
			return pool;
		}

		public SpawnPool this[string poolName]
		{
			get
			{
				SpawnPool pool;
				if (!pools.TryGetValue(poolName, out pool) || pool == null)
					throw new KeyNotFoundException("No pool named " + poolName);
				return pool;
			}
		}
	}
}
