/*
 * This is the player's saved profile: currency, level and experience, equipped and owned items,
 * per-mode progress and flags. Bucks, coin, level, exp and the auto-push count are stored as
 * anti-cheat ObscuredInt values and changed through properties that clamp the value and fire a
 * DCAction event. The Exp setter turns surplus experience into levels using AppData's per-level
 * requirement. DataInit fills in missing collections and defaults after loading, and extends
 * season progress when the static data has more cups than the save. The cost helpers check, spend
 * or add bucks and coin through those properties, and flags live in a dictionary whose keys pass
 * through ObscuredString.EncryptDecrypt.
 */
using UnityEngine;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

using System;
using System.Linq;

[System.Serializable]
public class UserData
{
    public int version; //버전체크용

    [SerializeField]
    ObscuredInt bucks;
    [NonSerialized]
    public DCAction<int> OnBucksChange;

    [SerializeField]
    ObscuredInt coin;
    [NonSerialized]
    public DCAction<int> OnCoinChange;

    [SerializeField]
    ObscuredInt level;
    [NonSerialized]
    public DCAction<int, int> OnLevelChange;

    [SerializeField]
    ObscuredInt exp;
    [NonSerialized]
    public DCAction<int> OnExpChange;

    public int VSLevel;

    public List<string> equippedItemList;
    public List<string> purchasedItemList;
    public Dictionary<string, ItemUpgradeInfo> upgradeDict;

    public DCGameMode lastGameMode;
    public DCGameType lastGameType;

    public int currentVSPlayerCount;

    public int serverID; // 유저 ID값 조회용

    public double totalPlayTime; // 랜덤스타트용, 총 게임 플레이 시간
    public double autoPushStartTime; // 오토푸시 시작 시간

    ObscuredInt autoPushUseCount; // 광고 시청 횟수
    [NonSerialized]
    public DCAction<int> OnAutoPushUseCountChange;

    public PlayData playDataBobsleigh;
    public PlayData playDataLuge;
    public PlayData playDataSkeleton;

    public ChampionCupData champDataBobsleigh;
    public ChampionCupData champDataLuge;
    public ChampionCupData champDataSkeleton;

    public long totalVsReward; // VS모드 보상(사용안함)

    /// <summary>
    /// Keys are ids passed through ObscuredString.EncryptDecrypt, so read and write this only
    /// through GetFlag and SetFlag.
    /// </summary>
    public Dictionary<string, ObscuredInt> flag;

    public int Bucks
    {
        get { return bucks;}
        
        set
        {
            // Results below zero are clamped: spending 50 while holding 30 stores 0, and listeners
            // receive 0.
            bucks = Mathf.Max(value, 0);
            OnBucksChange.doAction(bucks);
        }
    }

    public int Coin
    {
        get { return coin; }

        set
        {
            coin = Mathf.Max(value, 0);    
            OnCoinChange.doAction(coin);
        }
    }

    public int Level
    {
        get { return level; }

        set
        {
            int oldLevel = level;
            // Levels are limited to the range 0 to 29.
            level = Mathf.Clamp(value, 0, 29);
            // The gap is the change actually stored: from level 28, setting 35 stores 29 and
            // reports a gap of 1.
            int levelGap = level - oldLevel;

            OnLevelChange.doAction(level, levelGap);
        }
    }

    public int Exp
    {
        get { return exp; }

        set
        {
            // 최고 레벨 일 때는 Exp 0 으로 처리.
            exp = (level < 29) ? Mathf.Max(value, 0) : 0;

            // Needs AppData.Instance. The requirement for the current level decides whether any
            // level is gained at all.
            if (exp >= AppData.Instance.GetRequireExpForLevel(level))
            {
                int newLevel = level;
                int remainExp = exp;

                // Worked example: at level 0, setting 450 with requirements of 200 and 222 for
                // levels 0 and 1 leaves 250 at level 1, then 28 at level 2. The loop stops there
                // if level 2 needs more than 28.
                do
                {
                    remainExp -= AppData.Instance.GetRequireExpForLevel(newLevel);
                    newLevel++;
                } while (remainExp >= AppData.Instance.GetRequireExpForLevel(newLevel));

                // Exp is stored before Level is assigned, so OnLevelChange listeners already see
                // the leftover amount. The loop has no cap of its own; the Level setter clamps the
                // result to 29 and reports the gap that was actually stored.
                exp = remainExp;
                Level = newLevel;
            }

            // Fires once with the final value, after any level-up event.
            OnExpChange.doAction(exp);
        }
    }

    public int AutoPushUseCount
    {
        get { return autoPushUseCount; }

        set
        {
            // Values below zero are stored as 0.
            autoPushUseCount = Mathf.Max(value, 0);
            OnAutoPushUseCountChange.doAction(autoPushUseCount);
        }
    }

    public string GetEquippedItemOf(DCItemType itemType)
    {
        // A null list reports that nothing is equipped instead of throwing.
        if(equippedItemList == null)
            return null;

        for(int i = 0; i < equippedItemList.Count; ++i)
        {
            // Returns the first equipped id whose static item has this type. An id that is missing
            // from ItemStatic.dict throws KeyNotFoundException.
            if(ItemStatic.dict[equippedItemList[i]].itemType == itemType)
                return equippedItemList[i];
        }
        return null;
    }

    public ItemStatic GetEquippedItemStaticOf(DCItemType itemType)
    {
        if(equippedItemList == null)
            return null;

        for(int i = 0; i < equippedItemList.Count; ++i)
        {
            if(ItemStatic.dict[equippedItemList[i]].itemType == itemType)
                return ItemStatic.dict[equippedItemList[i]];
        }
        return null;
    }

    public ItemStatic GetEquipmentOfGameMode(DCGameMode gameMode)
    {
        // Each game mode maps to the equipped item of the matching sled type; any other mode gets
        // null.
        switch (gameMode)
        {
            case DCGameMode.Bobsleigh:
                return GetEquippedItemStaticOf(DCItemType.Bobsleigh);

            case DCGameMode.Luge:
                return GetEquippedItemStaticOf(DCItemType.Luge);

            case DCGameMode.Skeleton:
                return GetEquippedItemStaticOf(DCItemType.Skeleton);
        }
        return null;
    }

    public void EquipItem(ItemStatic itemData)
    {
        // Removing the current item of the same type first keeps at most one equipped item per
        // type. equippedItemList must already exist, which DataInit ensures.
        string equippedItemName = GetEquippedItemOf(itemData.itemType);
        if (!string.IsNullOrEmpty(equippedItemName))
        {
            equippedItemList.Remove(equippedItemName);
        }

        // Stores the item's game object name, which GetEquippedItemOf later looks up in
        // ItemStatic.dict.
        equippedItemList.Add(itemData.gameObject.name);
    }

    // 아이템 광고 횟수
    public int GetItemFreeAdCount(string itemId)
    {
        // GetFlag returns -1 for an unset id, and the clamp turns that into 0 ads.
        return Mathf.Max(0, GetFlag(string.Format("{0}-freeAd", itemId)));
    }

    public void SetItemFreeAdCount(string itemId, int num)
    {
        // The flag key is the item id with a "-freeAd" suffix, the same key that
        // GetItemFreeAdCount reads.
        SetFlag(string.Format("{0}-freeAd", itemId), num);
    }

    // 오토푸쉬보너스 적용 시간인지 체크
    public bool IsAutoPushBonusActive()
    {
        // autoPushStartTime is an OLE Automation date, read with DateTime.FromOADate and compared
        // against local time. The bonus lasts 10 minutes from that moment.
        return ((DateTime.Now - DateTime.FromOADate(autoPushStartTime)).TotalMinutes < 10);
    }

    public void DataInit()
    {
        // Fills in whatever is missing, on a new save or after loading; most steps check before
        // adding, so repeated runs do not duplicate those entries.
        if(purchasedItemList == null)
            purchasedItemList = new List<string>();
        // 게임 특화 여부에 따른 기본아이템 지급
        foreach (ItemStatic item in ItemStatic.list)
        {
            // Grants every free item that needs no gold medals and skips ids already owned.
            if (item.cost.type == DCCostType.free && !purchasedItemList.Contains(item.itemId) && item.requireGoldMedal == 0)
            {
                purchasedItemList.Add(item.itemId);
            }
        }

        if(equippedItemList == null)
        {
            equippedItemList = new List<string>();
        }
        // An empty list gets one default item per slot. The helmet check below also covers saves
        // that hold other items but no helmet.
        if(equippedItemList.Count == 0)
        {
            equippedItemList.Add("b-Item01");
            equippedItemList.Add("l-Item01");
            equippedItemList.Add("s-Item01");
            equippedItemList.Add("u-Item01");
            equippedItemList.Add("p-Item01");
            equippedItemList.Add("h-Item01");
        }
        if(GetEquippedItemStaticOf(DCItemType.Helmet) == null)
        {
            equippedItemList.Add("h-Item01");
        }

        if(upgradeDict == null)
        {
            upgradeDict = new Dictionary<string, ItemUpgradeInfo>();
        }
        // Only these three base items receive a default upgrade record here.
        if(!upgradeDict.ContainsKey("b-Item01"))
        {
            upgradeDict.Add("b-Item01", new ItemUpgradeInfo());
        }
        if(!upgradeDict.ContainsKey("l-Item01"))
        {
            upgradeDict.Add("l-Item01", new ItemUpgradeInfo());
        }
        if(!upgradeDict.ContainsKey("s-Item01"))
        {
            upgradeDict.Add("s-Item01", new ItemUpgradeInfo());
        }

        if(playDataBobsleigh == null)
            playDataBobsleigh = new PlayData();

        if(playDataLuge == null)
            playDataLuge = new PlayData();

        if(playDataSkeleton == null)
            playDataSkeleton = new PlayData();

        // Runs after the null checks above, so each PlayData exists; its season list grows to
        // match SeasonStatic.
        AddNewSeasonData(playDataBobsleigh, SeasonStatic.listBobsleigh);
        AddNewSeasonData(playDataLuge, SeasonStatic.listLuge);
        AddNewSeasonData(playDataSkeleton, SeasonStatic.listSkeleton);

        if(champDataBobsleigh == null)
            champDataBobsleigh = new ChampionCupData(DCGameMode.Bobsleigh);

        if(champDataLuge == null)
            champDataLuge = new ChampionCupData(DCGameMode.Luge);

        if(champDataSkeleton == null)
            champDataSkeleton = new ChampionCupData(DCGameMode.Skeleton);

        // Called for every mode, whether its data was just created or loaded.
        champDataBobsleigh.DataInit();
        champDataLuge.DataInit();
        champDataSkeleton.DataInit();
    }

    private void AddNewSeasonData(PlayData playData, List<SeasonStatic> seasonStatic)
    {
        List<SeasonData> seasonData = playData.seasonData;
        // Expects seasonData to be non-null and, because it reads index Count - 1, to hold at
        // least one entry. With 3 saved cups and 4 static cups, lastSavedCupNum is 2 and one
        // locked record is added.
        if(seasonData.Count < seasonStatic.Count)
        {
            int lastSavedCupNum = seasonData.Count - 1;

            // 버전 업으로 컵이 추가되는 경우 코드
            int addCupCount = seasonStatic.Count - seasonData.Count;
            for(int i = 0; i < addCupCount; ++i)
            {
                seasonData.Add(new SeasonData(false));
            }

            // If the last saved cup was played up to its final stage (maxStage - 1), the first new
            // cup opens at stage 0 and the playable season count rises to include it. Otherwise
            // the new cups stay locked.
            int prevCupReachedStage = seasonData[lastSavedCupNum].playableStageMaxNum;
            if(prevCupReachedStage >= seasonStatic[lastSavedCupNum].maxStage - 1)
            {
                seasonData[lastSavedCupNum + 1].playableStageMaxNum = 0;
                playData.RaisePlayableSeasonMaxNum(lastSavedCupNum + 1);
            }
        }
    }

    public PlayData GetPlayData(DCGameMode gameMode)
    {
        switch(gameMode)
        {
        case DCGameMode.Bobsleigh: return playDataBobsleigh;
        case DCGameMode.Luge: return playDataLuge;
        case DCGameMode.Skeleton: return playDataSkeleton;
        }
        return null;
    }

    public ChampionCupData GetChampCupData(DCGameMode gameMode)
    {
        switch(gameMode)
        {
        case DCGameMode.Bobsleigh: return champDataBobsleigh;
        case DCGameMode.Luge: return champDataLuge;
        case DCGameMode.Skeleton: return champDataSkeleton;
        }
        return null;
    }

    public TrackHeatData GetChampCupRecentTrackHeatData(DCGameMode gameMode)
    {
        ChampionCupData champCupData = GetChampCupData(gameMode);
        
        if(champCupData != null)
        {
            // Indexes the heat data by the most recently played season, which must be a valid
            // index into trackHeatData.
            return champCupData.trackHeatData[champCupData.recentPlaySeason];
        }

        return null;
    }

    // 획득 총 메달 수
    public int GetTotalMedalOf(int medalType)
    {
        // Adds up one medal type across all three modes; all three PlayData must exist, which
        // DataInit guarantees.
        return playDataBobsleigh.GetEachMedalColor(medalType) +
            playDataLuge.GetEachMedalColor(medalType) +
            playDataSkeleton.GetEachMedalColor(medalType);
    }

    // VS 모드 플레이 가능 컵
    public int GetAvailableTrackInVSMode()
    {
        int bobsleighVSAvailableSeason = playDataBobsleigh.playableSeasonMaxNum;
        int lugeVSAvailableSeason = playDataLuge.playableSeasonMaxNum;
        int skeletonVSAvailableSeason = playDataSkeleton.playableSeasonMaxNum;

        // The highest playable season across the three modes; GetAvailableTrackInChampMode below
        // computes the same value.
        return Mathf.Max(Mathf.Max(bobsleighVSAvailableSeason, lugeVSAvailableSeason), skeletonVSAvailableSeason);
    }

    // 챔위대회 모드 플레이 가능 컵
    public int GetAvailableTrackInChampMode()
    {
        int bobsleighChampAvailableSeason = playDataBobsleigh.playableSeasonMaxNum;
        int lugeChampAvailableSeason = playDataLuge.playableSeasonMaxNum;
        int skeletonChampAvailableSeason = playDataSkeleton.playableSeasonMaxNum;

        return Mathf.Max(Mathf.Max(bobsleighChampAvailableSeason, lugeChampAvailableSeason), skeletonChampAvailableSeason);
    }

    // 플래그
    public int GetFlag(string id)
    {
        if(flag == null)
            flag = new Dictionary<string, ObscuredInt>();

        // The id is encrypted the same way here and in SetFlag, so the same plain id always
        // reaches the same key.
        if(flag.ContainsKey(ObscuredString.EncryptDecrypt(id)))
            return flag[ObscuredString.EncryptDecrypt(id)];
        // -1 marks a flag that has never been set.
        return -1;
    }

    public void SetFlag(string id, int num = 1)
    {
        if(flag == null)
            flag = new Dictionary<string, ObscuredInt>();

        // Overwrites any existing value. The default of 1 serves as a plain on marker.
        flag[ObscuredString.EncryptDecrypt(id)] = num;
    }

    // 코스트 체크/소비/추가
    public bool IsExistCost(DCCost cost)
    {
        // Any cost type other than the four handled here returns false.
        switch (cost.type)
        {
            case DCCostType.notAvailable:
                {
                    return false;
                }

            case DCCostType.free:
                {
                    return true;
                }

            case DCCostType.bucks:
                {
                    // Reads the field directly, so checking a cost fires no change event.
                    if ((int)bucks >= cost.amount)
                    {
                        return true;
                    }
                    break;
                }

            case DCCostType.coin:
                {
                    if ((int)coin >= cost.amount)
                    {
                        return true;
                    }
                    break;
                }
        }
        return false;
    }

    public bool ConsumeCost(DCCost cost)
    {
        switch(cost.type) 
        {
            case DCCostType.notAvailable:
                {
                    return false;
                }
                
            case DCCostType.free:
                {
                    return true;
                }
                    
            case DCCostType.bucks:
                {
                    // Same affordability test as IsExistCost. Subtracting through Bucks fires
                    // OnBucksChange, and because the check passed, the result never needs
                    // clamping.
                    if((int)bucks >= cost.amount)
                    {
                        Bucks -= cost.amount;
                        return true;    
                    }
                    break;
                }
                    
            case DCCostType.coin:
                {
                    if((int)coin >= cost.amount)
                    {
                        Coin -= cost.amount;
                        return true;
                    }
                    break;
                }
        }
        return false;
    }

    public void AddCost(DCCost cost)
    {
        // A null cost is ignored, and the free and notAvailable types add nothing.
        if(cost == null)
            return;
        
        switch(cost.type) 
        {   
            case DCCostType.free:
            case DCCostType.notAvailable:
                {
                    break;
                }        
                    
            case DCCostType.bucks:
                {
                    // Goes through the property, so a negative amount clamps at zero and still
                    // fires the change event.
                    Bucks += cost.amount;
                    break;
                }
                    
            case DCCostType.coin:
                {
                    Coin += cost.amount;
                    break;
                }
        }
    }

    /// <summary>
    /// Works like AddCost(DCCost) without the null check, for callers that hold the type and amount
    /// separately.
    /// </summary>
    public void AddCost(DCCostType type, int amount)
    {
        switch(type) 
        {   
            case DCCostType.free:
            case DCCostType.notAvailable:
            {
                break;
            }        

            case DCCostType.bucks:
            {
                this.Bucks += amount;
                break;
            }

            case DCCostType.coin:
            {
                this.Coin += amount;
                break;
            }
        }
    }
}
