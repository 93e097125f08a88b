/*
 * Shows the bonus stage result and leads out of it. UpdateUI runs when the panel is enabled after
 * startup. It shows the earned coins, medal multiplier and course progress, and works out the
 * final coin total. Continue and Retry show a cover, wait until the run's record completes or five
 * seconds pass, then send EXITGAME or RETRY.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ResultBonusUI : MonoBehaviour
{
    public Text   stageNumText;
    public Text   getCoinText;
    public Text   coinMultiplierText;
    public Text   resultCoinText;
    public GameObject finishRewardObj;
    public Text   finishRewardText;

    public Image  progressGaugeImage;

    private void OnEnable()
    {
        if(StartFlag.isStart == false) return;
        UpdateUI();
    }
    
    public void ButtonAct_Continue()
    {
		GameObjectProvider.Instance.StartupObject ("cover");
        StartCoroutine(WaitAndContinue());
    }

    public void ButtonAct_Retry()
    {
		GameObjectProvider.Instance.StartupObject ("cover");
        StartCoroutine(WaitAndRetry());
    }
    
    private IEnumerator WaitAndRetry() {
        float startTime = Time.time;
        
        // Waits frame by frame until recordCompleted is set, giving up after 5 s of scaled game
        // time.
        while(!GameData.recordCompleted)
        {
            if(Time.time > startTime + 5f)
            {
                break;
            }
            yield return null;
        }
        
        GameControl.Instance.fsm.SendEvent("RETRY");
    }
    
    private IEnumerator WaitAndContinue() {
        float startTime = Time.time;
        
        while(!GameData.recordCompleted)
        {
            if(Time.time > startTime + 5f)
            {
                break;
            }
            yield return null;
        }
        
        GameControl.Instance.fsm.SendEvent("EXITGAME");
    }
    
    void UpdateUI()
    {
        stageNumText.text = (GameData.selectedStageNum + 1).ToString();

        getCoinText.text = GameData.BonusCoin.ToString();
        
        // Medal colors are stored from 1, so one is subtracted to get the multiplier index.
        var medalColor = GameData.GetCurrentStageData().medalColor-1;
        var coinMultiplier = AppData.Instance.GetBonusCoinMultiplier(medalColor);
        coinMultiplierText.text = string.Format("( x{0:0.0} )", coinMultiplier);
        
		// InverseLerp clamps to 0 to 1, so the gauge is full once progress reaches the end point.
		var gaugeAmount = Mathf.InverseLerp(TrackSpecControl.Instance.trackOnPtg, TrackSpecControl.Instance.trackEndPtg, GameData.bonusProgress);
        // The sum is truncated: 101 coins at x1.5 gives 151.5, which shows as 151. The finish
        // reward is added only when the gauge is full.
        resultCoinText.text = ((int)((GameData.BonusCoin * coinMultiplier) + (gaugeAmount >= 1? AppData.Instance.bonusGameFinishReward : 0))).ToString();
        progressGaugeImage.fillAmount = gaugeAmount;

        finishRewardText.text = AppData.Instance.bonusGameFinishReward.ToString();
        finishRewardObj.SetActive(gaugeAmount >= 1);
    }
}
