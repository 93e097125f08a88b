using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Unity's part, played by the host: the scene objects with the inspector values they need (scenes
/// and prefabs are engine data and are not written). Used by the start and by the tests.
/// </summary>
public static class Scenes
{
	/// <summary>Quits and starts the app again: a fresh engine, the game's static state as at launch, and the
	/// platform signed out, as a new process finds it (its scores and saved games stay).</summary>
	public static void Restart()
	{
		Engine.Reset();
		GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
		foreach (Type type in typeof(DataClass).Assembly.GetTypes())
		{
			if (type.IsGenericTypeDefinition) continue;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (type.TypeInitializer != null) RerunTypeInitializer(type);
		}
	}

	/// <summary>Runs the type's static initializer again (reflection's Invoke runs it only the first time).</summary>
	static void RerunTypeInitializer(Type type)
	{
		System.Reflection.Emit.DynamicMethod rerun = new System.Reflection.Emit.DynamicMethod("rerun", typeof(void), Type.EmptyTypes, type.Module, true);
		System.Reflection.Emit.ILGenerator il = rerun.GetILGenerator();
		il.Emit(System.Reflection.Emit.OpCodes.Call, type.TypeInitializer);
		il.Emit(System.Reflection.Emit.OpCodes.Ret);
		rerun.Invoke(null, null);
	}

	/// <summary>Adds T to the object and gives each empty inspector reference to an engine or DC* UI component an object of its own.</summary>
	public static T Wire<T>(GameObject go) where T : Component { return (T)Wire(go.AddComponent(typeof(T)), 0); }

	static Component Wire(Component c, int depth)
	{
		for (Type t = c.GetType(); t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!(f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) || f.IsNotSerialized) continue;
				object value = f.GetValue(c);
				if (value != null && !(value is UnityEngine.Object && (UnityEngine.Object)value == null)) continue;
				Type ft = f.FieldType;
				GameObject child = null;
				if (ft == typeof(RectTransform)) child = new GameObject(f.Name, typeof(RectTransform));
				else if (ft == typeof(GameObject) || Wirable(ft)) child = new GameObject(f.Name);
				if (child == null) continue;
				child.transform.SetParent(c.transform, false);
				if (ft == typeof(GameObject)) f.SetValue(c, child);
				else if (typeof(Transform).IsAssignableFrom(ft)) f.SetValue(c, child.transform);
				else f.SetValue(c, depth < 2 && ft.Assembly != typeof(Component).Assembly ? Wire(child.AddComponent(ft), depth + 1) : child.AddComponent(ft));
			}
		return c;
	}

	static bool Wirable(Type t)
	{
		if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract) return false;
		return t.Assembly == typeof(Component).Assembly ? t.Namespace != null && t.Namespace.StartsWith("UnityEngine") : t.Name.StartsWith("DC");
	}

	static Transform prefabShelf;

	/// <summary>A prefab: an object kept on an inactive shelf, so it wakes only in its copies.</summary>
	public static GameObject Prefab<T>(string name) where T : Component { return Prefab(name, typeof(T)); }
	public static GameObject Prefab(string name, params Type[] components)
	{
		if (prefabShelf == null)
		{
			prefabShelf = new GameObject("prefabs").transform;
			prefabShelf.gameObject.SetActive(false);
			UnityEngine.Object.DontDestroyOnLoad(prefabShelf.gameObject);
		}
		GameObject go = Child(prefabShelf.gameObject, name);
		foreach (Type type in components) Wire(go.AddComponent(type), 0);
		return go;
	}

	/// <summary>Moves a wired object into a box of its own, as a dialog's countdown sits in the panel it hides.</summary>
	public static T InBox<T>(T part) where T : Component
	{
		GameObject box = new GameObject(part.name + "Box");
		box.transform.SetParent(part.transform.parent, false);
		part.transform.SetParent(box.transform, false);
		return part;
	}

	static DCCost Cost(DCCostType type, int amount) { return new DCCost(type, amount); }

	/// <summary>The first scene: the start flag, the managers, the catalogues, the UI anchor, the dialog prefabs and the named menu objects.</summary>
	public static void FirstScene()
	{
		prefabShelf = null;
		new GameObject("StartFlag").AddComponent<StartFlag>();

		GameObject managers = new GameObject("GameControl");
		managers.AddComponent<PlayMakerFSM>();
		GameControl control = managers.AddComponent<GameControl>();
		control.fsm = managers.GetComponent<PlayMakerFSM>();
		UnityEngine.Object.DontDestroyOnLoad(managers);

		AppData app = new GameObject("AppData").AddComponent<AppData>();
		app.localData = new[] { new LocalData { localCode = "en" }, new LocalData { localCode = "ko" } };
		app.vsRivalUnlockCost = new[] { Cost(DCCostType.free, 0), Cost(DCCostType.coin, 500), Cost(DCCostType.coin, 1000), Cost(DCCostType.bucks, 10) };
		app.vsReward = new[] { Cost(DCCostType.coin, 100), Cost(DCCostType.coin, 300), Cost(DCCostType.coin, 500), Cost(DCCostType.coin, 1000), Cost(DCCostType.coin, 1500), Cost(DCCostType.coin, 2000), Cost(DCCostType.coin, 3000) };
		app.footstepCorrectDist = new[] { 0f, 1f };
		app.footstepCorrectScale = new[] { 1f, 1f };
		app.startPushMaxSpeed = 10f;
		app.startPushAutoMaxSpeed = 8f;
		app.autoPushCost = Cost(DCCostType.bucks, 1);
		app.championCupWinPoint = new[] { 10, 8, 6, 5, 4, 3, 2, 1 };
		app.championCupHeatRetryCost = new[] { Cost(DCCostType.bucks, 2), Cost(DCCostType.bucks, 4), Cost(DCCostType.bucks, 6), Cost(DCCostType.bucks, 8) };
		app.championCupNormalHeatReward = new[] { Cost(DCCostType.coin, 100), Cost(DCCostType.coin, 50), Cost(DCCostType.coin, 20) };
		app.championCupLastHeatReward = new[] { Cost(DCCostType.coin, 500), Cost(DCCostType.coin, 300), Cost(DCCostType.coin, 200), Cost(DCCostType.coin, 100), Cost(DCCostType.coin, 50) };
		app.trackCullDisatance = 300f;
		app.bgCullDistance = 1000f;
		app.bonusCoinMultiplier = new[] { 1f, 1.5f, 2f };
		app.bonusGameFinishReward = 100;

		new GameObject("SettingData").AddComponent<SettingData>();
		new GameObject("DataClass").AddComponent<DataClass>();
		new GameObject("GameServiceManager").AddComponent<GameServiceManager>();
		new GameObject("FirebaseDBManager").AddComponent<FirebaseDBManager>();
		PurchaseHandler purchase = new GameObject("PurchaseHandler").AddComponent<PurchaseHandler>();
		purchase.price = new string[6];

		Catalogues();

		GameObject dlg = Prefab<Dialogue>("dlg");
		InBox(dlg.GetComponent<Dialogue>().autoText);
		GameObject dlgCost = Prefab<DialogueCost>("dlgCost");
		InBox(dlgCost.GetComponent<DialogueCost>().autoText);
		GameObject ui = new GameObject("UIAnchor", typeof(RectTransform));
		ui.tag = "UIAnchor";
		new GameObject("SpriteProvider").AddComponent<SpriteProvider>();
		Wire<ToasterMessage>(new GameObject("toaster")).simpleMsgObj = Prefab<MsgSimpleText>("simpleMsg");
		GameObject exit = Prefab<DlgButtonUI>("pause");
		exit.tag = "UIInstance";
		ui.AddComponent<PrefabProvider>().prefabs = new[]
		{
			Prefab<BucksRewardDlg>("bucksRewardDlg"),
			AttendanceDlg(),
			dlg,
			dlgCost,
			Prefab<SimpleDlgUI>("unlockVSDlg"),
			Prefab<SimpleDlgUI>("simpleDlg"),
			exit,
			Prefab<SimpleDlgUI>("purchaseDlg"),
			Prefab<BumperUpgradeDlg>("dlg-upgrade"),
			Prefab<SimpleToastMessage>("autoPlusMsgText"),
			Prefab<SimpleToastMessage>("autoRemoveMsgText"),
			Prefab<NativeAdManager>("adPage"),
		};
		new GameObject("GameObjectProvider").AddComponent<GameObjectProvider>().objects = new[] { Hidden("transition"), Hidden("cover-trans"), CreditShop(), Hidden("autoPushActive", typeof(AutoPushActiveUI)) };
	}

	// The attendance dialog shows its own texts: the localized message and the five bucks it pays.
	static GameObject AttendanceDlg()
	{
		GameObject go = Prefab<BucksRewardDlg>("attendanceRewardDlg");
		BucksRewardDlg dlg = go.GetComponent<BucksRewardDlg>();
		dlg.msgText.gameObject.AddComponent<DCLocalizeOnAppStart>().key = "attendanceReward";
		dlg.bonusText.text = "<size=72>x </size>5";
		return go;
	}

	// The credit shop: its coin and bucks pages, six store prices, the free-bucks ad and the buy buttons.
	static GameObject CreditShop()
	{
		GameObject go = Hidden("creditShop");
		CreditShopUI shop = Wire<CreditShopUI>(go);
		shop.btnTab = new DCTab[0];
		shop.priceText = new UnityEngine.UI.Text[6];
		for (int i = 0; i < 6; i++) shop.priceText[i] = Child(go, "price" + i).AddComponent<UnityEngine.UI.Text>();
		Pages(shop.shopTab, "coinPage", "bucksPage");
		go.AddComponent<CreditSampleUI>();
		return go;
	}

	static readonly DCGameMode[] modes = { DCGameMode.Bobsleigh, DCGameMode.Luge, DCGameMode.Skeleton };

	static void Catalogues()
	{
		GameObject shelf = new GameObject("catalogues");
		foreach (DCGameMode mode in modes)
			for (int s = 0; s < 3; s++)
			{
				GameObject go = Child(shelf, mode.ToString()[0] + "-Season0" + (s + 1));
				SeasonStatic season = go.AddComponent<SeasonStatic>();
				season.gameMode = mode;
				season.recordBegin = 40f + 10f * s;
				season.recordEnd = 30f + 10f * s;
				season.difficultNum = s;
				season.fieldName = "field" + (s + 1);
				season.fieldSceneName = "track" + (s + 1);
				season.maxStage = 5;
				season.coinPerMedal = new[] { 10, 30, 50, 100 };
				season.expPerMedal = new[] { 50, 100, 200 };
				season.scorePerMedal = new[] { 100, 200, 300 };
				season.firstGoldBucksReward = 3;
				season.championCupReward = new SeasonStatic.ChampionCupReward
				{
					heatReward = new[] { Cost(DCCostType.coin, 100), Cost(DCCostType.coin, 50), Cost(DCCostType.coin, 20) },
					finalReward = new[] { Cost(DCCostType.bucks, 10), Cost(DCCostType.bucks, 5), Cost(DCCostType.bucks, 3), Cost(DCCostType.coin, 200), Cost(DCCostType.coin, 100) },
				};
				season.championCupClearPoint = 20;
				season.unlockCost = s == 0 ? Cost(DCCostType.free, 0) : Cost(DCCostType.coin, 1000 * s);
				season.cornerTimeRatio = new[] { 0.3f, 0.6f, 0.9f };
				season.cornerPercent = new[] { 0.25f, 0.55f, 0.85f };
			}

		string[] prefixes = { "b", "l", "s", "p", "u", "h" };
		DCItemType[] types = { DCItemType.Bobsleigh, DCItemType.Luge, DCItemType.Skeleton, DCItemType.Player, DCItemType.Uniform, DCItemType.Helmet };
		for (int i = 0; i < prefixes.Length; i++)
			for (int n = 1; n <= 9; n++)
			{
				GameObject go = Child(shelf, prefixes[i] + "-Item0" + n);
				Type type = types[i] == DCItemType.Uniform ? typeof(ItemUniformStatic) : types[i] == DCItemType.Helmet ? typeof(ItemHelmetStatic) : typeof(ItemStatic);
				ItemStatic item = (ItemStatic)go.AddComponent(type);
				item.itemType = types[i];
				item.itemName = go.name;
				item.cost = n == 1 ? Cost(DCCostType.free, 0) : n == 2 ? Cost(DCCostType.coin, 500) : Cost(DCCostType.bucks, 20 * (n - 2));
				item.requireGoldMedal = n >= 3 ? 2 * (n - 2) : 0;
				item.isAdFreeAvailable = n == 2;
				item.isUpgradable = i < 3;
				item.speedValue = n;
				item.accelerationValue = n;
				item.startSpeedValue = n;
				item.upgradeBumperCost = new[] { Cost(DCCostType.coin, 100), Cost(DCCostType.coin, 200), Cost(DCCostType.coin, 400) };
				item.upgradeStartSpeedCost = new[] { Cost(DCCostType.coin, 100), Cost(DCCostType.coin, 200), Cost(DCCostType.coin, 400) };
			}

		foreach (string id in new[] { "accel", "speed" })
		{
			GameObject go = Child(shelf, id);
			BoostStatic boost = go.AddComponent<BoostStatic>();
			boost.isPercentage = id == "speed";
			boost.boostValue = new[] { 5, 10, 15 };
			boost.boostCost = new[] { Cost(DCCostType.coin, 100), Cost(DCCostType.coin, 200), Cost(DCCostType.notAvailable, 0) };
		}
	}

	/// <summary>Starts the game as the first scene's FSM does: the scene comes up, DataInit runs, the attendance reward pops.</summary>
	public static void StartGame()
	{
		FirstScene();
		Engine.RunFrames(2);
		DataClass.Instance.DataInit();
		GameControl.Instance.CheckAndPopAttendanceReward();
		Engine.RunFrames(2);
	}

	/// <summary>Quits and launches the app again on the same save.</summary>
	public static void Relaunch()
	{
		Restart();
		StartGame();
	}

	/// <summary>A scene object as the scene holds it: built hidden, T added and wired, given its inspector values, then shown (unless show is false), so OnEnable sees its parts.</summary>
	public static T Open<T>(string name, Action<T> setUp = null, bool show = true) where T : Component
	{
		T c = Wire<T>(Hidden(name));
		if (setUp != null) setUp(c);
		c.gameObject.SetActive(show);
		return c;
	}

	/// <summary>More prefabs on the first scene's PrefabProvider.</summary>
	public static void AddPrefabs(params GameObject[] prefabs)
	{
		PrefabProvider.Instance.prefabs = PrefabProvider.Instance.prefabs.Concat(prefabs).ToArray();
	}

	/// <summary>More named objects on the first scene's GameObjectProvider.</summary>
	public static void AddObjects(params GameObject[] objects)
	{
		GameObjectProvider.Instance.objects = GameObjectProvider.Instance.objects.Concat(objects).ToArray();
	}

	public static GameObject Hidden(string name, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.SetActive(false);
		return go;
	}

	/// <summary>Gives the tab its pages, one child object for each name.</summary>
	public static void Pages(DCTab tab, params string[] names)
	{
		tab.tabs = names.Select(n => Child(tab.gameObject, n)).ToArray();
	}

	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}
}
