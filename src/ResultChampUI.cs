/*
 * Shows a championship heat result: the track, heat or run number, time, level and experience,
 * coin reward and, on the fourth heat, cup points. UpdateUI fills the panel when it is enabled
 * after startup. RankListingEnd shows the cup for a fourth-heat winner and replays the pop
 * animation. Replay, Continue and Retry show a cover, wait until the record completes or 5 s pass,
 * then send REPLAY, EXITGAME or RETRY.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ResultChampUI : MonoBehaviour
{
	public Animator	rankDisplayAnim;
    public Text trackNameText;
    public Text heatNumText;
    public Text currentRecordText;
    public Text currentLevelText;
    public Text currentExpText;
    public Image expGaugeImage;

    public Text rewardCoinText;
    
    public GameObject rewardScoreObj;
    public Text rewardScoreText;
    public GameObject totalScoreObj;
    public Text totalScoreText;

    public GameObject champCupObject;
    
    private void OnEnable()
    {
        if(DataClass.Instance == null || StartFlag.isStart == false) return;
        // The cup starts hidden, and only RankListingEnd shows it.
        champCupObject.SetActive(false);

        UpdateUI();
    }
    
    public void ButtonAct_Replay()
    {
		GameObjectProvider.Instance.StartupObject ("cover");
        StartCoroutine(WaitAndReplay());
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

	void RankListingEnd()
	{
		var heatData = GameData.currentTrackHeatData;
        // The cup and the champion point tip apply only to the fourth heat, and the cup also needs
        // rank 1.
        if(heatData.heatCount == 4)
        {
            if(heatData.GetPlayerRecord().rankNum == 1)
            {
                champCupObject.SetActive(true);
            }

            TipManager.Instance.CheckTip("champPoint");
        }
        // Playing layer 0 from time 0 restarts pop even if it has already run.
        rankDisplayAnim.Play ("pop", 0, 0f);
	}
    
    IEnumerator WaitAndReplay(){
        float startTime = Time.time;
        
        while(!GameData.recordCompleted)
        {
            if(Time.time > startTime + 5f)
            {
                break;
            }
            yield return null;
        }
        
        // The replay plays the record at index 0 of the replay list.
        GameData.selectedRecordOrder = 0;
        GameControl.Instance.fsm.SendEvent("REPLAY");
    }
    
    private IEnumerator WaitAndRetry() {
        float startTime = Time.time;
        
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
		var userData = DataClass.Instance.userData;
        trackNameText.text = Localization.Get(GameData.GetCurrentSeasonStatic().fieldName);
        
        // Luge labels the count as a run; other modes label it as a heat.
        if(GameData.selectedGameMode == DCGameMode.Luge)
        {
            heatNumText.text = string.Format("{0} {1}", Localization.Get("run").ToUpper(), GameData.currentTrackHeatData.heatCount);
        }
        else
        {
            heatNumText.text = string.Format("{0} {1}", Localization.Get("heat").ToUpper(), GameData.currentTrackHeatData.heatCount);
        }

		// Splits seconds into whole and hundredths, rounded as a whole: 61.237 gives 61 and 24,
		// 12.996 gives 13 and 00.
		int hundredths = Mathf.RoundToInt(GameData.GetGameRecord() * 100f);
		int sec = hundredths / 100;
		int frac = hundredths % 100;
		currentRecordText.text = string.Format("<color=white>{0}</color><size=56>.{1:00} sec</size>", sec, frac);
        
        currentLevelText.text = (userData.Level + 1).ToString();
        // Level 29 or above counts as the maximum, with a green gauge and the max-level text.
        // Below that, the gauge is yellow.
        expGaugeImage.color = userData.Level >= 29 ? new Color(0, 1f, 0, 1) : new Color(1, .9f, 0, 1);

        // The list is sorted by the current heat, at index heatCount-1, before the player's rank
        // is read.
        GameData.currentTrackHeatData.SortingListByRankingOrder(GameData.currentTrackHeatData.heatCount-1);
        int rank = GameData.currentTrackHeatData.GetPlayerRecord().rankNum;
        if(userData.Level >= 29)
        {
            currentExpText.text = Localization.Get("maxLevel");
            expGaugeImage.fillAmount = 1;
        }
        else
        {
			int reward = GameData.GetCurrentSeasonStatic().GetChampionCupRewardExp(rank);
			// {3} is the exp label, followed by the current exp over the exp the level requires,
			// then this rank's reward in yellow.
			currentExpText.text = string.Format("{3} : {0}<size=26>/{1}<color=yellow>(+{2})</color></size>", userData.Exp, AppData.Instance.GetRequireExpForLevel(userData.Level), reward, Localization.Get("exp"));
			// The cast makes the fill a fraction: 30 of 120 gives 0.25.
			expGaugeImage.fillAmount = (float)userData.Exp / AppData.Instance.GetRequireExpForLevel(userData.Level);
        }
        
        // The format "+0" adds a plus sign to positive amounts, so 50 shows as "+50".
        rewardCoinText.text = AppData.Instance.GetChampionCupNomalHeatReward(rank).amount.ToString("+0");
        
        if(GameData.currentTrackHeatData.heatCount == 4)
        {
            rewardScoreObj.SetActive(true);
            totalScoreObj.SetActive(true);
            // rank-1 is clamped into the array, so rank 1 reads the first entry and any rank past
            // the end reads the last.
            rewardScoreText.text = AppData.Instance.championCupWinPoint[Mathf.Clamp(rank-1, 0, AppData.Instance.championCupWinPoint.Length-1)].ToString("+0");
            totalScoreText.text = GameData.currentTrackHeatData.championCupPoint.ToString();
        }
        else
        {
            rewardScoreObj.SetActive(false);
            totalScoreObj.SetActive(false);
        }
    }
}
