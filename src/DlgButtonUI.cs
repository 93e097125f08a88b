using System;
using DCTools.Anim;
using UnityEngine;

/// <summary>
/// A dialog of choice buttons, such as the exit dialog: each button calls ButtonActSelect with its
/// number, the handler given to Init receives it, and the dialog is removed.
/// </summary>
public class DlgButtonUI : DCAnimateClose {

    private Action<int> selectAction;

    public void Init(Action<int> handler)
    {
        selectAction = handler;
    }

    public void ButtonActSelect(int selectOption)
    {
        if (isQuit || isKill)
            return;

        if (selectAction != null)
            selectAction(selectOption);

        if (GameObjectProvider.Instance == null)
            gameObject.SetActive(false);
        else
            GameObjectProvider.Instance.KillObject(gameObject);
    }

}
