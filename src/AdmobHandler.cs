using System;
using UnityEngine;

/// <summary>
/// AdMob reward video and interstitial. The AdMob SDK is not part of this build: a requested ad is
/// loaded at once, and a shown ad is watched to the end. Each ad is requested again after it is
/// shown. Created on first use on its own object that survives scene loads.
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

    private bool isRewardVideoLoaded;
    private bool isInterstitialLoaded;

    void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        RequestRewardVideo();
        RequestInterstitial();
    }

    /// <summary>
    /// Whether a reward video is loaded.
    /// </summary>
    public bool IsReady()
    {
        return isRewardVideoLoaded;
    }

    public void RequestRewardVideo()
    {
        isRewardVideoLoaded = true;
    }

    public void RequestInterstitial()
    {
        isInterstitialLoaded = true;
    }

    /// <summary>
    /// The callback gets true when the video was watched to the end, false when none was loaded.
    /// </summary>
    public void ShowRewardVideo(Action<bool> callback)
    {
        if (!isRewardVideoLoaded)
        {
            if (callback != null)
                callback(false);
            return;
        }
        isRewardVideoLoaded = false;
        if (callback != null)
            callback(true);
        RequestRewardVideo();
    }

    /// <summary>
    /// The callback, if any, gets true when the interstitial was shown, false when none was loaded.
    /// </summary>
    public void ShowInterstitial(Action<bool> callback)
    {
        if (!isInterstitialLoaded)
        {
            if (callback != null)
                callback(false);
            return;
        }
        isInterstitialLoaded = false;
        if (callback != null)
            callback(true);
        RequestInterstitial();
    }
}
