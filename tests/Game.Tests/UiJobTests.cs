/*
 * Drives the menu screens through their button handlers and the Escape key. It covers mode and
 * game-type selection, track and stage selection with unlocking, the stage map, the
 * not-enough-credit dialog, back and exit handling, nested pauses, boost refunds, tips, toasts and
 * dialogs. UiTest supplies helpers that build arrays of wired components or bare objects and press
 * Escape for one frame. Results are read from GameData, User, the FSM events sent (Events) and the
 * tab page each screen shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Scene pieces the UI jobs share: arrays of wired parts, the back key.</summary>
public abstract class UiTest : GameTest
{
	/// <summary>
	/// Looked up by the UIAnchor tag on each access rather than cached.
	/// </summary>
	protected static Transform UIAnchor { get { return GameObject.FindGameObjectWithTag("UIAnchor").transform; } }

	/// <summary>
	/// Builds n new objects, each named after T plus its index and carrying a T wired by
	/// Scenes.Wire, for screen fields that hold arrays of parts.
	/// </summary>
	protected static T[] Many<T>(int n) where T : Component
	{
		return Enumerable.Range(0, n).Select(i => Scenes.Wire<T>(new GameObject(typeof(T).Name + i))).ToArray();
	}

	/// <summary>
	/// Builds n bare objects named "o0", "o1" and so on, for fields that only need GameObjects.
	/// </summary>
	protected static GameObject[] Objects(int n) { return Enumerable.Range(0, n).Select(i => new GameObject("o" + i)).ToArray(); }


	/// <summary>
	/// Marks Escape as pressed and runs one frame, so handlers that read input during a frame see
	/// the key.
	/// </summary>
	protected static void Back()
	{
		Input.SetKeyDown(KeyCode.Escape);
		Engine.RunFrame();
	}
}

public class UiJobTests : UiTest
{
	// Job 4: the mode buttons and the game-type tabs.
	[Fact]
	public void ModeSelectAndTypeTabsSetTheChoiceAndDriveTheFsm()
	{
		// Mode button 1 picks Luge, records it as the last mode, points currentPlayData at the
		// Luge data and sends SELECT. Starting the type screen with "vs" picks VS on tab 1. The
		// Champion Cup tab picks tab 2 with the Luge cup heat data and sends CHAMPIONCUP, and the
		// single tab sends SINGLE.
		Scenes.StartGame();
		GameSelectUI modes = Scenes.Open<GameSelectUI>("gameSelect", s =>
		{
			s.medalAnchor = Objects(3); s.medalImage = Many<Image>(3); s.medalCountText = Many<Text>(3); s.medalTotalText = Many<Text>(3);
		});
		GameTypeSelectUI types = Scenes.Open<GameTypeSelectUI>("gameType", t => t.btnTab = new[] { Tabs(3) });

		modes.ButtonAct_GameSelect(1);
		Assert.Equal(DCGameMode.Luge, GameData.selectedGameMode);
		Assert.Equal(DCGameMode.Luge, User.lastGameMode);
		Assert.Same(User.playDataLuge, GameData.currentPlayData);
		Assert.Equal("SELECT", Events.Last());

		GameObjectProvider.Instance.StartupObject(types.gameObject, "vs");
		Assert.Equal(DCGameType.VS, GameData.selectedGameType);
		Assert.Equal(DCGameType.VS, User.lastGameType);
		Assert.Equal(1, Shown(types.btnTab[0]));

		types.ButtonAct_TabChampionCup();
		Assert.Equal(DCGameType.ChampionCup, GameData.selectedGameType);
		Assert.Equal(DCGameType.ChampionCup, User.lastGameType);
		Assert.Same(User.GetChampCupRecentTrackHeatData(DCGameMode.Luge), GameData.currentTrackHeatData);
		Assert.Equal(2, Shown(types.btnTab[0]));
		Assert.Equal("CHAMPIONCUP", Events.Last());

		types.ButtonAct_TabSingle();
		Assert.Equal(DCGameType.Single, GameData.selectedGameType);
		Assert.Equal("SINGLE", Events.Last());
	}

	/// <summary>
	/// The VS tab sends VS_TRACK, or VS_RIVAL once the static SeasonSelectUI.isStageSelectMode is
	/// set.
	/// </summary>
	[Fact]
	public void VsTabGoesToRivalsFromTheStageListAndToTracksOtherwise()
	{
		Scenes.StartGame();
		GameTypeSelectUI types = Scenes.Open<GameTypeSelectUI>("gameType");

		types.ButtonAct_TabVS();
		Assert.Equal("VS_TRACK", Events.Last());

		SeasonSelectUI.isStageSelectMode = true;
		types.ButtonAct_TabVS();
		Assert.Equal("VS_RIVAL", Events.Last());
	}

	/// <summary>
	/// Builds the season screen with three track slots, each with two state pages, and six stage
	/// slots.
	/// </summary>
	static SeasonSelectUI SeasonScreen()
	{
		return Scenes.Open<SeasonSelectUI>("seasonSelect", s =>
		{
			s.seasonSlot = Many<SeasonSelectSlotUI>(3);
			foreach (SeasonSelectSlotUI slot in s.seasonSlot) slot.stateTab.tabs = Objects(2);
			s.stageSlot = Many<StageSelectSlotUI>(6);
		});
	}

	// Job 5: a track's stages, a stage start, and a locked track unlocked for its cost.
	[Fact]
	public void TrackSelectOpensStagesAndUnlocksALockedTrackForItsCost()
	{
		// With Bobsleigh chosen, track 1 shows the open page 0 and track 2 the locked page 1.
		// Opening track 1 enters stage mode on season 0, stage 0, showing stage slots up to 4 and
		// hiding slot 5. Stage 1 is not yet playable, so only stage 0 sends START.
		Scenes.StartGame();
		DataClass.Instance.SetSelectedGameMode(DCGameMode.Bobsleigh);
		GameControl.Instance.FlagGameModeSelected(true);
		SeasonSelectUI screen = SeasonScreen();
		SeasonSelectSlotUI track1 = screen.seasonSlot[0], track2 = screen.seasonSlot[1];
		Assert.Equal(0, Shown(track1.stateTab));
		Assert.Equal(1, Shown(track2.stateTab));

		track1.ButtonAct_Selected();
		Assert.True(SeasonSelectUI.isStageSelectMode);
		Assert.Equal(0, GameData.selectedSeasonNum);
		Assert.Equal(0, GameData.selectedStageNum);
		Assert.True(screen.stageSlot[4].gameObject.activeSelf);
		Assert.False(screen.stageSlot[5].gameObject.activeSelf);

		screen.stageSlot[1].ButtonAct_Select();
		Assert.DoesNotContain("START", Events);
		screen.stageSlot[0].ButtonAct_Select();
		Assert.Equal("START", Events.Last());

		screen.BackEvent();
		Assert.False(SeasonSelectUI.isStageSelectMode);

		// Locked track 2 asks 1000 coins. With 500 it is refused and playableStageMaxNum stays -1.
		// With 1500 it unlocks, leaving 500 coins, stage 0 playable, playableSeasonMaxNum 1 and
		// page 0 shown.
		User.Coin = 500;
		track2.ButtonAct_Selected();
		DialogueCost ask = Open<DialogueCost>();
		Assert.Equal("1000", ask.costControl.amountText.text);
		Answer<DialogueCost>(0);
		Assert.Equal(Localization.Get("notEnoughCoin"), Open<Dialogue>().messageText.text);
		Assert.Equal(-1, User.playDataBobsleigh.seasonData[1].playableStageMaxNum);
		Assert.Equal(500, User.Coin);

		User.Coin = 1500;
		track2.ButtonAct_Selected();
		Open<DialogueCost>().ButtonActSelect(0);
		Assert.Equal(0, User.playDataBobsleigh.seasonData[1].playableStageMaxNum);
		Assert.Equal(1, User.playDataBobsleigh.playableSeasonMaxNum);
		Assert.Equal(500, User.Coin);
		Assert.Equal(string.Format(Localization.Get("itemUnlock"), Localization.Get("track")), Open<SimpleDlgUI>().msgText.text);
		Assert.Equal(0, Shown(track2.stateTab));
	}

	/// <summary>
	/// Raising the playable stage to 3 lets stage slot 3 send BONUS_START and select stage 3.
	/// Tapping the open track again leaves stage mode, so BackEvent then sends BACK.
	/// </summary>
	[Fact]
	public void BonusStagesStartTheBonusGameAndTheTrackTappedAgainGoesBack()
	{
		Scenes.StartGame();
		DataClass.Instance.SetSelectedGameMode(DCGameMode.Bobsleigh);
		SeasonSelectUI screen = SeasonScreen();
		screen.seasonSlot[0].ButtonAct_Selected();

		User.playDataBobsleigh.seasonData[0].playableStageMaxNum = 3;
		screen.SelectStageSlot(screen.stageSlot[3]);
		Assert.Equal("BONUS_START", Events.Last());
		Assert.Equal(3, GameData.selectedStageNum);

		// Tapping the track again while its stages show goes back to the tracks.
		screen.seasonSlot[0].ButtonAct_Selected();
		Assert.False(SeasonSelectUI.isStageSelectMode);
		screen.BackEvent();
		Assert.Equal("BACK", Events.Last());
	}

	/// <summary>
	/// The map is built under a 1280×720 canvas tagged UICanvas, and its stage slots are the
	/// StageSlotUI children that are not season slots. Stage 1 is not playable and sends nothing;
	/// stage 0 sends START and resets selectedStageNum from 4 to 0.
	/// </summary>
	[Fact]
	public void StageMapStartsOnlyPlayableStages()
	{
		Scenes.StartGame();
		DataClass.Instance.SetSelectedGameMode(DCGameMode.Bobsleigh);
		GameObject canvas = new GameObject("canvas", typeof(RectTransform));
		canvas.tag = "UICanvas";
		((RectTransform)canvas.transform).sizeDelta = new Vector2(1280, 720);
		StageSelectUI map = Scenes.Open<StageSelectUI>("stageMap", m =>
		{
			m.contentsAnchor = (RectTransform)new GameObject("contents", typeof(RectTransform)).transform;
			m.seasonSlotPrafab = Scenes.Prefab<StageSlotSeasonUI>("seasonSlot");
			m.stageSlotPrefab = Scenes.Prefab<StageSlotUI>("stageSlot");
			m.modeSprite = new Sprite[3];
			m.nextSeasonSlotDist = new Vector3(200, 0, 0);
			m.seasonSlotNextDist = new Vector3(150, 0, 0);
			m.stageStepDist1 = m.stageStepDist2 = m.stageStepDist3 = new Vector3(100, 20, 0);
		});

		List<StageSlotUI> slots = map.contentsAnchor.GetComponentsInChildren<StageSlotUI>().Where(s => !(s is StageSlotSeasonUI)).ToList();
		slots.Single(s => s.seasonNum == 0 && s.stageNum == 1).ButtonAct_Select();
		Assert.Empty(Events);

		GameData.selectedStageNum = 4;
		slots.Single(s => s.seasonNum == 0 && s.stageNum == 0).ButtonAct_Select();
		Assert.Equal("START", Events.Last());
		Assert.Equal(0, GameData.selectedStageNum);
	}

	// The not-enough-credit dialog leads to the credit shop for the missing currency.
	[Fact]
	public void NotEnoughCreditOffersTheShopForTheMissingCurrency()
	{
		// A 10-bucks shortfall opens a not-enough-bucks dialog, and choice 0 reaches the callback
		// and opens the credit shop on tab 1. For coins, choice 1 keeps the shop closed and choice
		// 0 opens it on tab 0.
		Scenes.StartGame();
		CreditShopUI creditShop = GameObjectProvider.Instance.GetObject("creditShop").GetComponent<CreditShopUI>();
		List<int> chosen = new List<int>();

		NotEnoughCredit.PopNotEnoughDig(new DCCost(DCCostType.bucks, 10), chosen.Add);
		Dialogue dlg = Open<Dialogue>();
		Assert.Equal(Localization.Get("notEnoughBucks"), dlg.messageText.text);
		dlg.ButtonActSelect(0);
		Assert.Equal(new[] { 0 }, chosen);
		Assert.True(creditShop.gameObject.activeSelf);
		Assert.Equal(1, Shown(creditShop.shopTab));

		creditShop.gameObject.SetActive(false);
		// The first dialog must be gone before the next one pops, or Open<Dialogue> could find the
		// old one.
		Assert.True(Engine.RunUntil(() => Open<Dialogue>() == null, 100));
		NotEnoughCredit.PopNotEnoughDig(DCCostType.coin);
		Answer<Dialogue>(1);
		Assert.False(creditShop.gameObject.activeSelf);
		NotEnoughCredit.PopNotEnoughDig(DCCostType.coin);
		Open<Dialogue>().ButtonActSelect(0);
		Assert.Equal(0, Shown(creditShop.shopTab));
	}

	// A push gauge that wakes before the game's data exists (its OnEnable waits for it) wakes without a script error.
	[Fact]
	public void PushGaugeWakesBeforeTheDataWithoutAnError()
	{
		// Opening the push gauge before the data exists must record no exception.
		Scenes.Open<StartHotPushUI>("hotPush");
		Assert.Empty(Engine.Exceptions);
	}

	// Job 16: Escape on the base screen offers the exit dialog; "no" keeps the app, "yes" saves and quits.
	[Fact]
	public void BackOnTheBaseScreenOffersExitAndChoiceZeroQuits()
	{
		// The first Escape opens the exit dialog, and a second closes it without the transition or
		// a quit request. Escape followed by PopAppExitDialogue still leaves one dialog. Its
		// choice 0 shows the transition at once but requests the quit only some frames later.
		Scenes.StartGame();
		GameObject transition = GameObjectProvider.Instance.GetObject("transition");

		Back();
		DlgButtonUI exit = Open<DlgButtonUI>();
		Assert.NotNull(exit);
		Back();
		Assert.True(Engine.RunUntil(() => exit == null, 100));
		Assert.False(transition.activeSelf);
		Assert.False(Application.quitRequested);

		Back();
		GameControl.Instance.PopAppExitDialogue();
		Assert.Single(UnityEngine.Object.FindObjectsOfType<DlgButtonUI>());
		Open<DlgButtonUI>().ButtonActSelect(0);
		Assert.True(transition.activeSelf);
		Assert.False(Application.quitRequested);
		Assert.True(Engine.RunUntil(() => Application.quitRequested, 100));
	}

	/// <summary>
	/// The scene holds a hidden pause screen, a backable window and a pause button under UIAnchor,
	/// plus a popup tagged UIOverlap under the UIAnchorOver object. Escape answers the popup with 1
	/// first, without pausing, and then toggles the pause screen on and off. With the pause button
	/// hidden it sends BACK, and in the "vrPlay" state it sends EXITGAME.
	/// </summary>
	[Fact]
	public void BackClosesTheTopWindowFirstAndTogglesPause()
	{
		Scenes.StartGame();
		GameObject pause = new GameObject("inGamePause");
		pause.SetActive(false);
		Scenes.AddObjects(pause);
		GameObject backable = new GameObject("backable");
		backable.tag = "UIBackable";
		backable.transform.SetParent(UIAnchor, false);
		GameObject pauseBtn = new GameObject("pauseBtn");
		pauseBtn.tag = "UIDontBack";
		pauseBtn.AddComponent<PauseBtnUI>();
		pauseBtn.transform.SetParent(UIAnchor, false);
		GameObject over = new GameObject("over");
		over.tag = "UIAnchorOver";
		Dialogue popup = Scenes.Open<Dialogue>("popup", d => Scenes.InBox(d.autoText));
		popup.tag = "UIOverlap";
		popup.transform.SetParent(over.transform, false);
		List<int> chosen = new List<int>();
		popup.Init("", null, "msg", "YES", "NO", chosen.Add);

		Back();
		Assert.Equal(new[] { 1 }, chosen);
		Assert.False(pause.activeSelf);
		Assert.True(Engine.RunUntil(() => popup == null, 100));

		Back();
		Assert.True(pause.activeSelf);
		Back();
		Assert.False(pause.activeSelf);

		pauseBtn.SetActive(false);
		Back();
		Assert.Equal("BACK", Events.Last());

		GameControl.Instance.fsm.ActiveStateName = "vrPlay";
		Back();
		Assert.Equal("EXITGAME", Events.Last());
	}

	/// <summary>
	/// Pauses nest: after two pauses, two resumes are needed before 0.5 comes back. A resume with
	/// no pause open does not count against the next pause. When time was already 0 at the pause,
	/// the resume restores 1 rather than 0.
	/// </summary>
	[Fact]
	public void NestedPausesRestoreTheScaleOnlyAtTheLastResume()
	{
		Time.timeScale = 0.5f;
		GameControl.PauseGame();
		GameControl.PauseGame();
		GameControl.ResumeGame();
		Assert.Equal(0f, Time.timeScale);
		GameControl.ResumeGame();
		Assert.Equal(0.5f, Time.timeScale);

		// An extra resume does not weaken the next pause.
		GameControl.ResumeGame();
		GameControl.PauseGame();
		Assert.Equal(0f, Time.timeScale);
		GameControl.ResumeGame();
		Assert.Equal(0.5f, Time.timeScale);

		// Paused while time was already frozen, the resume brings normal speed back.
		Time.timeScale = 0f;
		GameControl.PauseGame();
		GameControl.ResumeGame();
		Assert.Equal(1f, Time.timeScale);
	}

	// Leaving a race from the pause menu before the start gives the boosts back.
	[Fact]
	public void ExitFromPauseBeforeTheStartRefundsBoosts()
	{
		// With the sub FSM in "start", leaving refunds the speed boost's two levels as 300 coins,
		// resets the level to 0 and sends EXITGAME. In "run" nothing is refunded and the level
		// stays 2.
		Scenes.StartGame();
		User.Coin = 0;
		GameControl.Instance.fsm.ActiveStateName = "singlePlay";
		GameObject sub = new GameObject("SubGameControl");
		PlayMakerFSM subFsm = sub.AddComponent<PlayMakerFSM>();
		sub.AddComponent<SubGameControl>().fsm = subFsm;
		subFsm.ActiveStateName = "start";
		InGamePauseUI pauseUI = new GameObject("inGamePause").AddComponent<InGamePauseUI>();

		GameData.SetBoostLevel("speed", 2);
		pauseUI.ButtonAct_ExitGame();
		Assert.Equal(300, User.Coin);
		Assert.Equal(0, GameData.GetBoostLevel("speed"));
		Assert.Equal("EXITGAME", Events.Last());

		GameData.SetBoostLevel("speed", 2);
		subFsm.ActiveStateName = "run";
		pauseUI.ButtonAct_ExitGame();
		Assert.Equal(300, User.Coin);
		Assert.Equal(2, GameData.GetBoostLevel("speed"));
	}

	// Job 17: a tip pops once with its screen, after its prerequisite, and goes with it.
	[Fact]
	public void TipsPopOnceAfterTheirPrerequisiteAndCloseWithTheirScreen()
	{
		// champStartOrder depends on autoPush, so asking for it first returns null. Opening the
		// autoPush screen pops its tip under UIAnchor, hiding the screen destroys the tip after a
		// frame, and reopening does not pop it again. The follow-up tip is held back in "vrGame"
		// and given in "menu". RemoveTip destroys it after a frame and sets its user flag to 1.
		Scenes.StartGame();
		TipManager tips = Make<TipManager>("tips");
		tips.tipEntry = new[]
		{
			new TipManager.TipEntry { id = "autoPush", tipPrefab = Scenes.Prefab("tipAutoPush") },
			new TipManager.TipEntry { id = "champStartOrder", prevTipId = "autoPush", tipPrefab = Scenes.Prefab("tipOrder") },
		};

		Assert.Null(tips.CheckTip("champStartOrder"));

		TipPopWithUI screen = Scenes.Open<TipPopWithUI>("autoPushUI", t => t.tipId = "autoPush");
		GameObject tip = GameObject.Find("tipAutoPush(Clone)");
		Assert.Same(UIAnchor, tip.transform.parent);
		screen.gameObject.SetActive(false);
		Engine.RunFrame();
		// Unity's overloaded equality makes a destroyed object compare equal to null.
		Assert.True(tip == null);
		screen.gameObject.SetActive(true);
		Assert.Null(GameObject.Find("tipAutoPush(Clone)"));

		GameControl.Instance.fsm.ActiveStateName = "vrGame";
		Assert.Null(tips.CheckTip("champStartOrder"));
		GameControl.Instance.fsm.ActiveStateName = "menu";
		GameObject order = tips.CheckTip("champStartOrder");
		Assert.NotNull(order);
		GameControl.Instance.RemoveTip("champStartOrder");
		Engine.RunFrame();
		Assert.True(order == null);
		Assert.Equal(1, User.GetFlag("champStartOrder"));
	}

	/// <summary>
	/// Returns the text of the newest toast, the last child of the display anchor, from whichever
	/// of the two message components it carries. Returns null when nothing is shown.
	/// </summary>
	static string ShownToast(ToasterMessage toaster)
	{
		if (toaster.displayAnchor.childCount == 0) return null;
		Transform t = toaster.displayAnchor.GetChild(toaster.displayAnchor.childCount - 1);
		MsgSimpleText simple = t.GetComponent<MsgSimpleText>();
		return simple != null ? simple.msgText.text : t.GetComponent<SimpleToastMessage>().msgText.text;
	}

	// Toasts wait for the start-up, keep at most two queued, show each for a second, then clear.
	[Fact]
	public void ToastsQueueAtMostTwoAndShowInTurn()
	{
		// "one" appears only after start-up. Of "two", "three" and "-4" queued at once, "two"
		// never shows, so after any "one" still up the sequence is "three" then "-4", and the
		// display clears within 300 frames. A delayed toast appears within 100 frames and clears
		// like the others.
		Scenes.StartGame();
		ToasterMessage toaster = ToasterMessage.Instance;
		GameObject minus = Scenes.Prefab<SimpleToastMessage>("autoRemoveMsgText");

		toaster.SetSimpleMessage("one");
		Assert.Null(ShownToast(toaster));
		Assert.True(Engine.RunUntil(() => ShownToast(toaster) == "one", 100));

		toaster.SetSimpleMessage("two");
		toaster.SetSimpleMessage("three");
		toaster.SetPrefabMessage(minus, "-4", "failed");
		List<string> seen = new List<string>();
		for (int i = 0; i < 150; i++)
		{
			Engine.RunFrame();
			string shown = ShownToast(toaster);
			// Only changes of the shown text are recorded, so one toast held over many frames
			// counts once.
			if (shown != null && (seen.Count == 0 || seen.Last() != shown)) seen.Add(shown);
		}
		Assert.Equal(new[] { "three", "-4" }, seen.Skip(seen[0] == "one" ? 1 : 0));
		Assert.True(Engine.RunUntil(() => ShownToast(toaster) == null, 300));

		// A delayed toast waits its time, then shows and goes like the others.
		toaster.SetSimpleMessage("later", 0.5f, true);
		Assert.True(Engine.RunUntil(() => ShownToast(toaster) == "later", 100));
		Assert.True(Engine.RunUntil(() => ShownToast(toaster) == null, 300));
	}

	// Dialogs: the handler gets the choice once, an auto-closing dialog answers "no" after 5 s, a simple dialog shows its text.
	[Fact]
	public void DialogsReportOneChoiceAndClose()
	{
		// A dialog with empty "no" text hides its no button, reports only the first choice (0) and
		// then closes. An auto-closing dialog is still unanswered after 240 frames, then answers 1
		// and closes. A simple dialog shows its text, stays active right after QuitObject and
		// hides shortly after. StartupObject with new text reuses the same dialog.
		Scenes.StartGame();
		List<int> chosen = new List<int>();

		Dialogue dlg = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchor").GetComponent<Dialogue>();
		dlg.Init("", null, "sure?", "YES", "", chosen.Add);
		Assert.True(dlg.yesBtn.activeSelf);
		Assert.False(dlg.noBtn.activeSelf);
		dlg.ButtonActSelect(0);
		dlg.ButtonActSelect(1);
		Assert.True(Engine.RunUntil(() => dlg == null, 100));
		Assert.Equal(new[] { 0 }, chosen);

		Dialogue auto = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchor").GetComponent<Dialogue>();
		auto.Init("", null, "later", "YES", "NO", chosen.Add, true);
		Engine.RunFrames(240);
		Assert.Equal(new[] { 0 }, chosen);
		Assert.True(Engine.RunUntil(() => auto == null, 100));
		Assert.Equal(new[] { 0, 1 }, chosen);

		SimpleDlgUI simple = PrefabProvider.Instance.InstancePrefab("simpleDlg", "hello", "UIAnchor").GetComponent<SimpleDlgUI>();
		Assert.Equal("hello", simple.msgText.text);
		GameObjectProvider.Instance.QuitObject(simple.gameObject);
		Assert.True(simple.gameObject.activeSelf);
		Assert.True(Engine.RunUntil(() => !simple.gameObject.activeSelf, 100));
		GameObjectProvider.Instance.StartupObject(simple.gameObject, "again");
		Assert.Equal("again", simple.msgText.text);
	}
}
