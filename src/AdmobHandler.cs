using System;
using UnityEngine;

/// <summary>
/// AdMob reward video and interstitial. The AdMob SDK is not part of this build, so this stands in
/// for it: an ad is always loaded, and a shown ad is watched to the end. Created on first use on its
/// own object that survives scene loads.
/// </summary>
public class AdmobHandler : MonoBehaviour
{
    private static AdmobHandler _instance;

    public static AdmobHandler Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("AdmobHandler").AddComponent<AdmobHandler>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
    }

    /// <summary>
    /// A reward video is always loaded.
    /// </summary>
    public bool IsReady()
    {
        return true;
    }

    public void RequestRewardVideo()
    {
    }

    public void RequestInterstitial()
    {
    }

    /// <summary>
    /// The callback gets true: the video is watched to the end.
    /// </summary>
    public void ShowRewardVideo(Action<bool> callback)
    {
        if (callback != null)
            callback(true);
    }

    /// <summary>
    /// The callback, if any, gets true: the interstitial is shown.
    /// </summary>
    public void ShowInterstitial(Action<bool> callback)
    {
        if (callback != null)
            callback(true);
    }
}
