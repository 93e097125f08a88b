/*
 * Fills the versus-race result screen from VSControl rankings and GameData. On enable it records
 * the player's avatar URL and resets the coin display. Update then polls every 0.2 seconds until
 * the profile icon can be shown. UpdateUI lays out the ranking rows, the winner line and the
 * reward, and moves a focus marker onto the player's row at the end of the frame. Reward particles
 * and the coin animation run only for first place. The buttons wait up to five seconds for the
 * recorded run before sending REPLAY, RETRY or EXITGAME, and retry first checks the entry cost.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultVSUI : MonoBehaviour
{
    public Text trackNameText;

    public Image icon;

    public Text[] playerRank;
    public Text winName;
    public DCNumberCounting winReward;

    public VSSlotInfo[] vsPlayers;

    public Transform focusTF;

    public GameObject medalPopPtc;
    public GameObject rewardPopPtc;

    public Transform medalPopPoint;
    public Transform rewardPopPoint;

    public GameObject rewardAnchor;

    public RewardCoinControl rewardCoinControl;

    public GameObject globalRankObj;

    void Start()
    {
    }

    private string iconUrl = string.Empty;
    /// <summary>
    /// Positive values give the time of the next icon poll; −1 means the icon has been set. The
    /// initial 0 fails the "&gt; 0" test in Update, so nothing polls before OnEnable.
    /// </summary>
    private float nextIconUpdateTime;
    void OnEnable()
    {
        if (!StartFlag.isStart || DataClass.Instance == null)
        {
            return;
        }

        nextIconUpdateTime = Time.time;
        iconUrl = GameServiceManager.Instance.playerInfo.avatarURL;

        rewardCoinControl.Init();

        UpdateUI();
    }
    
    void Update()
    {
        if ((Time.time >= nextIconUpdateTime) && (nextIconUpdateTime > 0))
        {
            // The icon is not available yet, so Update retries in 0.2 seconds.
            if (GameServiceManager.Instance.GetProfileIcon(iconUrl) == null)
            {
                nextIconUpdateTime = Time.time + 0.2f;
                return;
            }

                // −1 stops further polling until the next OnEnable.
                nextIconUpdateTime = -1f;
                icon.sprite = GameServiceManager.Instance.GetProfileIcon(iconUrl);
        }
    }

    void UpdateUI()
    {
        UserData userData = DataClass.Instance.userData;
        SeasonStatic seasonStatic = DataClass.Instance.GetSelectedVSSeasonStatic();

        // Global rank shows only when signed in and the user has won some versus reward.
        if (SocialService.IsAuthenticated() && userData.totalVsReward > 0)
        {
            globalRankObj.SetActive(true);
        }
        else
        {
            globalRankObj.SetActive(false);
        }

        rewardAnchor.SetActive(VSControl.Instance.playerRank == 1);

        trackNameText.text = Localization.Get(seasonStatic.fieldName);

        int rank = VSControl.Instance.playerRank;

        // Every rank label shows the player's own rank; for example, rank 2 gives
        // "2<size=64>nd</size>".
        for(int ix = 0; ix < playerRank.Length; ix++)
        {
            playerRank[ix].text = GetRankNumber(rank);
        }
        winName.text = string.Format("{0} {1}!", VSControl.Instance.GetPlayerNamefromRank(1), Localization.Get("win"));

        winReward.Val = GameData.currentVSRewardCoin;

        // Clears the coin display (0, flag false, no source points) so the amount set later by
        // CoinAnim starts from zero.
        rewardCoinControl.SetCoin(0, false, new Vector3[0]);

        // Slot ix is rank ix + 1 and is shown while ix ≤ currentVSPlayerCount. A count of 3 shows
        // slots 0–3, i.e. four rows, so the count excludes one racer. The player's own row gets
        // the highlight background.
        for(int ix = 0; ix < 5; ix++)
        {
            if (ix <= GameData.currentVSPlayerCount)
            {
                int playerRank = ix+1;

                vsPlayers[ix].gameObject.SetActive(true);
                vsPlayers[ix].SetVSPlayerNTime(
                    playerRank, 
                    VSControl.Instance.GetPlayerNamefromRank(playerRank), 
                    VSControl.Instance.GetPlayTimefromRank(playerRank), 
                    VSControl.Instance.GetPlayDatafromRank(playerRank).avatarURL,
                    VSControl.Instance.GetPlayDatafromRank(playerRank).flagCode,
                    VSControl.Instance.GetPlayDatafromRank(playerRank).isBot);
                if(playerRank == rank)
                {
                    vsPlayers[ix].SetBgColor();
                }
            }else
            {
                vsPlayers[ix].gameObject.SetActive(false);
            }
        }

        // Deferred to the end of the frame so the newly activated rows have been laid out before
        // their position is copied.
        StartCoroutine(DelayFocus(rank));
    }

    IEnumerator DelayFocus(int rank)
    {
        yield return new WaitForEndOfFrame();
        // Rank is 1-based, so rank 1 focuses slot 0.
        focusTF.position = vsPlayers[rank-1].transform.GetChild(0).position;
    }

    string GetRankNumber(int rank)
    {
        switch(rank)
        {
            case 1:
            return "1<size=64>st</size>";
            case 2:
            return "2<size=64>nd</size>";
            case 3:
            return "3<size=64>rd</size>";
            default:
            return string.Format("{0}<size=64>th</size>", rank);
        }
    }
    
    public void PopMedalPtc()
    {
        DCUtility.soundPopAtOrigin("levelUp");
        PoolManagerUtility.Spawn(string.Empty, medalPopPtc, medalPopPoint.position);
    }

    public void PopRewardPtc()
    {
        // Only the winner gets the reward particles and coins.
        if(VSControl.Instance.playerRank > 1) return;

        DCUtility.soundPopAtOrigin("levelUp");
        PoolManagerUtility.Spawn(string.Empty, rewardPopPtc, rewardPopPoint.position);
        
        StartCoroutine(CoinAnim());
    }

    IEnumerator CoinAnim()
    {
        yield return new WaitForSeconds(0.2f);
        // Example: reward tier 1 with 3 opponents gives (1 × 50 + 100) × 4 / 25 = 24 coins.
        // Integer division drops any remainder.
        rewardCoinControl.SetCoin(((GameData.SelectedVSRewardNum * 50 + 100) * (1 + GameData.currentVSPlayerCount)) / 25 , true, GetCoinSource());
    }

    Vector3[] GetCoinSource()
    {
        // One source point per opponent. Slot 0 is skipped, so a count of 3 uses slots 1–3, and
        // vsPlayers must have count + 1 entries.
        Vector3[] target = new Vector3[GameData.currentVSPlayerCount];

        for(int ix = 0; ix < target.Length; ix++)
        {
            target[ix] = vsPlayers[ix+1].transform.position;
        }

        return target;
    }
    

    public void ButtonAct_Retry()
    {
        UserData userData = DataClass.Instance.userData;
        // Retrying costs the selected tier's versus entry cost. Without enough, the not-enough
        // dialog opens with that cost and no callback.
        if(userData.IsExistCost(AppData.Instance.vsReward[GameData.SelectedVSRewardNum]))
        {
            GameObjectProvider.Instance.StartupObject("cover");
            StartCoroutine(WaitAndRetry());
        }else
        {   
            NotEnoughCredit.PopNotEnoughDig(AppData.Instance.vsReward[GameData.SelectedVSRewardNum], null);
        }
    }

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

    IEnumerator WaitAndReplay()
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

        // Only replay resets selectedRecordOrder; retry and continue send their events without
        // touching it.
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
}
