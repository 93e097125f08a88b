using UnityEngine;
using Xunit;

/// <summary>A race as the race scene's FSM drives it: selection, DataClass start, the scene, "BG_LOADED", the push, "RUN", "GOAL".</summary>
public abstract class RaceTest : GameTest
{
	protected PathMoveControl sled;
	protected PlayMakerFSM fsm;

	protected void Ready(int stage = 0, float length = 400f)
	{
		Scenes.StartGame();
		DataClass.Instance.SetSelectedGameMode(DCGameMode.Bobsleigh);
		GameData.selectedGameType = DCGameType.Single;
		GameData.selectedSeasonNum = 0;
		GameData.selectedStageNum = stage;
		SeasonData season = GameData.GetCurrentSeasonData();
		season.playableStageMaxNum = Mathf.Max(season.playableStageMaxNum, stage);
		while (season.stageData.Count <= stage) season.stageData.Add(new StageData());
		DataClass.Instance.GameInit();
		DataClass.Instance.GameStart();
		sled = RaceScene.Build(length);
		fsm = SubGameControl.Instance.fsm;
		Engine.RunFrame();
		SubGameControl.Instance.BGTrackLoaded();
		fsm.ActiveStateName = "start";
		sled.InitSetting();
		sled.SetPercentage(TrackSpecControl.Instance.trackReadyPtg);
	}

	/// <summary>"GO": the clock and the recording start; the push UI feeds the push until "RUN".</summary>
	protected void PushToRun(MonoBehaviour pushUI)
	{
		SubGameControl.Instance.GameGo();
		sled.GameGo();
		Assert.True(Engine.RunUntil(() => Sent("RUN"), 1500));
		pushUI.gameObject.SetActive(false);
		fsm.ActiveStateName = "run";
	}

	/// <summary>"GOAL": the goal calls, the ending (one second), then the end calls that save the replay.</summary>
	protected void Finish()
	{
		sled.GameGoal();
		DataClass.Instance.GameGoal();
		Engine.RunFrames(50);
		sled.GameEnd();
		DataClass.Instance.GameEnd();
	}

	/// <summary>A whole single race without input: push at full gauge, run to the goal, goal calls.</summary>
	protected void Race(float length = 400f)
	{
		Ready(0, length);
		PushToRun(Make<VRAutoPush>("autoPush"));
		sled.GameIsPlay();
		Assert.True(Engine.RunUntil(() => Sent("GOAL"), 5000));
		Finish();
	}

	/// <summary>A UI object with its references wired and the inspector values set, then shown.</summary>
	protected static T UI<T>(string name, System.Action<T> inspector = null) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		T ui = Scenes.Wire<T>(go);
		if (inspector != null) inspector(ui);
		go.SetActive(true);
		return ui;
	}

	protected bool Sent(string e) { return fsm.sentEvents.Contains(e); }
}

public class RaceTests : RaceTest
{
	[Fact]
	public void SingleRaceFromPopupToResultGivesCornerAccelSplitMedalBestTimeCoinsExpLevelAndNextStage()
	{
		Ready();
		UserData user = DataClass.Instance.userData;
		user.Exp = 300;
		int coin = user.Coin, bucks = user.Bucks;
		UI<GameStartUI>("gameStart").ButtonAct_Start();
		Assert.True(Sent("START"));

		StartHotPushUI push = UI<StartHotPushUI>("hotPush");
		push.accSpeed = 0.3f;
		push.ButtonAct_Left();
		PushToRun(push);
		sled.GameIsPlay();

		// A left corner from 30 % to 40 %: the sled leans into it, steering right fills the turn
		// gauge, and the corner's end gives the accel and the first split.
		UIDirControl dir = UI<UIDirControl>("dirControl");
		GameObject corner = RaceScene.Zone("CornerLeft", typeof(PreliminaryInspection));
		corner.GetComponent<PreliminaryInspection>().destinationPoint = new GameObject("cornerPoint").transform;
		corner.GetComponent<PreliminaryInspection>().destinationPoint.position = iTween.PointOnPath(sled.pathArray, 0.4f);
		Assert.True(Engine.RunUntil(() => sled.percentage >= 0.3f, 2000));
		RaceScene.Touch(sled.gameObject, corner);
		Assert.True(Engine.RunUntil(() => GameData.destinationPoint > 0f, 500));
		Assert.True(GameData.sledAngle < -30f);
		dir.PointDownRight();
		Engine.RunFrames(12);
		Assert.Equal(1, GameData.controlAxis);
		float acceleration = sled.acceleration;
		RaceScene.Touch(sled.gameObject, RaceScene.Zone("CornerEnd"));
		dir.PointUpRight();
		Assert.Equal(acceleration + SubGameControl.Instance.curveAccel, sled.acceleration, 3);
		float split = Time.time - GameData.startTime;
		Assert.Equal(split, GameData.GetCurrentStageData().GetBestPhaseTime(0), 3);
		Assert.Equal(split.ToString("0.00") + "<size=30> sec</size>", Object.FindObjectOfType<PhaseTimeUI>().phaseTimeText.text);

		Assert.True(Engine.RunUntil(() => Sent("GOAL"), 5000));
		Assert.Equal(SubGameControl.RunState.Goal, SubGameControl.Instance.runState);
		Finish();

		float record = GameData.GetGameRecord();
		StageData stage = GameData.GetCurrentStageData();
		Assert.InRange(record, 10f, 42f);
		Assert.Equal(3, stage.medalColor);
		Assert.Equal(record, stage.bestTime);
		Assert.Equal(1, user.Level);
		Assert.Equal(100, user.Exp);
		Assert.Equal(coin + 100 + 100, user.Coin);
		Assert.Equal(bucks + 3, user.Bucks);
		Assert.True(GameData.newGameUnlocked);
		Assert.Equal(1, GameData.GetCurrentSeasonData().playableStageMaxNum);

		ResultUI result = UI<ResultUI>("result", r => r.resultMat = new Material[4]);
		Assert.Equal(string.Format("<color=white>{0}</color><size=56>.{1:00} sec</size>", (int)record, Mathf.RoundToInt(record * 100) % 100), result.currentRecordText.text);
		Assert.Equal("+200", result.rewardCoinText.text);
		Assert.Equal("2", result.currentLevelText.text);
	}

	[Fact]
	public void AWallHitSlowsTheSledOnceATenthOfASecondAndOnlyInTheRunState()
	{
		Race(200f);
		fsm.ActiveStateName = "run";
		sled.SetSpeed(20f);
		GameObject wall = RaceScene.Zone("Track");
		GameObject front = sled.transform.Find("FR").gameObject, rear = sled.transform.Find("RL").gameObject;
		RaceScene.Touch(front, wall);
		RaceScene.Touch(rear, wall);
		Assert.Equal(20f * 0.72f, sled.currentSpeed, 3);

		Engine.RunFrames(6);
		sled.SetSpeed(20f);
		RaceScene.Touch(rear, wall);
		Assert.Equal(20f * 0.72f, sled.currentSpeed, 3);

		Engine.RunFrames(6);
		fsm.ActiveStateName = "goal";
		sled.SetSpeed(20f);
		RaceScene.Touch(front, wall);
		Assert.Equal(20f, sled.currentSpeed);
	}

	[Fact]
	public void TimesPrintRoundedToHundredthsOnTheResultAndTheVRGoal()
	{
		Ready();
		GameData.startTime = 1f;
		GameData.endTime = 13.996f;
		Assert.Equal("<color=white>13</color><size=56>.00 sec</size>", UI<ResultUI>("result", r => r.resultMat = new Material[4]).currentRecordText.text);
		Assert.Equal("13<size=60>.00sec</size>", UI<VRGoalUI>("vrGoal").timeNumText.text);
	}

	[Fact]
	public void ExpTextShowsTheNeedOfTheCurrentLevelLikeTheGauge()
	{
		Scenes.StartGame();
		DataClass.Instance.userData.Exp = 100;
		LevelExpUI ui = UI<LevelExpUI>("levelExp");
		int need = AppData.Instance.GetRequireExpForLevel(0);
		Assert.Equal("100/" + need, ui.expNumText.text);
		Assert.Equal(100f / need, ui.expGauge.fillAmount, 4);
	}

	[Fact]
	public void TrackCamerasGetThePerLayerCullDistances()
	{
		Ready();
		TrackSpecControl.Instance.CamIntro();
		Camera cam = TrackSpecControl.Instance.camTabArray[0].GetTabObject(1).transform.Find("camAnchor/cam").GetComponent<Camera>();
		Assert.Equal(AppData.Instance.trackCullDisatance, cam.layerCullDistances[10]);
		Assert.Equal(AppData.Instance.bgCullDistance, cam.layerCullDistances[11]);
	}

	[Fact]
	public void BonusGameCountsCoinsAndHeartsAndPaysTheCoinsTimesTheStageMultiplier()
	{
		Ready(3);
		sled.isBonusMode = true;
		StageData stage = GameData.GetCurrentStageData();
		stage.medalColor = 1;
		UserData user = DataClass.Instance.userData;
		int coin = user.Coin;

		GameObject outfit = new GameObject("bobsleighOutfit");
		outfit.SetActive(false);
		BobsleighOutfit sledOutfit = Scenes.Wire<BobsleighOutfit>(outfit);
		sledOutfit.playerPosition = new[] { new GameObject("seat1").transform, new GameObject("seat2").transform };
		outfit.SetActive(true);
		GameObject[] riders = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			riders[i] = new GameObject("rider" + i, typeof(Animator));
			riders[i].SetActive(false);
			riders[i].AddComponent<HideMeshModel>().meshs = new MeshRenderer[0];
			riders[i].SetActive(true);
		}
		sledOutfit.SetPlayerAndReady(riders);
		SubGameControl.Instance.sledGodModAnimation.Init();

		PushToRun(Make<AutoPushBonus>("autoPushBonus"));
		sled.BonusGameIsPlay();
		GameObject gather = sled.transform.Find("gather").gameObject;
		for (int i = 0; i < 5; i++) RaceScene.Touch(gather, RaceScene.Zone("Coin"));
		Assert.Equal(5, GameData.BonusCoin);

		RaceScene.Touch(gather, RaceScene.Zone("Block"));
		RaceScene.Touch(gather, RaceScene.Zone("Block"));
		Assert.Equal(2, GameData.BonusHeart);
		for (int i = 0; i < 2; i++)
		{
			Engine.RunFrames(Mathf.CeilToInt(DCConst.blockHitGodTime / Engine.FrameStep) + 1);
			RaceScene.Touch(gather, RaceScene.Zone("Block"));
		}
		Assert.Equal(0, GameData.BonusHeart);
		Assert.True(Sent("GOAL"));

		sled.GameGoal();
		DataClass.Instance.GameBonusGoal();
		sled.GameEnd();
		DataClass.Instance.GameEnd();
		Assert.Equal(coin + (int)(5 * 1.5f), user.Coin);
		Assert.Equal(2, stage.medalColor);
		Assert.Equal(5f, stage.bestTime);
		Assert.Equal(4, GameData.GetCurrentSeasonData().playableStageMaxNum);

		ResultBonusUI result = UI<ResultBonusUI>("resultBonus");
		Assert.Equal("( x1.5 )", result.coinMultiplierText.text);
		Assert.Equal("7", result.resultCoinText.text);
		Assert.False(result.finishRewardObj.activeSelf);
	}

	[Fact]
	public void VRModeRaceSteersByHeadTiltAndShowsTheClockOnTheHud()
	{
		Scenes.StartGame();
		UI<VRModeSelectUI>("vrSelect").ButtonAct_Select_Luge();
		Assert.Contains("SELECT", GameControl.Instance.fsm.sentEvents);
		Assert.Equal(DCGameMode.Luge, GameData.selectedGameMode);
		Assert.Equal(DCGameType.Single, GameData.selectedGameType);

		DataClass.Instance.GameInit();
		DataClass.Instance.GameStart();
		sled = RaceScene.Build(200f);
		fsm = SubGameControl.Instance.fsm;
		fsm.ActiveStateName = "start";
		VRPlayHudUI hud = UI<VRPlayHudUI>("vrHud");
		hud.timeText = new GameObject("time").AddComponent<TextMesh>();
		hud.speedText = new GameObject("speed").AddComponent<TextMesh>();
		hud.gameObject.SetActive(false);
		hud.gameObject.SetActive(true);
		GameObject head = new GameObject("head");
		head.SetActive(false);
		Scenes.Wire<VRHeadControll>(head);
		head.SetActive(true);
		Engine.RunFrame();
		sled.InitSetting();
		sled.SetPercentage(TrackSpecControl.Instance.trackReadyPtg);
		PushToRun(Make<VRAutoPush>("vrAutoPush"));
		sled.GameIsPlay();

		head.transform.localEulerAngles = new Vector3(0f, 0f, 20f);
		Engine.RunFrames(10);
		Assert.Equal(-1, GameData.controlAxis);
		Assert.True(GameData.sledAngle < 0f);
		head.transform.localEulerAngles = new Vector3(0f, 0f, -20f);
		Engine.RunFrame();
		Assert.Equal(1, GameData.controlAxis);
		Assert.StartsWith(((int)(Time.time - GameData.startTime)).ToString() + ".", hud.timeText.text);
		Assert.DoesNotContain("0.<size=48>00km/h", hud.speedText.text);

		Assert.True(Engine.RunUntil(() => Sent("GOAL"), 5000));
		float record = GameData.GetGameRecord();
		Assert.Equal(string.Format("{0}.<size=48>{1:00} sec</size>", (int)record, (int)((record - (int)record) * 100)), hud.timeText.text);
	}
}
