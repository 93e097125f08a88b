/*
 * Runs the app through Scenes.StartGame and Scenes.Relaunch on the empty save folder GameTest
 * prepares, and checks catalogue sizes, default equipment, bucks and the reward dialogs of a first
 * start. Relaunch keeps the save files, so each persistence test first writes its state with
 * SaveUserData, SaveSetting or SaveMetaData and then asserts what the new run reads back. Anything
 * changed but not saved is expected to be lost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 and 2: the start (catalogues, save migration, first-login and attendance bucks) and what survives a restart.</summary>
public class CoreJobTests : GameTest
{
	/// <summary>
	/// Collects the names of every BucksRewardDlg under the object tagged "UIAnchor"; the
	/// attendance dialog is one too, and the order is the hierarchy order, which the array
	/// comparisons rely on.
	/// </summary>
	static string[] Dialogs()
	{
		return GameObject.FindGameObjectWithTag("UIAnchor").GetComponentsInChildren<BucksRewardDlg>().Select(d => d.name).ToArray();
	}

	[Fact]
	public void FirstStartBuildsTheCataloguesAndPaysFirstLoginAndAttendance()
	{
		Scenes.StartGame();

		Assert.Equal(54, ItemStatic.list.Count);
		Assert.Equal(3, SeasonStatic.listSkeleton.Count);
		Assert.Equal(3, User.playDataSkeleton.seasonData.Count);
		Assert.Equal("h-Item01", User.GetEquippedItemOf(DCItemType.Helmet));
		Assert.Equal(55, User.Bucks);
		Assert.Equal(new[] { "bucksRewardDlg(Clone)", "attendanceRewardDlg(Clone)" }, Dialogs());
		BucksRewardDlg[] shown = GameObject.FindGameObjectWithTag("UIAnchor").GetComponentsInChildren<BucksRewardDlg>();
		Assert.Equal(Localization.Get("firstLogin"), shown[0].msgText.text);
		Assert.Equal("Daily attendance bonus!", shown[1].msgText.text);
		Assert.Equal("<size=72>x </size>5", shown[1].bonusText.text);
	}

	[Fact]
	public void FirstStartFlagMarksTheRunAndALaterCopyRemovesItself()
	{
		StartFlag first = Make<StartFlag>("StartFlag");
		Assert.True(StartFlag.isStart);

		StartFlag copy = Make<StartFlag>("StartFlag");
		// The duplicate is only gone after a frame has run.
		Engine.RunFrame();

		// Unity's overloaded == makes a destroyed component compare equal to null, which is how
		// the copy's removal is seen.
		Assert.True(first != null);
		Assert.True(copy == null);
		Assert.True(StartFlag.isStart);
	}

	[Fact]
	public void FirstLoginIsPaidOnceAndAttendanceOncePerDay()
	{
		Scenes.StartGame();

		// Same day, same save: neither reward is paid again, so the balance stays 55 and no dialog
		// opens.
		Scenes.Relaunch();
		Assert.Equal(55, User.Bucks);
		Assert.Empty(Dialogs());

		// The last reward was yesterday: the next start pays attendance again, but not the first login.
		DCFileManager.readFileBodyT<SettingData.SaveData>("settingData").lastAttendanceDate = DateTime.Now.AddDays(-1).ToString("yyyyMMdd");
		// Saves the backdated attendance day so the relaunch reads it.
		SettingData.Instance.SaveSetting();
		Scenes.Relaunch();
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
		// Without this save the relaunch would read the untrimmed data and nothing would need
		// migrating.
		DataClass.Instance.SaveUserData();

		Scenes.Relaunch();

		Assert.Equal("h-Item01", User.GetEquippedItemOf(DCItemType.Helmet));
		Assert.Equal(700, User.Coin);
		Assert.Equal(3, User.playDataBobsleigh.seasonData.Count);
		// A re-added cup that has not been reached comes back locked as -1.
		Assert.Equal(-1, User.playDataBobsleigh.seasonData[2].playableStageMaxNum);
		Assert.Equal(4, User.playDataLuge.seasonData[1].playableStageMaxNum);
		// Because luge's second cup was played to its end, the restored third cup opens at stage 0
		// and the playable season count becomes 2.
		Assert.Equal(0, User.playDataLuge.seasonData[2].playableStageMaxNum);
		Assert.Equal(2, User.playDataLuge.playableSeasonMaxNum);
	}

	[Fact]
	public void ProfileAndReplayListSurviveARestart()
	{
		Scenes.StartGame();
		User.Coin = 1234;
		User.Level = 7;
		User.EquipItem(ItemStatic.dict["b-Item02"]);
		User.SetFlag("tapScreen", 1);
		DataClass.Instance.SaveUserData();
		DataClass.Instance.replayMetaData.Insert(0, new ReplayMetaData { replayName = "kept run", isPersist = true, gameMode = DCGameMode.Luge, replayDataRef = "PlayData_1" });
		DataClass.Instance.SaveMetaData();
		// Only the saved 1234 should come back after the relaunch.
		User.Coin = 1;   // not saved

		Scenes.Relaunch();

		Assert.Equal(1234, User.Coin);
		Assert.Equal(7, User.Level);
		Assert.Equal("b-Item02", User.GetEquippedItemOf(DCItemType.Bobsleigh));
		Assert.Equal(1, User.GetFlag("tapScreen"));
		// The save folder starts empty, so the inserted entry must be the only one.
		ReplayMetaData replay = Assert.Single(DataClass.Instance.replayMetaData);
		Assert.Equal(("kept run", true, DCGameMode.Luge, "PlayData_1"), (replay.replayName, replay.isPersist, replay.gameMode, replay.replayDataRef));
	}
}
