/*
 * Shows one boost, looked up by boostId, and lets the player buy its next level. On enable it
 * caches the static boost definition, lights one mark per level owned, and shows the next cost or
 * "MAX". Buying spends that level's cost through user data, raises the stored level, spawns an
 * effect and redraws. If the spend fails, it opens the not-enough-credit popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoostUI : MonoBehaviour
{
	public string boostId;
	public GameObject[] upgradeMarkObj;
	public DCCostControl cost;
	public Text nextLevelEffectText;

	public GameObject upEffectPrefab;

	//---------------------------------------
	BoostStatic boostStatic;

	//=========================================================================
	void OnEnable()
	{
		if( !StartFlag.isStart || DataClass.Instance == null )
			return;

		boostStatic = BoostStatic.dict[boostId];
		UpdateUI();
	}

	//=========================================================================
	void UpdateUI()
	{
		int boostLevel = GameData.GetBoostLevel(boostId);
		for (int i = 0; i < upgradeMarkObj.Length; ++i)
		{
			upgradeMarkObj[i].SetActive((boostLevel > i));
		}

		// The length of the cost array is the level cap. With three costs, level 3 shows MAX and
		// hides the currency icon.
		if (boostLevel >= boostStatic.boostCost.Length)
		{
			cost.amountText.text = "MAX  ";
			cost.costType.gameObject.SetActive(false);
		}
		else
		{
			cost.costType.gameObject.SetActive(true);
			cost.Cost = boostStatic.boostCost[boostLevel];
		}

		// Shows the value of the level already owned, at index level minus one. At level 0 the
		// index is clamped to 0 and the text is dimmed to half alpha, so level 2 shows
		// boostValue[1] and level 0 shows boostValue[0] faded.
		nextLevelEffectText.text = string.Format(boostStatic.isPercentage ? "+{0}%" : "+{0}", boostStatic.boostValue[Mathf.Max(0, boostLevel-1)] .ToString());
		nextLevelEffectText.color = boostLevel == 0 ? new Color(1.0f, 1.0f, 1.0f, 0.5f) : Color.white;
	}

	//=========================================================================
	public void ButtonAct_Boost()
	{
		int boostLevel = GameData.GetBoostLevel(boostId);
		if (boostLevel >= boostStatic.boostCost.Length)
			return;

		var userData = DataClass.Instance.userData;
		if (userData.ConsumeCost( boostStatic.boostCost[boostLevel] ))
		{
			DCUtility.soundPopAtOrigin("buy", false);
			GameData.SetBoostLevel(boostId, boostLevel + 1);

			var boostEffectObj = PrefabProvider.Instance.InstancePrefab(upEffectPrefab, null, "UIAnchor");
			boostEffectObj.transform.position = transform.position + new Vector3(-0.5f, 0.0f, 0.0f);

			UpdateUI();
		}
		else
		{
			NotEnoughCredit.PopNotEnoughDig(boostStatic.boostCost[boostLevel], null);
		}
	}
}
