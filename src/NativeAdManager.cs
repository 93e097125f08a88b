using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The native ad page: shows the ad's texts and keeps its icon and image addresses. Its click opens
/// the ad, and its close button closes the ad and the page.
/// </summary>
public class NativeAdManager : MonoBehaviour
{
    public Text titleText;
    public Text subtitleText;

    public string iconURL;
    public string imageURL;

    public void ShowNativeAD(string title, string subtitle, string icon, string image)
    {
        if (titleText != null)
            titleText.text = title;
        if (subtitleText != null)
            subtitleText.text = subtitle;
        iconURL = icon;
        imageURL = image;
    }

    public void ButtonAct_Click()
    {
        CaulyHandler.Instance.OpenBrowser();
    }

    public void ButtonAct_Close()
    {
        CaulyHandler.Instance.CloseNativeAd();
        Destroy(gameObject);
    }
}
