using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Firebase.Database;

/// <summary>
/// Unity's part for the VS and champion cup screens and races (scenes are engine data and are not
/// written): the lobby objects with their inspector values, the profiles on the database, and the
/// rivals' sleds. The track and the player's sled come from RaceScene.
/// </summary>
public static class VsScene
{
	/// <summary>The opponent directory on the database: only these profiles, under server 1, as other players' games upload them.</summary>
	public static void Directory(int count)
	{
		Dictionary<string, object> update = new Dictionary<string, object> { { "/server", null }, { "/serverInfo", null } };
		for (int i = 0; i < count; i++)
			update["/server/1/rival" + i] = new Dictionary<string, object>
			{
				{ "userName", "Rival" + i },
				{ "avatarURL", "https://avatars.example/rival" + i + ".png" },
				{ "level", (long)(3 + i) },
				{ "equippedItemList", "b-Item02,l-Item01,s-Item01,p-Item01,u-Item01,h-Item02" },
				{ "flagCode", "KR" },
			};
		FirebaseDatabase.DefaultInstance.RootReference.UpdateChildrenAsync(update);
	}

	/// <summary>The VS lobby: the opponent handler, the stake panel and four rival slots, shown at once.</summary>
	public static VSSelectUI Lobby()
	{
		if (CharacterHandler.Instance == null)
		{
			CharacterHandler handler = new GameObject("CharacterHandler").AddComponent<CharacterHandler>();
			handler.vsPlayer = new[] { new CharacterData(), new CharacterData(), new CharacterData(), new CharacterData() };
		}
		GameObject go = new GameObject("vsSelect");
		go.SetActive(false);
		VSSelectUI ui = Scenes.Wire<VSSelectUI>(go);
		ui.rewardCoinControl = CoinPile(go);
		ui.rivalSlotUI = new VSRivalSlotUI[4];
		for (int i = 0; i < 4; i++)
		{
			ui.rivalSlotUI[i] = Scenes.Wire<VSRivalSlotUI>(Child(go, "rivalSlot" + i));
			ui.rivalSlotUI[i].number = i;
		}
		go.SetActive(true);
		return ui;
	}

	/// <summary>The VS race scene on a started game with the VS track and rivals selected: RaceScene's track,
	/// controller, player sled and camera, then VSControl with its four rival sleds.</summary>
	public static PathMoveControl Race(float length = 400f)
	{
		PathMoveControl sled = RaceScene.Build(length);
		Outfits();
		PrefabProvider.Instance.prefabs = PrefabProvider.Instance.prefabs.Concat(new[]
		{
			RivalSled("bobsleighControl-vs", DCItemType.Bobsleigh),
			RivalSled("lugeControl-vs", DCItemType.Luge),
			RivalSled("skeletonControl-vs", DCItemType.Skeleton),
		}).ToArray();
		GameObject go = new GameObject("VSControl");
		go.SetActive(false);
		VSControl vs = go.AddComponent<VSControl>();
		vs.vsPlayerGoalTime = new float[5];
		vs.vsPlayer = new VSPlayerManager[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject rival = Child(go, "vsPlayer" + i);
			Child(rival, "bodyAnchor");
			VSPlayerManager manager = rival.AddComponent<VSPlayerManager>();
			manager.vsPlayerID = i;
			manager.playType = VSPlayerManager.PlayType.npc;
			manager.dirTarget = new LoockAtTarget[4];
			for (int p = 0; p < 4; p++) manager.dirTarget[p] = Child(rival, "probe" + p).AddComponent<LoockAtTarget>();
			vs.vsPlayer[i] = manager;
		}
		go.SetActive(true);
		return sled;
	}

	/// <summary>The champion cup screen: three track slots and the heat panel (four ready/standby markers, four
	/// heat rank lists), shown at once on the track list.</summary>
	public static ChampSeasonSelectUI Cup()
	{
		if (TipManager.Instance == null) new GameObject("TipManager").AddComponent<TipManager>().tipEntry = new TipManager.TipEntry[0];
		GameObject go = new GameObject("champSelect");
		go.SetActive(false);
		ChampSeasonSelectUI ui = Scenes.Wire<ChampSeasonSelectUI>(go);
		ui.seasonSlot = new SeasonSelectChampSlotUI[3];
		for (int i = 0; i < 3; i++) ui.seasonSlot[i] = Scenes.Wire<SeasonSelectChampSlotUI>(Child(go, "trackSlot" + i));
		GameObject heats = ui.heatSelectObj;
		heats.SetActive(false);
		heats.AddComponent<HeatSelectUI>();
		ui.heatReadyStandby = new GameObject[4];
		ui.heatSimpleRank = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			ChampionCupReadyStandbyUI ready = Scenes.Wire<ChampionCupReadyStandbyUI>(Child(heats, "heatReady" + i));
			ready.heatNum = i;
			ui.heatReadyStandby[i] = ready.gameObject;
			ChampionCupSimpleRankListUI rank = Scenes.Wire<ChampionCupSimpleRankListUI>(Child(heats, "heatRank" + i));
			rank.heatNum = i;
			rank.recordUI = new ChampionCupRecordUI[4];
			for (int r = 0; r < 4; r++) rank.recordUI[r] = Scenes.Wire<ChampionCupRecordUI>(Child(rank.gameObject, "row" + r));
			ui.heatSimpleRank[i] = rank.gameObject;
			rank.gameObject.SetActive(false);
		}
		ui.renewGameBtnTab.tabs = new[] { Child(ui.renewGameBtnTab.gameObject, "next"), Child(ui.renewGameBtnTab.gameObject, "eliminated"), Child(ui.renewGameBtnTab.gameObject, "newGame"), Child(ui.renewGameBtnTab.gameObject, "retried") };
		ui.animTime = 0.3f;
		go.SetActive(true);
		return ui;
	}

	/// <summary>The VS result screen: five result rows, the reward block and its coin pile, shown at once.</summary>
	public static ResultVSUI Result()
	{
		GameObject go = new GameObject("resultVS");
		go.SetActive(false);
		ResultVSUI ui = Scenes.Wire<ResultVSUI>(go);
		ui.rewardCoinControl = CoinPile(go);
		ui.playerRank = new[] { Child(go, "rank").AddComponent<UnityEngine.UI.Text>() };
		ui.vsPlayers = new VSSlotInfo[5];
		for (int i = 0; i < 5; i++) ui.vsPlayers[i] = Scenes.Wire<VSSlotInfo>(Child(go, "row" + i));
		go.SetActive(true);
		return ui;
	}

	/// <summary>The VS pre-race panel: the player's row and four rival rows, shown at once.</summary>
	public static VSGameStartUI StartPanel()
	{
		GameObject go = new GameObject("vsGameStart");
		go.SetActive(false);
		VSGameStartUI ui = Scenes.Wire<VSGameStartUI>(go);
		ui.playerSlot = Scenes.Wire<VSSlotInfo>(Child(go, "player"));
		ui.vsPlayers = new VSSlotInfo[4];
		for (int i = 0; i < 4; i++) ui.vsPlayers[i] = Scenes.Wire<VSSlotInfo>(Child(go, "rival" + i));
		go.SetActive(true);
		return ui;
	}

	// A rival's sled body: the Anchor, the model anchor, the head-only view and two seats.
	static GameObject RivalSled(string name, DCItemType type)
	{
		GameObject go = Scenes.Prefab(name);
		Child(go, "Anchor");
		VSSleighManager manager = go.AddComponent<VSSleighManager>();
		manager.itemType = type;
		manager.modelAnchorObj = Child(go, "modelAnchor");
		manager.headObj = Child(go, "head");
		manager.playerPosition = new[] { Child(go, "seat0").transform, Child(go, "seat1").transform };
		return go;
	}

	/// <summary>The catalogue's playable models, as the item prefabs hold them: sleds, riders with their outfit, helmets with a flag.</summary>
	public static void Outfits()
	{
		foreach (ItemStatic item in ItemStatic.list)
		{
			if (item.playablePrefab != null) continue;
			GameObject model = Scenes.Prefab(item.itemId + "-model", typeof(Animator));
			HideMeshModel hide = model.AddComponent<HideMeshModel>();
			hide.meshs = new MeshRenderer[0];
			if (item.itemType == DCItemType.Player)
			{
				CharOutfit outfit = model.AddComponent<CharOutfit>();
				outfit.uniformRenderer = Child(model, "body").AddComponent<MeshRenderer>();
				outfit.headAttachTab = Child(model, "headAttach").AddComponent<DCTab>();
				outfit.headAttachTab.tabs = new GameObject[5];
				for (int t = 0; t < 5; t++) outfit.headAttachTab.tabs[t] = Child(outfit.headAttachTab.gameObject, "head" + t);
			}
			if (item is ItemHelmetStatic helmet)
			{
				model.AddComponent<MeshRenderer>();
				Child(model, "flag").AddComponent<MeshRenderer>();
				helmet.playableLugePrefab = helmet.playableSkeletonPrefab = model;
			}
			item.playablePrefab = model;
		}
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>A coin pile for the reward animation: one group of 50 coins.</summary>
	public static RewardCoinControl CoinPile(GameObject parent)
	{
		GameObject go = new GameObject("rewardCoin");
		go.transform.SetParent(parent.transform, false);
		GameObject group = new GameObject("coins");
		group.transform.SetParent(go.transform, false);
		for (int i = 0; i < 50; i++)
		{
			GameObject coin = new GameObject("coin");
			coin.transform.SetParent(group.transform, false);
			coin.AddComponent<RewardCoinAnim>();
		}
		RewardCoinControl control = go.AddComponent<RewardCoinControl>();
		control.coinGroup = new[] { group.transform };
		control.coinScaleCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));
		return control;
	}
}
