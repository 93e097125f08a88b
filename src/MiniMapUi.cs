/*
 * Draws tracker dots on a minimap path. Each frame it shows as many dot anchors as
 * MapTrackerControl reports traces, places each at that trace's percent along the path, and hides
 * the rest.
 */
using UnityEngine;

public class MiniMapUI : MonoBehaviour
{
    public iTweenPath path;
    public Transform[] posPointAnchor;
    Vector3[] pathArray;
    GameObject[] posPointObj;

    Transform trans;

    void Awake()
    {
        trans = transform;
    }

    void OnEnable()
    {
        posPointObj = new GameObject[posPointAnchor.Length];
        // The path points are read once per enable.
        pathArray = path.getMyPath();
        
        for (int i = 0; i < posPointAnchor.Length; i++)
        {
            posPointObj[i] = posPointAnchor[i].gameObject;
        }
    }

    void Update()
    {
        if (MapTrackerControl.Instance == null) return;
        int traceCount = MapTrackerControl.Instance.GetTraceCount();

        for (int i = 0; i < posPointAnchor.Length; i++)
        {
            if (i < traceCount)
            {
                posPointObj[i].SetActive(true);
                // The path point is scaled by this object's x world scale before being set as a
                // local position.
                posPointAnchor[i].localPosition = trans.lossyScale.x * iTween.PointOnPath(pathArray, MapTrackerControl.Instance.GetTracePercent(i));
            }
            else
            {
                posPointObj[i].SetActive(false);
            }
        }
    }
}
