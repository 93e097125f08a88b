/*
 * DCEncryptInt and DCEncryptFloat each hold one serialized value and raise an event with the new
 * value whenever it is set through Val, even to the same value; assigning the public val field
 * directly raises nothing.
 */
using UnityEngine;
using System;
using System.Linq;

[Serializable]
public class DCEncryptInt
{
    [SerializeField]
    public int val;

    /// <summary>
    /// The subscriber list is kept out of serialization, so only the value is saved.
    /// </summary>
    [field: NonSerialized]
    private event System.Action<int> onValueChange;

    public event System.Action<int> OnValueChange
    {
        add
        {
            // A handler already subscribed is not added again, so it runs once per change however
            // many times it subscribes.
            if (onValueChange == null || !onValueChange.GetInvocationList().Contains(value))
                onValueChange += value;
        }
        remove
        {
            onValueChange -= value;
        }
    }

    [SerializeField]
    public int Val
    {
        get
        {
            return val;
        }
        set
        {
            val = value;

            if (onValueChange != null)
                onValueChange(Val);
        }
    }
}

[Serializable]
public class DCEncryptFloat
{
    [SerializeField]
    public float val;

    [field: NonSerialized]
    private event System.Action<float> onValueChange;

    public event System.Action<float> OnValueChange
    {
        add
        {
            if (onValueChange == null || !onValueChange.GetInvocationList().Contains(value))
                onValueChange += value;
        }
        remove
        {
            onValueChange -= value;
        }
    }

    [SerializeField]
    public float Val
    {
        get
        {
            return val;
        }
        set
        {
            val = value;
            if(onValueChange != null)
                onValueChange(Val);
        }
    }
}
