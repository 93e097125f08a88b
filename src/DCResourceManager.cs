/*
 * Caches GameObjects loaded through Resources.Load, keyed by path, and expires them by counting.
 * getObject resets a path's count, and each unloadAll call lowers every count and drops an object
 * once its count reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class DCResourceManager
{
    private static Dictionary<string, GameObject> resourceCache = new Dictionary<string, GameObject>();
    private static Dictionary<string, int> lifeCount = new Dictionary<string, int>();

	///통용적 사용목적으로는 getObject(path)메서드를 사용하는것을 권장
    public static GameObject getObject(string path)
    {
        try
        {
            // An entry nulled by unloadAll fails this test, so the object is loaded again and its
            // count restored.
            if (resourceCache.ContainsKey(path) && resourceCache[path] != null)
            {
                lifeCount[path] = DCConst.resourceLifeCount;

                return resourceCache[path];
            }
            else
            {
                GameObject obj = (GameObject)Resources.Load(path, typeof(GameObject));
                resourceCache[path] = obj;
                lifeCount[path] = DCConst.resourceLifeCount;

                return obj;
            }
        }
        catch
        {
			return null;
		}
	}
	public static T getObject<T>(string path) where T : UnityEngine.Component {
		T component = null;
		GameObject	cObj = getObject( path );
		if( cObj != null ){
			component = cObj.GetComponent<T>();
		}
		return component;
	}

    public static void unloadAll()
    {
        List<string> keys = new List<string>(lifeCount.Keys);
        foreach (string key in keys)
        {
            lifeCount[key]--;
            // The test is == 0, so an expired entry keeps counting below zero without being
            // cleared again.
            if (lifeCount[key] == 0)
            {
                resourceCache[key] = null;
            }
        }
        GC.Collect();
    }
}
