/*
 * Per-coin state: the rotation and scale targets that the coin controllers ease toward each frame,
 * plus the SoundPop and Deactive tween callbacks.
 */
using UnityEngine;

public class RewardCoinAnim : MonoBehaviour {
    Transform trans;

    public Vector3 targetRot;

    public float targetScaleFactor;
    public float targetScaleLerp;

    void Awake()
    {
        trans = transform;
    }

    public void SoundPop()
    {
        DCUtility.soundPopAtOrigin("coin", Random.Range(0.8f, 0.85f));
    }

    public void Deactive()
    {
        gameObject.SetActive(false);
    }
}
