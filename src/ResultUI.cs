/*
 * Fills the single-player result screen from GameData and DataClass: track, stage, finish time,
 * medal, experience, and coin and score rewards. UpdateUI runs on enable once the game has
 * started, and again on OnLocalize so localized text is redrawn. The replay, continue and retry
 * buttons each start a cover object. They then wait up to five seconds for
 * GameData.recordCompleted before sending their event to the shared game state machine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultUI : MonoBehaviour
{
    public Text trackNameText;
    public Text stageNumText;
    public Text currentRecordText;
    public Image medalImage;
    public Text medalTimeText;

    public Renderer resultMedalRenderer;
    public Material[] resultMat;

    public GameObject noMedalTextObj;

    public GameObject medalPopPtc;

    public Text currentLevelText;
    public Text currentExpText;
    public Image expGaugeImage;

    public Text rewardCoinText;
    public Text rewardScoreText;
    public Text totalScoreText;

    public GameObject globalRankObj;

    //button
    public void ButtonAct_Replay()
    {
        GameObjectProvider.Instance.StartupObject("cover");
        StartCoroutine(WaitAndReplay());
    }

    public void ButtonAct_Continue()
    {
        GameObjectProvider.Instance.StartupObject("cover");
        StartCoroutine(WaitAndContinue());
    }

    public void ButtonAct_Retry()
    {
        GameObjectProvider.Instance.StartupObject("cover");
        StartCoroutine(WaitAndRetry());
    }

    IEnumerator WaitAndReplay()
    {
        // Polls once per frame. After five seconds it stops waiting and sends the event anyway, so
        // the transition happens even if the record never completes.
        float startTime = Time.time;
        while( !GameData.recordCompleted )
        {
            if(Time.time > startTime + 5)
            {
                break;
            }

            yield return null;
        }

        // Only the replay path resets selectedRecordOrder to 0 before its event; retry and
        // continue leave it unchanged.
        GameData.selectedRecordOrder = 0;
        GameControl.Instance.fsm.SendEvent("REPLAY");
    }

    IEnumerator WaitAndRetry()
    {
        float startTime = Time.time;
        while( !GameData.recordCompleted )
        {
            if(Time.time > startTime + 5)
            {
                break;
            }

            yield return null;
        }

        GameControl.Instance.fsm.SendEvent("RETRY");
    }

    IEnumerator WaitAndContinue()
    {
        float startTime = Time.time;
        while( !GameData.recordCompleted )
        {
            if(Time.time > startTime + 5)
            {
                break;
            }

            yield return null;
        }

        GameControl.Instance.fsm.SendEvent("EXITGAME");
    }

    void OnEnable()
    {
        // Skips drawing until the game has started and the data singleton exists, because UpdateUI
        // reads both.
        if(!StartFlag.isStart || DataClass.Instance == null)
        {
            return;
        }

        UpdateUI();
    }

    void OnLocalize()
    {
        UpdateUI();
    }

    void UpdateUI()
    {
        globalRankObj.SetActive(SocialService.IsAuthenticated());

        UserData userData = DataClass.Instance.userData;
        // Entry selectedSeasonNum of the current mode's season list; here it supplies only the
        // track name. Medal and reward data come from GetCurrentSeasonStatic and
        // GetSelectedSeasonStatic.
        SeasonStatic seasonStatic = SeasonStatic.GetSeasonStatic(GameData.selectedGameMode)[GameData.selectedSeasonNum];

        trackNameText.text = Localization.Get(seasonStatic.fieldName);
        // Stage numbers are stored 0-based and shown 1-based.
        stageNumText.text = (GameData.selectedStageNum + 1).ToString();

        // Hundredths of a second, not milliseconds: the record is rounded to hundredths first, so
        // 12.345 gives 12 and 35, and 12.996 gives 13 and 00.
        int recordHundredths = Mathf.RoundToInt(GameData.GetGameRecord()*100);
        int recordSec = recordHundredths / 100;
        int recordMsec = recordHundredths % 100;

        currentRecordText.text = string.Format("<color=white>{0}</color><size=56>.{1:00} sec</size>", recordSec, recordMsec);

        int medalNum = GameData.GetMedalColor();

        // Icon index is medalNum + 1 clamped to 1–3: 0 gives 01, 1 gives 02, and both 2 and 3 give
        // 03.
        medalImage.sprite = SpriteProvider.Instance.GetSprite(string.Format("icon-medal-{0:00}", Mathf.Clamp(medalNum+1, 1 , 3)));
        // Below medal 3, the text shows how far the record is over that medal's pass time: 12.50
        // against 12.20 gives "+0.30". At 3 or above, it compares against pass index 2 and shows
        // the signed difference in yellow: 12.00 against 12.50 gives "-0.50".
        if(medalNum < 3)
        {
            float passMedalRecord = GameData.GetCurrentSeasonStatic().GetPassRecord(GameData.selectedStageNum, medalNum);
            medalTimeText.text = string.Format("+{0:0.00}", GameData.GetGameRecord() - passMedalRecord);
            medalTimeText.color = Color.white;
        }else
        {
            float passMedalRecord = GameData.GetCurrentSeasonStatic().GetPassRecord(GameData.selectedStageNum, 2);
            medalTimeText.text = string.Format("{0:0.00}", GameData.GetGameRecord() - passMedalRecord);
            medalTimeText.color = Color.yellow;
        }
        noMedalTextObj.SetActive(medalNum == 0);

        // resultMat is indexed by medalNum itself, so it needs an entry for 0 (no medal) as well.
        resultMedalRenderer.sharedMaterial = resultMat[medalNum];

        currentLevelText.text = (userData.Level+1).ToString();
        // Level is 0-based, so 29 (shown as 30) is treated as the cap: a green, full gauge and the
        // localized max-level label.
        expGaugeImage.color = userData.Level >= 29 ? new Color(0,1,0,1) : new Color(1,0.9f,0,1);
        if(userData.Level >= 29)
        {
            currentExpText.text = Localization.Get("maxLevel");
            expGaugeImage.fillAmount = 1f;
        }else
        {
            // expPerMedal is indexed by medalNum − 1, so medal 1 reads entry 0, and no medal gives
            // a base of 0. The all-clear and all-gold bonuses below are still added when there is
            // no medal.
            int rewardExp = (medalNum == 0 ? 0 : DataClass.Instance.GetSelectedSeasonStatic().expPerMedal[medalNum-1]);
            if(DataClass.Instance.IsTrackAllClear())
            {
                rewardExp += DCConst.trackAllClearExpReward;
            }

            if(DataClass.Instance.IsTrackAllGold())
            {
                rewardExp += DCConst.trackAllGoldExpReward;
            }

            // Index 3 puts the localized label first, giving for example "Exp : 40/100(+25)". The
            // reward is only displayed here and is not added to Exp.
            currentExpText.text = string.Format("{3} : {0}<size=26>/{1}<color=yellow>(+{2})</color></size>", userData.Exp, AppData.Instance.GetRequireExpForLevel(userData.Level), rewardExp, Localization.Get("exp"));
            // Gauge shows progress within the current level: 40 of 100 required gives 0.4.
            expGaugeImage.fillAmount = (float)userData.Exp / AppData.Instance.GetRequireExpForLevel(userData.Level);
        }

        // Unlike expPerMedal, coinPerMedal is indexed by medalNum directly, so entry 0 is the
        // no-medal payout. Bonuses are added only when a medal was earned.
        int rewardCoin = DataClass.Instance.GetSelectedSeasonStatic().coinPerMedal[medalNum];
        if(medalNum > 0)
        {
            if(DataClass.Instance.IsTrackAllClear())
            {
                rewardCoin += DCConst.trackAllClearCoinReward;
            }

            if(DataClass.Instance.IsNewLevel())
            {
                rewardCoin += DCConst.levelUpCoinReward;
            }
        }

        rewardCoinText.text = string.Format("+{0}", rewardCoin);

        int rewardScore = (medalNum == 0 ? 0 : GameData.GetCurrentSeasonStatic().scorePerMedal[medalNum-1]);
        // At medal 3 or above, the score gains one point per hundredth under pass index 2. Pass
        // 12.50 and record 12.00 give a bonus of 50.
        if(medalNum >= 3)
        {
            float deltaGameTime = GameData.GetCurrentSeasonStatic().GetPassRecord(GameData.selectedStageNum, 2) - GameData.GetGameRecord();
            rewardScore += Mathf.FloorToInt(deltaGameTime*100);
        }

        rewardScoreText.text = string.Format("+{0}", rewardScore);
        // N0 prints the total with group separators and no decimals.
        totalScoreText.text = string.Format("{0:N0}", userData.GetPlayData(GameData.selectedGameMode).totalScore);
    }

    public void PopMedalPtc()
    {
        // Particles and sound only when some medal was earned. The spawn position is cast to
        // Vector2, which drops its z.
        int medalNum = GameData.GetMedalColor();
        if(medalNum > 0)
        {
            DCUtility.soundPopAtOrigin("levelUp");
            PoolManagerUtility.Spawn(string.Empty, medalPopPtc, (Vector2)resultMedalRenderer.transform.position);
        }
    }
}
