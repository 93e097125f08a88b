using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Unity Ads rewarded video. Created on first use on its own object that survives scene loads, so no
/// scene has to hold it.
/// </summary>
public class UnityAdsHandler : MonoBehaviour
{
    private static UnityAdsHandler _instance;

    public static UnityAdsHandler Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("UnityAdsHandler").AddComponent<UnityAdsHandler>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    public string gameId = "YOUR_UNITY_ADS_GAME_ID";
    public string rewardedPlacementId = "rewardedVideo";
    public bool testMode = false;

    void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        Advertisement.Initialize(gameId, testMode);
    }

    public bool IsReady()
    {
        return Advertisement.IsReady(rewardedPlacementId);
    }

    /// <summary>
    /// The callback gets true only when the video was watched to the end; skipped, failed or not
    /// ready gives false.
    /// </summary>
    public void ShowRewardedAd(Action<bool> callback)
    {
        if (!IsReady())
        {
            if (callback != null)
                callback(false);
            return;
        }

        ShowOptions options = new ShowOptions();
        options.resultCallback = (ShowResult result) =>
        {
            if (callback != null)
                callback(result == ShowResult.Finished);
        };
        Advertisement.Show(rewardedPlacementId, options);
    }
}
