/*
 * Holds game-wide tuning numbers, reward amounts and file and resource settings as constants, plus
 * three lookup helpers that map an index, a medal level or a mode-and-track pair to a value. Each
 * lookup is a plain array read or switch with a fallback for input outside its range: 0 for the
 * rival code, "No Pass" for medals and an empty string for leaderboard IDs. DCResourceManager
 * reads resourceLifeCount from here to decide how long cached objects stay in its cache.
 */
using UnityEngine;

public class DCConst
{
    public const string resourceFileDataPath = "data/";
    public const string encryptKey1 = "KEY1_XXX";
    public const string encryptKey2 = "KEY2_XXX";
    public const string fileExtString = ".bytes";

    /// <summary>
    /// The number of DCResourceManager.unloadAll passes a cached object survives without being
    /// requested again. Every getObject call on a path resets that path's count to this value, so
    /// with 2 an object is released on the second unloadAll after its last use.
    /// </summary>
    public const int resourceLifeCount = 2;

    public const int firstLoginReward = 50;									// 첫 로그인 보상. 챔피언 레이스와 동일
    public const int rewardTime = 3;										// 시간 체크
    public const int dataVer = 0;
    public const int maxAttendance = 7;
    public const float ratePopTime = 300f;

    public const float soundDisableTime = 0.5f;								// 사운드 끊김 방지
    public const float loadingTime = 0.5f;									// 로딩 바 auto fill up delay

    public const int autoPushBonusTime = 10;								// 푸시 보상 확률 차이를 두기 위한 시간차이. 30분 단위

    public const int autoPushRechargeCount = 5;								// 푸쉬 없을 경우 충전하기 체크

    public const float blockHitGodTime = 1f;

    public const string email = "-";
    public const string emailSubject = "-";
    public const string emailBody = "contents : ";

    public const int adAutoPushMaximumForAppearInMain = 5;					// 메인에서 출석체크 광고제거가 유효한지 판명할 수 있는 최대 활동량.

    public const int freeAdBucksReward = 4;									// 일반 광고제거가 유효할 경우 보상받는 구슬량
    public const int freeAdBucksIntervalMin = 10;							// 일반 광고의 일명 대기시간

    public const string reviewURL = "https://play.google.com/store/apps/details?id=kr.co.lanvomex.sleighchamp";


    #region CHAMP_MODE_CONST

	/// <summary>
	/// Unlike the const values around it, this is a mutable static field, so other code may assign
	/// it at runtime and every later read sees the new amount.
	/// </summary>
	public static int championCupTrackClearReward = 20;	// 챔피언 트랙 보상
    #endregion

    public const int finalStageLimitStar = 14;								// 파이널 스테이지 최저 획득 별 갯수

    /// <summary>
    /// Reads position num from a fixed table of 29 entries, so valid inputs are 0 to 28. For
    /// example, num 0 gives 14, while num -1 or num 29 fails the range check and gives 0. The array
    /// is rebuilt on every call.
    /// </summary>
    public static int GetChampRivalNationCode(int num) {
        int[] champRivalNation = { 14, 30, 49, 5, 75, 90, 80, 28, 20, 12, 16, 70, 18, 64, 41, 27, 73, 81, 4, 47, 79, 42, 67, 43, 24, 89, 66, 63, 62 };
        if (num < 0 || num >= champRivalNation.Length)
            return 0;
        return champRivalNation[num];

    }

    public const int matchSize = 10;

    public const int maxStageInSeason = 100;
    public const int itemAdFreeUseCount = 1;
    public const int interstitialInterval = 4;
    public const int maxRetryHeatCount = 1;

    public const float maxSpeed = 17f;

    public const int maxLevel = 30;
    public const int attendanceBuckReward = 5;
    public const int levelUpCoinReward = 100;                          // 레벨 업 보상 코인 수량 및 Exp

    public const int trackAllClearCoinReward = 500;
    public const int trackAllClearExpReward = 500;

    public const int trackAllGoldBuckReward = 50;
    public const int trackAllGoldExpReward = 1000;
	

    /// <summary>
    /// Maps 1, 2 and 3 to "Bronze", "Silver" and "Gold". Any other value, including 0, negatives
    /// and numbers above 3, returns "No Pass".
    /// </summary>
    public static string GetMedalNum(int medalNum)
    {
        switch (medalNum)
        {
            case 1:
                return "Bronze";
            case 2:
                return "Silver";
            case 3:
                return "Gold";
            default:
                return "No Pass";
        }
    }

    /// <summary>
    /// Picks an ID by game mode, then by track. Only Bobsleigh, Luge and Skeleton have entries, and
    /// each has tracks 0 to 8. For example, Luge with trackNum 3 gives "LEADERBOARD_ID_LUGE_3",
    /// while Skeleton with trackNum 9 hits the inner default and returns an empty string.
    /// </summary>
    public static string GetSingleGameLeaderboardID(DCGameMode gameMode, int trackNum)
    {
        // Starting from string.Empty means that every unmatched mode or track returns an empty
        // string rather than null.
        string id = string.Empty;

        switch (gameMode) {
            case DCGameMode.Bobsleigh:
                {
                    switch (trackNum) {
                        case 0:
                            id = "LEADERBOARD_ID_BOBSLEIGH_0";
                            break;
                        case 1: id = "LEADERBOARD_ID_BOBSLEIGH_1";
                            break;
                        case 2:
                            id = "LEADERBOARD_ID_BOBSLEIGH_2";
                            break;
                        case 3:
                            id = "LEADERBOARD_ID_BOBSLEIGH_3";
                            break;
                        case 4:
                            id = "LEADERBOARD_ID_BOBSLEIGH_4";
                            break;
                        case 5:
                            id = "LEADERBOARD_ID_BOBSLEIGH_5";
                            break;
                        case 6:
                            id = "LEADERBOARD_ID_BOBSLEIGH_6";
                            break;
                        case 7:
                            id = "LEADERBOARD_ID_BOBSLEIGH_7";
                            break;
                        case 8:
                            id = "LEADERBOARD_ID_BOBSLEIGH_8";
                            break;
                        default:
                            break;

                    }
                    break;
                }
            case DCGameMode.Luge:
                {
                    switch (trackNum) {
                        case 0:
                            id = "LEADERBOARD_ID_LUGE_0";
                            break;
                        case 1: id = "LEADERBOARD_ID_LUGE_1";
                            break;
                        case 2:
                            id = "LEADERBOARD_ID_LUGE_2";
                            break;
                        case 3:
                            id = "LEADERBOARD_ID_LUGE_3";
                            break;
                        case 4:
                            id = "LEADERBOARD_ID_LUGE_4";
                            break;
                        case 5:
                            id = "LEADERBOARD_ID_LUGE_5";
                            break;
                        case 6:
                            id = "LEADERBOARD_ID_LUGE_6";
                            break;
                        case 7:
                            id = "LEADERBOARD_ID_LUGE_7";
                            break;
                        case 8:
                            id = "LEADERBOARD_ID_LUGE_8";
                            break;

                        default:
                            break;
                    }
                    break;
                }
            case DCGameMode.Skeleton:
                {
                    switch (trackNum) {
                        case 0:
                            id = "LEADERBOARD_ID_SKELETON_0";
                            break;
                        case 1: id = "LEADERBOARD_ID_SKELETON_1";
                            break;
                        case 2:
                            id = "LEADERBOARD_ID_SKELETON_2";
                            break;
                        case 3:
                            id = "LEADERBOARD_ID_SKELETON_3";
                            break;
                        case 4:
                            id = "LEADERBOARD_ID_SKELETON_4";
                            break;
                        case 5:
                            id = "LEADERBOARD_ID_SKELETON_5";
                            break;
                        case 6:
                            id = "LEADERBOARD_ID_SKELETON_6";
                            break;
                        case 7:
                            id = "LEADERBOARD_ID_SKELETON_7";
                            break;
                        case 8:
                            id = "LEADERBOARD_ID_SKELETON_8";
                            break;
                        default:
                            break;
                    }
                    break;
                }
        }

        return id;
    }
}
