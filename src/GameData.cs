/*
 * Holds static state shared across scenes: the selected mode, season, stage and items, replay and
 * retry flags, versus-mode choices, bonus counters, leaderboard results, and per-run driving
 * values such as speed, axis and start/end times. Several values sit behind properties whose
 * setters store the value and then raise a matching DCAction so listeners can refresh.
 * LastFreeBucksGetTime also writes itself into SettingData and saves it. The helpers read
 * equipment stored for replay and keep a lazily created boost-level table. They also turn start
 * and end times into a run record and look up the current stage, season and medal count from the
 * selected mode, season and stage numbers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public static class GameData
{
    public static DCGameMode selectedGameMode = DCGameMode.Bobsleigh;
    public static DCGameType selectedGameType = DCGameType.Story;

    public static bool isReplayMode = false;
    public static bool isRetryMode = false;

    public static int selectedSeasonNum = 0;

    public static int selectedStageNum = 0;

    public static int selectedRecordOrder = 0;

	public static PlayData currentPlayData;

    public static TrackHeatData currentTrackHeatData;

    public static int playCount;

    /// <summary>
    /// Indexed by the id given to GetFlagCode and GetEquippedItemStaticOf; both check the array and
    /// its entry for null.
    /// </summary>
    public static CharacterData[] replayEquipmentData;

	public static ItemStatic selectedItem;
	public static ItemStatic selectedChar;
	public static ItemStatic selectedUniform;

	public static int selectedVSRivalNum;

	public static int selectedVSTrack;

	static int selectedVSRewardNum;

	public static DCAction<int> OnSelectedVSRewardNum;
	public static DCAction<bool> OnVsSelectState;

	public static GameObject currentPlayerModel = null;
	public static GameObject currentPlayerSubModel = null;

	public static int currentVSPlayerCount;

	public static int currentVSRewardCoin;

	public static bool newGameUnlocked = false;

	public static int newUnlockedSeasonNum;
	public static int newUnlockedStageNum;

    public static int leaderboardPlayerRank;
    public static UnityEngine.SocialPlatforms.IScore leaderboardOthersScore;

    public static float bonusProgress;

    public static bool recordCompleted;

    public static DCAction<int> OnBonusHeartChange;
    static int bonusHeart;

    public static double lastFreeBucksGetTime;
    public static DCAction<double> OnLastFreeBucksGetTimeChange;

    public static List<int> championCupTopContryID = new List<int>();
    public static List<float> championCupTopTime = new List<float>();
    public static bool isChampionCupHeatEnd;
    public static bool isChampionCupHeatRetry;

    public static DCAction<int> OnBonusCoinChange;
    static int bonusCoin;

    public static int oldCoin;

    public static bool isWactingVideo;

    public static DCAction<bool> OnAutoPushModeChange;
    static bool isAutoPushMode;

    public static Dictionary<string, int> boostLevel;

	public static int oldLevel;
	public static int oldExp;
	public static float oldRecord;
    public static int oldGoldCount;

    public static int oldPassStageNum;


    public static float speed = 0;
    public static Vector3 dir = Vector3.zero;

    public static float horAxis = 0f;

    public static float maxSpeed = 0f;

    /// <summary>
    /// Both stay 0 until set; GetGameRecord treats 0 in either as a run without a record.
    /// </summary>
    public static float startTime = 0f;
    public static float endTime = 0f;

    public static int controlAxis = 0;

    public static float sledAngle = 0f;

    public static int trackState = 0;

    public static float stuckState = 0f;

    public static float destinationPoint = 0f;

    public static float accelerationForCam = 1f;

    public static int currentPhaseNum = 0;

    

    /// <summary>
    /// Returns the literal "undefined" when the replay array, the entry or its flag code is missing
    /// or empty, so the result is never an empty string.
    /// </summary>
    public static string GetFlagCode(int id)
    {
        if (replayEquipmentData == null)
            return "undefined";

        if (replayEquipmentData[id] == null)
            return "undefined";

        if (string.IsNullOrEmpty(replayEquipmentData[id].flagCode))
            return "undefined";

        return replayEquipmentData[id].flagCode;
    }

    public static ItemStatic GetEquippedItemStaticOf(int id, DCItemType itemType)
    {
        if (replayEquipmentData == null)
            return null;

        if (replayEquipmentData[id] == null)
            return null;

        // Scans a deep copy of the entry's equipped list and returns the first item whose type
        // matches, or null when none does.
        List<string> equippedItemList = DCUtility.DeepCopy(replayEquipmentData[id].equippedItemList);

        for (int i = 0; i < equippedItemList.Count; i++)
        {
            if (ItemStatic.dict[equippedItemList[i]].itemType == itemType)
                return ItemStatic.dict[equippedItemList[i]];
        }

        return null;
    }

    public static int SelectedVSRewardNum
	{
		get
		{
			return selectedVSRewardNum; 
		}
		set
		{ 
			selectedVSRewardNum = value; 
			// Each of these setters stores the value first and then raises its event, so listeners
			// reading the field see the new value.
			OnSelectedVSRewardNum.doAction(selectedVSRewardNum);
		}
	}

    public static double LastFreeBucksGetTime
    {
        get
        {
            return lastFreeBucksGetTime;
        }

        set
        {
            lastFreeBucksGetTime = value;

            // The time is also saved into SettingData as a string, but only while SettingData
            // exists; the event fires either way.
            if (SettingData.Instance != null)
            {
                SettingData.Instance.lastFreeBucksVideoAd = lastFreeBucksGetTime.ToString();
                SettingData.Instance.SaveSetting();
            }
                

            OnLastFreeBucksGetTimeChange.doAction(lastFreeBucksGetTime);
        }
    }

    public static int BonusHeart
    {
        get
        {
            return bonusHeart;
        }

        set
        {
            bonusHeart = value;
            OnBonusHeartChange.doAction(bonusHeart);
        }
    }

    public static int BonusCoin
    {
        get
        {
            return bonusCoin;
        }

        set
        {
            bonusCoin = value;
            OnBonusCoinChange.doAction(bonusCoin);
        }
    }

    public static bool IsAutoPushMode
    {
        get
        {
            return isAutoPushMode;
        }

        set
        {
            isAutoPushMode = value;
            OnAutoPushModeChange.doAction(isAutoPushMode);
        }
    }

    public static int GetBoostLevel(string boostId)
    {
        // A missing table or key reads as level 0.
        if (boostLevel == null)
            return 0;

        if (!boostLevel.ContainsKey(boostId))
            return 0;

        return boostLevel[boostId];
    }

    public static void SetBoostLevel(string boostId, int level)
    {
        // The table is created on the first write, and an existing key is overwritten rather than
        // added twice.
        if (boostLevel == null)
        {
            boostLevel = new Dictionary<string, int>();
        }

        if (boostLevel.ContainsKey(boostId))
        {
            boostLevel[boostId] = level;
        }

        else
        {
            boostLevel.Add(boostId, level);
        }
    }

    public static void ResetBoostLevel()
    {
        if (boostLevel == null)
            return;

        // Clearing keeps the table allocated, so reads return 0 until levels are set again.
        boostLevel.Clear();
    }




    public static float GetGameRecord()
    {
        // Returns -1 as the no-record value when either time is unset. Example: a start of 12.5
        // and an end of 70.0 give a record of 57.5.
        if (startTime == 0f || endTime == 0f)
            return -1f;

        return endTime - startTime;
    }

    public static float GetVSGameRecord(float goalTime)
    {
        // Follows the same rule as GetGameRecord but measures up to the given goal time.
        if (startTime == 0f || goalTime == 0f)
            return -1f;

        return goalTime - startTime;
    }

    public static StageData GetCurrentStageData()
    {
		UserData userData = DataClass.Instance.userData;

		// Indexes the user's play data for the selected mode by the selected season and stage
		// numbers.
		return userData.GetPlayData(selectedGameMode).seasonData[selectedSeasonNum].stageData[selectedStageNum];
    }

	public static SeasonData GetCurrentSeasonData()
	{
		UserData userData = DataClass.Instance.userData;
		
		return userData.GetPlayData(selectedGameMode).seasonData[selectedSeasonNum];
    }

    public static SeasonStatic GetCurrentSeasonStatic()
    {
        return SeasonStatic.GetSeasonStatic(selectedGameMode)[selectedSeasonNum];
    }

    /// <summary>
    /// Counts how many of the stage's pass records at indexes 0, 1 and 2 the time meets or beats,
    /// giving 0 to 3. A negative record, such as the -1 no-record value, gives 0. Example: pass
    /// records of 60, 55 and 50 with a record of 54 satisfy the first two, giving 2.
    /// </summary>
    public static int GetMedalColor(float record)
    {
        if (record < 0)
            return 0;

        SeasonStatic season = SeasonStatic.GetSeasonStatic(selectedGameMode)[selectedSeasonNum];

        int medalColor = 0;

        if (record <= season.GetPassRecord(selectedStageNum, 0))
            medalColor++;

        if (record <= season.GetPassRecord(selectedStageNum, 1))
            medalColor++;

        if (record <= season.GetPassRecord(selectedStageNum, 2))
            medalColor++;

        return medalColor;
    }

    public static int GetMedalColor()
    {
        // Uses the current run's record, so a run missing either time returns 0.
        return GetMedalColor(GameData.GetGameRecord());
    }





}
