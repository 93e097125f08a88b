/*
 * Shows an item's three stats as gauges on a 0–10 scale. For purchased, upgradable items it also
 * shows the bumper upgrade level. Init stores the item and draws it. While enabled, the component
 * also redraws on each item-upgrade change, so Init must run before that event fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemInfoUI : MonoBehaviour
{
    public GameObject itemInfoAnchor;
    public Image[] gauge;
    public Text[] valueText;

    public GameObject upgradeInfoAnchor;
    public Text[] upgradeValueText;
    public DCTab upgradeStatTab;

    /// <summary>
    /// Set by Init; UpdateUI reads it without a null check.
    /// </summary>
    ItemStatic itemStatic;

    void OnEnable()
    {
        if(!StartFlag.isStart || DataClass.Instance == null)
        {
            return;
        }

        DataClass.Instance.OnItemUpgradeChange.OnAction += UpdateUI;
    }

    void OnDisable()
    {
        if(!StartFlag.isStart || DataClass.Instance == null)
        {
            return;
        }

        DataClass.Instance.OnItemUpgradeChange.OnAction -= UpdateUI;
    }

    public void Init(ItemStatic _itemStatic)
    {
        itemStatic = _itemStatic;

        UpdateUI();
    }

    bool IsMaxUpgrade()
    {
        DCCost[] bumperUpgradeCost = itemStatic.upgradeBumperCost;

        UserData userData = DataClass.Instance.userData;
        // Adds an empty upgrade entry when none exists, so calling this writes to user data.
        if(!userData.upgradeDict.ContainsKey(itemStatic.itemId))
        {
            userData.upgradeDict.Add(itemStatic.itemId, new ItemUpgradeInfo());
        }

        ItemUpgradeInfo upgradeInfo = userData.upgradeDict[itemStatic.itemId];
        // Max once the bump count reaches the number of cost steps: with 3 costs, bump 3 is max.
        if(upgradeInfo.bump >= bumperUpgradeCost.Length)//Max
        {
            return true;
        }

        return false;
    }

    void UpdateUI()
    {
        // Items whose three stats are all zero hide both the stat panel and the upgrade panel.
        if(itemStatic.speedValue+itemStatic.accelerationValue+itemStatic.startSpeedValue == 0)
        {
            itemInfoAnchor.SetActive(false);
            upgradeInfoAnchor.SetActive(false);
            return;
        }

        itemInfoAnchor.SetActive(true);

        // Each stat is drawn out of 10: a value of 7 fills 0.7 of its gauge.
        gauge[0].fillAmount = (float)itemStatic.speedValue/10;
        valueText[0].text = itemStatic.speedValue.ToString();

        gauge[1].fillAmount = (float)itemStatic.accelerationValue/10;
        valueText[1].text = itemStatic.accelerationValue.ToString();

        gauge[2].fillAmount = (float)itemStatic.startSpeedValue/10;
        valueText[2].text = itemStatic.startSpeedValue.ToString();

        if(itemStatic.isUpgradable && DataClass.Instance.userData.purchasedItemList.Contains(itemStatic.itemId))
        {
            UserData userData = DataClass.Instance.userData;

            upgradeInfoAnchor.SetActive(true);

            // Shows 0 when there is no entry, without adding one; IsMaxUpgrade on the next step
            // adds it.
            upgradeValueText[0].text = (userData.upgradeDict.ContainsKey(itemStatic.itemId) ? userData.upgradeDict[itemStatic.itemId].bump : 0).ToString();

            // Tab 1 shows the max state and tab 0 the upgradable state.
            upgradeStatTab.TabSelect(IsMaxUpgrade() ? 1 : 0);
        }else
        {
            upgradeInfoAnchor.SetActive(false);
        }
    }
}
