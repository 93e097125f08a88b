/*
 * Destroys its GameObject dur seconds after it was last enabled; re-enabling restarts the wait.
 */
using UnityEngine;

public class TimeToDestroy : MonoBehaviour
{
    private float startTime;

    public float dur = 1f;

    private void OnEnable()
    {
        startTime = Time.time;
    }

    private void Update()
    {
        if(Time.time > (startTime + dur))
        {
            Destroy(gameObject);
        }
    }
}
