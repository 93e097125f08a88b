/*
 * Additively loads the background scene named by the selected game mode's season data, then tells
 * SubGameControl when that scene has finished loading. It does nothing unless StartFlag.isStart is
 * set and DataClass.Instance exists, and OnDisable checks the same condition so the unsubscribe
 * matches the subscribe.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BGSceneLoader : MonoBehaviour {

    string sceneName = string.Empty;

    // Use this for initialization
    void Awake()
    {

        if (!StartFlag.isStart || DataClass.Instance == null)
            return;
        
        // The handler is registered before the load call so the loaded event for this scene
        // reaches it.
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


        sceneName = SeasonStatic.GetSeasonStatic(GameData.selectedGameMode)[GameData.selectedSeasonNum].fieldSceneName;

        Application.LoadLevelAdditive(sceneName);
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Other scenes loading at the same time are ignored, and only the requested one reports
        // back.
        if (scene.name == sceneName)
        {
            SubGameControl.Instance.BGTrackLoaded();
        }
    }
}
