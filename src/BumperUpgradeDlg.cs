/*
 * Shows and performs the bumper upgrade for the currently selected item. On enable it binds to
 * that item's static bumper cost list and the user's per-item upgrade record, then redraws the
 * text, cost and button tab. The upgrade button pays the cost for the current level, raises the
 * bump counter, redraws, and fires the item-upgrade-change event. A failed payment opens the
 * not-enough-credit dialog. Init must run before UpdateUI or ButtonAct_Upgrade, since both read
 * the cached itemStatic and upgradeInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class BumperUpgradeDlg : MonoBehaviour {
    public Text upgradeDescText;

    public Text upgradeNumText;

    public DCCostControl upgradeCost;

    public DCTab btnTab;

    ItemStatic itemStatic;

    ItemUpgradeInfo upgradeInfo;

    void OnEnable()
    {
        // Skips setup until the game has started and DataClass exists; the cached fields then stay
        // as the last Init left them, or null if Init never ran.
        if (StartFlag.isStart == false || DataClass.Instance == null)
            return;

        Init(GameData.selectedItem.itemId);
        UpdateUI();
    }

    public void Init(string itemId)
    {
        itemStatic = ItemStatic.dict[itemId];

        UserData userData = DataClass.Instance.userData;
        // A missing record is created and stored in the user's dictionary, so later reads and the
        // bump increment write to persistent user data.
        if (userData.upgradeDict.ContainsKey(itemId) == false)
            userData.upgradeDict.Add(itemId, new ItemUpgradeInfo());

        upgradeInfo = userData.upgradeDict[itemId];
    }

    void UpgragetInfo()
    {
        upgradeInfo.bump++;
    }

    void UpdateUI()
    {
        upgradeDescText.text = string.Format("{0}\n{1}", string.Format(Localization.Get("upgradeMsg"), Localization.Get("bumper")), Localization.Get("help-bumper"));

        DCCost[] upgradeCost = itemStatic.upgradeBumperCost;

        int bumpNum = upgradeInfo.bump;
        // The level is the number of upgrades bought, so it indexes the next cost. Once it reaches
        // the list length (for example 3 of 3), tab 1 is shown and no cost is set.
        if (bumpNum >= upgradeCost.Length)
        {
            btnTab.TabSelect(1);
        }
        else
        {
            btnTab.TabSelect(0);
            // The local array shadows the field of the same name; this. selects the cost control.
            this.upgradeCost.Cost = upgradeCost[bumpNum];
        }

        upgradeNumText.text = string.Format("<size=76>{0}</size> / {1}", bumpNum, upgradeCost.Length);
    }

    public void ButtonAct_Upgrade()
    {
        DCCost[] upgradeCost = itemStatic.upgradeBumperCost;

        int bumpNum = upgradeInfo.bump;
        if (bumpNum >= upgradeCost.Length)
            return;

        UserData userData = DataClass.Instance.userData;

        // The level and UI change only when ConsumeCost returns true.
        if (userData.ConsumeCost(upgradeCost[bumpNum]))
        {
            UpgragetInfo();
            UpdateUI();
            DCUtility.soundPopAtOrigin("upgrade");
            DataClass.Instance.OnItemUpgradeChange.doAction();

            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("upgradeComplete"), string.Empty);
        }
        else
        {
            NotEnoughCredit.PopNotEnoughDig(upgradeCost[bumpNum]);
        }
    }
}
