/*
 * Maps an input on a number line to an integer read as a percentage: beforeValue below rangeStart,
 * a straight blend from startValue to endValue inside [rangeStart, rangeEnd), and afterValue from
 * rangeEnd on.
 */
using UnityEngine;
using System;

[Serializable]
public class DCRangeValue
{
    /// <summary>
    /// With the all-100 defaults and the empty 0..0 range, every input returns 100 (a ratio of
    /// 1.0).
    /// </summary>
    public int beforeValue = 100;
    public int startValue = 100;
    public int endValue = 100;
    public int afterValue = 100;
    public int rangeStart = 0;
    public int rangeEnd = 0;

    public DCRangeValue()
    {

    }

    public DCRangeValue(int beforeValue, int startValue, int endValue, int afterValue, int rangeStart, int rangeEnd)
    {
        this.beforeValue = beforeValue;
        this.startValue = startValue;
        this.endValue = endValue;
        this.afterValue = afterValue;
        this.rangeStart = rangeStart;
        this.rangeEnd = rangeEnd;
    }

    public int getCurrentValue(float rangeVal)
    {
        if (rangeVal < this.rangeStart)
        {
            return this.beforeValue;
        }
        else if (rangeVal >= this.rangeStart && rangeVal < this.rangeEnd)
        {
            // Worked case: start 100, end 200, range 0..10 and input 5 give t = 0.5 and a result
            // of 150; the int cast drops fractions, so 150.9 would also give 150.
            return (int)Mathf.Lerp(this.startValue, this.endValue,
                        this.rangeEnd == this.rangeStart ? 0 :
                        (rangeVal - this.rangeStart)
                        / (this.rangeEnd - this.rangeStart)
                        );
        }
        else
        {
            return this.afterValue;
        }
    }
    public float getCurrentRatio(float rangeVal)
    {
        if (rangeVal < this.rangeStart)
        {
            // Uses the same bands as getCurrentValue but divides by 100 without truncating, so 150
            // becomes 1.5.
            return (float)this.beforeValue / 100;
        }
        else if (rangeVal >= this.rangeStart && rangeVal < this.rangeEnd)
        {
            return Mathf.Lerp(this.startValue, this.endValue,
                        this.rangeEnd == this.rangeStart ? 0 :
                        (rangeVal - this.rangeStart)
                        / (this.rangeEnd - this.rangeStart)
                        ) / 100;
        }
        else
        {
            return (float)this.afterValue / 100;
        }
    }
}
