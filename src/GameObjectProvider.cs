using UnityEngine;

/// <summary>
/// A scene singleton over the scene's named UI objects (screens, covers, popups). StartupObject
/// shows an object and hands it an argument; QuitObject closes it for later use; KillObject
/// removes it. Quit and Kill go through the object's DCObject when it has one, so dialogs can play
/// their close; objects without one are simply hidden or destroyed. Quit, Kill and Startup by
/// object also work for objects that are not in the list, such as prefab instances.
/// </summary>
public class GameObjectProvider : MonoBehaviour
{
    public static GameObjectProvider Instance;

    public GameObject[] objects;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    public GameObject GetObject(string objName)
    {
        if (objects == null)
            return null;

        for (int i = 0; i < objects.Length; i++)
        {
            if (objects[i] != null && objects[i].name == objName)
                return objects[i];
        }
        return null;
    }

    public void StartupObject(string objName, object arg = null)
    {
        GameObject obj = GetObject(objName);
        if (obj == null)
        {
            Debug.LogWarning("GameObjectProvider: no object named " + objName);
            return;
        }
        StartupObject(obj, arg);
    }

    public void StartupObject(GameObject obj, object arg = null)
    {
        if (obj != null)
            DCObject.StartupAll(obj, arg);
    }

    public void QuitObject(string objName)
    {
        QuitObject(GetObject(objName));
    }

    public void QuitObject(GameObject obj)
    {
        if (obj == null || !obj.activeSelf)
            return;

        DCObject dcObject = obj.GetComponent<DCObject>();
        if (dcObject != null)
            dcObject.Quit();
        else
            obj.SetActive(false);
    }

    public void KillObject(string objName)
    {
        KillObject(GetObject(objName));
    }

    public void KillObject(GameObject obj)
    {
        if (obj == null)
            return;

        DCObject dcObject = obj.GetComponent<DCObject>();
        if (dcObject != null)
            dcObject.Kill();
        else
            Destroy(obj);
    }

    /// <summary>
    /// Hides every shown object of the list at once, except those named.
    /// </summary>
    public void DisableAllActivedObject(params string[] exceptNames)
    {
        if (objects == null)
            return;

        for (int i = 0; i < objects.Length; i++)
        {
            if (objects[i] != null && objects[i].activeSelf && !IsExcepted(objects[i].name, exceptNames))
                objects[i].SetActive(false);
        }
    }

    /// <summary>
    /// Closes every shown object of the list, except those named.
    /// </summary>
    public void QuitAllActivedObject(params string[] exceptNames)
    {
        if (objects == null)
            return;

        for (int i = 0; i < objects.Length; i++)
        {
            if (objects[i] != null && objects[i].activeSelf && !IsExcepted(objects[i].name, exceptNames))
                QuitObject(objects[i]);
        }
    }

    bool IsExcepted(string objName, string[] exceptNames)
    {
        if (exceptNames == null)
            return false;

        for (int i = 0; i < exceptNames.Length; i++)
        {
            if (exceptNames[i] == objName)
                return true;
        }
        return false;
    }
}
