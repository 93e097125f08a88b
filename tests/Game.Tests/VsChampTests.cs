/*
 * Drives the VS lobby and race, and the champion cup heats, through their UI button handlers and
 * data calls, then checks coins, ranks, slot states and result screens. In VsTests, Lobby sets the
 * user's VS level, rival count and coins, then waits for the allowed slots to come online. Start
 * presses Play and initialises the VS game, and the inherited Ready, Run and Finish carry the race
 * to its end. In ChampTests, Pick opens a track's heat panel, Played seeds earlier heats, and Heat
 * finishes a heat with a set time. Everything reads and writes the shared User, GameData and
 * singleton state, so each test first calls Select for its game type.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 8: the VS lobby, the race against rivals, ranking, reward and stake.</summary>
public class VsTests : RaceTest
{
	/// <summary>
	/// Reads every rival slot's state in slot order, so one assertion covers the whole row, e.g.
	/// two Online then two Locked at VS level 1.
	/// </summary>
	static VSRivalSlotUI.VSSlotState[] States(VSSelectUI lobby) { return lobby.rivalSlotUI.Select(s => s.slotState).ToArray(); }

	/// <summary>The lobby with the rivals the player's VS level allows, waited on until they come online.</summary>
	static VSSelectUI Lobby(int vsLevel, int coin)
	{
		User.VSLevel = vsLevel;
		// One more rival slot than the VS level: level 1 allows two rivals, level 2 allows three.
		User.currentVSPlayerCount = vsLevel + 1;
		User.Coin = coin;
		VSSelectUI lobby = VsScene.Lobby();
		// Fails unless all the allowed slots reach Online before RunUntil's limit of 300 runs out.
		Assert.True(Engine.RunUntil(() => lobby.rivalSlotUI.Take(vsLevel + 1).All(r => r.slotState == VSRivalSlotUI.VSSlotState.Online), 300));
		return lobby;
	}

	static void Start(VSSelectUI lobby)
	{
		// Play must raise VS_START. The lobby is then hidden and the game initialised before the
		// VS start, the same sequence the replay test repeats.
		lobby.ButtonAct_Play();
		Assert.Contains("VS_START", Events);
		lobby.gameObject.SetActive(false);
		DataClass.Instance.GameInit();
		DataClass.Instance.GameVSStart();
	}

	[Fact]
	public void VsRaceAgainstDirectoryRivalsChargesTheStakeRanksAndPaysTheWinner()
	{
		Select(DCGameType.VS, 0);
		VsScene.Directory(6);
		VSSelectUI lobby = Lobby(1, 1000);
		Assert.Equal(new[] { VSRivalSlotUI.VSSlotState.Online, VSRivalSlotUI.VSSlotState.Online, VSRivalSlotUI.VSSlotState.Locked, VSRivalSlotUI.VSSlotState.Locked }, States(lobby));
		CharacterData[] rivals = CharacterHandler.Instance.vsPlayer.Take(2).ToArray();
		Assert.All(rivals, r => Assert.StartsWith("Rival", r.name));
		Assert.NotEqual(rivals[0].id, rivals[1].id);
		// The pot is 100 per racer, so the player plus two directory rivals gives 300.
		Assert.Equal(300, GameData.currentVSRewardCoin);

		Start(lobby);
		// Starting takes a stake of 100: 1000 becomes 900.
		Assert.Equal(900, User.Coin);
		VSGameStartUI panel = VsScene.StartPanel();
		Assert.Equal("Level 1", panel.playerSlot.playerValue.text);
		Assert.Equal("Level " + (rivals[0].level + 1), panel.vsPlayers[0].playerValue.text);

		Ready(lobby: true);
		Run();
		Finish();

		Assert.Equal(1, VSControl.Instance.playerRank);
		// rankID is indexed by finishing place, and the player's entry is 4 here at place 1 and at
		// index 2 in the lost race.
		Assert.Equal(4, VSControl.Instance.rankID[0]);
		// The winner gets the whole pot back on top of the stake already paid: 900 + 300 = 1200.
		Assert.Equal(1200, User.Coin);
		Assert.Equal(300, User.totalVsReward);
		ResultVSUI result = VsScene.Result();
		Engine.RunFrame();
		Assert.True(result.rewardAnchor.activeSelf);
		// Five result rows. Only the player and two rivals are shown.
		Assert.Equal(new[] { true, true, true, false, false }, result.vsPlayers.Select(r => r.gameObject.activeSelf));
		Assert.Equal(SocialService.GetPlayerName(), result.vsPlayers[0].playerName.text);
		// Rival order on the result screen depends on how the race went, so both name lists are
		// sorted before comparing.
		Assert.Equal(rivals.Select(r => r.name).OrderBy(n => n), result.vsPlayers.Skip(1).Take(2).Select(r => r.playerName.text).OrderBy(n => n));
		// A time is shown as whole seconds, with the hundredths in a size-24 tag.
		Assert.Matches(@"^\d+<size=24>\.\d\d</size>$", result.vsPlayers[1].playerValue.text);
	}

	[Fact]
	public void InAVsReplayForwardMovesTheRivalsWithThePlayersReplayClock()
	{
		Select(DCGameType.VS, 0);
		VsScene.Directory(6);
		Start(Lobby(1, 1000));
		Ready(lobby: true);
		Run();
		Finish();
		// The recording of the finished race is reloaded and used as the expected positions frame
		// by frame.
		List<RecordEntity> recording = DataClass.Instance.LoadPlayData(0, 0);

		// The replay scene: the VS race scene again, the player's sled and the rivals driven by the recording.
		GameData.selectedRecordOrder = 0;
		// Every rival and the player's sled are switched to replay play types before InitSetting
		// and the GameGo calls.
		DataClass.Instance.ReplayStart();
		sled.playType = PathMoveControl.PlayType.replay;
		VSPlayerManager rival = VSControl.Instance.vsPlayer[0];
		foreach (VSPlayerManager r in VSControl.Instance.vsPlayer) r.playType = VSPlayerManager.PlayType.replay;
		sled.InitSetting();
		SubGameControl.Instance.GameGo();
		sled.GameGo();
		VSControl.Instance.GameGo();
		ReplayUI ui = Scenes.Open<ReplayUI>("replay");
		Engine.RunFrames(100);
		// After 100 frames the rival's percentage matches recording entry 100, to three decimal
		// places.
		Assert.Equal(recording[100].position, rival.percentage, 3);

		ui.ButtonAct_fast();
		Engine.RunFrame();
		// One fast press plus a frame lands on entry 601, so the press skips about 500 entries.
		Assert.Equal(recording[601].position, rival.percentage, 3);
		ui.ButtonAct_fast();
		Engine.RunFrame();
		// A second press stops at the last entry and does not run past the recording.
		Assert.Equal(recording[recording.Count - 1].position, rival.percentage, 3);
	}

	[Fact]
	public void RivalsFasterOverALongTrackWinAndThePlayerKeepsOnlyTheLostStake()
	{
		Select(DCGameType.VS, 0);
		VsScene.Directory(6);
		Start(Lobby(1, 1000));

		// A 2000-long track lets the rivals outrun the player, who finishes third.
		Ready(length: 2000f, lobby: true);
		Run();
		Finish();

		Assert.Equal(3, VSControl.Instance.playerRank);
		Assert.Equal(4, VSControl.Instance.rankID[2]);
		// A loss keeps the coins at 900: the stake is gone, nothing is added, and totalVsReward
		// stays 0.
		Assert.Equal(900, User.Coin);
		Assert.Equal(0, User.totalVsReward);
		ResultVSUI result = VsScene.Result();
		Assert.False(result.rewardAnchor.activeSelf);
		Assert.Equal(SocialService.GetPlayerName(), result.vsPlayers[2].playerName.text);
	}

	[Fact]
	public void AnEmptyDirectoryFillsTheSlotsWithBotsWhoseStakeCountsHalfAndTheyRace()
	{
		Select(DCGameType.VS, 0);
		// With no directory profiles, all three slots at VS level 2 are filled by bots.
		VsScene.Directory(0);
		VSSelectUI lobby = Lobby(2, 1000);

		Assert.Equal(new[] { VSRivalSlotUI.VSSlotState.Online, VSRivalSlotUI.VSSlotState.Online, VSRivalSlotUI.VSSlotState.Online, VSRivalSlotUI.VSSlotState.Locked }, States(lobby));
		Assert.All(CharacterHandler.Instance.vsPlayer.Take(3), r => Assert.True(r.isBot));
		// Each bot takes 50 off the 100-per-racer pot: 4 × 100 − 3 × 50 = 250.
		Assert.Equal(100 * 4 - 3 * 50, GameData.currentVSRewardCoin);

		Start(lobby);
		Ready(lobby: true);
		Run();
		Finish();
		ResultVSUI result = VsScene.Result();
		Assert.Equal(new[] { true, true, true, true, false }, result.vsPlayers.Select(r => r.gameObject.activeSelf));
		// The player's row on the result screen is at playerRank − 1.
		Assert.Equal(SocialService.GetPlayerName(), result.vsPlayers[VSControl.Instance.playerRank - 1].playerName.text);
	}

	// One stake tier per five levels, up to the lobby's top tier; the coin bar shows the coins left after the stake.
	[Fact]
	public void StakeTiersRiseWithTheLevelUpToTheTopTier()
	{
		Select(DCGameType.VS, 0);
		VsScene.Directory(6);
		User.Level = 30;
		VSSelectUI lobby = Lobby(0, 10000);
		// Seven presses at level 30 stop at tier index 6, since 30 / 5 = 6.
		for (int i = 0; i < 7; i++) lobby.ButtonAct_Plus();
		Assert.Equal(6, GameData.SelectedVSRewardNum);
		Assert.Equal(AppData.Instance.vsReward[6].amount.ToString(), lobby.startCoinText.text);
		// The coin bar shows 10000 minus the tier-6 stake.
		Assert.Equal(10000 - AppData.Instance.vsReward[6].amount, UnityEngine.Object.FindObjectOfType<CreditUI>().coinNum.Val);

		// Minus steps back one tier to index 5.
		lobby.ButtonAct_Minus();
		Assert.Equal(AppData.Instance.vsReward[5].amount.ToString(), lobby.startCoinText.text);
	}

	// The signed-in player's own profile is no opponent, so of two slots one goes offline, with no outfit, and a bot asked
	// for it can be cancelled while it is waiting; the lobby opened again brings the rival online.
	[Fact]
	public void ADirectoryRunOutOfOpponentsLeavesASlotOfflineAndTheLobbyOpensAgain()
	{
		Select(DCGameType.VS, 0);
		VsScene.Directory(1);
		GameServiceManager.Instance.SignIn();
		User.VSLevel = 1;
		User.currentVSPlayerCount = 2;
		VSSelectUI lobby = VsScene.Lobby();
		VSRivalSlotUI slot = lobby.rivalSlotUI[1];
		Assert.True(Engine.RunUntil(() => slot.slotState == VSRivalSlotUI.VSSlotState.Offline, 300));
		Assert.Null(CharacterHandler.Instance.GetEquippedItemStaticOf(1, DCItemType.Helmet));
		slot.ButtonActA_AddPlyer();
		// Adding then removing straight away cancels the wait, and 100 further frames confirm the
		// slot stays Offline.
		slot.ButtonAct_RemovePlayer();
		Assert.False(slot.isWaiting);
		Engine.RunFrames(100);
		Assert.Equal(VSRivalSlotUI.VSSlotState.Offline, slot.slotState);

		// Turning the lobby off and on again reloads it, and slot 0 comes online afresh.
		lobby.gameObject.SetActive(false);
		lobby.gameObject.SetActive(true);
		Assert.True(Engine.RunUntil(() => lobby.rivalSlotUI[0].slotState == VSRivalSlotUI.VSSlotState.Online, 300));
	}

	[Fact]
	public void PlayWaitsForTheRivalsAndForTheStake()
	{
		Select(DCGameType.VS, 0);
		VsScene.Directory(6);
		User.VSLevel = 1;
		User.currentVSPlayerCount = 2;
		User.Coin = 50;
		VSSelectUI lobby = VsScene.Lobby();
		// Play is pressed before the second rival is online. It raises no event and only a waiting
		// toast, and it is not acted on later when the rival arrives.
		lobby.ButtonAct_Play();
		Assert.True(Engine.RunUntil(() => lobby.rivalSlotUI[1].slotState == VSRivalSlotUI.VSSlotState.Online, 300));
		Assert.Empty(Events);
		Assert.Equal(Localization.Get("waitingOtherPlayer"), Assert.Single(Toasts()));

		// Once the rivals are online, 50 coins do not cover the stake, so a notEnoughCoin dialogue
		// appears instead of VS_START.
		lobby.ButtonAct_Play();
		Assert.Empty(Events);
		Assert.Equal(Localization.Get("notEnoughCoin"), GameObject.FindObjectsOfType<Dialogue>().Single().messageText.text);
	}

	[Fact]
	public void TheNextRivalSlotUnlocksInOrderForItsCost()
	{
		Select(DCGameType.VS, 0);
		VsScene.Directory(6);
		VSSelectUI lobby = Lobby(1, 400);
		VSRivalSlotUI slot2 = lobby.rivalSlotUI[2], slot3 = lobby.rivalSlotUI[3];
		// Slot 3 stays hidden until slot 2 is unlocked.
		Assert.False(slot3.gameObject.activeSelf);

		// Only the next slot in order can be unlocked: slot 3 opens no cost dialogue.
		slot3.ButtonAct_UnlockPlayer();
		Assert.Null(Open<DialogueCost>());

		slot2.ButtonAct_UnlockPlayer();
		// Accepting the cost with 400 coins fails: the level and coins are unchanged and
		// notEnoughCoin is shown.
		Answer<DialogueCost>(0);
		Assert.Equal(1, User.VSLevel);
		Assert.Equal(400, User.Coin);
		Assert.Equal(Localization.Get("notEnoughCoin"), GameObject.FindObjectsOfType<Dialogue>().Single().messageText.text);

		User.Coin = 600;
		slot2.ButtonAct_UnlockPlayer();
		Answer<DialogueCost>(0);
		Assert.Equal(2, User.VSLevel);
		// The unlock costs 500 here (600 becomes 100) and raises the VS level to 2. The new slot
		// is Offline rather than Online, and slot 3 appears.
		Assert.Equal(100, User.Coin);
		Assert.Equal(VSRivalSlotUI.VSSlotState.Offline, slot2.slotState);
		Assert.True(slot3.gameObject.activeSelf);
	}
}

/// <summary>Job 9: the champion cup's heats, ranks, elimination, retry, points, rewards and the next track.</summary>
public class ChampTests : RaceTest
{
	/// <summary>
	/// Read from GameData on every access, so replacing currentTrackHeatData changes what later
	/// calls see.
	/// </summary>
	static TrackHeatData Heats { get { return GameData.currentTrackHeatData; } }

	/// <summary>The cup screen with a track picked: the heat panel of that track.</summary>
	static ChampSeasonSelectUI Pick(int track)
	{
		ChampSeasonSelectUI cup = VsScene.Cup();
		cup.seasonSlot[track].ButtonAct_Selected();
		Assert.True(Engine.RunUntil(() => cup.heatSelectObj.activeSelf, 100));
		return cup;
	}

	/// <summary>The player's earlier heats on the picked track, at the given time each.</summary>
	static void Played(int heats, float time)
	{
		// Writes the time into the first given number of the player's heat records and sets
		// heatCount to match, on whatever heat data is current.
		for (int i = 0; i < heats; i++) Heats.GetPlayerRecord().record[i] = time;
		Heats.heatCount = heats;
	}

	/// <summary>A heat as the FSM runs it, the race giving the time.</summary>
	static void Heat(float time)
	{
		DataClass.Instance.GameInit();
		DataClass.Instance.GameChampStart();
		// Start and end times are set so the game record equals the given time; no frames run
		// between start and goal.
		GameData.startTime = Time.time;
		GameData.endTime = Time.time + time;
		DataClass.Instance.GameChampGoal();
	}

	static ChampionCupReadyStandbyUI Standby(ChampSeasonSelectUI cup, int heat) { return cup.heatReadyStandby[heat].GetComponent<ChampionCupReadyStandbyUI>(); }

	[Fact]
	public void AHeatRacesTheFieldRanksThePlayerAndPaysTheHeatReward()
	{
		Select(DCGameType.ChampionCup, 0);
		int coin = User.Coin, exp = User.Exp;
		ChampSeasonSelectUI cup = Pick(0);
		Assert.Equal(new[] { 0, 1, 1 }, cup.seasonSlot.Select(s => Shown(s.stateTab)));
		Assert.True(cup.heatSelectObj.activeSelf);
		// Before any heat, only heat 1's start button is active.
		Assert.Equal(new[] { true, false, false, false }, Enumerable.Range(0, 4).Select(i => Standby(cup, i).startBtnObj.activeSelf));
		Standby(cup, 0).ButtonAct_Play();
		Assert.Contains("START", Events);
		cup.gameObject.SetActive(false);

		DataClass.Instance.GameInit();
		DataClass.Instance.GameChampStart();
		Assert.Equal(Localization.Get("heat").ToUpper() + " 1", Scenes.Open<ChampGameStartUI>("champGameStart").heatNumText.text);
		Ready(lobby: true);
		Run();
		Finish();

		Assert.Equal(1, Heats.heatCount);
		Assert.Equal(GameData.GetGameRecord(), Heats.GetPlayerRecord().record[0]);
		Assert.Equal(1, Heats.GetRankOfPlayer());
		Assert.Equal(coin + 100, User.Coin);
		// First place in a heat pays 100 coins and 200 exp. The result shows +100 and no score
		// block.
		Assert.Equal(exp + 200, User.Exp);
		ResultChampUI result = Scenes.Open<ResultChampUI>("resultChamp");
		Assert.Equal("+100", result.rewardCoinText.text);
		Assert.False(result.rewardScoreObj.activeSelf);

		cup.gameObject.SetActive(true);
		Assert.True(cup.heatSimpleRank[0].activeSelf);
		cup.heatSimpleRank[0].GetComponent<ChampionCupSimpleRankListUI>().ButtonAct_DetailRank();
		ChampRankDetailUI detail = Open<ChampRankDetailUI>();
		Assert.Equal(0, Shown(detail.modeTab));
		Assert.All(detail.recordUI, r => Assert.True(r.gameObject.activeSelf));
		// The detail list marks only the player's own row, here row 0 as the leader.
		Assert.True(detail.recordUI[0].playerRecordMark.activeSelf);
		Assert.False(detail.recordUI[1].playerRecordMark.activeSelf);
		Assert.True(Standby(cup, 1).startBtnObj.activeSelf);
		// The second heat starts the twenty fastest in reverse order, so the leader starts last of them.
		DataClass.Instance.GameChampStart();
		Assert.Equal(19, Heats.GetPlayerIndex());
	}

	[Fact]
	public void TheLastHeatAddsCupPointsAndClearingTheTrackUnlocksTheNext()
	{
		Select(DCGameType.ChampionCup, 1);
		// Track 1's stage limit is reset so the later check shows the next track opening at stage
		// 0.
		User.GetPlayData(DCGameMode.Bobsleigh).seasonData[1].playableStageMaxNum = 0;
		// The cup's exp is its own track's, whichever track the last single race was on.
		SeasonStatic.GetSeasonStatic(DCGameMode.Bobsleigh)[1].expPerMedal = new[] { 70, 140, 280 };
		Pick(1);
		Heats.championCupPoint = 10;
		Played(3, 30f);
		int coin = User.Coin, exp = User.Exp;

		// Three earlier heats plus this one make the fourth, last heat.
		Heat(30f);

		Assert.Equal(4, Heats.heatCount);
		Assert.Equal(1, Heats.GetRankOfPlayer());
		// Winning the last heat adds 10 cup points: 10 becomes 20.
		Assert.Equal(20, (int)Heats.championCupPoint);
		// The heat's 100 coins plus 500 for clearing the cup.
		Assert.Equal(coin + 100 + 500, User.Coin);
		// First place takes the top entry of the medal exp set above: 280.
		Assert.Equal(exp + 280, User.Exp);
		Assert.Equal(0, User.GetPlayData(DCGameMode.Bobsleigh).seasonData[2].playableStageMaxNum);
		// Clearing track 1 raises the playable track count to 2.
		Assert.Equal(2, User.GetPlayData(DCGameMode.Bobsleigh).playableSeasonMaxNum);
		Assert.Equal(1, Heats.retryLastHeatCount);
	}

	[Fact]
	public void APlayerOutsideTheTopTwentyAfterThreeHeatsCannotRunTheFourth()
	{
		Select(DCGameType.ChampionCup, 0);
		GameData.currentTrackHeatData = User.GetChampCupRecentTrackHeatData(DCGameMode.Bobsleigh);
		// Three 60-second heats leave the player outside the top twenty, so the fourth heat is
		// closed and the renew tab is shown.
		Played(3, 60f);
		ChampSeasonSelectUI cup = Pick(0);

		Assert.True(Heats.IsEliminatedPlayer());
		Assert.False(Standby(cup, 3).startBtnObj.activeSelf);
		Assert.True(Standby(cup, 3).eliminatedObj.activeSelf);
		Assert.True(cup.renewGameBtnTab.tabs[1].activeSelf);
	}

	[Fact]
	public void AHeatRetryCostsBucksOnceAndItsRunReplacesTheHeat()
	{
		Select(DCGameType.ChampionCup, 0);
		GameData.currentTrackHeatData = User.GetChampCupRecentTrackHeatData(DCGameMode.Bobsleigh);
		Played(1, 60f);
		ChampSeasonSelectUI cup = Pick(0);
		ChampionCupSimpleRankListUI firstHeat = cup.heatSimpleRank[0].GetComponent<ChampionCupSimpleRankListUI>();
		Assert.True(firstHeat.retryButton.activeSelf);
		int bucks = User.Bucks;

		firstHeat.ButtonAct_Retry();
		Answer<DialogueCost>(0);
		// A retry costs 2 bucks and resets heatCount to 0 before the heat is started again.
		Assert.Equal(bucks - 2, User.Bucks);
		Assert.Equal(0, Heats.heatCount);
		Assert.Contains("START", Events);

		Heat(30f);
		Assert.Equal(1, Heats.heatCount);
		// The 30-second retry run replaces the 60-second first record and moves the player to
		// first place.
		Assert.Equal(30f, Heats.GetPlayerRecord().record[0]);
		Assert.Equal(1, Heats.GetRankOfPlayer());

		firstHeat.ButtonAct_Retry();
		// A second retry opens no cost dialogue and spends no bucks.
		Assert.Null(Open<DialogueCost>());
		Assert.Equal(bucks - 2, User.Bucks);
	}
}
