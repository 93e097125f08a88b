/*
 * Leaves the current game from the pause menu. It refunds the boost cost when the sub-game is
 * still in its "start" state during single or vs play, and then always sends EXITGAME.
 */
using UnityEngine;

public class InGamePauseUI : MonoBehaviour {

    public void ButtonAct_ExitGame()
    {
        if (SubGameControl.Instance != null)
        {
            if (SubGameControl.Instance.fsm.ActiveStateName == "start" )
            {
                if (GameControl.Instance.fsm.ActiveStateName == "singlePlay" || GameControl.Instance.fsm.ActiveStateName == "vsGamePlay")
                {
                    SubGameControl.Instance.ReturnBoostCost();
                }

            }
        }
        GameControl.Instance.fsm.SendEvent("EXITGAME");

    }
}
