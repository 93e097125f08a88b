/*
 * Keeps this object across scene loads. It destroys itself instead when killInNotStartScene is set
 * while StartFlag.isStart is false, or when removeThisIfSameTagExist is set and another object
 * shares its tag.
 */
using UnityEngine;

public class DCPersist : MonoBehaviour
{
    public bool killInNotStartScene;
    public bool removeThisIfSameTagExist;

    void Awake()
    {
        if (!StartFlag.isStart && killInNotStartScene)
        {
            Destroy(this.gameObject);
        }
        else
        {
            if (removeThisIfSameTagExist)
            {
                GameObject[] objs = GameObject.FindGameObjectsWithTag(this.tag);

                // The tag search also finds this object, so more than one result means a
                // duplicate.
                if (objs != null && objs.Length > 1)
                {
                    Destroy(this.gameObject);
                }
            }
            DontDestroyOnLoad(this.gameObject);
        }
    }
}
