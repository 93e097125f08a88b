/*
 * Collects small actions an object can trigger on itself: playing animations or particle systems
 * from serialized lists, spawning prefabs by instantiation or through a named pool, playing a
 * sound, and passing messages or action stages to a DCObject on the same GameObject. Every public
 * method of DCActionInAnim takes at most one int or string, the kind of argument a Unity animation
 * event can pass. Null arrays, and indexes at or past an array's length, make a call do nothing.
 */
using UnityEngine;

[AddComponentMenu("ValtaLix/anim/Action in animation")]
public class DCActionInAnim : MonoBehaviour
{
    /// <summary>
    /// Pairs a GameObject holding an Animation component with the clip to play on it; an empty
    /// animName plays that component's default clip.
    /// </summary>
    [System.Serializable]
    public class ObjectToAnimation
    {
        public GameObject obj;
        public string animName;

        public void play()
        {
            if (string.IsNullOrEmpty(animName))
                obj.GetComponent<Animation>().Play();
            else
                obj.GetComponent<Animation>().Play(animName);
        }

        public void stop()
        {
            obj.GetComponent<Animation>().Stop();
        }
    }

    public ObjectToAnimation[] objAnim;

    public GameObject[] prefabObj;

    public ParticleSystem[] particleObj;

    public void SoundPop(string sound)
    {
        DCUtility.soundPopAtOrigin(sound, false);
    }

    public void PrefabPop(int num)
    {
        if (prefabObj == null || num < 0 || num >= prefabObj.Length)
        {
            return;
        }

        GameObject go = GameObject.Instantiate(prefabObj[num]);
        go.transform.position = this.transform.position;
    }

    public void PrefabSpawn(int num)
    {
        if (prefabObj == null || num < 0 || num >= prefabObj.Length)
        {
            return;
        }

        // The pool named by poolName is created on first use, so spawning works before any pool
        // with that name exists.
        if (!PathologicalGames.PoolManager.Pools.ContainsKey(poolName))
        {
            PathologicalGames.PoolManager.Pools.Create(poolName);
        }

        Transform trans;
        // With a tag set, the instance is parented under the first object carrying that tag; the
        // position set below is in world space, so the parent does not shift where it appears.
        if (!string.IsNullOrEmpty(spawnAnchorTag))
        {
            trans = PathologicalGames.PoolManager.Pools[poolName].Spawn(prefabObj[num], GameObject.FindGameObjectWithTag(spawnAnchorTag).transform);
        }
        else
        {
            trans = PathologicalGames.PoolManager.Pools[poolName].Spawn(prefabObj[num]);
        }
        trans.localScale = Vector3.one;
        trans.gameObject.SetActive(true);
        trans.position = this.transform.position;
    }

    public void DespawnThisObj()
    {
        PoolManagerUtility.Despawn(poolName, this.transform, false);
    }

    public void playAnimOfObject(int num)
    {
        if (objAnim == null)
            return;

        if (num >= objAnim.Length)
            return;

        objAnim[num].play();
    }

    public void particlePlay(int num)
    {
        if (particleObj == null)
            return;

        if (num >= particleObj.Length)
            return;

        particleObj[num].Play();
    }

    public void particleStop(int num)
    {
        if (particleObj == null)
            return;

        if (num >= particleObj.Length)
            return;

        // Clear after Stop removes particles already emitted, so they vanish at once instead of
        // living out their lifetime.
        particleObj[num].Stop();
        particleObj[num].Clear();
    }

    public void mesageToObject(string msg)
    {
        DCObject obj = this.gameObject.GetComponent<DCObject>();

        if (obj == null)
            return;

        obj.Message(msg);
    }

    public void sendActionStart()
    {
        DCObject obj = this.gameObject.GetComponent<DCObject>();

        if (obj == null)
            return;

        obj.OnActionStart.doAction();
    }

    public void sendActionImpact()
    {
        DCObject obj = this.gameObject.GetComponent<DCObject>();

        if (obj == null)
            return;

        obj.OnActionImpact.doAction();
    }

    public void sendActionEnd()
    {
        DCObject obj = this.gameObject.GetComponent<DCObject>();

        if (obj == null)
            return;

        obj.OnActionEnd.doAction();
    }

    public string poolName;
    public string spawnAnchorTag;

}
