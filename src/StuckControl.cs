/*
 * When this trigger touches a "Track" collider, it spawns a fresh effect under pos with its local
 * transform reset and calls mct.CollisionWall, at most once per minInterval seconds.
 */
using UnityEngine;

public class StuckControl : MonoBehaviour
{
    private float lastSoundTime;

    public Transform pos;

    public GameObject effectPrefab;

    public MoveControllTest mct;

    public float minInterval = 1f;

    private void OnTriggerEnter(Collider col)
    {
        // lastSoundTime starts at 0, so no hit counts until Time.time passes minInterval.
        if(col.tag == "Track" && Time.time > lastSoundTime + minInterval)
        {
            lastSoundTime = Time.time;
            if (effectPrefab != null)
            {
                var clone = Instantiate(effectPrefab);
                clone.transform.SetParent(pos);
                clone.transform.localScale = Vector3.one;
                clone.transform.localRotation = Quaternion.identity;
                clone.transform.localPosition = Vector3.zero;
                clone.SetActive(true);
            }

            mct.CollisionWall();
        }
    }
}
