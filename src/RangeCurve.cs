/*
 * Returns a random value between the min and max curves, both evaluated at the same position.
 */
using UnityEngine;
using System;
[Serializable]
public class RangeCurve
{
    public AnimationCurve minRange;
    public AnimationCurve maxRange;

    public float RangeEvaluate(float pos)
    {
        return UnityEngine.Random.Range(minRange.Evaluate(pos), maxRange.Evaluate(pos));                
    }
}
