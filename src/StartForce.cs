/*
 * Pushes the rigidbody along forceTarget's forward in each physics step for startForceTime seconds
 * after every enable.
 */
using UnityEngine;

public class StartForce : MonoBehaviour
{
    public float startForceTime;
    public float force;
    public float turnSpeed;
    public float turnStrength = 0.86f;
    public float upSize = 0.5f;

    private Rigidbody rigid;
    private float startTime;
    public Transform forceTarget;

    void OnEnable()
    {
        rigid = GetComponent<Rigidbody>();
        startTime = Time.time;
    }

    void Update()
    {

    }

    void FixedUpdate()
    {
        if (Time.time < startTime + startForceTime)
        {
            // Inside FixedUpdate Time.deltaTime is the fixed step, so the total push grows with
            // force times the duration.
            rigid.AddForce(forceTarget.forward * force * Time.deltaTime);
        }
    }
}
