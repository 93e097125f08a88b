/*
 * BackEvent toggles the in-game pause object: it quits it through GameObjectProvider when active,
 * otherwise starts it up.
 */
using UnityEngine;

public class PauseBtnUI : MonoBehaviour
{
    void BackEvent()
    {
        GameObject pauseObj = GameObjectProvider.Instance.GetObject("inGamePause");
        if (pauseObj.activeSelf)
        {
            GameObjectProvider.Instance.QuitObject(pauseObj);
        }
        else
        {
            GameObjectProvider.Instance.StartupObject(pauseObj);
        }        
    }
}
