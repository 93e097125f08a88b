/*
 * Sends the START event to the sub-game state machine when called.
 */
using UnityEngine;

public class ReadyUI : MonoBehaviour
{
    public void ReadyOut()
    {
        SubGameControl.Instance.fsm.SendEvent("START");
    }
}
