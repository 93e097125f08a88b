/*
 * Applies per-layer cull distances to this object's Camera on each enable.
 */
using UnityEngine;

public class SetCameraCullDist : MonoBehaviour {

    public float[] camDist;

    private void OnEnable()
    {
        this.gameObject.GetComponent<Camera>().layerCullDistances = camDist;
    }
}
