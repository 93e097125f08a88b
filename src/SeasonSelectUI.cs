/*
 * Drives a two-level picker: a row of season slots and, after one is chosen, the stage slots of
 * that season. The static isStageSelectMode decides which level is showing and survives disabling,
 * so OnEnable snaps the layout back to that level without animation. SelectSeasonSlot and
 * BackEvent switch levels with iTween moves. Awake records each slot's start position as its home,
 * and intros return slots there. Outros park slots off to the side and hide them, except the
 * chosen season slot, which moves to selectedSeasonSlotPos. Choosing a playable stage sends START
 * or BONUS_START to GameControl's state machine.
 */
using UnityEngine;
using System;

public class SeasonSelectUI : MonoBehaviour
{
    public SeasonSelectSlotUI[] seasonSlot;
    public StageSelectSlotUI[] stageSlot;
    /// <summary>
    /// Home local positions captured in Awake; every intro targets these, so they must be read
    /// before any slot has moved.
    /// </summary>
    Vector3[] seasonSlotInitPos;
    Vector3[] stageSlotInitPos;
    public Transform leaderboardBtnAnchor;
    Vector3 leaderboardInitPos;

    public iTween.EaseType outEaseType;
    public iTween.EaseType inEaseType;
    public iTween.EaseType positionEaseType;
    public float animTime;

    public Transform selectedSeasonSlotPos;

    public Transform stageSelectMarkerObj;
    public Transform unlockMarkerObj;

    public static bool isStageSelectMode = false;

    public UnityEngine.UI.Text gameScoreText;

    void Awake()
    {
        seasonSlotInitPos = new Vector3[seasonSlot.Length];
        for (int i = 0; i < seasonSlot.Length; i++)
        {
            iTween.Stop(seasonSlot[i].gameObject);
            seasonSlotInitPos[i] = seasonSlot[i].transform.localPosition;
        }
        stageSlotInitPos = new Vector3[stageSlot.Length];
        for (int i = 0; i < stageSlot.Length; i++)
        {
            iTween.Stop(stageSlot[i].gameObject);
            stageSlotInitPos[i] = stageSlot[i].transform.localPosition;
        }
        iTween.Stop(leaderboardBtnAnchor.gameObject);
        leaderboardInitPos = leaderboardBtnAnchor.localPosition;
    }

    void OnEnable()
    {
        unlockMarkerObj.gameObject.SetActive(false);

        // Without a chosen game mode the picker always reopens at the season level, both here and
        // in the championship heat picker.
        if (!GameControl.Instance.gameModeSelected)
        {
            isStageSelectMode = false;
            ChampSeasonSelectUI.isHeatSelectMode = false;
        }
        
        if (isStageSelectMode)
        {
            // A pending unlock (season number 0 or more) overrides the current selection so the
            // picker opens on the new stage; both pending numbers are then reset to -1 so this
            // happens only once.
            if (GameData.newUnlockedSeasonNum >= 0)
            {
                if (GameData.newGameUnlocked)
                {
                    // GameData.newUnlockedStageNum must be a valid index into stageSlot here.
                    unlockMarkerObj.SetParent(stageSlot[GameData.newUnlockedStageNum].transform);
                    unlockMarkerObj.Reset();
                    unlockMarkerObj.gameObject.SetActive(true);
                }

                GameData.newGameUnlocked = false;
                GameData.selectedSeasonNum = GameData.newUnlockedSeasonNum;
                GameData.selectedStageNum = GameData.newUnlockedStageNum;
                GameData.newUnlockedSeasonNum = -1;
                GameData.newUnlockedStageNum = -1;
            }
            // Snaps the chosen season slot to its selected spot and hides the others, then shows
            // the stage slots at their homes.
            SeasonSlotOutro(GameData.selectedSeasonNum);
            StageSlotIntro();

            stageSelectMarkerObj.SetParent(stageSlot[GameData.selectedStageNum].transform);
            stageSelectMarkerObj.Reset();
            // Sibling index 0 makes the marker the slot's first child, so UI drawing puts it
            // behind the slot's other children.
            stageSelectMarkerObj.SetSiblingIndex(0);

            UpdateSeasonUI();
            UpdateStageUI(GameData.selectedSeasonNum);
        }
        else
        {
            // Season level: every season slot at its home, and all stage slots and the leaderboard
            // button parked and hidden.
            SeasonSlotIntro();
            StageSlotOutro();
            UpdateSeasonUI();
        }

        UpdateScoreUI();
    }

    /// <summary>
    /// Rebuilds the score text whenever an OnLocalize message arrives.
    /// </summary>
    void OnLocalize()
    {
        UpdateScoreUI();
    }

    void UpdateScoreUI()
    {
        gameScoreText.text = string.Format("{0}", DataClass.Instance.userData.GetPlayData(GameData.selectedGameMode).totalScore);
    }
    
    /// <summary>
    /// Moves slot fixSlot to selectedSeasonSlotPos and sends every other season slot to home plus
    /// (i * 10, 600, 0), hiding it there. With isAnim these are tweens, and hiding waits for the
    /// DeactiveSlot callback. Example: slot 3 goes to home + (30, 600, 0), starting after 0.09 s
    /// and taking 0.3 s.
    /// </summary>
    void SeasonSlotOutro(int fixSlot, bool isAnim = false)
    {
        if (isAnim)
        {
            for (int i = 0; i < seasonSlot.Length; i++)
            {
                iTween.Stop(seasonSlot[i].gameObject);

                if (i == fixSlot)
                {
                    iTween.MoveTo(seasonSlot[i].gameObject, iTween.Hash(
                        "delay", 0f,
                        "islocal", true,
                        "time", animTime,
                        "position", selectedSeasonSlotPos.localPosition,
                        "easetype", positionEaseType));
                }
                else
                {
                    iTween.MoveTo(seasonSlot[i].gameObject, iTween.Hash(
                        "delay", i * 0.03f,
                        "islocal", true,
                        "time", 0.3f,
                        "position", seasonSlotInitPos[i] + new Vector3(i * 10, 600, 0),
                        "easetype", outEaseType,
                        "oncomplete", "DeactiveSlot"));
                }
            }
        }
        else
        {
            for (int i = 0; i < seasonSlot.Length; i++)
            {
                iTween.Stop(seasonSlot[i].gameObject);

                if (i == fixSlot)
                {
                    seasonSlot[i].transform.localPosition = selectedSeasonSlotPos.localPosition;
                    seasonSlot[i].gameObject.SetActive(true);
                }
                else
                {
                    seasonSlot[i].transform.localPosition = seasonSlotInitPos[i] + new Vector3(i * 10, 600, 0);
                    seasonSlot[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Returns every season slot to its home and shows it. In the animated form each slot starts
    /// after i * 0.03 s, except fixSlot, which waits 0.2 s; the default -1 matches no slot.
    /// </summary>
    void SeasonSlotIntro(int fixSlot = -1, bool isAnim = false)
    {
        if (isAnim)
        {
            for (int i = 0; i < seasonSlot.Length; i++)
            {
                seasonSlot[i].gameObject.SetActive(true);

                iTween.Stop(seasonSlot[i].gameObject);
                iTween.MoveTo(seasonSlot[i].gameObject, iTween.Hash(
                    "delay", i == fixSlot ? 0.2f : i * 0.03f,
                    "islocal", true,
                    "time", animTime,
                    "position", seasonSlotInitPos[i],
                    "easetype", inEaseType));
            }
        }
        else
        {
            for (int i = 0; i < seasonSlot.Length; i++)
            {
                iTween.Stop(seasonSlot[i].gameObject);
                seasonSlot[i].gameObject.SetActive(true);
                seasonSlot[i].transform.localPosition = seasonSlotInitPos[i];
            }
        }
    }

    /// <summary>
    /// Stacks the hidden stage slots on the selected season slot's home, each with a random
    /// vertical jitter of up to 30, and puts the leaderboard button on the selected spot. A
    /// following StageSlotIntro(true) then appears to fan them out from there.
    /// </summary>
    void StageSlotToSeasonSlotPosition()
    {
        for (int i = 0; i < stageSlot.Length; i++)
        {
            iTween.Stop(stageSlot[i].gameObject);
            stageSlot[i].transform.localPosition = seasonSlotInitPos[GameData.selectedSeasonNum] + new Vector3(0, UnityEngine.Random.Range(-30f, 30f), 0);
            stageSlot[i].gameObject.SetActive(false);
        }
        iTween.Stop(leaderboardBtnAnchor.gameObject);
        leaderboardBtnAnchor.localPosition = selectedSeasonSlotPos.localPosition + new Vector3(0, UnityEngine.Random.Range(-30f, 30f), 0);
        leaderboardBtnAnchor.gameObject.SetActive(false);
    }

    /// <summary>
    /// Parks stage slots and the leaderboard button 60 units left of selectedSeasonSlotPos, with a
    /// random vertical jitter of up to 30, then hides them, either straight away or at the end of
    /// each tween.
    /// </summary>
    void StageSlotOutro(bool isAnim = false)
    {
        if (isAnim)
        {
            for (int i = 0; i < stageSlot.Length; i++)
            {
                iTween.Stop(stageSlot[i].gameObject);
                iTween.MoveTo(stageSlot[i].gameObject, iTween.Hash(
                    "islocal", true,
                    "time", animTime,
                    "position", selectedSeasonSlotPos.localPosition + new Vector3(-60, UnityEngine.Random.Range(-30f, 30f), 0),
                    "easetype", outEaseType,
                    "oncomplete", "DeactiveSlot"));
            }
            iTween.Stop(leaderboardBtnAnchor.gameObject);
            iTween.MoveTo(leaderboardBtnAnchor.gameObject, iTween.Hash(
                    "islocal", true,
                    "time", animTime,
                    "position", selectedSeasonSlotPos.localPosition + new Vector3(-60, UnityEngine.Random.Range(-30f, 30f), 0),
                    "easetype", outEaseType,
                    "oncomplete", "DeactiveSlot"));
        }
        else
        {
            for (int i = 0; i < stageSlot.Length; i++)
            {
                iTween.Stop(stageSlot[i].gameObject);
                stageSlot[i].transform.localPosition = selectedSeasonSlotPos.localPosition + new Vector3(-60, UnityEngine.Random.Range(-30f, 30f), 0);
                stageSlot[i].gameObject.SetActive(false);
            }
            leaderboardBtnAnchor.localPosition = selectedSeasonSlotPos.localPosition + new Vector3(-60, UnityEngine.Random.Range(-30f, 30f), 0);
            leaderboardBtnAnchor.gameObject.SetActive(false);
        }
    }

    void StageSlotIntro(bool isAnim = false)
    {
        if (isAnim)
        {
            for (int i = 0; i < stageSlot.Length; i++)
            {
                // ActiveSlot shows only slots that their last Init marked usable, so stages past
                // the season's maxStage stay hidden.
                stageSlot[i].ActiveSlot();
                
                iTween.Stop(stageSlot[i].gameObject);
                // Each duration is scaled by a random factor from 0.8 to 1.2, so with animTime 0.5
                // the slots land at different moments between 0.4 s and 0.6 s.
                iTween.MoveTo(stageSlot[i].gameObject, iTween.Hash(
                    "islocal", true,
                    "time", animTime * UnityEngine.Random.Range(0.8f, 1.2f),
                    "position", stageSlotInitPos[i],
                    "easetype", inEaseType));
            }
            leaderboardBtnAnchor.gameObject.SetActive(true);
            iTween.Stop(leaderboardBtnAnchor.gameObject);
            iTween.MoveTo(leaderboardBtnAnchor.gameObject, iTween.Hash(
                    "islocal", true,
                    "time", animTime * UnityEngine.Random.Range(0.8f, 1.2f),
                    "position", leaderboardInitPos,
                    "easetype", inEaseType));
        }
        else
        {
            for (int i = 0; i < stageSlot.Length; i++)
            {
                iTween.Stop(stageSlot[i].gameObject);
                stageSlot[i].ActiveSlot();
                stageSlot[i].transform.localPosition = stageSlotInitPos[i];
            }
            leaderboardBtnAnchor.localPosition = leaderboardInitPos;
        }
    }

    void UpdateSeasonUI()
    {
        for (int i = 0; i < seasonSlot.Length; i++)
        {
            seasonSlot[i].Init(gameObject, GameData.selectedGameMode, i);
        }
    }

    /// <summary>
    /// Stage slots keep this object as activator and send it SelectStageSlot when a playable one is
    /// pressed.
    /// </summary>
    void UpdateStageUI(int seasonNum)
    {
        for (int i = 0; i < stageSlot.Length; i++)
        {
            stageSlot[i].Init(gameObject, GameData.selectedGameMode, seasonNum, i);
        }
    }

    public void SelectSeasonSlot(SeasonSelectSlotUI selectSlot)
    {
        // At the stage level a tap on the one season slot still shown acts as Back.
        if (isStageSelectMode)
        {
            BackEvent();
            return;
        }
        UserData saveData = DataClass.Instance.userData;

        GameData.selectedSeasonNum = selectSlot.seasonNum;
        GameData.selectedVSTrack = selectSlot.seasonNum;
        // The stage marker starts on the season's playableStageMaxNum, so this value must index
        // into stageSlot.
        GameData.selectedStageNum = DataClass.Instance.GetSelectedSeasonData().playableStageMaxNum;

        // The season is saved as the championship cup's recent season first, and the recent track
        // heat data for the selected mode is then read back.
        saveData.GetChampCupData(GameData.selectedGameMode).recentPlaySeason = selectSlot.seasonNum;

        GameData.currentTrackHeatData = saveData.GetChampCupRecentTrackHeatData(GameData.selectedGameMode);

        isStageSelectMode = true;
        ChampSeasonSelectUI.isHeatSelectMode = true;

        stageSelectMarkerObj.SetParent(stageSlot[GameData.selectedStageNum].transform);
        stageSelectMarkerObj.Reset();
        stageSelectMarkerObj.SetSiblingIndex(0);

        SeasonSlotOutro(GameData.selectedSeasonNum, true);
        // UpdateStageUI must run before the intro. Init sets each slot's usable flag and active
        // state, StageSlotToSeasonSlotPosition then hides all of them, and StageSlotIntro re-shows
        // only the usable ones.
        UpdateStageUI(GameData.selectedSeasonNum);
        StageSlotToSeasonSlotPosition();
        StageSlotIntro(true);
    }

    public void SelectStageSlot(StageSelectSlotUI selectSlot)
    {
        // Locked stages ignore the tap; bonus stages start through their own state-machine event.
        if (!GameData.currentPlayData.isPlayableStage(GameData.selectedSeasonNum, selectSlot.stageNum))
            return;
        GameData.selectedStageNum = selectSlot.stageNum;

        if (StageData.IsBonusStage(selectSlot.stageNum))
        {
            GameControl.Instance.fsm.SendEvent("BONUS_START");
        }
        else
        {
            GameControl.Instance.fsm.SendEvent("START");
        }
    }

    public void BackEvent()
    {
        // At the season level Back leaves the screen through the state machine; at the stage level
        // it animates back to the season row.
        if (!isStageSelectMode)
        {
            GameControl.Instance.fsm.SendEvent("BACK");
        }
        else
        {
            unlockMarkerObj.gameObject.SetActive(false);
            StageSlotOutro(true);
            SeasonSlotIntro(GameData.selectedSeasonNum, true);

            isStageSelectMode = false;
            ChampSeasonSelectUI.isHeatSelectMode = false;
        }
    }

    public void ButtonAct_ScoreLeaderboard()
    {
        // Nothing opens unless the player is signed in; modes without a case show no leaderboard.
        if (!SocialService.IsAuthenticatedReqLogin())
            return;

        switch (GameData.selectedGameMode)
        {
            case DCGameMode.Bobsleigh:
                GameServiceManager.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_TRACKSCORE_BOBSLEIGH_ID");
                break;
            case DCGameMode.Luge:
                GameServiceManager.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_TRACKSCORE_LUGE_ID");
                break;
            case DCGameMode.Skeleton:
                GameServiceManager.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_TRACKSCORE_SKELETON_ID");
                break;
        }
    }
}
