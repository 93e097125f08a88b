/*
 * Shows a not-enough-currency dialog with a failure sound. Bucks costs get the bucks icon and
 * text, and every other cost type gets the coin version. Choosing the first button opens the
 * credit shop on the matching tab.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public static class NotEnoughCredit {

	public static Action<int> selectAction;

	public static void PopNotEnoughDig(DCCost cost, Action<int> selAction = null) {
		PopNotEnoughDig(cost.type, selAction);
	}
	public static void PopNotEnoughDig (DCCostType costType, Action<int> selAction = null) {

		// This is stored statically, so a later pop replaces the callback that an earlier open
		// dialog will invoke.
		selectAction = selAction;

		DCUtility.soundPopAtOrigin("failed");

		Dialogue dlg = PrefabProvider.Instance.InstancePrefab( "dlg",null, "UIAnchor").GetComponent<Dialogue>();

		if (costType == DCCostType.bucks) {
			dlg.Init(string.Empty, SpriteProvider.Instance.GetSprite("bucks"), Localization.Get("notEnoughBucks"), Localization.Get("gotoShop").ToUpper(), Localization.Get("no").ToUpper(), (int num) => {
				if (selectAction != null) {
					selectAction(num);
				}
				// Index 0 is the gotoShop button; any other choice only reaches the callback.
				if (num == 0) {
					GameObjectProvider.Instance.StartupObject("creditShop", "bucks");
				} 
			}, false, "pop_yes", "pop_no");
		} else {
			dlg.Init(string.Empty, SpriteProvider.Instance.GetSprite("coin"), Localization.Get("notEnoughCoin"), Localization.Get("gotoShop").ToUpper(), Localization.Get("no").ToUpper(), (int num) => {
				if (selectAction != null) {
					selectAction(num);
				}
				if (num == 0) {
					GameObjectProvider.Instance.StartupObject("creditShop", "coin");
				}
			}, false, "pop_yes", "pop_no");
		}
	}
}
