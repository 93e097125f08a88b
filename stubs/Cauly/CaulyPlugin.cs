// Stand-in for the Cauly ad SDK's Unity plugin (no ad network here): every ad loads and closes, and the plugin answers by name through GameObject.Find(name).SendMessage, as the native side would.
using UnityEngine;

public static class CaulyPlugin
{
	// What LoadNativeAd delivers: the payload shape the native side sends, one ad under "ads".
	private const string NativeAdJson = "{\"ads\":[{\"title\":\"Cauly\",\"subtitle\":\"Native ad\",\"icon\":\"https://ads.example/icon.png\",\"image\":\"https://ads.example/image.png\"}]}";

	private static string handlerName;

	public static void InitActivity(string gameObjectName, string appCode, bool isTest)
	{
		handlerName = gameObjectName;
	}

	public static void TestMethod(string msg)
	{
		Send("TestM", msg);
	}

	public static void SetupBanner(bool isUp)
	{
	}

	public static void ShowBanner()
	{
		Send("BannerAdLoaded", null);
	}

	public static void HideBanner()
	{
	}

	public static void LoadInterstitial()
	{
	}

	// The interstitial shows and is closed; the plugin sends nothing back for it.
	public static void ShowInterstitial()
	{
	}

	public static void LoadNativeAd()
	{
		Send("NativeInterstitialAdLoaded", NativeAdJson);
	}

	public static void OpenBrowser()
	{
	}

	public static void CloseNativeAd()
	{
		Send("NativeClose", null);
	}

	private static void Send(string method, string arg)
	{
		if (string.IsNullOrEmpty(handlerName))
			return;
		GameObject target = GameObject.Find(handlerName);
		if (target == null)
			return;
		if (arg == null)
			target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		else
			target.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
	}
}
