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
	/// <summary>The opponent directory on the database: server 1 named the newest in serverInfo, and only these profiles under it, as other players' games upload them.</summary>
	public static void Directory(int count)
	{
		Dictionary<string, object> update = new Dictionary<string, object> { { "/serverInfo/number", 1 } };
		for (int i = 0; i < count; i++)
			update["/server/1/rival" + i] = new Dictionary<string, object>
			{
				{ "userName", "Rival" + i },
				{ "avatarURL", "https://avatars.example/rival" + i + ".png" },
				{ "level", 3 + i },
				{ "equippedItemList", "b-Item02,l-Item01,s-Item01,p-Item01,u-Item01,h-Item02" },
				{ "flagCode", "kr" },
			};
		FirebaseDatabase.DefaultInstance.RootReference.UpdateChildrenAsync(update);
	}

	/// <summary>The VS lobby: the opponent handler, the coin bar, the stake panel and four rival slots, shown at once.</summary>
	public static VSSelectUI Lobby()
	{
		if (CharacterHandler.Instance == null)
		{
			CharacterHandler handler = new GameObject("CharacterHandler").AddComponent<CharacterHandler>();
			handler.vsPlayer = new[] { new CharacterData(), new CharacterData(), new CharacterData(), new CharacterData() };
		}
		if (Object.FindObjectOfType<CreditUI>() == null) Scenes.Open<CreditUI>("credit", c => c.isVsEffectMode = true);
		return Scenes.Open<VSSelectUI>("vsSelect", ui =>
		{
			ui.rewardCoinControl = CoinPile(ui.gameObject);
			ui.rivalSlotUI = new VSRivalSlotUI[4];
			for (int i = 0; i < 4; i++)
			{
				ui.rivalSlotUI[i] = Scenes.Wire<VSRivalSlotUI>(Scenes.Child(ui.gameObject, "rivalSlot" + i));
				ui.rivalSlotUI[i].number = i;
			}
		});
	}

	/// <summary>The VS race scene on a started game with the VS track and rivals selected: RaceScene's track,
	/// controller, player sled and camera, then VSControl with its four rival sleds.</summary>
	public static PathMoveControl Race(float length = 400f)
	{
		PathMoveControl sled = RaceScene.Build(length);
		Outfits();
		Scenes.AddPrefabs(RivalSled("bobsleighControl-vs", DCItemType.Bobsleigh), RivalSled("lugeControl-vs", DCItemType.Luge), RivalSled("skeletonControl-vs", DCItemType.Skeleton));
		GameObject go = Scenes.Hidden("VSControl");
		VSControl vs = go.AddComponent<VSControl>();
		vs.vsPlayerGoalTime = new float[5];
		vs.vsPlayer = new VSPlayerManager[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject rival = Scenes.Child(go, "vsPlayer" + i);
			Scenes.Child(rival, "bodyAnchor");
			VSPlayerManager manager = rival.AddComponent<VSPlayerManager>();
			manager.vsPlayerID = i;
			manager.playType = VSPlayerManager.PlayType.npc;
			manager.dirTarget = new LoockAtTarget[4];
			for (int p = 0; p < 4; p++) manager.dirTarget[p] = Scenes.Child(rival, "probe" + p).AddComponent<LoockAtTarget>();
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
		if (PrefabProvider.Instance.GetPrefabObject("champRankDetail") == null) Scenes.AddPrefabs(RankDetail());
		return Scenes.Open<ChampSeasonSelectUI>("champSelect", ui =>
		{
			ui.seasonSlot = Enumerable.Range(0, 3).Select(i => Scenes.Wire<SeasonSelectChampSlotUI>(Scenes.Child(ui.gameObject, "trackSlot" + i))).ToArray();
			foreach (SeasonSelectChampSlotUI slot in ui.seasonSlot)
				Scenes.Pages(slot.stateTab, "open", "locked");
			GameObject heats = ui.heatSelectObj;
			heats.SetActive(false);
			heats.AddComponent<HeatSelectUI>();
			ui.heatReadyStandby = new GameObject[4];
			ui.heatSimpleRank = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				ChampionCupReadyStandbyUI ready = Scenes.Wire<ChampionCupReadyStandbyUI>(Scenes.Child(heats, "heatReady" + i));
				ready.heatNum = i;
				ui.heatReadyStandby[i] = ready.gameObject;
				ChampionCupSimpleRankListUI rank = Scenes.Wire<ChampionCupSimpleRankListUI>(Scenes.Child(heats, "heatRank" + i));
				rank.heatNum = i;
				rank.recordUI = new ChampionCupRecordUI[4];
				for (int r = 0; r < 4; r++) rank.recordUI[r] = Scenes.Wire<ChampionCupRecordUI>(Scenes.Child(rank.gameObject, "row" + r));
				ui.heatSimpleRank[i] = rank.gameObject;
				rank.gameObject.SetActive(false);
			}
			Scenes.Pages(ui.renewGameBtnTab, "next", "eliminated", "newGame", "retried");
			ui.animTime = 0.3f;
		});
	}

	// A heat's full ranking: the mode marks and a row for each of the thirty racers.
	static GameObject RankDetail()
	{
		GameObject go = Scenes.Prefab<ChampRankDetailUI>("champRankDetail");
		ChampRankDetailUI detail = go.GetComponent<ChampRankDetailUI>();
		Scenes.Pages(detail.modeTab, "bobsleigh", "luge", "skeleton");
		detail.recordUI = Enumerable.Range(0, 30).Select(i => Scenes.Wire<ChampionCupRecordUI>(Scenes.Child(go, "row" + i))).ToArray();
		return go;
	}

	/// <summary>The VS result screen: five result rows, the reward block and its coin pile, shown at once.</summary>
	public static ResultVSUI Result()
	{
		return Scenes.Open<ResultVSUI>("resultVS", ui =>
		{
			ui.rewardCoinControl = CoinPile(ui.gameObject);
			ui.playerRank = new[] { Scenes.Child(ui.gameObject, "rank").AddComponent<UnityEngine.UI.Text>() };
			ui.vsPlayers = Rows(ui.gameObject, "row", 5);
		});
	}

	/// <summary>The VS pre-race panel: the player's row and four rival rows, shown at once.</summary>
	public static VSGameStartUI StartPanel()
	{
		return Scenes.Open<VSGameStartUI>("vsGameStart", ui =>
		{
			ui.playerSlot = Scenes.Wire<VSSlotInfo>(Scenes.Child(ui.gameObject, "player"));
			ui.vsPlayers = Rows(ui.gameObject, "rival", 4);
		});
	}

	static VSSlotInfo[] Rows(GameObject parent, string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => Scenes.Wire<VSSlotInfo>(Scenes.Child(parent, name + i))).ToArray();
	}

	// A rival's sled body: the Anchor, the model anchor, the head-only view and two seats.
	static GameObject RivalSled(string name, DCItemType type)
	{
		GameObject go = Scenes.Prefab(name);
		Scenes.Child(go, "Anchor");
		VSSleighManager manager = go.AddComponent<VSSleighManager>();
		manager.itemType = type;
		manager.modelAnchorObj = Scenes.Child(go, "modelAnchor");
		manager.headObj = Scenes.Child(go, "head");
		manager.playerPosition = new[] { Scenes.Child(go, "seat0").transform, Scenes.Child(go, "seat1").transform };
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
				outfit.uniformRenderer = Scenes.Child(model, "body").AddComponent<MeshRenderer>();
				outfit.headAttachTab = Scenes.Child(model, "headAttach").AddComponent<DCTab>();
				Scenes.Pages(outfit.headAttachTab, "head0", "head1", "head2", "head3", "head4");
			}
			if (item is ItemHelmetStatic helmet)
			{
				model.AddComponent<MeshRenderer>();
				Scenes.Child(model, "flag").AddComponent<MeshRenderer>();
				helmet.playableLugePrefab = helmet.playableSkeletonPrefab = model;
			}
			item.playablePrefab = model;
		}
	}

	/// <summary>A coin pile for the reward animation: one group of 50 coins.</summary>
	public static RewardCoinControl CoinPile(GameObject parent)
	{
		GameObject go = Scenes.Child(parent, "rewardCoin");
		GameObject group = Scenes.Child(go, "coins");
		for (int i = 0; i < 50; i++) Scenes.Child(group, "coin").AddComponent<RewardCoinAnim>();
		RewardCoinControl control = go.AddComponent<RewardCoinControl>();
		control.coinGroup = new[] { group.transform };
		control.coinScaleCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));
		return control;
	}
}
