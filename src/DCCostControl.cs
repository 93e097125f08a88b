using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a price: the amount in amountText and the currency icon as the costType tab, whose tab
/// index is the DCCostType value (bucks 0, coin 1, ...).
/// </summary>
public class DCCostControl : MonoBehaviour {

	public Text amountText;
	public DCTab costType;

	private DCCost cost;

	public DCCost Cost {
		get { return cost; }
		set {
			cost = value;
			UpdateUI();
		}
	}

	void UpdateUI() {
		if (cost == null)
			return;

		if (amountText != null)
			amountText.text = cost.amount.ToString();

		if (costType != null)
			costType.TabSelect((int)cost.type);
	}
}
