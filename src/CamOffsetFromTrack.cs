/*
 * Snaps this object onto the surface below it once. Each frame until a hit, it casts a ray down
 * from 10 units above against layer 10. On the first hit it moves to the hit point raised by 0.5
 * units and stops trying.
 */
using UnityEngine;

public class CamOffsetFromTrack : MonoBehaviour {

    Transform trans;

    bool isAssigned;

    public Transform[] bobsleighCam;
    public Transform[] lugeCam;
    public Transform[] skeletonCam;

    /// <summary>
    /// Bit mask that selects only layer 10.
    /// </summary>
    private int layerMask = 1 << 10;

	// Use this for initialization
	void Awake () {

        trans = transform;
        isAssigned = false;
        
	}

    void Update()
    {
        if (!isAssigned)
        {
            RaycastHit hit;

            if (Physics.Raycast(trans.position + new Vector3(0f, 10f, 0f), Vector3.down, out hit, Mathf.Infinity, layerMask))
            {
                isAssigned = true;
                trans.position = hit.point;
                trans.position = trans.position + Vector3.up * 0.5f;
            }
        }
    }
}
