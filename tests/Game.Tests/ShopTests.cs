using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : UiTest
{
	/// <summary>The shop screen with its showcase anchor (looked up by name) and item info panel; the catalogue's items get showcase models.</summary>
	ShopUI OpenShop()
	{
		Scenes.StartGame();
		foreach (ItemStatic item in ItemStatic.list) item.itemShowcasePrefab = Scenes.Prefab(item.name + "-model");
		ItemShowcaseAnchor showcase = Scenes.Open<ItemShowcaseAnchor>("shopItemAnchor", a => a.selectScaleAnim = Many<Animator>(6));
		Scenes.AddObjects(showcase.gameObject);
		return Scenes.Open<ShopUI>("shop", s =>
		{
			s.infoSlot = Scenes.Open<ShopItemInfoUI>("info", i => { i.gauge = Many<Image>(3); i.valueText = Many<Text>(3); i.upgradeValueText = Many<Text>(1); });
			s.lockedUniformPrefab = new[] { Scenes.Prefab("locked0"), Scenes.Prefab("locked1") };
			s.btnTab = new[] { Tabs(6) };
			s.activeBtnTab.tabs = Objects(4);
			s.adTab.tabs = Objects(2);
		});
	}

	static string Equipped(DCItemType type) { return User.GetEquippedItemOf(type); }

	// Job 10: browse, buy for the cost, the gold-medal lock, equip.
	[Fact]
	public void ShopBuysForTheCostUnderTheGoldMedalRuleAndEquips()
	{
		ShopUI shop = OpenShop();
		Assert.Equal("b-Item01", GameData.selectedItem.itemId);
		Assert.Equal(3, Shown(shop.activeBtnTab));

		shop.ButtonActNext();
		Assert.Equal("b-Item02", GameData.selectedItem.itemId);
		Assert.Equal(0, Shown(shop.activeBtnTab));
		Assert.Equal("500", shop.itemCostControl.amountText.text);
		User.Coin = 400;
		shop.ButtonAct_Buy();
		Assert.DoesNotContain("b-Item02", User.purchasedItemList);
		Assert.Equal(Localization.Get("notEnoughCoin"), Open<Dialogue>().messageText.text);

		User.Coin = 800;
		shop.ButtonAct_Buy();
		Assert.Contains("b-Item02", User.purchasedItemList);
		Assert.Equal("b-Item02", Equipped(DCItemType.Bobsleigh));
		Assert.Equal(300, User.Coin);
		Assert.Equal(string.Format(Localization.Get("itemBuy"), Localization.Get("b-Item02")), Open<SimpleDlgUI>().msgText.text);

		// b-Item03 needs two gold medals: locked with one, whatever the bucks.
		User.playDataLuge.seasonData[0].stageData = new[] { 3 }.Select(c => new StageData { medalColor = c }).ToList();
		User.Bucks = 100;
		shop.gameObject.SetActive(false);
		shop.gameObject.SetActive(true);
		shop.ButtonActNext();
		Assert.Equal("b-Item03", GameData.selectedItem.itemId);
		Assert.Equal(2, Shown(shop.activeBtnTab));
		Assert.Equal("2", shop.lockRequireGold.text);
		shop.ButtonAct_Buy();
		Assert.DoesNotContain("b-Item03", User.purchasedItemList);
		Assert.Equal(100, User.Bucks);

		User.playDataLuge.seasonData[0].stageData.Add(new StageData { medalColor = 3 });
		shop.gameObject.SetActive(false);
		shop.gameObject.SetActive(true);
		shop.ButtonActNext();
		Assert.Equal(0, Shown(shop.activeBtnTab));
		shop.ButtonAct_Buy();
		Assert.Contains("b-Item03", User.purchasedItemList);
		Assert.Equal(80, User.Bucks);

		// Back to the first sled, owned but not worn: equip it.
		shop.ButtonActPrev();
		shop.ButtonActPrev();
		Assert.Equal("b-Item01", GameData.selectedItem.itemId);
		Assert.Equal(1, Shown(shop.activeBtnTab));
		shop.ButtonAct_Equip();
		Assert.Equal("b-Item01", Equipped(DCItemType.Bobsleigh));
		Assert.Equal(3, Shown(shop.activeBtnTab));
	}

	// Issue 7 item 4: every visit opens each tab on the item now equipped.
	[Fact]
	public void ReopenedShopShowsTheItemNowEquipped()
	{
		ShopUI shop = OpenShop();
		User.Coin = 1000;
		shop.ButtonActNext();
		shop.ButtonAct_Buy();
		shop.ButtonActNext();
		Assert.Equal("b-Item03", GameData.selectedItem.itemId);

		shop.gameObject.SetActive(false);
		shop.gameObject.SetActive(true);
		Assert.Equal("b-Item02", GameData.selectedItem.itemId);

		// Opened from a chosen mode, the shop starts on that mode's sled tab.
		User.EquipItem(ItemStatic.dict["l-Item02"]);
		DataClass.Instance.SetSelectedGameMode(DCGameMode.Luge);
		GameControl.Instance.FlagGameModeSelected(true);
		shop.gameObject.SetActive(false);
		shop.gameObject.SetActive(true);
		Assert.Equal("l-Item02", GameData.selectedItem.itemId);
		Assert.Equal(1, Shown(shop.btnTab[0]));
	}

	// The ad trial equips an unowned item once; the trial lets it be worn again; buying ends the trial.
	[Fact]
	public void AdTrialEquipsOnceAndBuyingEndsIt()
	{
		ShopUI shop = OpenShop();
		shop.ButtonAct_BtnTab(1);
		shop.ButtonActNext();
		Assert.Equal("l-Item02", GameData.selectedItem.itemId);
		Assert.Equal(0, Shown(shop.adTab));

		shop.ButtonAct_FreeUse();
		Assert.Equal("l-Item02", Equipped(DCItemType.Luge));
		Assert.Equal(1, User.GetItemFreeAdCount("l-Item02"));
		Assert.Equal(-1, Shown(shop.adTab));
		Assert.Single(Toasts());
		User.EquipItem(ItemStatic.dict["l-Item01"]);
		shop.ButtonAct_FreeUse();
		Assert.Equal("l-Item01", Equipped(DCItemType.Luge));
		Assert.Single(Toasts());

		shop.ButtonAct_FreeEuip();
		Assert.Equal("l-Item02", Equipped(DCItemType.Luge));

		User.Coin = 500;
		shop.ButtonAct_Buy();
		Assert.Contains("l-Item02", User.purchasedItemList);
		Assert.Equal(0, User.GetItemFreeAdCount("l-Item02"));
		Assert.Equal(-1, Shown(shop.adTab));
	}

	// Bumper upgrade: only for owned items, each level for its cost, up to the last.
	[Fact]
	public void BumperUpgradeRaisesTheLevelForItsCostUpToTheMax()
	{
		ShopUI shop = OpenShop();
		shop.ButtonActNext();
		shop.ButtonAct_PopUpgradeDlg();
		Assert.Null(Open<BumperUpgradeDlg>());
		Assert.Contains(Localization.Get("buyMsg"), Toasts());

		shop.ButtonActPrev();
		shop.ButtonAct_PopUpgradeDlg();
		BumperUpgradeDlg dlg = Open<BumperUpgradeDlg>();
		Assert.Equal("<size=76>0</size> / 3", dlg.upgradeNumText.text);
		User.Coin = 250;
		dlg.ButtonAct_Upgrade();
		Assert.Equal(1, User.upgradeDict["b-Item01"].bump);
		Assert.Equal(150, User.Coin);
		Assert.Equal("1", shop.infoSlot.upgradeValueText[0].text);
		Assert.Equal("200", dlg.upgradeCost.amountText.text);

		dlg.ButtonAct_Upgrade();
		Assert.Equal(1, User.upgradeDict["b-Item01"].bump);
		Assert.Equal(Localization.Get("notEnoughCoin"), Open<Dialogue>().messageText.text);

		User.Coin = 1000;
		ItemUpgradeUI panel = OpenUpgradePanel(1);
		panel.ButtonAct_Upgrade(0);
		Assert.Equal(2f / 3f, panel.upgradeGauge[0].fillAmount, 3);
		dlg.ButtonAct_Upgrade();
		Assert.Equal(3, User.upgradeDict["b-Item01"].bump);
		Assert.Equal(400, User.Coin);
		dlg.ButtonAct_Upgrade();
		panel.ButtonAct_Upgrade(0);
		Assert.Equal(3, User.upgradeDict["b-Item01"].bump);
		Assert.Equal(400, User.Coin);
	}

	// Every row of the upgrade panel pays for the bumper level and raises it.
	[Fact]
	public void EachUpgradePanelRowRaisesTheLevelItPaysFor()
	{
		OpenShop();
		User.Coin = 1000;
		ItemUpgradeUI panel = OpenUpgradePanel(2);
		panel.ButtonAct_Upgrade(1);
		Assert.Equal(1, User.upgradeDict["b-Item01"].bump);
		Assert.Equal(900, User.Coin);
		Assert.Equal("1", panel.upgradeNum[1].text);
	}

	static ItemUpgradeUI OpenUpgradePanel(int rows)
	{
		return Scenes.Open<ItemUpgradeUI>("upgradePanel", p =>
		{
			p.upgradeGauge = Many<Image>(rows); p.upgradeNum = Many<Text>(rows); p.upgradeCost = Many<DCCostControl>(rows);
			p.btnTab = Enumerable.Range(0, rows).Select(i => Tabs(2)).ToArray();
		});
	}

	static BoostUI OpenBoost(string id)
	{
		return Scenes.Open<BoostUI>(id, b =>
		{
			b.boostId = id;
			b.upgradeMarkObj = Objects(3);
			b.upEffectPrefab = Scenes.Prefab("boostUp");
		});
	}

	// Boosts: each level for its cost; a level that is not for sale is refused.
	[Fact]
	public void BoostLevelsAreBoughtInTurnUntilNoneIsForSale()
	{
		OpenShop();
		User.Coin = 1000;
		BoostUI boost = OpenBoost("accel");
		Assert.Equal("+5", boost.nextLevelEffectText.text);
		Assert.Equal(0.5f, boost.nextLevelEffectText.color.a);

		boost.ButtonAct_Boost();
		Assert.Equal("+5", boost.nextLevelEffectText.text);
		Assert.Equal(1f, boost.nextLevelEffectText.color.a);
		boost.ButtonAct_Boost();
		Assert.Equal(2, GameData.GetBoostLevel("accel"));
		Assert.Equal(700, User.Coin);
		Assert.Equal(new[] { true, true, false }, boost.upgradeMarkObj.Select(o => o.activeSelf));
		Assert.Equal("+10", boost.nextLevelEffectText.text);

		boost.ButtonAct_Boost();
		Assert.Equal(2, GameData.GetBoostLevel("accel"));
		Assert.Equal(700, User.Coin);
		Assert.NotNull(Open<Dialogue>());

		// The speed boost shows its effect as a percentage: level 1's effect before and after buying it.
		BoostUI speed = OpenBoost("speed");
		Assert.Equal("+5%", speed.nextLevelEffectText.text);
		User.Coin = 1000;
		speed.ButtonAct_Boost();
		Assert.Equal(1, GameData.GetBoostLevel("speed"));
		Assert.Equal("+5%", speed.nextLevelEffectText.text);
	}
}
