/*
 * Tracks this transform's movement each frame, publishes it to GameData.dir, and, while isStart is
 * set and half a second after enabling, turns the object toward its smoothed heading and pushes
 * targetRigid sideways by GameData.horAxis. StepEnd turns the steering on and GoalEnd turns it
 * off; while off, the heading just follows raw movement.
 */
using UnityEngine;

public class LookForward : MonoBehaviour
{
    public Rigidbody targetRigid;
    public float turnSpeed;

    private Transform myTrans;
    private Vector3 oldPos;
    public Transform noiseMoveTarget;

    private bool isStart;
    private float startTime;
    private Vector3 heading;

    void Awake()
    {
        myTrans = transform;
        heading = transform.forward;
        // Starting at minus forward makes the first delta the position plus forward rather than
        // zero.
        oldPos = -transform.forward;
    }

    void OnEnable()
    {
        isStart = true;
        startTime = Time.time;
    }

    void StepEnd()
    {
        isStart = true;
    }

    void GoalEnd()
    {
        isStart = false;
    }

    void Update()
    {
        var moveDelta = myTrans.position - oldPos;
        GameData.dir = moveDelta;

        // A still frame leaves oldPos and heading unchanged.
        if (moveDelta == Vector3.zero) return;
        if (!isStart)
        {
            oldPos = myTrans.position;
            heading = moveDelta;
            return;
        }

        if (Time.time > startTime + 0.5f)
        {
            heading = Vector3.Lerp(heading, moveDelta, Time.deltaTime * 10);
            myTrans.LookAt(heading + myTrans.position);

            if (heading.magnitude > 0)
            {
                float forceMul = GameData.horAxis * 100;
                // Rotating heading 90 degrees about the body's up axis aims the push sideways;
                // e.g. horAxis 0.5 gives forceMul 50.
                var newForce = Quaternion.AngleAxis(90f, targetRigid.transform.up) * heading;
                targetRigid.AddForce(newForce * Time.deltaTime * forceMul * turnSpeed);
            }
        }

        oldPos = myTrans.position;
    }
}
