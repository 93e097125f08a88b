using UnityEngine;
using PathologicalGames;

/// <summary>
/// Spawning through the named pools of PoolManager; a pool is created on its first use, and ""
/// is the default pool. The spawned copy is returned active.
/// </summary>
public static class PoolManagerUtility
{
    static SpawnPool GetPool(string poolName)
    {
        if (poolName == null)
            poolName = string.Empty;

        if (!PoolManager.Pools.ContainsKey(poolName))
            return PoolManager.Pools.Create(poolName);

        return PoolManager.Pools[poolName];
    }

    /// <summary>
    /// Spawns under the first active object tagged anchorTag, at the prefab's local placement.
    /// </summary>
    public static Transform Spawn(string poolName, GameObject prefab, string anchorTag)
    {
        Transform parent = null;
        if (!string.IsNullOrEmpty(anchorTag))
        {
            GameObject anchor = GameObject.FindGameObjectWithTag(anchorTag);
            if (anchor != null)
                parent = anchor.transform;
        }

        return GetPool(poolName).Spawn(prefab, parent);
    }

    public static Transform Spawn(string poolName, GameObject prefab, Vector3 pos)
    {
        return GetPool(poolName).Spawn(prefab, pos, prefab.transform.rotation);
    }

    public static Transform Spawn(string poolName, GameObject prefab, Vector3 pos, Quaternion rot, Transform parent = null)
    {
        return GetPool(poolName).Spawn(prefab, pos, rot, parent);
    }

    /// <summary>
    /// Returns the copy to its pool. An object the pool did not spawn is destroyed, or with
    /// destroyNotSpawned false only hidden (for objects placed in the scene).
    /// </summary>
    public static void Despawn(string poolName, Transform instance, bool destroyNotSpawned = true)
    {
        if (instance == null)
            return;

        if (poolName == null)
            poolName = string.Empty;

        if (PoolManager.Pools.ContainsKey(poolName) && PoolManager.Pools[poolName].IsSpawned(instance))
        {
            PoolManager.Pools[poolName].Despawn(instance);
        }
        else if (destroyNotSpawned)
        {
            Object.Destroy(instance.gameObject);
        }
        else
        {
            instance.gameObject.SetActive(false);
        }
    }
}
