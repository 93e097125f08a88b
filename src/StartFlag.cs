/*
 * Holds a static flag that the first StartFlag to wake sets and that is cleared on quit; any later
 * StartFlag object destroys itself. Because it is static, the flag outlives scene loads.
 */
using UnityEngine;

public class StartFlag : MonoBehaviour 
{
    public static bool _isStart = false;

    public static bool isStart
    {
        get
        {
            return StartFlag._isStart;
        }
        set
        {
            StartFlag._isStart = value;
        }
    }

    void Awake()
    {
        if (!isStart)
        {
            isStart = true;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void OnApplicationQuit()
    {
        isStart = false;
    }

}
