/*
 * Unity-side wrapper for the Cauly ad plugin, kept as a single instance. Banner and interstitial
 * calls pass straight through to the plugin. Native ads follow nativeInterLevel: 0 is idle, 1 is
 * loading and 2 is ready. LoadNativeAd starts only from 0. The loaded callback parses the ad and
 * moves to 2, or falls back to 0. ShowNativeAd acts only at 2, opening the ad page and returning
 * to 0. isNativeAd then stays true until NativeClose.
 */
using UnityEngine;
using System.Net.Json;

public class CaulyHandler : MonoBehaviour
{
    public static CaulyHandler Instance;

    public string code;

    private class NativeItem
    {
        public string title;
        public string subtitle;
        public string icon;
        public string image;
    }

    /// <summary>
    /// 0 means idle, 1 means a request is pending, and 2 means nativeItem holds a parsed ad ready
    /// to show.
    /// </summary>
    public int nativeInterLevel = 0;
    NativeItem nativeItem;
    public bool isNativeAd = false;
    private string nativeManagerName = "adPage";

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            Instance = this;
        }
        

        Debug.Log("caulyhandler awake!");
        // Passes this object's name and the code field to the plugin at startup.
        CaulyPlugin.InitActivity(this.name, code, false);

    }
    public void SendTestMessage(string msg)
    {
        CaulyPlugin.TestMethod(msg);
    }

    public void SetupBanner(bool isUp)
    {
        CaulyPlugin.SetupBanner(isUp);
    }

    public void ShowBanner()
    {
        CaulyPlugin.ShowBanner();
    }

    public void HideBanner()
    {
        CaulyPlugin.HideBanner();
    }

    public void LoadInterstitial()
    {
        CaulyPlugin.LoadInterstitial();
    }

    public void ShowInterstitial()
    {
        CaulyPlugin.ShowInterstitial();
    }

    public void LoadNativeAd()
    {
        // Blocks a second request while one is pending or an ad is waiting to be shown.
        if (nativeInterLevel > 0)
            return;
        nativeInterLevel = 1;
        CaulyPlugin.LoadNativeAd();
        
    }
    public void ShowNativeAd()
    {
        Debug.Log("ShowNativeAd");
        if (nativeInterLevel == 2)
        {
            // Builds the ad page from the "adPage" prefab under the UIAnchor parent and fills it
            // with the parsed fields.
            var obj = PrefabProvider.Instance.InstancePrefab(nativeManagerName, null, "UIAnchor");
            var comp = obj.GetComponent<NativeAdManager>();
            comp.ShowNativeAD(nativeItem.title, nativeItem.subtitle, nativeItem.icon, nativeItem.image);
            isNativeAd = true;
            nativeInterLevel = 0;
        }
    }
    public void OpenBrowser()
    {
        CaulyPlugin.OpenBrowser();
    }

    public void CloseNativeAd()
    {
        CaulyPlugin.CloseNativeAd();
    }

    private void TestM(string msg)
    {
        Debug.Log(msg + "_by Unity");
    }

    public void BannerAdLoaded()
    {
        Debug.Log("cauly BannerAdLoaded");
    }

    public void BannerAdFailed()
    {
        Debug.Log("cauly BannerAdFailed");
    }

    public void NativeInterstitialAdLoaded(string str)
    {
        Debug.Log("NativeInterstitialAdLoaded");
        Debug.Log(str);
        DataParser(str);
        // Only a successful parse makes the ad showable, and a bad payload returns the state to
        // idle.
        nativeInterLevel = (nativeItem != null) ? 2 : 0;
        
    }

    public void NativeInterstitialAdFailed()
    {
        Debug.Log("NativeInterstitialAdFailed");
        // A failed load resets the state so LoadNativeAd can try again.
        nativeInterLevel = 0;

    }

    void DataParser(string data)
    {
        try
        {

            var parser = new JsonTextParser();
            // Expects an object whose "ads" array has at least one entry with title, subtitle,
            // icon and image strings, and only the first entry is read. A missing key, a wrong
            // type or an empty array throws and lands in the catch, which clears nativeItem.
            var obj = parser.Parse(data);
            var jsonObj = (JsonObjectCollection)obj;
            var jsonArr = (JsonArrayCollection)jsonObj["ads"];
            var jsonAd = (JsonObjectCollection)jsonArr[0];
            nativeItem = new NativeItem();
            nativeItem.title = (string)jsonAd["title"].GetValue();
            nativeItem.subtitle = (string)jsonAd["subtitle"].GetValue();
            nativeItem.icon = (string)jsonAd["icon"].GetValue();
            nativeItem.image = (string)jsonAd["image"].GetValue();
        }
        catch
        {
            Debug.Log("parser error!");
            nativeItem = null;
        }
    }
    
    public void NativeClose()
    {
        Debug.Log("NativeClose");
        // Clears the showing flag that ShowNativeAd set.
        isNativeAd = false;
    }
}
