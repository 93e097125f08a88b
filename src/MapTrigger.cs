/*
 * Reports entered "MapTracker"-tagged colliders as marker hits for sledMainObj, only while
 * isActive.
 */
using UnityEngine;

public class MapTrigger : MonoBehaviour
{
    public Transform sledMainObj;
    public bool isActive;

    void OnTriggerEnter(Collider col)
    {
        if (isActive && col.tag == "MapTracker")
        {
            MapTrackerControl.Instance.PlayerHitMarker(col.gameObject, sledMainObj);
        }
    }
}
