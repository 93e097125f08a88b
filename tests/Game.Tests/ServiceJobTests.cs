/*
 * Exercises the game's paid and ad-driven services through their button handlers and checks the
 * resulting User and GameData values. It covers the credit shop, the bucks-to-coin exchange, free
 * ad rewards, the auto-push offers, the Cauly native ad, cloud save, and the Firebase profile
 * directory. ServiceTest starts the game in its constructor, so each test begins from the started
 * first scene and finds its named parts through GameObjectProvider. The directory tests read and
 * write the Firebase database directly through the Root and Read helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Firebase.Database;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>The started game, whose first scene holds the screen parts the services answer through.</summary>
public abstract class ServiceTest : GameTest
{
	protected GameObjectProvider provider { get { return GameObjectProvider.Instance; } }

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs once per test and every test starts
	/// from a freshly started game.
	/// </summary>
	protected ServiceTest()
	{
		Scenes.StartGame();
	}

	/// <summary>
	/// The cover object is looked up by name on each access. The tests check that it is hidden
	/// after a purchase or a cloud load finishes.
	/// </summary>
	protected GameObject Cover { get { return provider.GetObject("cover-trans"); } }
}

public class ServiceJobTests : ServiceTest
{
	/// <summary>
	/// Opening the shop on "bucks" shows tab 1 with the store price on every label. An unpaid
	/// purchase leaves the bucks unchanged and the cover hidden, while a successful purchase of
	/// option 1 adds 600. Opening on "coin" while the FSM is in "singlePlay" shows tab 0 and hides
	/// the free-bucks ad.
	/// </summary>
	[Fact]
	public void CreditShopListsStorePricesAndABucksPurchaseIsRefusedUntilPaid()
	{
		CreditShopUI shop = provider.GetObject("creditShop").GetComponent<CreditShopUI>();
		CreditSampleUI buy = shop.GetComponent<CreditSampleUI>();

		provider.StartupObject(shop.gameObject, "bucks");
		Assert.Equal(1, Shown(shop.shopTab));
		Assert.All(shop.priceText, t => Assert.Equal(StandardPurchasingModule.PriceString, t.text));
		Assert.True(shop.freeAdBucks.activeSelf);

		int bucks = User.Bucks;
		buy.ButtonAct_GetBucks(1);
		Assert.Equal(bucks, User.Bucks);
		Assert.False(Cover.activeSelf);

		// The flag is reset in finally so that a throwing purchase cannot leave later tests buying
		// successfully.
		StandardPurchasingModule.TestPurchaseSucceeds = true;
		try { buy.ButtonAct_GetBucks(1); }
		finally { StandardPurchasingModule.TestPurchaseSucceeds = false; }
		Assert.Equal(bucks + 600, User.Bucks);

		// During a race the shop opens without the free-bucks ad.
		GameControl.Instance.fsm.ActiveStateName = "singlePlay";
		provider.StartupObject(shop.gameObject, "coin");
		Assert.Equal(0, Shown(shop.shopTab));
		Assert.False(shop.freeAdBucks.activeSelf);
	}

	/// <summary>
	/// Worked case: with 15 bucks, option 1 costs 10 and gives 1000 coins, leaving 5. A second try
	/// with 5 bucks changes nothing and toasts the not-enough-bucks message.
	/// </summary>
	[Fact]
	public void BucksExchangeForCoinsOnlyWhenTheBucksAreThere()
	{
		CreditSampleUI exchange = Make<CreditSampleUI>("creditSample");
		User.Bucks = 15;
		int coins = User.Coin;

		exchange.ButtonAct_GetCoins(1);
		Assert.Equal(5, User.Bucks);
		Assert.Equal(coins + 1000, User.Coin);

		exchange.ButtonAct_GetCoins(1);
		Assert.Equal(5, User.Bucks);
		Assert.Equal(coins + 1000, User.Coin);
		Assert.Contains(Localization.Get("notEnoughBucks"), Toasts());
	}

	/// <summary>
	/// The ad pays 4 bucks and starts a 600 s cooldown, stored in GameData and, as the same OA date
	/// string, in SettingData. A second press during the cooldown pays nothing.
	/// </summary>
	[Fact]
	public void FreeBucksAdPaysFourThenWaitsTenMinutesEvenAcrossARestart()
	{
		FreeADBuckUI free = Scenes.Open<FreeADBuckUI>("freeAdBucks", f => Tabs(2, f.timerTab));
		Assert.Equal(1, Shown(free.timerTab));

		int bucks = User.Bucks;
		free.ButtonAct_GetFreeBucks();
		Assert.Equal(bucks + 4, User.Bucks);
		Assert.Equal(0, Shown(free.timerTab));
		Assert.InRange(free.GetRemainTime(), 599f, 600f);
		Assert.Equal(GameData.LastFreeBucksGetTime.ToString(), SettingData.Instance.lastFreeBucksVideoAd);

		free.ButtonAct_GetFreeBucks();
		Assert.Equal(bucks + 4, User.Bucks);

		// The cooldown goes on after a restart: three minutes later, six or seven are left and the button pays nothing.
		GameData.LastFreeBucksGetTime = DateTime.Now.AddMinutes(-3).ToOADate();   // stamped and saved as the button does
		// After the relaunch, the stamp three minutes back leaves about 420 s. It is checked as
		// 360 to 421 s to allow for time that passes during the test.
		Scenes.Relaunch();
		free = Scenes.Open<FreeADBuckUI>("freeAdBucks", f => Tabs(2, f.timerTab));
		Assert.InRange(free.GetRemainTime(), 6 * 60f, 7 * 60f + 1);
		free.ButtonAct_GetFreeBucks();
		Assert.Equal(bucks + 4, User.Bucks);

		// One second before the ten minutes are up, the timer opens the offer again by itself.
		GameData.LastFreeBucksGetTime = DateTime.Now.AddSeconds(-599).ToOADate();
		// With 1 s left the timer page (tab 0) still shows. RunUntil then waits up to 100 frames
		// for the offer page (tab 1) to return without any button press.
		Assert.Equal(0, Shown(free.timerTab));
		Assert.True(Engine.RunUntil(() => Shown(free.timerTab) == 1, 100));
		free.ButtonAct_GetFreeBucks();
		Assert.Equal(bucks + 8, User.Bucks);
	}

	/// <summary>
	/// Each ad adds 5 auto-push uses. The check anchor stays visible at 5 and hides at 10, and a
	/// "+5" toast appears within 100 frames.
	/// </summary>
	[Fact]
	public void FreeBoostAdAddsFiveAutoPushesAndTheOfferHidesAboveFive()
	{
		FreeADBoostCheckUI check = Scenes.Open<FreeADBoostCheckUI>("freeBoostCheck");
		FreeADBoostUI boost = Make<FreeADBoostUI>("freeBoost");
		Assert.True(check.autoBoostAnchor.activeSelf);

		boost.ButtonAct_FreeAdBoosts();
		Assert.Equal(5, User.AutoPushUseCount);
		Assert.True(check.autoBoostAnchor.activeSelf);

		boost.ButtonAct_FreeAdBoosts();
		Assert.Equal(10, User.AutoPushUseCount);
		Assert.False(check.autoBoostAnchor.activeSelf);
		Assert.True(Engine.RunUntil(() => Toasts().Contains("+5"), 100));
	}

	/// <summary>
	/// Opens the auto-push offer with an empty icon tab array, so the offer has no icon pages to
	/// switch.
	/// </summary>
	AutoPushUI AutoPushOffer()
	{
		return Scenes.Open<AutoPushUI>("autoPush", o => o.iconTab = new DCTab[0]);
	}

	/// <summary>
	/// The ad button turns auto-push mode on with one use, shows the "autoPushActive" object and
	/// closes the offer. The end-of-round ad then clears the watching flag and adds 4 more, so 1 +
	/// 4 = 5.
	/// </summary>
	[Fact]
	public void AutoPushAdOfferGivesOneUseAndTheEndOfRoundAdFourMore()
	{
		AutoPushUI offer = AutoPushOffer();
		Assert.True(offer.adsButton.activeSelf);

		offer.ButtonAct_AutoPush();
		Assert.True(GameData.IsAutoPushMode);
		Assert.Equal(1, User.AutoPushUseCount);
		Assert.True(provider.GetObject("autoPushActive").activeSelf);
		Assert.False(offer.gameObject.activeSelf);

		GameControl.Instance.EndGameShowAds();
		Assert.False(GameData.isWactingVideo);
		Assert.Equal(5, User.AutoPushUseCount);
	}

	/// <summary>
	/// On the bucks path with 0 bucks, the purchase is refused with a toast and the mode stays off.
	/// With 1 buck it takes that buck and gives 5 uses.
	/// </summary>
	[Fact]
	public void AutoPushOfferChargesItsBucksAndTakesBackAnAdLeftUnwatched()
	{
		AutoPushUI offer = AutoPushOffer();
		User.Bucks = 0;
		offer.ButtonAct_AutoPushCost();
		Assert.False(GameData.IsAutoPushMode);
		Assert.Contains(Localization.Get("notEnoughBucks"), Toasts());

		User.Bucks = 1;
		offer.ButtonAct_AutoPushCost();
		Assert.Equal(0, User.Bucks);
		Assert.Equal(5, User.AutoPushUseCount);

		// Back on the offer while the ad of the free path was still running: 4 uses go, never below 0.
		GameData.IsAutoPushMode = false;
		GameData.isWactingVideo = true;
		User.AutoPushUseCount = 2;
		// Re-enabling the offer while the free-path ad is still flagged as watching takes back 4
		// uses: 2 − 4 is held at 0, and the flag is cleared.
		offer.gameObject.SetActive(true);
		Assert.Equal(0, User.AutoPushUseCount);
		Assert.False(GameData.isWactingVideo);
	}

	/// <summary>
	/// Showing before loading does nothing. Loading sets nativeInterLevel to 2, and showing then
	/// opens a NativeAdManager page under UIAnchor and resets the level to 0. Closing the page
	/// takes effect only after a frame, when the ad flag is off and the page is gone. A load
	/// answered with an empty ads list leaves the level at 0.
	/// </summary>
	[Fact]
	public void CaulyNativeAdShowsOnItsPageOnceLoadedAndThePageClosesIt()
	{
		CaulyHandler cauly = Make<CaulyHandler>("CaulyHandler");
		cauly.ShowNativeAd();
		Assert.False(cauly.isNativeAd);

		cauly.LoadNativeAd();
		Assert.Equal(2, cauly.nativeInterLevel);
		cauly.ShowNativeAd();
		NativeAdManager page = GameObject.FindGameObjectWithTag("UIAnchor").GetComponentInChildren<NativeAdManager>();
		Assert.NotNull(page);
		Assert.True(cauly.isNativeAd);
		Assert.Equal(0, cauly.nativeInterLevel);

		page.ButtonAct_Close();
		Engine.RunFrame();
		Assert.False(cauly.isNativeAd);
		Assert.Null(GameObject.FindGameObjectWithTag("UIAnchor").GetComponentInChildren<NativeAdManager>());

		cauly.LoadNativeAd();
		cauly.NativeInterstitialAdLoaded("{\"ads\":[]}");
		Assert.Equal(0, cauly.nativeInterLevel);
	}

	/// <summary>
	/// Signed out, a cloud save only toasts please-login. Signed in, each confirm dialog is
	/// answered with choice 0: 321 bucks are saved, overwritten locally with 7, then loaded back as
	/// 321. The load also sends GLOBAL_INIT to the FSM and hides the cover.
	/// </summary>
	[Fact]
	public void CloudSaveThenLoadBringsTheProfileBack()
	{
		SocialUI social = Scenes.Wire<SocialUI>(new GameObject("social"));
		social.ButtonAct_CloudSave();
		Assert.Contains(Localization.Get("pleaseLogin"), Toasts());

		GameServiceManager.Instance.SignIn();
		User.Bucks = 321;
		social.ButtonAct_CloudSave();
		Answer<Dialogue>(0);
		Assert.Contains(Localization.Get("cloudSaveOK"), Toasts());

		User.Bucks = 7;
		social.ButtonAct_CloudLoad();
		Answer<Dialogue>(0);
		Assert.Equal(321, User.Bucks);
		Assert.Contains(Localization.Get("cloudLoadOK"), Toasts());
		Assert.Contains("GLOBAL_INIT", GameControl.Instance.fsm.sentEvents);
		Assert.False(Cover.activeSelf);
	}

	/// <summary>
	/// Root reference of the default Firebase database, which the directory tests read and fill
	/// directly.
	/// </summary>
	static DatabaseReference Root { get { return FirebaseDatabase.DefaultInstance.RootReference; } }

	/// <summary>
	/// Returns whatever value the read's continuation has stored by the time the method returns,
	/// otherwise null.
	/// </summary>
	static object Read(string path)
	{
		object value = null;
		Root.Child(path).GetValueAsync().ContinueWith(t => value = t.Result.Value);
		return value;
	}

	/// <summary>
	/// After VsScene.Directory(1), creating the signed-in player's profile reports "1:True", sets
	/// serverID 1 and stores the default equipped-item list. The random load then reports 2 users,
	/// and slot 0 is filled from Rival0 at level 3 with the 02 helmet and sled. Running 260 more
	/// frames checks that the create callback fired only once.
	/// </summary>
	[Fact]
	public void TheDirectoryTakesThePlayersProfileAndOthersBecomeVsOpponents()
	{
		CharacterHandler handler = Make<CharacterHandler>("CharacterHandler");
		handler.vsPlayer = new CharacterData[4];
		GameServiceManager.Instance.SignIn();
		string me = GameServiceManager.Instance.playerInfo.id;
		VsScene.Directory(1);

		List<string> created = new List<string>();
		FirebaseDBManager.Instance.CreateUserData(me, (server, ok) => created.Add(server + ":" + ok));
		Assert.Equal(new[] { "1:True" }, created);
		Assert.Equal(1, User.serverID);
		Assert.Equal("b-Item01,l-Item01,s-Item01,u-Item01,p-Item01,h-Item01", ((Dictionary<string, object>)Read("server/1/" + me))["equippedItemList"]);

		int loaded = -1;
		FirebaseDBManager.Instance.RandomLoadUserData(n => loaded = n);
		Assert.Equal(2, loaded);

		bool found = false;
		handler.ReceiveVSPlayer(0, 1, (slot, ok) => found = ok);
		Assert.True(Engine.RunUntil(() => found, 200));
		Assert.Equal("Rival0", handler.vsPlayer[0].name);
		Assert.Equal(3, handler.vsPlayer[0].level);
		Assert.Equal("h-Item02", handler.GetEquippedItemStaticOf(0, DCItemType.Helmet).itemName);
		Assert.Equal("b-Item02", handler.GetEquippedItemStaticOf(0, DCItemType.Bobsleigh).itemName);

		// The watchdogs were stopped by the answers: nothing more comes after their 5 s.
		Engine.RunFrames(260);
		Assert.Single(created);
	}

	/// <summary>
	/// With 901 profiles on server 1, the new profile goes to server 2. The callback reports
	/// "2:True", serverID becomes 2, serverInfo/number is raised to 2 (read back as a long), and
	/// the profile is stored under server/2.
	/// </summary>
	[Fact]
	public void AFullServerSendsTheNewProfileToTheNextServer()
	{
		Dictionary<string, object> fill = new Dictionary<string, object> { { "/serverInfo/number", 1 } };
		for (int i = 0; i < 901; i++)
			fill["/server/1/user_" + i] = new VSInfo("u" + i, "", 1, "b-Item01", "undefined").ToDictionary();
		Root.UpdateChildrenAsync(fill);
		GameServiceManager.Instance.SignIn();

		string result = null;
		FirebaseDBManager.Instance.CreateUserData("newcomer", (server, ok) => result = server + ":" + ok);
		Assert.Equal("2:True", result);
		Assert.Equal(2, User.serverID);
		Assert.Equal(2L, Read("serverInfo/number"));
		Assert.NotNull(Read("server/2/newcomer"));
	}

	/// <summary>
	/// After VsScene.Directory(0), creation reports "0:False" and leaves serverID at 0. The random
	/// load reports 0 users and also empties the virtualPlayers list seeded here with one entry.
	/// </summary>
	[Fact]
	public void AServerNotThereYetTakesNoProfileAndLoadsNoOpponents()
	{
		FirebaseDBManager.Instance.virtualPlayers.Add(new CharacterData("old", "Old", 3, "", "undefined", "b-Item01"));
		Make<CharacterHandler>("CharacterHandler").vsPlayer = new CharacterData[4];
		GameServiceManager.Instance.SignIn();
		VsScene.Directory(0);

		string result = null;
		FirebaseDBManager.Instance.CreateUserData(GameServiceManager.Instance.playerInfo.id, (server, ok) => result = server + ":" + ok);
		Assert.Equal("0:False", result);
		Assert.Equal(0, User.serverID);
		int loaded = -1;
		FirebaseDBManager.Instance.RandomLoadUserData(n => loaded = n);
		Assert.Equal(0, loaded);
		Assert.Empty(FirebaseDBManager.Instance.virtualPlayers);
	}
}
