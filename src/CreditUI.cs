/*
 * Keeps the bucks and coin counters in step with user data by subscribing to its change events
 * while enabled. In vs-select mode with isVsEffectMode set, the coin counter shows the coins left
 * after subtracting the selected vs reward amount. The vs state and reward-choice events redraw
 * it.
 */
using DCTools.Backend32.Firebase;
using UnityEngine;
using UnityEngine.UI;

public class CreditUI : MonoBehaviour
{

    public bool isVsEffectMode;
    public DCNumberCounting bucksNum;
    public DCNumberCounting coinNum;
    /// <summary>
    /// Static, so it holds the coin label of whichever CreditUI was enabled most recently.
    /// </summary>
    public static Transform coinTextTrans;

    private bool isVsSelect;

    void OnEnable()
    {
        // Before startup has finished nothing is subscribed, and OnDisable skips the matching
        // unsubscribe under the same check.
        if (!StartFlag.isStart)
            return;

        DataClass.Instance.userData.OnBucksChange.OnAction += UpdateBucks;
        DataClass.Instance.userData.OnCoinChange.OnAction += UpdateCoin;

        coinTextTrans = coinNum.numLabel.transform;

        UpdateBucks(DataClass.Instance.userData.Bucks);
        UpdateCoin(DataClass.Instance.userData.Coin);

        // The initial mode is read from the state machine, then kept current by OnVsSelectState.
        isVsSelect = (GameControl.Instance.fsm.ActiveStateName == "vs-start");
        GameData.OnVsSelectState.OnAction += UpdateVsMode;
        GameData.OnSelectedVSRewardNum.OnAction += UpdateVsRewardChange;
    }

    void OnDisable()
    {
        if (!StartFlag.isStart)
            return;

        DataClass.Instance.userData.OnBucksChange.OnAction -= UpdateBucks;
        DataClass.Instance.userData.OnCoinChange.OnAction -= UpdateCoin;

        GameData.OnVsSelectState.OnAction -= UpdateVsMode;
        GameData.OnSelectedVSRewardNum.OnAction -= UpdateVsRewardChange;

    }

    private void UpdateVsMode(bool _isVsSelect)
    {
        isVsSelect = _isVsSelect;
        UpdateCoin(DataClass.Instance.userData.Coin);
    }

    private void UpdateVsRewardChange(int rewardType)
    {
        UpdateCoin(DataClass.Instance.userData.Coin);
    }

    public void UpdateBucks(int num)
    {
        if (bucksNum != null)
            bucksNum.Val = num;
    }

    public void UpdateCoin(int num)
    {
        if (coinNum != null)
        {
            if (isVsSelect && isVsEffectMode)
            {
                // For example, 500 coins with a selected reward amount of 800 gives -300, drawn in
                // red; outside this mode the label returns to white.
                var remainCoin = num - AppData.Instance.vsReward[GameData.SelectedVSRewardNum].amount;
                coinNum.numLabel.color = remainCoin < 0 ? Color.red : Color.white;
                coinNum.Val = remainCoin;

            }
            else
            {
                coinNum.numLabel.color = Color.white;
                coinNum.Val = num;
            }
        }
    }

}
