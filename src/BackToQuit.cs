/*
 * Quits the application when Escape is pressed, unless a level is still loading.
 */
using UnityEngine;

public class BackToQuit : MonoBehaviour {

	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Application.isLoadingLevel)
                return;

            Application.Quit();
        }
	}
}
