using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>A race as the race scene's FSM drives it: selection, DataClass start, the scene, "BG_LOADED", the push, "RUN", "GOAL".</summary>
public abstract class RaceTest : GameTest
{
	protected PathMoveControl sled;
	protected PlayMakerFSM fsm;

	/// <summary>On a started game: bobsleigh, and the type, track and stage picked as the selection screens do.</summary>
	protected static void Select(DCGameType type, int track = 0, int stage = 0)
	{
		Scenes.StartGame();
		DataClass.Instance.SetSelectedGameMode(DCGameMode.Bobsleigh);
		GameData.selectedGameType = type;
		GameData.selectedVSTrack = GameData.selectedSeasonNum = track;
		GameData.selectedStageNum = stage;
	}

	/// <summary>The race scene loaded ("BG_LOADED") with the sled, and a VS race's rivals, on the ready line. Unless the
	/// lobby has already picked and started the round (VS, cup), a single race's stage is picked, opened and started first.</summary>
	protected void Ready(int stage = 0, float length = 400f, bool lobby = false)
	{
		if (!lobby)
		{
			Select(DCGameType.Single, 0, stage);
			SeasonData season = GameData.GetCurrentSeasonData();
			season.playableStageMaxNum = Mathf.Max(season.playableStageMaxNum, stage);
			while (season.stageData.Count <= stage) season.stageData.Add(new StageData());
			DataClass.Instance.GameInit();
			DataClass.Instance.GameStart();
		}
		bool vs = GameData.selectedGameType == DCGameType.VS;
		sled = vs ? VsScene.Race(length) : RaceScene.Build(length);
		fsm = SubGameControl.Instance.fsm;
		Engine.RunFrame();
		SubGameControl.Instance.BGTrackLoaded();
		fsm.ActiveStateName = "start";
		sled.InitSetting();
		sled.SetPercentage(TrackSpecControl.Instance.trackReadyPtg);
		if (vs)
		{
			VSControl.Instance.SettingVSPlayer();
			VSControl.Instance.GameIntro();
			VSControl.Instance.GameReady();
		}
	}

	/// <summary>"GO": the clock and the recording start; the push UI (or a full push each frame) feeds the push until "RUN".</summary>
	protected void PushToRun(MonoBehaviour pushUI = null)
	{
		SubGameControl.Instance.GameGo();
		sled.GameGo();
		if (GameData.selectedGameType == DCGameType.VS) VSControl.Instance.GameGo();
		Assert.True(Engine.RunUntil(() => { if (pushUI == null) SubGameControl.Instance.PushHotSetAcc(1f); return Sent("RUN"); }, 1500));
		if (pushUI != null) pushUI.gameObject.SetActive(false);
		fsm.ActiveStateName = "run";
	}

	/// <summary>Push to "RUN", then the sled runs without input to "GOAL".</summary>
	protected void Run(MonoBehaviour pushUI = null)
	{
		PushToRun(pushUI);
		sled.GameIsPlay();
		Assert.True(Engine.RunUntil(() => Sent("GOAL"), 10000));
	}

	/// <summary>"GOAL": the goal calls of the race's type, the ending (one second), then the end calls that save the replay.</summary>
	protected void Finish()
	{
		sled.GameGoal();
		if (GameData.selectedGameType == DCGameType.VS) DataClass.Instance.GameVSGoal();
		else if (GameData.selectedGameType == DCGameType.ChampionCup) DataClass.Instance.GameChampGoal();
		else DataClass.Instance.GameGoal();
		Engine.RunFrames(50);
		sled.GameEnd();
		DataClass.Instance.GameEnd();
	}

	/// <summary>A whole single race without input: auto push, run to the goal, goal calls.</summary>
	protected void Race(float length = 400f)
	{
		Ready(0, length);
		Run(Make<VRAutoPush>("autoPush"));
		Finish();
	}

	protected bool Sent(string e) { return fsm.sentEvents.Contains(e); }

	/// <summary>The seconds a time text shows, its markup left out.</summary>
	protected static float Seconds(string text)
	{
		return float.Parse(Regex.Replace(text, "<[^>]*>|[^0-9.]", ""), CultureInfo.InvariantCulture);
	}
}

public class RaceTests : RaceTest
{
	[Fact]
	public void SingleRaceFromPopupToResultGivesCornerAccelSplitMedalBestTimeCoinsExpLevelAndNextStage()
	{
		Ready();
		User.Exp = 300;
		int coin = User.Coin, bucks = User.Bucks;
		Scenes.Open<GameStartUI>("gameStart").ButtonAct_Start();
		Assert.True(Sent("START"));

		StartHotPushUI push = Scenes.Open<StartHotPushUI>("hotPush");
		push.accSpeed = 0.3f;
		push.ButtonAct_Left();
		PushToRun(push);
		sled.GameIsPlay();

		// A left corner from 30 % to 40 %: the sled leans into it, steering right fills the turn
		// gauge, and the corner's end gives the accel and the first split.
		UIDirControl dir = Scenes.Open<UIDirControl>("dirControl");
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
		Assert.InRange(Seconds(UnityEngine.Object.FindObjectOfType<PhaseTimeUI>().phaseTimeText.text), split - 0.0051f, split + 0.0051f);

		Assert.True(Engine.RunUntil(() => Sent("GOAL"), 5000));
		Assert.Equal(SubGameControl.RunState.Goal, SubGameControl.Instance.runState);
		Finish();

		float record = GameData.GetGameRecord();
		StageData stage = GameData.GetCurrentStageData();
		Assert.InRange(record, 10f, 42f);
		Assert.Equal(3, stage.medalColor);
		Assert.Equal(record, stage.bestTime);
		Assert.Equal(1, User.Level);
		Assert.Equal(100, User.Exp);
		Assert.Equal(coin + 100 + 100, User.Coin);
		Assert.Equal(bucks + 3, User.Bucks);
		Assert.True(GameData.newGameUnlocked);
		Assert.Equal(1, GameData.GetCurrentSeasonData().playableStageMaxNum);

		ResultUI result = Scenes.Open<ResultUI>("result", r => r.resultMat = new Material[4]);
		Assert.InRange(Seconds(result.currentRecordText.text), record - 0.0051f, record + 0.0051f);
		Assert.Equal("+200", result.rewardCoinText.text);
		Assert.Equal("2", result.currentLevelText.text);
	}

	// Job 6: the arrow keys steer; both pressed in one frame hold the sled straight, and both released in one frame free it.
	[Fact]
	public void ArrowKeysPressedOrReleasedInOneFrameLeaveTheSteeringStraight()
	{
		Ready();
		PushToRun(Make<VRAutoPush>("autoPush"));
		UIDirControl dir = Scenes.Open<UIDirControl>("dirControl");
		Input.SetButtonDown("Left");
		Input.SetButtonDown("Right");
		Engine.RunFrame();
		Assert.Equal(0, GameData.controlAxis);
		Input.SetButtonUp("Right");
		Engine.RunFrame();
		Assert.Equal(-1, GameData.controlAxis);

		Input.SetButtonDown("Right");
		Engine.RunFrame();
		Input.SetButtonUp("Left");
		Input.SetButtonUp("Right");
		Engine.RunFrame();
		Assert.Equal(0, GameData.controlAxis);
		Assert.False(dir.leftBtn.activeSelf);
		Assert.False(dir.rightBtn.activeSelf);
	}

	// Job 3: the race's camera button, only while running; the favourite it leaves is kept.
	[Fact]
	public void CameraButtonCyclesTheRaceCamerasWhileRunningAndKeepsTheFavourite()
	{
		Ready();
		CamChangeUI button = Scenes.Open<CamChangeUI>("camButton");
		Assert.Equal("1", button.camNumText.text);
		CamControl cam = CamControl.Instance;
		button.ButtonAct_CamChange();   // not running yet
		Assert.Equal(0, cam.currentCamNum);
		Assert.Equal(0, SettingData.Instance.camFavoritNum);

		PushToRun(Make<VRAutoPush>("autoPush"));
		foreach (int next in new[] { 4, 5, 3, 4 })
		{
			button.ButtonAct_CamChange();
			Assert.Equal(next, cam.currentCamNum);
			Assert.Equal(next - 3, SettingData.Instance.camFavoritNum);
			Assert.Equal((next - 2).ToString(), button.camNumText.text);
		}

		button.gameObject.SetActive(false);   // closing saves the settings
		Scenes.Relaunch();
		Assert.Equal("2", Scenes.Open<CamChangeUI>("camButton").camNumText.text);
	}

	// Speed boosts bought on the pre-race popup raise the race's top speed by 1.25 a level.
	[Fact]
	public void ASpeedBoostBoughtBeforeTheRaceRaisesItsTopSpeed()
	{
		Ready();
		User.Coin = 1000;
		BoostUI boost = Scenes.Open<BoostUI>("speed", b => { b.boostId = "speed"; b.upgradeMarkObj = new GameObject[0]; b.upEffectPrefab = Scenes.Prefab("boostUp"); });
		boost.ButtonAct_Boost();
		boost.ButtonAct_Boost();
		PushToRun(Make<VRAutoPush>("autoPush"));
		sled.GameIsPlay();
		sled.currentSpeed = 100f;
		Engine.RunFrame();
		Assert.Equal(sled.maxSpeed + sled.bonusSpeed + 2.5f, sled.currentSpeed, 3);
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
	public void RecordsPrintInHundredthsOnEveryResultScreen()
	{
		Select(DCGameType.Single);
		GameData.startTime = 1f;
		GameData.endTime = 13.996f;
		Assert.Equal("<color=white>13</color><size=56>.00 sec</size>", Scenes.Open<ResultUI>("result", r => r.resultMat = new Material[4]).currentRecordText.text);
		Assert.Equal("13<size=60>.00sec</size>", Scenes.Open<VRGoalUI>("vrGoal").timeNumText.text);

		VSSlotInfo row = Scenes.Open<VSSlotInfo>("row");
		row.SetVSPlayerNTime(1, "a", 16.05f, string.Empty, "undefined", false);
		Assert.Equal("16<size=24>.05</size>", row.playerValue.text);

		GameData.selectedGameType = DCGameType.ChampionCup;
		GameData.currentTrackHeatData = User.GetChampCupRecentTrackHeatData(DCGameMode.Bobsleigh);
		GameData.currentTrackHeatData.heatCount = 1;
		Assert.Equal("<color=white>13</color><size=56>.00 sec</size>", Scenes.Open<ResultChampUI>("resultChamp").currentRecordText.text);
	}

	[Fact]
	public void ExpTextShowsTheNeedOfTheCurrentLevelLikeTheGauge()
	{
		Scenes.StartGame();
		User.Exp = 100;
		LevelExpUI ui = Scenes.Open<LevelExpUI>("levelExp");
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

	/// <summary>The bonus stage (3) on a silver medal: the bonus sled with its riders, pushed to "RUN" and playing.</summary>
	StageData BonusRun()
	{
		Ready(3);
		sled.isBonusMode = true;
		StageData stage = GameData.GetCurrentStageData();
		stage.medalColor = 1;
		BobsleighOutfit outfit = Scenes.Open<BobsleighOutfit>("bobsleighOutfit", o => o.playerPosition = new[] { new GameObject("seat1").transform, new GameObject("seat2").transform });
		GameObject[] riders = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			riders[i] = Scenes.Hidden("rider" + i);
			riders[i].AddComponent<Animator>();
			riders[i].AddComponent<HideMeshModel>().meshs = new MeshRenderer[0];
			riders[i].SetActive(true);
		}
		outfit.SetPlayerAndReady(riders);
		SubGameControl.Instance.sledGodModAnimation.Init();
		PushToRun(Make<AutoPushBonus>("autoPushBonus"));
		sled.BonusGameIsPlay();
		return stage;
	}

	void BonusGoal()
	{
		sled.GameGoal();
		DataClass.Instance.GameBonusGoal();
		sled.GameEnd();
		DataClass.Instance.GameEnd();
	}

	[Fact]
	public void BonusGameCountsCoinsAndHeartsAndPaysTheCoinsTimesTheStageMultiplier()
	{
		StageData stage = BonusRun();
		int coin = User.Coin;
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
		RaceScene.Touch(gather, RaceScene.Zone("Coin"));   // the braking sled's coins after the goal count nothing

		BonusGoal();
		Assert.Equal(coin + (int)(5 * 1.5f), User.Coin);
		Assert.Equal(2, stage.medalColor);
		Assert.Equal(5f, stage.bestTime);
		Assert.Equal(4, GameData.GetCurrentSeasonData().playableStageMaxNum);

		ResultBonusUI result = Scenes.Open<ResultBonusUI>("resultBonus");
		Assert.Equal("( x1.5 )", result.coinMultiplierText.text);
		Assert.Equal("7", result.resultCoinText.text);
		Assert.False(result.finishRewardObj.activeSelf);
	}

	// Job 7: reaching the track's end adds the finish reward to the coins.
	[Fact]
	public void BonusGameRunToTheTrackEndPaysTheFinishReward()
	{
		BonusRun();
		int coin = User.Coin;
		GameObject gather = sled.transform.Find("gather").gameObject;
		for (int i = 0; i < 2; i++) RaceScene.Touch(gather, RaceScene.Zone("Coin"));
		Assert.True(Engine.RunUntil(() => Sent("GOAL"), 5000));
		Assert.True(GameData.BonusHeart > 0);

		BonusGoal();
		Assert.Equal(coin + (int)(2 * 1.5f) + AppData.Instance.bonusGameFinishReward, User.Coin);
		ResultBonusUI result = Scenes.Open<ResultBonusUI>("resultBonus");
		Assert.True(result.finishRewardObj.activeSelf);
		Assert.Equal("100", result.finishRewardText.text);
		Assert.Equal("103", result.resultCoinText.text);
	}

	// Job 7: coin rows alternate between the lower and upper coin lanes, here all four lanes of the road.
	[Fact]
	public void BonusCoinRowsStayOnTheRoadWhenTheCoinLanesEndAtItsLastLane()
	{
		BonusRun();
		AnimationCurve one = new AnimationCurve(new Keyframe(0f, 1f));
		Scenes.Open<BonusItemBuilder>("bonusItems", b =>
		{
			b.roadWidth = 2f;
			b.roadCapacity = 4;
			b.coinStartIndex = 0;
			b.coinEndIndex = 3;
			b.itemStartPercent = RaceScene.OnPtg;
			b.itemReadyPercent = 0.2f;
			b.itemEndPercent = RaceScene.EndPtg;
			b.coinItem = new BonusItemBuilder.BonusItem { prefab = Scenes.Prefab("coin") };
			b.blockItem = new[] { new BonusItemBuilder.BonusItem { prefab = Scenes.Prefab("block") } };
			b.coinInterval = 1;
			b.blockInterval = 4;
			b.evenShuffleInterval = 2;
			b.itemSpawnIntervalCurve = new AnimationCurve(new Keyframe(0f, 0.004f));
			b.blockSpawnNumCurve = b.blockItemRandCurve = one;
		});
		Engine.RunFrames(5);
		Assert.Empty(Engine.Exceptions);
		Assert.True(UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith("coin0")) > 30);
	}

	// The reward screens' coin pile shows as many coins as it counts, with or without the fly-in.
	[Fact]
	public void ACoinPileShowsAsManyCoinsAsItCounts()
	{
		RewardCoinControl pile = VsScene.CoinPile(new GameObject("ui"));
		pile.Init();
		Func<int> shown = () => pile.coinGroup[0].Cast<Transform>().Count(c => c.gameObject.activeSelf);
		pile.SetCoin(4);
		Assert.Equal(4, shown());
		pile.SetCoin(0);
		Assert.Equal(0, shown());
		pile.SetCoin(6, true);
		Assert.Equal(6, shown());
	}

	// A copying DCSourceToPointExec gives each point one copy of the source, however often it is enabled.
	[Fact]
	public void CopyingSourceToPointsKeepsOneCopyPerPointAcrossReEnables()
	{
		DCSourceToPointExec exec = Scenes.Open<DCSourceToPointExec>("lamps", e =>
		{
			Scenes.Child(e.sourceAnchor.gameObject, "lamp");
			for (int i = 0; i < 3; i++) Scenes.Child(e.pointAnchor.gameObject, "point" + i);
			e.instanceSource = true;
		});
		exec.enabled = false;
		exec.enabled = true;
		foreach (Transform point in exec.pointAnchor)
			Assert.Equal(1, point.childCount);
	}

	[Fact]
	public void VRModeRaceSteersByHeadTiltAndShowsTheClockOnTheHud()
	{
		Scenes.StartGame();
		Scenes.Open<VRModeSelectUI>("vrSelect").ButtonAct_Select_Luge();
		Assert.Contains("SELECT", Events);
		Assert.Equal(DCGameMode.Luge, GameData.selectedGameMode);
		Assert.Equal(DCGameType.Single, GameData.selectedGameType);

		DataClass.Instance.GameInit();
		DataClass.Instance.GameStart();
		Ready(length: 200f, lobby: true);
		VRPlayHudUI hud = Scenes.Open<VRPlayHudUI>("vrHud");
		GameObject head = Scenes.Open<VRHeadControll>("head").gameObject;
		PushToRun(Make<VRAutoPush>("vrAutoPush"));
		sled.GameIsPlay();

		head.transform.localEulerAngles = new Vector3(0f, 0f, 20f);
		Assert.True(Engine.RunUntil(() => GameData.controlAxis == -1 && GameData.sledAngle < 0f, 100));
		head.transform.localEulerAngles = new Vector3(0f, 0f, -20f);
		Engine.RunFrame();
		Assert.Equal(1, GameData.controlAxis);
		float elapsed = Time.time - GameData.startTime;
		Assert.InRange(Seconds(hud.timeText.text), elapsed - 0.05f, elapsed);
		Assert.True(Seconds(hud.speedText.text) > 0f);

		Assert.True(Engine.RunUntil(() => Sent("GOAL"), 5000));
		float record = GameData.GetGameRecord();
		Assert.InRange(Seconds(hud.timeText.text), record - 0.01f, record);
	}
}
