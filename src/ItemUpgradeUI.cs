/*
 * Drives a row-based upgrade panel for the selected item, where each index ties together one gauge
 * image, level label, cost control and button tab. Init binds the item's static data and the
 * user's upgrade record, creating the record if it is missing. UpdateUI redraws every row from
 * GetUpgradeNum. ButtonAct_Upgrade(num) pays the next cost, raises the level, redraws all rows,
 * fires the item-upgrade-change event and shows a toast. All four arrays are indexed by the gauge
 * index, so each must be at least as long as upgradeGauge.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemUpgradeUI : MonoBehaviour {
    public Image[] upgradeGauge;

    public Text[] upgradeNum;

    public DCCostControl[] upgradeCost;

    public DCTab[] btnTab;

    ItemStatic itemStatic;

    ItemUpgradeInfo upgradeInfo;

    void OnEnable()
    {
        if (StartFlag.isStart == false || DataClass.Instance == null)
            return;

        Init(GameData.selectedItem.itemId);
        UpdateUI();
    }

    public void Init(string itemId)
    {
        itemStatic = ItemStatic.dict[itemId];

        UserData userData = DataClass.Instance.userData;
        if (userData.upgradeDict.ContainsKey(itemId) == false)
            userData.upgradeDict.Add(itemId, new ItemUpgradeInfo());

        upgradeInfo = userData.upgradeDict[itemId];
    }

    /// <summary>
    /// Returns the current level and hands back the cost array that the level indexes. Both come
    /// from the bumper fields whatever typeNum is.
    /// </summary>
    int GetUpgradeNum(int typeNum, out DCCost[] costArray)
    {
        costArray = itemStatic.upgradeBumperCost;
        return upgradeInfo.bump;
    }

    void UpgragetInfo(int typeNum)
    {
        // Every row reads and pays for the bumper level (see GetUpgradeNum), so every row raises it.
        upgradeInfo.bump++;
    }

    void UpdateUI()
    {
        for (int i = 0; i < upgradeGauge.Length; i++)
        {
            DCCost[] costArr;
            int upgradeNum = GetUpgradeNum(i, out costArr);

            if (upgradeNum >= costArr.Length)
            {
                btnTab[i].TabSelect(1);
            }
            else
            {
                btnTab[i].TabSelect(0);
                this.upgradeCost[i].Cost = costArr[upgradeNum];
            }

            // The fill is level over cost count: 2 of 5 gives 0.4. The label then sits at x = 55 +
            // 155 * 0.4 = 117, following the end of the gauge.
            upgradeGauge[i].fillAmount = (float)upgradeNum / costArr.Length;
            this.upgradeNum[i].text = upgradeNum.ToString();
            this.upgradeNum[i].transform.localPosition = new Vector3(55 + 155 * upgradeGauge[i].fillAmount, 75, 0);
        }
    }

    public void ButtonAct_Upgrade(int num)
    {
        DCCost[] costArr;
        int upgradeNum = GetUpgradeNum(num, out costArr);

        if (upgradeNum >= costArr.Length)
            return;

        UserData userData = DataClass.Instance.userData;

        if (userData.ConsumeCost(costArr[upgradeNum]))
        {
            UpgragetInfo(num);
            UpdateUI();
            DCUtility.soundPopAtOrigin("upgrade");
            DataClass.Instance.OnItemUpgradeChange.doAction();

            // Row 0 toasts with the key upgrade1, and any other row with upgrade2.
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get(num == 0 ? "upgrade1" : "upgrade2"), "pop");
        }
        else
        {
            NotEnoughCredit.PopNotEnoughDig(costArr[upgradeNum]);
        }
    }
}
