/*
 * Measures how far upTarget's up axis leans sideways against this object's heading flattened to
 * the ground, copies that roll onto target's local z rotation, and pushes upTarget's rigidbody
 * down its own up axis when the roll passes 90 degrees. A helper transform made in Awake serves as
 * a yaw-only frame.
 */
using UnityEngine;

public class TiltControl : MonoBehaviour
{
    public Transform target;
    public Transform upTarget;

    private Rigidbody upRigid;
    private Transform temp;

    void Awake()
    {
        upRigid = upTarget.GetComponent<Rigidbody>();
        // Created per instance and destroyed in OnDestroy.
        temp = new GameObject("tilt").transform;
    }

    void OnDestroy()
    {
        if (temp != null)
            Destroy(temp.gameObject);
    }

    void Update()
    {
        temp.forward = new Vector3(transform.forward.x, 0, transform.forward.z);
        var lc = temp.InverseTransformPoint(temp.position + upTarget.up);
        // Dropping z keeps only the side and up parts; a lean to positive x yields a negative
        // angle.
        lc = new Vector3(lc.x, lc.y, 0);

        var angle = Vector3.Angle(Vector3.up, lc);
        if (lc.x > 0)
        {
            angle = -angle;
        }

        // Past 90 degrees the push scales with speed, e.g. 10 units per second gives force 5.
        if (angle > 90 || angle < -90)
        {
            upRigid.AddForce(-upTarget.up * upRigid.velocity.magnitude * 0.5f);
        }

        target.localEulerAngles = new Vector3(target.localEulerAngles.x, target.localEulerAngles.y, angle);
    }
}
