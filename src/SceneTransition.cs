/*
 * Singleton overlay that shows itself with a chosen tab and hides itself with tab -1; it hides
 * itself in Start.
 */
using UnityEngine;

public class SceneTransition : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one referenced.
    /// </summary>
    public static SceneTransition Instance = null;

    public DCTab activeObj = null;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        TurnOff();
    }

    public void TurnOn(int selectNum = 0)
    {
        activeObj.TabSelect(selectNum);
        gameObject.SetActive(true);
    }

    public void TurnOff()
    {
        activeObj.TabSelect(-1);
        gameObject.SetActive(false);
    }
}
