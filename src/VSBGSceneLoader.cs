/*
 * Loads the background scene of the selected VS track for the current game mode additively, then
 * tells SubGameControl once that scene has loaded. The sceneLoaded handler is added in Awake and
 * removed in OnDisable.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class VSBGSceneLoader : MonoBehaviour
{
    string sceneName = string.Empty;

	void Awake()
    {
        if(StartFlag.isStart == false || DataClass.Instance == null)
            return;

        SceneManager.sceneLoaded += OnSceneLoaded;
        LoadTrackBG();
    }

    void OnDisable()
    {
        if(StartFlag.isStart == false || DataClass.Instance == null)
            return;

        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    void LoadTrackBG()
    {
        sceneName = SeasonStatic.GetSeasonStatic(GameData.selectedGameMode)[GameData.selectedVSTrack].fieldSceneName;
        // The name is kept so that OnSceneLoaded ignores other scenes.
        Application.LoadLevelAdditive(sceneName);
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if(scene.name == sceneName)
        {
            SubGameControl.Instance.BGTrackLoaded();
        }
    }
}
