using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Replays: recorded during a race, saved, listed, kept, deleted, played back.</summary>
public class ReplayTests : RaceTest
{
	[Fact]
	public void ARaceIsRecordedAndPlaysBackWithPauseRewindForwardAndCameraSwitch()
	{
		Race();
		List<ReplayMetaData> list = DataClass.Instance.replayMetaData;
		Assert.Single(list);
		Assert.True(File.Exists(Path.Combine(dataPath, list[0].replayDataRef)));
		List<RecordEntity> recording = DataClass.Instance.LoadPlayData(0, 4);
		Assert.Equal(recording.Count * 0.02f, list[0].length, 3);
		Assert.InRange(list[0].length, GameData.GetGameRecord() + 0.9f, GameData.GetGameRecord() + 1.1f);

		// The replay scene: the race scene again, driven by the recording.
		GameData.selectedRecordOrder = 0;
		DataClass.Instance.ReplayStart();
		Assert.True(GameData.isReplayMode);
		fsm.sentEvents.Clear();
		sled.playType = PathMoveControl.PlayType.replay;
		sled.InitSetting();
		SubGameControl.Instance.GameGo();
		sled.GameGo();
		ReplayUI ui = Scenes.Open<ReplayUI>("replay");
		Engine.RunFrames(300);
		Assert.True(Sent("RUN"));
		Assert.Equal(6f, sled.recordCount, 2);
		Assert.Equal(recording[300].position, sled.percentage, 3);

		ui.ButtonAct_pause();
		Engine.RunFrames(10);
		Assert.Equal(recording[300].position, sled.percentage, 3);
		ui.ButtonAct_rewind();
		ui.ButtonAct_play();
		Engine.RunFrame();
		Assert.Equal(recording[1].position, sled.percentage, 3);
		ui.ButtonAct_fast();
		Engine.RunFrame();
		Assert.Equal(recording[502].position, sled.percentage, 3);
		Assert.Equal(string.Format("{0:0.00}<size=48> / {1:0.00}sec</size>", 10.02f, (recording.Count - 1) * 0.02f), ui.timeText.text);

		ReplayCamChangeUI cams = Scenes.Open<ReplayCamChangeUI>("replayCam");
		cams.ButtonAct_CamChange();
		Assert.Equal(4, CamControl.Instance.currentCamNum);
		Assert.Equal(1, SettingData.Instance.camReplayFavoritNum);
		Assert.Equal("2", cams.camNumText.text);

		// Forward again, then once more with less than 10 s left: the replay lands on its last recorded sample.
		ui.ButtonAct_fast();
		ui.ButtonAct_fast();
		Engine.RunFrame();
		Assert.Equal(recording[recording.Count - 1].position, sled.percentage, 3);

		Assert.True(Engine.RunUntil(() => Sent("GOAL"), 2000));
		sled.GameGoal();
		sled.GameEnd();
		DataClass.Instance.ReturnFromReplay();
		Assert.Single(DataClass.Instance.replayMetaData);
		Assert.False(GameData.isReplayMode);
	}

	/// <summary>A replay saved by an earlier run: its file and its entry at the top of the list.</summary>
	static string Saved(string name)
	{
		DCFileManager.writeFileData(name, new DCFileData(name, new List<RecordEntity>[5]));
		DataClass.Instance.replayMetaData.Insert(0, new ReplayMetaData { replayName = name, replayDataRef = name });
		DataClass.Instance.SaveMetaData();
		return name;
	}

	[Fact]
	public void ANewReplayReplacesTheLastUnlessKeptAndCheckedReplaysAreDeleted()
	{
		Ready();
		string kept = Saved("PlayData_20240101120000");
		List<ReplayMetaData> list = DataClass.Instance.replayMetaData;
		ReplaySelectUI select = Scenes.Open<ReplaySelectUI>("replaySelect", r =>
		{
			r.replaySlotPrefab = Scenes.Prefab<ReplaySlotUI>("replaySlot");
			r.removeBtnAnchor.AddComponent<UnityEngine.UI.Button>();
		});
		Assert.Equal(1, select.gridAnchor.childCount);
		select.gridAnchor.GetChild(0).GetComponent<ReplaySlotUI>().ButtonAct_Save();
		Assert.True(DataClass.Instance.LoadMetaData()[0].isPersist);

		// The race scene records a run: InitSetting and GameGo start the recording, GameEnd saves it.
		string replaced = Saved("PlayData_20240101130000");
		GameData.selectedRecordOrder = -1;
		sled.InitSetting();
		sled.GameGo();
		Engine.RunFrames(5);
		sled.GameEnd();
		Assert.Equal(2, list.Count);
		Assert.Equal(kept, list[1].replayDataRef);
		Assert.False(File.Exists(Path.Combine(dataPath, replaced)));

		// While the kept replay plays, the one listed above it is checked and deleted: the played order follows the kept one.
		string recorded = list[0].replayDataRef;
		GameData.selectedRecordOrder = 1;
		select.gameObject.SetActive(false);
		select.gameObject.SetActive(true);
		select.ButtonAct_CheckList();
		select.gridAnchor.GetChild(0).GetComponent<ReplaySlotUI>().ButtonAct_Select();
		select.ButtonAct_RemoveSlot();
		Answer<Dialogue>(0);
		Assert.Single(list);
		Assert.Equal(kept, list[0].replayDataRef);
		Assert.Equal(0, GameData.selectedRecordOrder);
		Assert.False(File.Exists(Path.Combine(dataPath, recorded)));
		Assert.Single(DataClass.Instance.LoadMetaData());
		Assert.Equal(1, select.gridAnchor.childCount);
	}
}
