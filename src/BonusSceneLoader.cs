/*
 * Additively loads the fixed "track-bonus" scene and tells SubGameControl when it has finished
 * loading. It is skipped unless StartFlag.isStart is set and DataClass.Instance exists, and
 * OnDisable applies the same check before unsubscribing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BonusSceneLoader : MonoBehaviour {

    string sceneName = string.Empty;

    // Use this for initialization
    void Awake()
    {

        if (!StartFlag.isStart || DataClass.Instance == null)
            return;
        
        // The handler is registered before the load call so the loaded event for this scene is
        // caught.
        SceneManager.sceneLoaded += OnSceneLoaded;
        LoadTrackBG();

    }

    void OnDisable()
    {

        if (!StartFlag.isStart || DataClass.Instance == null)
            return;

        SceneManager.sceneLoaded -= OnSceneLoaded;
    }



    private void LoadTrackBG()
    {


        sceneName = "track-bonus";

        Application.LoadLevelAdditive(sceneName);
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Only the bonus track scene triggers the callback, and other loaded scenes are ignored.
        if (scene.name == sceneName)
        {
            SubGameControl.Instance.BGTrackLoaded();
        }
    }
}
