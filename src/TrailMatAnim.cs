/*
 * Sets the trail's lifetime from a curve of either GameData.speed or PathMoveControl's
 * acceleration, and steps the trail through the materials in mat at a fixed interval, starting
 * again from the first on every enable.
 */
using UnityEngine;

public class TrailMatAnim : MonoBehaviour
{
    public enum ControlType
    {
        Speed, Acceleration
    }

    public ControlType controlType;
    public TrailRenderer trailRenderer;
    public Material[] mat;
    public float interval;
    public AnimationCurve lengthCurve;

    private float nextUpdateTime;
    private int currentMat;

    void OnEnable()
    {
        currentMat = 0;
        nextUpdateTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        trailRenderer.time = lengthCurve.Evaluate
            (controlType == ControlType.Speed ? GameData.speed : PathMoveControl.Instance.acceleration);

        if (Time.time > nextUpdateTime)
        {
            // Advancing from the last deadline instead of the current time keeps the cycle steady;
            // after a stall, several frames swap in a row.
            nextUpdateTime += interval;

            trailRenderer.sharedMaterial = mat[currentMat];
            // Wraps back to the first material after the last.
            currentMat = (currentMat + 1) % mat.Length;
        }
    }
}
