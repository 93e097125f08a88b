using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 and 2: the start (catalogues, save migration, first-login and attendance bucks) and what survives a restart.</summary>
public class CoreJobTests : GameTest
{
	static UserData User { get { return DataClass.Instance.userData; } }

	static void RestartGame()
	{
		Scenes.Restart();
		Scenes.StartGame();
	}

	static string[] Dialogs()
	{
		return GameObject.FindGameObjectWithTag("UIAnchor").GetComponentsInChildren<BucksRewardDlg>().Select(d => d.name).ToArray();
	}

	[Fact]
	public void FirstStartBuildsTheCataloguesAndPaysFirstLoginAndAttendance()
	{
		Scenes.StartGame();

		Assert.NotNull(GameControl.Instance);
		Assert.NotNull(SettingData.Instance);
		Assert.NotNull(GameServiceManager.Instance);
		Assert.Equal(18, ItemStatic.list.Count);
		Assert.Equal(3, SeasonStatic.listSkeleton.Count);
		Assert.Equal(3, User.playDataSkeleton.seasonData.Count);
		Assert.Equal("h-Item01", User.GetEquippedItemOf(DCItemType.Helmet));
		Assert.Equal(55, User.Bucks);
		Assert.Equal(new[] { "bucksRewardDlg(Clone)", "attendanceRewardDlg(Clone)" }, Dialogs());
		BucksRewardDlg firstLogin = GameObject.FindGameObjectWithTag("UIAnchor").GetComponentInChildren<BucksRewardDlg>();
		Assert.Equal(Localization.Get("firstLogin"), firstLogin.msgText.text);
	}

	[Fact]
	public void FirstLoginIsPaidOnceAndAttendanceOncePerDay()
	{
		Scenes.StartGame();

		RestartGame();
		Assert.Equal(55, User.Bucks);
		Assert.Empty(Dialogs());

		// The last reward was yesterday: the next start pays attendance again, but not the first login.
		DCFileManager.readFileBodyT<SettingData.SaveData>("settingData").lastAttendanceDate = DateTime.Now.AddDays(-1).ToString("yyyyMMdd");
		SettingData.Instance.SaveSetting();
		RestartGame();
		Assert.Equal(60, User.Bucks);
		Assert.Equal(new[] { "attendanceRewardDlg(Clone)" }, Dialogs());
	}

	[Fact]
	public void DataInitMigratesAnOlderSaveWithoutLosingProgress()
	{
		Scenes.StartGame();
		// An older save: no helmet yet, one cup fewer per mode; in luge the last cup was played to its end.
		User.equippedItemList.Remove("h-Item01");
		User.playDataBobsleigh.seasonData.RemoveAt(2);
		List<SeasonData> luge = User.playDataLuge.seasonData;
		luge.RemoveAt(2);
		luge[1].playableStageMaxNum = 4;
		User.Coin = 700;
		DataClass.Instance.SaveUserData();

		RestartGame();

		Assert.Equal("h-Item01", User.GetEquippedItemOf(DCItemType.Helmet));
		Assert.Equal(700, User.Coin);
		Assert.Equal(3, User.playDataBobsleigh.seasonData.Count);
		Assert.Equal(-1, User.playDataBobsleigh.seasonData[2].playableStageMaxNum);
		Assert.Equal(4, User.playDataLuge.seasonData[1].playableStageMaxNum);
		Assert.Equal(0, User.playDataLuge.seasonData[2].playableStageMaxNum);
	}

	[Fact]
	public void ProfileSettingsAndReplayListSurviveARestart()
	{
		Scenes.StartGame();
		User.Coin = 1234;
		User.Level = 7;
		User.EquipItem(ItemStatic.dict["b-Item02"]);
		User.SetFlag("tapScreen", 1);
		DataClass.Instance.SaveUserData();
		CamChangeUI camButton = Panel.Open<CamChangeUI>("camButton");
		SettingData.Instance.language = "korean";
		SettingData.Instance.camFavoritNum = 2;   // the race's camera button picks camera 3
		camButton.gameObject.SetActive(false);   // closing saves the settings
		DataClass.Instance.replayMetaData.Insert(0, new ReplayMetaData { replayName = "kept run", isPersist = true, gameMode = DCGameMode.Luge, replayDataRef = "PlayData_1" });
		DataClass.Instance.SaveMetaData();
		User.Coin = 1;   // not saved

		RestartGame();

		Assert.Equal(1234, User.Coin);
		Assert.Equal(7, User.Level);
		Assert.Equal("b-Item02", User.GetEquippedItemOf(DCItemType.Bobsleigh));
		Assert.Equal(1, User.GetFlag("tapScreen"));
		Assert.Equal("korean", SettingData.Instance.language);
		Assert.Equal("korean", Localization.language);
		Assert.Equal("3", Panel.Open<CamChangeUI>("camButton").camNumText.text);
		ReplayMetaData replay = Assert.Single(DataClass.Instance.replayMetaData);
		Assert.Equal(("kept run", true, DCGameMode.Luge, "PlayData_1"), (replay.replayName, replay.isPersist, replay.gameMode, replay.replayDataRef));
	}

	[Fact]
	public void FreeBucksCooldownGoesOnAfterARestart()
	{
		Scenes.StartGame();
		// An ad watched three minutes ago, stamped as the free-bucks button does.
		GameData.LastFreeBucksGetTime = DateTime.Now.AddMinutes(-3).ToOADate();

		RestartGame();
		FreeADBuckUI button = Panel.Open<FreeADBuckUI>("freeBucks");

		int bucks = User.Bucks;
		Assert.InRange(button.GetRemainTime(), 6 * 60f, 7 * 60f + 1);
		button.ButtonAct_GetFreeBucks();
		Engine.RunFrames(5);
		Assert.Equal(bucks, User.Bucks);
	}
}

/// <summary>A screen panel as the scene holds it: wired while hidden, then shown (so OnEnable sees its references).</summary>
static class Panel
{
	public static T Open<T>(string name, Action<T> setUp = null) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		T panel = Scenes.Wire<T>(go);
		if (setUp != null) setUp(panel);
		go.SetActive(true);
		return panel;
	}
}
