/*
 * Shows the champion-cup reward for a given rank. Init stores the rank, then UpdateUI writes the
 * ordinal rank text, selects a reward-type tab and shows the amount taken from AppData for that
 * rank.
 */
using DCTools.Anim;
using DCTools.Manager;
using UnityEngine;
using UnityEngine.UI;

public class ChampionRewardDlg : DCAnimateClose {

    public Text rankText;
    public DCTab rewardTypeTab;
    public Text rewardAmountText;
    private int rank;

    public void Init (int rankNum){
        rank = rankNum;
        UpdateUI();
    }

    void UpdateUI()
    {
        rankText.text = DCUtility.numberToOrdinary(rank, "white", "white",80);

        var reward = AppData.Instance.GetChampionCupLastHeatReward(rank);

        // Tab 1 is used for coin rewards, and every other cost type falls back to tab 0.
        if(reward.type == DCCostType.coin)
        {
            rewardTypeTab.TabSelect(1);
        }else
        {
            rewardTypeTab.TabSelect(0);

        }

        rewardAmountText.text = string.Format("+{0}", reward.amount);
    }


}
