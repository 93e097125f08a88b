/*
 * Keeps championship cup state per game mode as one TrackHeatData per SeasonStatic season. Each
 * season holds 29 rival HeatRecords plus the player's record, which is marked by contryId -1.
 * Rivals get four heat times rolled around a standard time that depends on the accumulated cup
 * points. TrackHeatData reorders its list in place by start order or by ranking and stamps the
 * order and rank fields onto the records; sortType and the stored heat numbers let later calls
 * skip a re-sort. From heat 3 on, only the top 20 after three heats are re-ranked, and the player
 * counts as eliminated below 20th.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class ChampionCupData {
    public DCGameMode gameMode;
    public int recentPlaySeason;
    public List<TrackHeatData> trackHeatData;

    /// <summary>
    /// Each season starts with zero points and freshly rolled rivals.
    /// </summary>
    public ChampionCupData(DCGameMode gameMode)
    {
        this.gameMode = gameMode;
        recentPlaySeason = 0;
        trackHeatData = new List<TrackHeatData>();
        List<SeasonStatic> seasonStatics = SeasonStatic.GetSeasonStatic(gameMode);
        for(int i=0; i<seasonStatics.Count; i++)
        {
            trackHeatData.Add(new TrackHeatData(0,seasonStatics[i]));
        }
    }

    public long GetTotalChampionPoint()
    {
        long result = 0;
        for (int i=0;i<trackHeatData.Count;i++)
        {
            // Each ObscuredInt is read as an int before being added to the long total.
            result += (int)trackHeatData[i].championCupPoint;
        }
        return result;
    }

    /// <summary>
    /// Re-rolls the season's rivals while carrying its points over, so the new standard times
    /// reflect them. seasonNum indexes both lists and must be in range.
    /// </summary>
    public void NewTrackDataOf(int seasonNum)
    {
        List<SeasonStatic> seasonStatics = SeasonStatic.GetSeasonStatic(gameMode);
        int totalChampionPoint = (int)trackHeatData[seasonNum].championCupPoint;
        trackHeatData[seasonNum] = new TrackHeatData(totalChampionPoint, seasonStatics[seasonNum]);
    }


    /// <summary>
    /// A null list, for example after deserialization, is rebuilt, and existing entries are left
    /// untouched. If there are fewer seasons than stored entries, the extra entries stay.
    /// </summary>
    public void DataInit()
    {
        if (trackHeatData == null)
        {
            trackHeatData = new List<TrackHeatData>();
        }
        List<SeasonStatic> seasonStatics = SeasonStatic.GetSeasonStatic(gameMode);

        //시즌 추가되었을때
        if (seasonStatics.Count > trackHeatData.Count)
        {
            int existingSeason = trackHeatData.Count;
            for(int i = existingSeason; i < seasonStatics.Count; ++i)
            {
                trackHeatData.Add(new TrackHeatData(0, seasonStatics[i]));
            }
        }

    }


}

[System.Serializable]
public class HeatRecord
{
    /// <summary>
    /// These four fields are not serialized; the sorting methods recompute them.
    /// </summary>
    [System.NonSerialized] public int startOrder;
    [System.NonSerialized] public int rankOrder;
    [System.NonSerialized] public float behindTime;
    [System.NonSerialized] public int rankNum;
    public int contryId;
    public float[] record;

    public HeatRecord(int _contryId, float standardTime)
    {
        record = new float[4];
        contryId = _contryId;

        // The player's record is created with standardTime 0, so its four heat times stay 0 until
        // it is played.
        if (standardTime > 0)
        {
            for (int i = 0; i < record.Length; ++i)
            {
                // Each heat gets the standard time ±0.5 s. Two independent 1-in-20 rolls can add
                // 0.5 to 2 s or take off 0.2 to 1 s; with a standard of 60, most heats fall within
                // 59.5..60.5.
                record[i] = standardTime + Random.Range(-0.5f, 0.5f) + (Random.Range(0, 20) < 1 ? Random.Range(0.5f, 2f) : 0) + (Random.Range(0, 20) < 1 ? Random.Range(-0.2f, -1f) : 0);
            }
        }
    }

    /// <summary>
    /// Copies only contryId and the times, so GetRankedListByPlayerOrder can stamp ranks on copies
    /// without changing the stored records.
    /// </summary>
    public HeatRecord(HeatRecord original)
    {
        record = new float[4];
        contryId = original.contryId;
        for(int i = 0; i < 4; i++)
        {
            record[i] = original.record[i];
        }
    }

    /// <summary>
    /// The sum includes heat heatCount itself: 0 returns the first heat only and 3 sums all four,
    /// while anything above 3 runs past the array.
    /// </summary>
    public float SumOfTime(int heatCount)
    {
        float result = 0;
        for (int i = 0; i <= heatCount; i++)
        {
            result += record[i];
        }
        return result;
    }
}

[System.Serializable]
public class TrackHeatData {
    public List<HeatRecord> heatRecord;

    public float bestRecord;
    public int heatCount;
    public int retryLastHeatCount;

    /// <summary>
    /// Cached list position of the player's record; it goes stale whenever the list is reordered,
    /// so the lookups below check it before scanning.
    /// </summary>
    private int playerRecordIndex;
    public int sortByPlayerOrderInHeat;
    public int sortByRankingOrderInHeat;
    public int sortType; //0이면 없음, 1이면 playOder, 2면 rankingOrder

    public ObscuredInt championCupPoint;




    public TrackHeatData(int totalChampionPoint, SeasonStatic seasonData)
    {
        championCupPoint = totalChampionPoint;
        heatRecord = new List<HeatRecord>();
        // Indices 0..28 are rivals and the player is appended last, giving 30 records.
        for (int i = 0; i < 29; i++)
        {
            heatRecord.Add(new HeatRecord(DCConst.GetChampRivalNationCode(i), seasonData.GetChampCupStdSpeedOfRival(totalChampionPoint, i)));
        }
        heatRecord.Add(new HeatRecord(-1, 0));
    }

    public HeatRecord GetPlayerRecord()
    {
        if(heatRecord == null)
        {
            return null;
        }
        if (playerRecordIndex >= heatRecord.Count)
        {
            return null;
        }

        // A hit on the cached index avoids a scan; otherwise the first -1 record found refreshes
        // the cache, and null means there is none.
        if (heatRecord[playerRecordIndex].contryId == -1)
        {
            return heatRecord[playerRecordIndex];
        }
        else
        {
            for (int i=0;i<heatRecord.Count;i++)
            {
                if (heatRecord[i].contryId == -1)
                {
                    playerRecordIndex = i;
                    return heatRecord[i];
                }
            }
        }
        return null;
    }

    public int GetPlayerIndex()
    {
        if (heatRecord == null)
        {
            return -1;
        }
        if (playerRecordIndex >= heatRecord.Count)
        {
            return -1;
        }

        // Same lookup as GetPlayerRecord, but it returns the position or -1.
        if (heatRecord[playerRecordIndex].contryId == -1)
        {
            return playerRecordIndex;
        }
        else
        {
            for (int i = 0; i < heatRecord.Count; i++)
            {
                if (heatRecord[i].contryId == -1)
                {
                    playerRecordIndex = i;
                    return i;
                }
            }
        }
        return -1;
    }





    public void SortingListByStartingOrder()
    {
        SortingListByStartingOrder(heatCount);
    }

    public void SortingListByStartingOrder(int heatCount)
    {
        sortByPlayerOrderInHeat = heatCount;
        sortType = 1;
        HeatRecord player = GetRecordOfContry(14);
        // The seed is the first heat time of the code-14 record times 10000 (61.2345 gives
        // 612345), or 0 if that record is absent, so the heat-0 shuffle repeats for the same time.
        System.Random rand = new System.Random(player != null ? (int)(player.SumOfTime(0) * 10000) : 0);

        switch (heatCount)
        {
            case 0:
                // Ordering by contryId first makes the shuffle start from a fixed order, so the
                // same seed yields the same start list whatever the current order.
                heatRecord = heatRecord.OrderBy(item => (item != null ? item.contryId : 10000)).ToList();
                heatRecord = heatRecord.OrderBy(item => rand.Next()).ToList();
                break;
            case 1:
            case 3:
                // The fastest 20 by time through the previous heat are written in reverse, so
                // temp[0] lands at index 19 and starts last; the rest stay in time order. At least
                // 20 records are needed.
                List<HeatRecord> temp = heatRecord.OrderBy(item => (item != null ? item.SumOfTime(heatCount - 1) : 10000)).ToList();
                for (int i = 0; i < heatRecord.Count; ++i)
                {
                    if (i < 20)
                    {
                        heatRecord[19 - i] = temp[i];
                    }
                    else
                    {
                        heatRecord[i] = temp[i];
                    }
                }
                break;
            case 2:
                // For heat 2 the start order is plain time order, fastest first; other heat values
                // keep the current order but still restamp startOrder.
                heatRecord = heatRecord.OrderBy(item => (item != null ? item.SumOfTime(1) : 1000)).ToList();
                break;
        }

        for (int i=0;i<heatRecord.Count;i++)
        {
            heatRecord[i].startOrder = i;
        }
        
    }

    public void SortingListByTimeRecord()
    {
        SortingListByRankingOrder(heatCount);
    }

    public void SortingListByRankingOrder(int heatCount)
    {
        sortByRankingOrderInHeat = heatCount;
        sortType = 2;

        if (heatCount < 3)
        {
            // Ties on time are broken by contryId.
            heatRecord = heatRecord.OrderBy(item => (item != null ? item.SumOfTime(heatCount) : 10000)).ThenBy(item => (item != null ? item.contryId : 1000)).ToList();

        }
        else
        {
            // From heat 3 on, the full list is ordered by the three-heat sum, then only the first
            // 20 are re-sorted by the four-heat sum; positions from 20 on keep their three-heat
            // order.
            heatRecord = heatRecord.OrderBy(item => (item != null ? item.SumOfTime(2) : 10000)).ThenBy(item => (item != null ? item.contryId : 1000)).ToList();
            List<HeatRecord> temp = new List<HeatRecord>();

            for (int i = 0; i < 20; ++i)
            {
                temp.Add(heatRecord[i]);
            }
            temp = temp.OrderBy(item => (item != null ? item.SumOfTime(3) : 10000)).ThenBy(item => (item != null ? item.contryId : 1000)).ToList();
            for (int i = 0; i < 20; ++i)
            {
                heatRecord[i] = temp[i];
            }
        }

        for (int i = 0; i < heatRecord.Count; i++)
        {
            heatRecord[i].rankOrder = i;
        }
        int rank = 0;
        float currentTime = 0.0f;
        int sameTimeCount = 0;
        float bestTime = 0.0f;
        // Equal sums share a rank and the next distinct sum skips ahead, so 60, 60, 61 give 1, 1,
        // 3. A leading sum of exactly 0 equals the starting currentTime, so such records keep
        // rankNum 0.
        for (int i = 0; i < heatRecord.Count; i++)
        {
            float recordTime = heatRecord[i].SumOfTime(heatCount);
            if (recordTime != currentTime)
            {
                rank += sameTimeCount + 1;
                sameTimeCount = 0;
                currentTime = recordTime;
                if (bestTime == 0.0f)
                {
                    bestTime = recordTime;
                }
            }
            else
            {
                sameTimeCount++;
            }
            heatRecord[i].rankNum = rank;
            heatRecord[i].behindTime = recordTime - bestTime;
        }
    }

    public List<HeatRecord> GetRankedListByPlayerOrder(int heatNum, int playCount)
    {
        // The list is re-sorted only when the cached sort type or heat differs.
        if (sortByPlayerOrderInHeat != heatNum || sortType != 1)
        {
            SortingListByStartingOrder(heatNum);
        }
        List<HeatRecord> currentRank = new List<HeatRecord>();
        // Takes copies of the first playCount starters and ranks them by their time through
        // heatNum; the stored list keeps its own ranking fields. playCount must not exceed the
        // list size.
        for (int i = 0; i < playCount; i++)
        {
            currentRank.Add (new HeatRecord(heatRecord[i]));
        }
        currentRank = currentRank.OrderBy(item => (item != null ? item.SumOfTime(heatNum) : 10000)).ThenBy(item => (item != null ? item.contryId : 1000)).ToList();


            for (int i = 0; i < currentRank.Count; i++)
        {
            currentRank[i].rankOrder = i;
        }
        int rank = 0;
        float currentTime = 0.0f;
        int sameTimeCount = 0;
        float bestTime = 0.0f;
        for (int i = 0; i < currentRank.Count; i++)
        {
            float recordTime = currentRank[i].SumOfTime(heatNum);
            if (recordTime != currentTime)
            {
                rank += sameTimeCount + 1;
                sameTimeCount = 0;
                currentTime = recordTime;
                if (bestTime == 0.0f)
                {
                    bestTime = recordTime;
                }
            }
            else
            {
                sameTimeCount++;
            }
            currentRank[i].rankNum = rank;
            currentRank[i].behindTime = recordTime - bestTime;
        }
        return currentRank;
    }




    /// <summary>
    /// num is a position in the current list order, whichever sort ran last.
    /// </summary>
    public int GetRankOfIndex(int num)
    {
        return heatRecord[num].rankNum;
    }

    public HeatRecord GetRecordOfContry(int contryCode)
    {
        for (int i=0;i<heatRecord.Count;i++)
        {
            if (heatRecord[i].contryId == contryCode)
            {
                return heatRecord[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Matches rankOrder from the last ranking sort; a start-order sort does not restamp rankOrder.
    /// </summary>
    public HeatRecord GetRecordOfRank(int rank)
    {
        for (int i = 0; i < heatRecord.Count; i++)
        {
            if (heatRecord[i].rankOrder == rank)
            {
                return heatRecord[i];
            }
        }
        return null;
    }





    public int GetRankOfPlayer()
    {
        return GetPlayerRecord().rankNum;
    }

    public bool IsEliminatedPlayer()
    {
        if (heatCount < 3)
        {
            return false;
        }
        // The check re-sorts heatRecord itself by the heat-2 ranking, so the list order changes as
        // a side effect.
        if (sortType != 2 || sortByRankingOrderInHeat != 2)
        {
            SortingListByRankingOrder(2);
        }
        return GetPlayerIndex() > 19;
    }
}
