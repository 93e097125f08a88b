/*
 * Routes ad requests between two ad handlers. Rewarded videos alternate between them when both are
 * ready, and interstitials go only through the Admob handler. An end-of-game hook chooses between
 * a pending reward video and a counted interstitial. All state lives in static counters, so the
 * whole app shares one rotation and one play tally. RequestEndGameAds preloads both Admob formats
 * ahead of EndGameShowAds.
 */
using UnityEngine.Advertisements;

public class ADSController {
    /// <summary>
    /// 0 means the Unity handler is preferred next, 1 means Admob is; each successful dispatch sets
    /// it to point at the other handler.
    /// </summary>
    private static int showVideoCount = 0;
    private static int showInterstitialCount = 0;
    /// <summary>
    /// Game ends counted since the last successful interstitial, compared against
    /// DCConst.interstitialInterval.
    /// </summary>
    private static int playCount = 0;

    public static bool IsVideoReady() {
        if (UnityAdsHandler.Instance.IsReady()
            || AdmobHandler.Instance.IsReady()) {
                return true;
        }
        return false;
    }


    public static void ShowVideo(System.Action<bool> callback = null) {
        // The preferred handler is tried first; if it is not ready, the later branches fall back
        // to whichever handler is ready, and if neither is, the callback receives false.
        if (showVideoCount == 0 && UnityAdsHandler.Instance.IsReady()) {
            UnityAdsHandler.Instance.ShowRewardedAd(callback);
            showVideoCount = 1;
        } else if (showVideoCount == 1 && AdmobHandler.Instance.IsReady()) {
            AdmobHandler.Instance.ShowRewardVideo(callback);
            showVideoCount = 0;
        } else if (UnityAdsHandler.Instance.IsReady()) {
            UnityAdsHandler.Instance.ShowRewardedAd(callback);
            showVideoCount = 1;
        } else if (AdmobHandler.Instance.IsReady()) {
            AdmobHandler.Instance.ShowRewardVideo(callback);
            showVideoCount = 0;
        } else {
            if (callback != null) callback(false);
        }
    }

    public static void ShowInterstitial() {
        AdmobHandler.Instance.ShowInterstitial(null);
    }

    public static void EndGameShowAds() {
        // Counted on every call, including calls that show a video instead.
        playCount ++;
        // A pending reward video takes priority over the interstitial.
        if (GameData.isWactingVideo && IsVideoReady()) {
            ShowVideo((bool success) => {
                UserData userData = DataClass.Instance.userData;
                GameData.isWactingVideo = false;
                if (success) {
                   // A successful view grants 4 auto-push uses.
                   userData.AutoPushUseCount += 4;
                } else {
                    // A failed view removes 4, clamped at zero, so 3 becomes 0, and a "-4" toast
                    // is shown.
                    userData.AutoPushUseCount = System.Math.Max(0, userData.AutoPushUseCount - 4);

                    ToasterMessage.Instance.SetPrefabMessage(PrefabProvider.Instance.GetPrefabObject("autoRemoveMsgText"),  string.Format("-{0}", 4), 0.5f, true, "failed");
                }
                DataClass.Instance.SaveUserData();
            });
        } else if (playCount >= DCConst.interstitialInterval) {
            AdmobHandler.Instance.ShowInterstitial((success) => {
                // Only a successful show resets the tally, so a failed one is retried at the next
                // game end.
                if (success) playCount = 0;
            });
        }
    }

    public static void RequestEndGameAds() {
        AdmobHandler.Instance.RequestInterstitial();
        AdmobHandler.Instance.RequestRewardVideo();
    }
}
