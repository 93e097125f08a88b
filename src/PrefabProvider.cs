using UnityEngine;

/// <summary>
/// A scene singleton holding the prefabs the scene gives it, looked up by name. InstancePrefab
/// makes a copy, puts it under the object tagged with the anchor name (when one is given and
/// found), shows it and hands the argument to its Startup.
/// </summary>
public class PrefabProvider : MonoBehaviour
{
    public static PrefabProvider Instance;

    public GameObject[] prefabs;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    public GameObject GetPrefabObject(string prefabName)
    {
        // Returns null when the name is absent; a later prefab of the same name is not reached.
        if (prefabs == null)
            return null;

        for (int i = 0; i < prefabs.Length; i++)
        {
            if (prefabs[i] != null && prefabs[i].name == prefabName)
                return prefabs[i];
        }
        return null;
    }

    public GameObject InstancePrefab(string prefabName, object arg = null, string anchorName = null)
    {
        return InstancePrefab(GetPrefabObject(prefabName), arg, anchorName);
    }

    public GameObject InstancePrefab(string prefabName, Vector3 position, Quaternion rotation, object arg = null, string anchorName = null)
    {
        return InstancePrefab(GetPrefabObject(prefabName), position, rotation, arg, anchorName);
    }

    public GameObject InstancePrefab(GameObject prefab, object arg = null, string anchorName = null)
    {
        if (prefab == null)
        {
            Debug.LogWarning("PrefabProvider: no such prefab");
            return null;
        }

        // Under an anchor the copy keeps the prefab's local placement, as UI children do.
        GameObject obj = Instantiate(prefab, GetAnchor(anchorName), false);
        return DCObject.StartupAll(obj, arg);
    }

    public GameObject InstancePrefab(GameObject prefab, Vector3 position, Quaternion rotation, object arg = null, string anchorName = null)
    {
        if (prefab == null)
        {
            Debug.LogWarning("PrefabProvider: no such prefab");
            return null;
        }

        GameObject obj = Instantiate(prefab, position, rotation, GetAnchor(anchorName));
        return DCObject.StartupAll(obj, arg);
    }

    Transform GetAnchor(string anchorName)
    {
        if (string.IsNullOrEmpty(anchorName))
            return null;

        GameObject anchor = GameObject.FindGameObjectWithTag(anchorName);
        return anchor == null ? null : anchor.transform;
    }
}
