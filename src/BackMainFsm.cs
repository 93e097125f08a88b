/*
 * Returns the game's state machine to its previous state, if one exists.
 */
using UnityEngine;

public class BackMainFsm : MonoBehaviour
{
    public void BackEvent()
    {
        if(GameControl.Instance == null) return;

        GameControl.Instance.fsm.Fsm.GotoPreviousState();
    }
}
