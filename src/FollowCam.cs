/*
 * While isTacking is on, copies angleTarget's rotation onto this object in LateUpdate, which runs
 * after all Update calls in a frame.
 */
using UnityEngine;

public class FollowCam : MonoBehaviour {
    public bool isTacking;
    public Transform posTarget;
    public Transform angleTarget;
    Transform tf;

    void Awake() {
        isTacking = false;
        tf = GetComponent<Transform>();
    }

    void LateUpdate() {
        if(isTacking) {
            tf.rotation = angleTarget.rotation;
        }
    }
}
