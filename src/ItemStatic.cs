/*
 * Collects item definition components into a static dictionary keyed by GameObject name, then
 * builds name-sorted lists per item type from it. Awake registers each instance only after
 * StartFlag.isStart is set. MakeList must run after those Awakes, and GetItemStatic reads the
 * lists MakeList fills, so it returns null lists before then.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ItemStatic : MonoBehaviour
{
	public void Awake()
	{
		// Instances that awaken before StartFlag.isStart is true are never registered and keep a
		// null itemId.
		if (!StartFlag.isStart)
			return;

		this.itemId = this.gameObject.name;
		if (ItemStatic.dict == null)
		{
			ItemStatic.dict = new Dictionary<string, ItemStatic>();
		}
		// On duplicate names the first registered instance is kept and later ones are ignored.
		if (!ItemStatic.dict.ContainsKey(gameObject.name))
		{
			ItemStatic.dict.Add(gameObject.name, this);
		}
	}

	private void OnEnable()
	{
		// The object turns itself off whenever it is enabled, so it stays inactive in the scene
		// while its fields are read through the static lists.
		base.gameObject.SetActive(false);
	}

	public static List<ItemStatic> GetItemStatic(DCItemType itemType)
	{
		switch (itemType)
		{
		case DCItemType.Bobsleigh:
			return ItemStatic.listBobsleigh;
		case DCItemType.Luge:
			return ItemStatic.listLuge;
		case DCItemType.Skeleton:
			return ItemStatic.listSkeleton;
		case DCItemType.Player:
			return ItemStatic.listPlayer;
		case DCItemType.Uniform:
			return ItemStatic.listUniform;
		case DCItemType.Helmet:
			return ItemStatic.listHelmet;
		// Any other enum value yields null rather than an empty list.
		default:
			return null;
		}
	}

	public static void MakeList()
	{
		// With no dictionary yet, every list keeps its previous value, which may be null.
		if (ItemStatic.dict != null)
		{
			// Each list is rebuilt from scratch and sorted by object name, so list indices follow
			// name order, not scene order.
			ItemStatic.list = (from kp in ItemStatic.dict
								  orderby kp.Key
								  select kp.Value).ToList();
			ItemStatic.listBobsleigh = (from pair in ItemStatic.dict
									 orderby pair.Key
									 where pair.Value.itemType == DCItemType.Bobsleigh
									 select pair.Value).ToList();
			ItemStatic.listLuge = (from pair in ItemStatic.dict
								orderby pair.Key
								where pair.Value.itemType == DCItemType.Luge
								select pair.Value).ToList();
			ItemStatic.listSkeleton = (from pair in ItemStatic.dict
									orderby pair.Key
									where pair.Value.itemType == DCItemType.Skeleton
									select pair.Value).ToList();
			ItemStatic.listPlayer = (from pair in ItemStatic.dict
									orderby pair.Key
									where pair.Value.itemType == DCItemType.Player
									select pair.Value).ToList();
			ItemStatic.listUniform = (from pair in ItemStatic.dict
									 orderby pair.Key
									 where pair.Value.itemType == DCItemType.Uniform
									 select pair.Value).ToList();
			ItemStatic.listHelmet = (from pair in ItemStatic.dict
									orderby pair.Key
									where pair.Value.itemType == DCItemType.Helmet
									select pair.Value).ToList();
		}
	}

	/// <summary>
	/// Copied from the object name in Awake and kept out of serialization.
	/// </summary>
	[System.NonSerialized]
	public string itemId;
	public DCItemType itemType;
	public int tradeType;
	public string itemName;
	public GameObject playablePrefab;
	public Sprite showcaseSprite;
	public GameObject itemShowcasePrefab;
	public DCCost cost;
	public bool isAdFreeAvailable;
	public bool isUpgradable;
	public int speedValue;
	public int accelerationValue;
	public int startSpeedValue;
	public int requireGoldMedal;
	public DCCost[] upgradeBumperCost;
	public DCCost[] upgradeStartSpeedCost;
	public static Dictionary<string, ItemStatic> dict;
	public static List<ItemStatic> list;
	public static List<ItemStatic> listBobsleigh;
	public static List<ItemStatic> listLuge;
	public static List<ItemStatic> listSkeleton;
	public static List<ItemStatic> listPlayer;
	public static List<ItemStatic> listUniform;
	public static List<ItemStatic> listHelmet;
}
