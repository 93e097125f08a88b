/*
 * Resets its scale when enabled, reports reaching the center to its StartPushUI, and destroys
 * itself on FootstepEnd.
 */
using UnityEngine;

public class FootstepObj : MonoBehaviour 
{
    [HideInInspector]
    public StartPushUI startPushUI;

    void OnEnable()
    {
        transform.localScale = Vector3.one;
    }
    
    void ReachToCenter()
    {
        startPushUI.FootstepReachToCenter(this);
    }

    void FootstepEnd()
    {
        Destroy(gameObject);
    }
}
