/*
 * Coordinates the rivals in a versus race: it shows and sets up rivals from CharacterHandler's
 * data, forwards intro, ready and start calls to each active one, tracks the player's live rank by
 * comparing track percentages, and at the player's goal estimates times for unfinished rivals and
 * sorts all ids into rankID. Calls follow SettingVSPlayer, GameIntro, GameReady, GameGo, then
 * GameGoal per finisher; rank lookups need the player's GameGoal first, since only it fills
 * rankID. Id 4 stands for the player, other ids for rivals.
 */
using System.Collections.Generic;
using UnityEngine;

public class VSControl : MonoBehaviour
{
    //기본 유닛에 대한 배치 및 VS 게임 종료후 결과 전달임을 생각하면 됨.
    //VR 경기 종료나 새로고침이 필요할 때에는 이 모든 것을 새로 고침
    public static VSControl Instance;

    /// <summary>
    /// Rivals by id; only the first GameData.currentVSPlayerCount are active in a race.
    /// </summary>
    public VSPlayerManager[] vsPlayer;

    /// <summary>
    /// Finish time per id; 10000 marks a racer that has not finished.
    /// </summary>
    public float[] vsPlayerGoalTime;
    /// <summary>
    /// Ids ordered from fastest to slowest, filled at the player's goal.
    /// </summary>
    public List<int> rankID;
    public int playerRank;

    private bool isPlay;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
    }

    /// <summary>
    /// Returns the rival just ahead: the smallest percentage at or above the player's, or null if
    /// none; e.g. player at 0.5 and rivals at 0.4, 0.6, 0.8 give the one at 0.6.
    /// </summary>
    public VSPlayerManager GetHighRanker()
    {
        float closePercentage = -1;
        int i = -1;
        for (int j = 0; j < GameData.currentVSPlayerCount; ++j)
        {
            if (PathMoveControl.Instance.percentage <= vsPlayer[j].percentage)
            {
                // Minus one marks that no candidate has been chosen yet.
                if (closePercentage == -1 ||
                    vsPlayer[j].percentage < closePercentage)
                {
                    closePercentage = vsPlayer[j].percentage;
                    i = j;
                }
            }
        }
        if (i < 0)
        {
            return null;
        }
        return vsPlayer[i];
    }

    /// <summary>
    /// Mirror of GetHighRanker: the largest percentage at or below the player's; a rival tied with
    /// the player is returned by both.
    /// </summary>
    public VSPlayerManager GetLowRanker()
    {
        float closePercentage = -1;
        int i = -1;
        for (int j = 0; j < GameData.currentVSPlayerCount; ++j)
        {
            if (PathMoveControl.Instance.percentage >= vsPlayer[j].percentage)
            {
                if (closePercentage == -1 ||
                    vsPlayer[j].percentage > closePercentage)
                {
                    closePercentage = vsPlayer[j].percentage;
                    i = j;
                }
            }
        }
        if (i < 0)
        {
            return null;
        }
        return vsPlayer[i];
    }

    // Update is called once per frame
    void Update()
    {
        // Rank updates only between GameGo and the player's goal.
        if (!isPlay)
        {
            return;
        }
        playerRank = 1;
        for (int i = 0; i < GameData.currentVSPlayerCount; i++)
        {
            // Counts only rivals strictly ahead, so ties favour the player; two rivals ahead give
            // rank 3.
            if (PathMoveControl.Instance.percentage <
                vsPlayer[i].percentage)
            {
                playerRank++;
            }
        }
    }

    /// <summary>
    /// 이 기능이 필요한 이유는 게임 플레이 중에 랭킹별로 재배치할 일이 생기기 때문
    /// </summary>
    public void SettingVSPlayer()
    {
        // Empties the existing list rather than replacing it.
        if (rankID == null)
        {
            rankID = new List<int>();
        }
        else
        {
            rankID.Clear();
        }

        for (int i = 0; i < vsPlayer.Length; ++i)
        {
            //캐릭터의 카운팅에 따라서 보여줄 플레이어 캐릭터 수를 정한다.
            if (i < GameData.currentVSPlayerCount)
            {
                vsPlayer[i].gameObject.SetActive(true);
                // Rival i gets the level and the item stats for the selected game mode of
                // CharacterHandler's rival i.
                vsPlayer[i].SetVSPlayer(CharacterHandler.Instance.vsPlayer[i].level,
                                        CharacterHandler.Instance.vsPlayer[i].GetItemStaticOf(GameData.selectedGameMode));
            }
            else
            {
                vsPlayer[i].gameObject.SetActive(false);
            }
            // Every slot, active or not, gets the not-finished mark that GameGoal checks.
            vsPlayerGoalTime[i] = 10000;
        }
    }

    /// <summary>
    /// 마치 필드의 타이틀 인트로를 시연하는 것과 비슷
    /// </summary>
    public void GameIntro()
    {
        for (int i = 0; i < GameData.currentVSPlayerCount; ++i)
        {
            vsPlayer[i].InitSetting();
        }
    }

    /// <summary>
    /// 진짜 준비중인 유닛을 보여 일으켜 세운다.
    /// </summary>
    public void GameReady()
    {
        for (int i = 0; i < GameData.currentVSPlayerCount; ++i)
        {
            vsPlayer[i].Ready();
        }
    }

    /// <summary>
    /// 이 기능은 실제 플레이입니다. start 입니다. 여기서는 초기에 대기 후 play start
    /// </summary>
    public void GameGo()
    {
        // Starts live ranking before the rivals begin pushing.
        isPlay = true;
        //최총 시작 다 한방에 시작시키면 됨
        for (int i = 0; i < GameData.currentVSPlayerCount; ++i)
        {
            vsPlayer[i].GameGo();
        }
    }

    /// <summary>
    /// Records a finisher's time; when id 4, the player, finishes, it also estimates the remaining
    /// times and builds rankID.
    /// </summary>
    public void GameGoal(int id, float goalTime)
    {
        Debug.Log("GameGoal" + id + " , " + goalTime);
        vsPlayerGoalTime[id] = goalTime;
        if (id == 4)
        {
            // Only the player's goal stops the live rank update.
            isPlay = false;
            // 나머지 배열
            for (int i = 0; i < GameData.currentVSPlayerCount; ++i)
            {
                if (vsPlayerGoalTime[i] == 10000)
                {
                    // Extrapolates by progress: the player finishing at percentage 0.95 in 60 s
                    // with a rival at 0.76 gives 0.95 * 60 / 0.76 = 75 s.
                    vsPlayerGoalTime[i] =
                        (PathMoveControl.Instance.percentage * goalTime) / vsPlayer[i].percentage;
                }
            }

            rankID.Clear();
            // Selection sort over ids 0 to 4: each pass takes the smallest remaining time, equal
            // times keep the lower id first, and inactive slots keep 10000 so they rank after
            // every finisher.
            List<int> idList = new List<int>();
            for (int i = 0; i < 5; i++)
            {
                idList.Add(i);
            }
            for (int i = 0; i < 5; i++)
            {
                float minGoalTime = vsPlayerGoalTime[idList[0]];
                int minID = idList[0];
                for (int j = 1; j < idList.Count; j++)
                {
                    if (minGoalTime > vsPlayerGoalTime[idList[j]])
                    {
                        minGoalTime = vsPlayerGoalTime[idList[j]];
                        minID = idList[j];
                    }
                }
                rankID.Add(minID);
                idList.Remove(minID);
            }
        }
    }

    /// <summary>
    /// Rival name by id; unlike the rank lookups, id 4 is not treated as the player here.
    /// </summary>
    public string GetPlayerNamefromID(int id)
    {
        return CharacterHandler.Instance.vsPlayer[id].name;
    }

    public CharacterData GetPlayerDataFromID(int id)
    {
        return CharacterHandler.Instance.vsPlayer[id];
    }

    public string GetPlayerNamefromRank(int rank)
    {
        //0부터 rank　1이다.
        Debug.Log("rank" + rank);
        // Ranks are 1-based, so rank 1 reads rankID[0].
        int id = rankID[rank - 1];
        Debug.Log("id" + id);
        // The player's name comes from the social service rather than CharacterHandler.
        if (id == 4)
        {
            return SocialService.GetPlayerName();
        }
        else
        {
            return CharacterHandler.Instance.vsPlayer[id].name;
        }
    }

    public float GetPlayTimefromRank(int rank)
    {
        int id = rankID[rank - 1];
        // The player's time comes from the stored game record, not from vsPlayerGoalTime.
        if (id == 4)
        {
            return GameData.GetGameRecord();
        }
        else
        {
            return vsPlayerGoalTime[id];
        }
    }

    public CharacterData GetPlayDatafromRank(int rank)
    {
        int id = rankID[rank - 1];
        // The player's data comes from the game service rather than CharacterHandler.
        if (id == 4)
        {
            return GameServiceManager.Instance.playerInfo;
        }
        else
        {
            return CharacterHandler.Instance.vsPlayer[id];
        }
    }
}
