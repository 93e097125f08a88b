using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class DataClass : MonoBehaviour
{
		public static DataClass Instance;

		public UserData userData;
		public List<ReplayMetaData> replayMetaData;

		public DCAction OnItemUpgradeChange;

		private int reviewCount;

		void Awake()
		{
				if (Instance == null) {
						Instance = this;
				} else {
						Destroy (gameObject);
				}
		}

		void OnEnable()
		{
				replayMetaData = LoadMetaData ();
				if (replayMetaData == null) {
						replayMetaData = new List<ReplayMetaData> ();
				}
				userData = DCFileManager.readFileBodyT<UserData> ("userData");
		}

		public void DataInit()
		{
				SeasonStatic.MakeList();
				ItemStatic.MakeList();
				BoostStatic.MakeList();
				userData.DataInit();

				// replay
				GameData.selectedRecordOrder = -1;

				// firstLogin
				if (userData.GetFlag("firstLogin") == -1) {
						BucksRewardDlg bd = PrefabProvider.Instance.InstancePrefab("bucksRewardDlg", null, "UIAnchor").GetComponent<BucksRewardDlg>();
						bd.Init(Localization.Get("firstLogin"), DCConst.firstLoginReward, 0);
						userData.Bucks += DCConst.firstLoginReward;

						userData.SetFlag("firstLogin", 1);
						SaveUserData();
				}
		}

		public void CheckReview()
		{
				if (SettingData.Instance.IsReview == 0 || SettingData.Instance.IsReview == 1) {
						reviewCount++;
						if (reviewCount >= 3) {
							#if UNITY_ANDROID && !UNITY_EDITOR && !UNITY_STANDALONE
							OpenReviewPop();
							#endif

						}
				}
		}

		void OpenReviewPop()
		{
				Dialogue dg = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchor").GetComponent<Dialogue>();

				dg.Init(string.Empty, 
						null,
						Localization.Get("review01") + "\n" + Localization.Get("reviewLike"),
						Localization.Get("review"), 
						Localization.Get("noThank"), 
						(choice)=>{
					if (choice == 0) {
						SettingData.Instance.IsReview = 2;
						Application.OpenURL(DCConst.reviewURL);
					} else if(choice == 1) {
						SettingData.Instance.IsReview++;
						reviewCount = 0;
					}
				},
						false, "pop_yes", "pop_no");
		}

		public void SaveUserData()
		{
				userData.version = 0;
				DCFileManager.writeCacheFile ("userData");
		}

		public void SavePlayData(List<RecordEntity>[] list, string replayName)
		{
				System.DateTime dt = System.DateTime.Now;
				string fileName = "PlayData_" + dt.ToString ("yyyyMMddHHmmss");

				ReplayMetaData replayMD = new ReplayMetaData ();
				replayMD.replayName = string.IsNullOrEmpty (replayName) ? "Replay" : replayName;
				replayMD.length = list [4].Count * 0.02f;
				replayMD.isPersist = false;
				replayMD.saveDateTime = dt;
				replayMD.gameMode = GameData.selectedGameMode;
				switch (GameData.selectedGameType) {
				case DCGameType.Single:
						replayMD.gameType = 0;
						break;
				case DCGameType.VS:
						replayMD.gameType = GameData.currentVSPlayerCount;
						break;
				case DCGameType.ChampionCup:
						replayMD.gameType = 5;
						break;
				}
				replayMD.seasonNum = GameData.selectedSeasonNum;
				replayMD.stageNum = GameData.selectedStageNum;

				replayMD.replayDataRef = fileName;

				replayMD.equipmentData [4].name = "Player";
				replayMD.equipmentData [4].level = userData.Level;
                replayMD.equipmentData[4].avatarURL = GameServiceManager.Instance.playerInfo.avatarURL;
				replayMD.equipmentData[4].flagCode = SettingData.Instance.nationFlagCode;
				replayMD.equipmentData [4].equippedItemList = DCUtility.DeepCopy(userData.equippedItemList);
				if (replayMD.gameType < 5) {
						for (int i = 0; i < replayMD.gameType; i++) {
								replayMD.equipmentData [i] = DCUtility.DeepCopy (CharacterHandler.Instance.vsPlayer [i]);
						}
				}
				if (GameData.selectedGameType == DCGameType.ChampionCup) {
						replayMD.championCupContryId = new int[4];
						replayMD.championCupTimeRecord = new float[4];
						for (int i = 0; i < 3; i++) {
								if (i >= GameData.championCupTopContryID.Count)
										replayMD.championCupContryId [i] = 0;
								else
										replayMD.championCupContryId [i] = GameData.championCupTopContryID [i];
								if (i >= GameData.championCupTopTime.Count)
										replayMD.championCupTimeRecord [i] = 0.0f;
								else
										replayMD.championCupTimeRecord [i] = GameData.championCupTopTime [i];
						}
				}

				// 메타 데이터와 demoData를 저장한다.
				DCFileManager.writeFileData (fileName,
						new DCFileData (replayName, list));

				// 메타 데이터 리스트 정리
				bool isPersist = false;
				if (replayMetaData.Count > 0) {
						// 제일 첫 번째 리플레이가 보존된 리플레이인가
						isPersist = replayMetaData [0].isPersist;
				}

				// 새로 플레이 한 기록을 메타데이터 리스트의 맨 앞에 넣은다.
				replayMetaData.Insert (0, replayMD);

				// 만약 두번째 리플레이가 보존되지 않은 리플레이라면 파일을 삭제
				if (!isPersist && replayMetaData.Count >= 2) {
						DCFileManager.DeleteFileData (replayMetaData [1].replayDataRef);
						replayMetaData.RemoveAt (1);
				}

				SaveMetaData ();

				GameData.recordCompleted = true;
		}

		public List<RecordEntity> LoadPlayData(int select, int playerID)
		{
				string fileName = replayMetaData [select].replayDataRef;
				DCFileData fileData = DCFileManager.readFileData (fileName);

				List<RecordEntity>[] body = fileData.fileBody as List<RecordEntity>[];
				return body [playerID];
		}

		public void SaveMetaData()
		{
				string fileName = "MetaData";

				DCFileManager.writeFileData (fileName,
						new DCFileData (fileName, replayMetaData));
		}

		public List<ReplayMetaData> LoadMetaData()
		{
				string fileName = "MetaData";

				DCFileData fileData = DCFileManager.readFileData (fileName);

				if (fileData == null)
						return null;

				List<ReplayMetaData> body = fileData.fileBody as List<ReplayMetaData>;
				return body;
		}

		public void SetSelectedGameMode(DCGameMode gameMode)
		{
				userData.lastGameMode = gameMode;
				GameData.selectedGameMode = gameMode;
				GameData.currentPlayData = userData.GetPlayData(gameMode);
				GameData.currentTrackHeatData = userData.GetChampCupRecentTrackHeatData(gameMode);
		}

		private void ConsumeAdFreeEquipment(string equipment)
		{
				if (!userData.purchasedItemList.Contains(equipment) && userData.equippedItemList.Contains(equipment)) {
						if (userData.GetItemFreeAdCount(equipment) > 0) {
								userData.SetItemFreeAdCount(equipment, 0);
						} else {
								CheckEquipmentError(equipment);
						}
				}
		}

		private void CheckEquipmentError(string equipment)
		{
				if (userData.GetItemFreeAdCount(equipment) <= 0 &&
										  !userData.purchasedItemList.Contains(equipment) &&
										  userData.equippedItemList.Contains(equipment)) {
						ItemStatic eqItemStatic = ItemStatic.GetItemStatic(ItemStatic.dict[equipment].itemType)[0];
						userData.EquipItem(eqItemStatic);
				}
		}

		public void GameInit()
		{
				GameData.newGameUnlocked = false;
				GameData.newUnlockedSeasonNum = -1;
				GameData.newUnlockedStageNum = -1;
		}

		public void GameStart()
		{
				// 마지막 플레이 한 시즌들 기록
				GameData.currentPlayData.lastPlaySeasonNum = GameData.selectedSeasonNum;
				GameData.currentPlayData.lastPlayStageNum = GameData.selectedStageNum;

				GameData.ResetBoostLevel();

				// 시간 초기화
				GameData.startTime = GameData.endTime = -1.0f;

				AutoPushActiveUI.isViewed = false;
				GameData.IsAutoPushMode = userData.AutoPushUseCount > 0;

				// 이전 기록들
				GameData.oldExp = userData.Exp;
				GameData.oldLevel = userData.Level;
				GameData.oldRecord = GetSelectedStageData().bestTime;
				GameData.oldGoldCount = GameData.GetCurrentSeasonData().GetEachMedalColor(3);
				GameData.oldPassStageNum = GameData.GetCurrentSeasonData().GetAllPassedStage();

				GameData.speed = 0.0f;
				GameData.sledAngle = 0.0f;
				GameData.controlAxis = 0;
				GameData.stuckState = 0.0f;
				GameData.currentPhaseNum = 0;

				GameData.leaderboardPlayerRank = -1;
				GameData.leaderboardOthersScore = null;

				GameData.BonusHeart = 3;
				GameData.BonusCoin = 0;
				GameData.bonusProgress = 0.0f;

				GameData.recordCompleted = false;

				GameData.destinationPoint = -1.0f;

				GameData.accelerationForCam = 0.0f;

				ConsumeAdFreeEquipment(userData.GetEquipmentOfGameMode(GameData.selectedGameMode).itemId);
		}

		public void PreloadLeaderboard()
		{
				if (SocialService.IsAuthenticated()) {
						switch (GameData.selectedGameType) {
						case DCGameType.Single:
								GameServiceManager.Instance.LoadRanking(DCConst.GetSingleGameLeaderboardID(GameData.selectedGameMode, GameData.selectedSeasonNum));
								break;
						case DCGameType.VS:
								GameServiceManager.Instance.LoadRanking("YOUR_LEADERBOARD_VERSUS_SCORE_ID");
								break;
						}

				}
		}

		public void ReplayStart()
		{
				if (GameData.selectedRecordOrder < 0)
						GameData.selectedRecordOrder = 0;

				ReplayMetaData replayMD = Instance.replayMetaData [GameData.selectedRecordOrder];

				if (GameData.currentPlayData == null || GameData.selectedGameMode != replayMD.gameMode) {
						GameData.currentPlayData = Instance.userData.GetPlayData(replayMD.gameMode);
				}

				GameData.selectedGameMode = replayMD.gameMode;

				GameData.currentVSPlayerCount = 0;
				if (replayMD.gameType == 0) {
						GameData.selectedGameType = DCGameType.Single;
				} else if (replayMD.gameType < 5) {
						GameData.selectedGameType = DCGameType.VS;
						for (int i = 0; i < replayMD.gameType; i++) {
								CharacterHandler.Instance.vsPlayer [i] = DCUtility.DeepCopy (replayMD.equipmentData [i]);
						}
						GameData.currentVSPlayerCount = replayMD.gameType;
				} else {
						GameData.selectedGameType = DCGameType.ChampionCup;
						GameData.championCupTopContryID = new List<int> ();
						GameData.championCupTopTime = new List<float> ();
						for (int i = 0; i < replayMD.championCupContryId.Length; i++) {
								GameData.championCupTopContryID.Add (replayMD.championCupContryId [i]);
								GameData.championCupTopTime.Add (replayMD.championCupTimeRecord [i]);
						}
				}

				GameData.selectedSeasonNum = replayMD.seasonNum;
				GameData.selectedStageNum = replayMD.stageNum;

				GameData.replayEquipmentData = DCUtility.DeepCopy(replayMD.equipmentData);
				GameData.isReplayMode = true;

				GameStart();
		}

		public void GameVSStart()
		{
				GameStart();

				userData.ConsumeCost(AppData.Instance.vsReward[GameData.SelectedVSRewardNum]);
		}

		public void GameChampStart()
		{
				GameData.ResetBoostLevel();

				// 시간 초기화
				GameData.startTime = GameData.endTime = -1.0f;

				AutoPushActiveUI.isViewed = false;
				GameData.IsAutoPushMode = userData.AutoPushUseCount > 0;

				// 이전 기록들
				GameData.oldExp = userData.Exp;
				GameData.oldLevel = userData.Level;

				GameData.speed = 0.0f;
				GameData.sledAngle = 0.0f;
				GameData.controlAxis = 0;
				GameData.stuckState = 0.0f;
				GameData.currentPhaseNum = 0;

				GameData.leaderboardPlayerRank = -1;
				GameData.leaderboardOthersScore = null;

				GameData.BonusHeart = 3;
				GameData.BonusCoin = 0;
				GameData.bonusProgress = 0.0f;

				GameData.recordCompleted = false;

				GameData.destinationPoint = -1.0f;

				GameData.accelerationForCam = 0.0f;

				ConsumeAdFreeEquipment(userData.GetEquipmentOfGameMode(GameData.selectedGameMode).itemId);

				// 챔피언 쉽 기록 정리 
				GameData.isChampionCupHeatEnd = false;
				TrackHeatData trackHeat = GameData.currentTrackHeatData;
				trackHeat.SortingListByStartingOrder();

				GameData.championCupTopContryID = new List<int> ();
				GameData.championCupTopTime = new List<float>();

				GameData.oldRecord = trackHeat.bestRecord;

				// 국가가 없는 기록 이전까지만 사용
				List<HeatRecord> tmpHeatRecord = new List<HeatRecord> ();

				for (int i = 0; i < trackHeat.heatRecord.Count; i++) {
						if (trackHeat.heatRecord [i].contryId == -1) {
								break;
						}
						tmpHeatRecord.Add (trackHeat.heatRecord [i]);
				}

				// 이전 기록 중에 top3기록 저장
				if(tmpHeatRecord.Count > 0) {
						tmpHeatRecord = tmpHeatRecord.OrderBy (hd => hd != null ? hd.SumOfTime(trackHeat.heatCount) : 10000f).ToList();

						float tmpTime = 0.0f;
						float myTime = trackHeat.GetPlayerRecord().SumOfTime(trackHeat.heatCount - 1);
						for (int i = 0; i < tmpHeatRecord.Count; i++) {
								float recordTime = tmpHeatRecord [i].SumOfTime (trackHeat.heatCount);
								if (recordTime != tmpTime) {
										GameData.championCupTopContryID.Add (tmpHeatRecord [i].contryId);
										GameData.championCupTopTime.Add (recordTime - myTime);
										tmpTime = recordTime;
								}
								if (GameData.championCupTopContryID.Count >= 3)
										break;
						}
				}
		}

		public void GameBonusGoal()
		{
				UserData ud = Instance.userData;

				StageData stageData = GameData.GetCurrentStageData();
				stageData.lastTime = GameData.BonusCoin;
				if (stageData.bestTime <= 0.0f || GameData.BonusCoin > stageData.bestTime) {
						stageData.bestTime = GameData.BonusCoin;
				}

				GameData.bonusProgress = PathMoveControl.Instance.percentage;
				float percentage = Mathf.InverseLerp (TrackSpecControl.Instance.trackOnPtg, TrackSpecControl.Instance.trackEndPtg, GameData.bonusProgress);

				// 코인 보상
				int coin = (int)(GameData.BonusCoin * AppData.Instance.GetBonusCoinMultiplier(GameData.GetCurrentStageData().medalColor));

				// 보상 내리고 메달 하나 올리고
				GameData.GetCurrentStageData().medalColor++;
				ud.Coin += coin;

				// 보상에 따른 캐쉬 획득
				if (percentage >= 1.0f) {
						ud.Coin += AppData.Instance.bonusGameFinishReward;
						GameServiceManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_BONUS_GOAL_ID", null);
				}

				UnlockNextStage();
		}

		public void GameGoal()
		{
				int medal = GameData.GetMedalColor();

				PlayData playData = userData.GetPlayData(GameData.selectedGameMode);

				StageData stageData = GameData.GetCurrentStageData();
				stageData.lastTime = GameData.GetGameRecord();
				// 총 플레이 시간
				userData.totalPlayTime += GameData.GetGameRecord();

				// best record check
				if (stageData.bestTime <= 0.0f || GameData.GetGameRecord() < stageData.bestTime) {
						stageData.bestTime = GameData.GetGameRecord();
				}

				// medal 점수 체크
				if (stageData.medalColor < medal) {
						stageData.medalColor = medal;
				}

				// reward coin
				userData.Coin += GetSelectedSeasonStatic().coinPerMedal[medal];

				// reward exp, score, and unlock next stage
				if (medal > 0) {
						int aExp = GetSelectedSeasonStatic().expPerMedal[medal - 1];
						int aScore = GetSelectedSeasonStatic().scorePerMedal[medal - 1];
						if (medal >= 3) {
								float resultSec = GetSelectedSeasonStatic().GetPassRecord(GameData.selectedStageNum, 2) - GameData.GetGameRecord();
								aScore += Mathf.FloorToInt(resultSec * 100);
						}

						playData.totalScore += aScore;
						userData.Exp += aExp;

						// going to next stage
						UnlockNextStage();


						// 새로운 골드 체크
						if (IsNewGoldMedal()) {
								userData.Bucks += GetSelectedSeasonStatic().firstGoldBucksReward;
								if (userData.GetTotalMedalOf (3) > 10)
										GameServiceManager.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_NEW_GOLD_ID", null);
						}
						// 시즌 클리어 보상
						if (IsTrackAllClear()) {
								userData.Coin += DCConst.trackAllClearCoinReward;
								userData.Exp += DCConst.trackAllClearExpReward;
								GameServiceManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_TRACK_CLEAR_ID", null);
						}
						if (IsTrackAllGold()) {
								userData.Bucks += DCConst.trackAllGoldBuckReward;
								userData.Exp += DCConst.trackAllGoldExpReward;
								GameServiceManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_TRACK_ALL_GOLD_ID", null);
						}
						// 레벨업 보상
						if (IsNewLevel()) {
								userData.Coin += DCConst.levelUpCoinReward;
						}
				}

				if (SocialService.IsAuthenticated()) {
						TrackScoreUploadToSocial(playData.totalScore, GameData.GetGameRecord() >= 0.0f ? GameData.GetGameRecord() : 1000.0f, null);

						// 리더보드
						string leaderboardID = DCConst.GetSingleGameLeaderboardID (GameData.selectedGameMode, GameData.selectedSeasonNum);
						GameData.leaderboardPlayerRank = GameServiceManager.Instance.UpdatePlayerScoreCachedLeaderboard (leaderboardID, (long)(GameData.GetGameRecord() * 1000.0f), 0);
						int scoreQuery = GameData.leaderboardPlayerRank == 1 ? 2 : GameData.leaderboardPlayerRank - 1;
						GameData.leaderboardOthersScore = GameServiceManager.Instance.GetScoreDataFromCachedLeaderboard (leaderboardID, scoreQuery, 0);

						if (GameData.leaderboardPlayerRank == -1 || GameData.leaderboardOthersScore == null) {
								GameServiceManager.Instance.LoadRanking (leaderboardID);
						}
				}
		}

		public void GameVSGoal()
		{
				int rank = VSControl.Instance.playerRank;

				// 총 플레이 시간
				userData.totalPlayTime += GameData.GetGameRecord();

				// 시상금, 칭호
				if (rank == 1) {
						userData.Coin += GameData.currentVSRewardCoin;
						userData.totalVsReward += GameData.currentVSRewardCoin;
						GameServiceManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_FIRST_VS_WIN_ID", null);
				}

				if (userData.totalVsReward >= 100000)
						GameServiceManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_100K_VS_ID", null);

				if (SocialService.IsAuthenticated()) {
						string leaderboardID = "YOUR_LEADERBOARD_VERSUS_SCORE_ID";
						if (userData.totalVsReward > 0)
								Social.ReportScore (userData.totalVsReward, "YOUR_LEADERBOARD_VERSUS_SCORE_ID", null);
						GameData.leaderboardPlayerRank = GameServiceManager.Instance.UpdatePlayerScoreCachedLeaderboard (leaderboardID, userData.totalVsReward, 1);
						int scoreQuery = GameData.leaderboardPlayerRank == 1 ? 2 : GameData.leaderboardPlayerRank - 1;
						GameData.leaderboardOthersScore = GameServiceManager.Instance.GetScoreDataFromCachedLeaderboard (leaderboardID, scoreQuery, 1);

						if (GameData.leaderboardPlayerRank == -1 || GameData.leaderboardOthersScore == null) {
								GameServiceManager.Instance.LoadRanking (leaderboardID);
						}
				}
		}

		public void GameChampGoal()
		{
				// 진입하기 전에 챔피언 쉽 정보를 캐시한다.
				TrackHeatData trackHeat = GameData.currentTrackHeatData;

				if (!GameData.isChampionCupHeatRetry) {
						trackHeat.retryLastHeatCount = 0;
				}

				GameData.isChampionCupHeatEnd = true;

				// 총 플레이 시간
				userData.totalPlayTime += GameData.GetGameRecord();

				if (GameData.isChampionCupHeatRetry && trackHeat.heatCount == 3) {
						trackHeat.SortingListByRankingOrder(3);
						trackHeat.championCupPoint -= AppData.Instance.championCupWinPoint[Mathf.Clamp(trackHeat.GetRankOfPlayer() - 1, 0, AppData.Instance.championCupWinPoint.Length - 1)];
				}
				GameData.isChampionCupHeatRetry = false;
				trackHeat.GetPlayerRecord().record[trackHeat.heatCount] = GameData.GetGameRecord();
				if (trackHeat.heatCount == 3) {
						float sumOfTime = trackHeat.GetPlayerRecord().SumOfTime(3);
						if (trackHeat.bestRecord == 0.0f || sumOfTime < trackHeat.bestRecord)
								trackHeat.bestRecord = sumOfTime;
				}

				trackHeat.SortingListByRankingOrder(trackHeat.heatCount);
				int myRank = trackHeat.GetRankOfPlayer();

				// 진출 코인 보상
				userData.AddCost(AppData.Instance.GetChampionCupNomalHeatReward(myRank));

				// champ 종료 후 코인, 등수
				if (trackHeat.heatCount == 3) {
						userData.AddCost(AppData.Instance.GetChampionCupLastHeatReward(myRank));
						if (myRank == 1) {
								trackHeat.retryLastHeatCount = 1;
						}
				}

				// exp
				userData.Exp += GameData.GetCurrentSeasonStatic().GetChampionCupRewardExp(myRank);


				if (trackHeat.heatCount < 4) {
						trackHeat.heatCount++;
				}

				if (SocialService.IsAuthenticated()) {
						float time = GameData.GetGameRecord ();
						string leaderboardID = DCConst.GetSingleGameLeaderboardID (GameData.selectedGameMode, GameData.selectedSeasonNum);
						if (!string.IsNullOrEmpty (leaderboardID))
								Social.ReportScore ((long)(time * 1000.0f), leaderboardID, null);
				}

				if (trackHeat.heatCount == 4) {
						// 순위에 따른 추가 점수
						trackHeat.championCupPoint += AppData.Instance.championCupWinPoint[Mathf.Clamp(myRank - 1, 0, AppData.Instance.championCupWinPoint.Length - 1)];

						// 다음 시즌 오픈 조건 체크
						if (trackHeat.championCupPoint >= GameData.GetCurrentSeasonStatic().championCupClearPoint) {
								List<SeasonData> playData = userData.GetPlayData(GameData.selectedGameMode).seasonData;
								if (GameData.selectedSeasonNum < SeasonStatic.GetSeasonStatic(GameData.selectedGameMode).Count - 1 &&
										  GameData.selectedSeasonNum + 1 < playData.Count &&
										  playData [GameData.selectedSeasonNum + 1].playableStageMaxNum < 0) {
										playData [GameData.selectedSeasonNum + 1].playableStageMaxNum = 0;
										userData.GetPlayData(GameData.selectedGameMode).RaisePlayableSeasonMaxNum(GameData.selectedSeasonNum + 1);
								}
						}

						//champion point
						if (SocialService.IsAuthenticated()) {
								switch (GameData.selectedGameMode) {
								case DCGameMode.Bobsleigh:
										Social.ReportScore (userData.GetChampCupData (DCGameMode.Bobsleigh).GetTotalChampionPoint (), "YOUR_LEADERBOARD_CHAMPIONPOINT_BOBSLEIGH_ID", null);
										break;
								case DCGameMode.Luge:
										Social.ReportScore (userData.GetChampCupData (DCGameMode.Luge).GetTotalChampionPoint (), "YOUR_LEADERBOARD_CHAMPIONPOINT_LUGE_ID", null);
										break;
								case DCGameMode.Skeleton:
										Social.ReportScore (userData.GetChampCupData (DCGameMode.Skeleton).GetTotalChampionPoint (), "YOUR_LEADERBOARD_CHAMPIONPOINT_SKELETON_ID", null);
										break;
								}

						}
				}
		}

		private void UnlockNextStage()
		{
				PlayData playData = Instance.userData.GetPlayData(GameData.selectedGameMode);
				List<SeasonStatic> seasonStatic = SeasonStatic.GetSeasonStatic(GameData.selectedGameMode);
				SeasonStatic track = seasonStatic[playData.lastPlaySeasonNum];
				SeasonData season = playData.seasonData[playData.lastPlaySeasonNum];
				List<StageData> stageData = season.stageData;

				if (playData.lastPlayStageNum == season.playableStageMaxNum) {
						if (!(playData.lastPlaySeasonNum == seasonStatic.Count - 1 && playData.lastPlayStageNum == track.maxStage - 1)) {
								if (playData.lastPlayStageNum < track.maxStage - 1) {
										season.playableStageMaxNum++;
										if (stageData.Count <= season.playableStageMaxNum) {
												stageData.Add(new StageData());
										}

										GameData.newGameUnlocked = true;
										GameData.newUnlockedSeasonNum = playData.lastPlaySeasonNum;
										GameData.newUnlockedStageNum = season.playableStageMaxNum;
								} else if (playData.seasonData [playData.lastPlaySeasonNum + 1].playableStageMaxNum < 0) {
										playData.seasonData[playData.lastPlaySeasonNum+1].playableStageMaxNum = 0;
										playData.RaisePlayableSeasonMaxNum(playData.lastPlaySeasonNum + 1);

										GameData.newGameUnlocked = true;
										GameData.newUnlockedSeasonNum = playData.lastPlaySeasonNum + 1;
										GameData.newUnlockedStageNum = 0;
								}
								else {
										GameData.newGameUnlocked = false;
										GameData.newUnlockedSeasonNum = playData.lastPlaySeasonNum + 1;
										GameData.newUnlockedStageNum = 0;
								}
						}
				}
		}

		public SeasonStatic GetSelectedSeasonStatic()
		{
				PlayData playData = userData.GetPlayData(GameData.selectedGameMode);
				List<SeasonStatic> seasonStatic = SeasonStatic.GetSeasonStatic(GameData.selectedGameMode);

				return seasonStatic[playData.lastPlaySeasonNum];
		}

		public SeasonStatic GetSelectedVSSeasonStatic()
		{
				List<SeasonStatic> seasonStatic = SeasonStatic.GetSeasonStatic(GameData.selectedGameMode);

				return seasonStatic[GameData.selectedVSTrack];
		}

		public SeasonData GetSelectedSeasonData()
		{
				PlayData playData = userData.GetPlayData(GameData.selectedGameMode);

				return playData.seasonData[GameData.selectedSeasonNum];
		}

		public StageData GetSelectedStageData()
		{
				PlayData playData = userData.GetPlayData(GameData.selectedGameMode);
				SeasonData season = playData.seasonData[playData.lastPlaySeasonNum];
				List<StageData> stageData = season.stageData;

				return stageData [playData.lastPlayStageNum];
		}

		public void GameEnd()
		{
				GameData.ResetBoostLevel();
				CheckEquipmentError(userData.GetEquipmentOfGameMode(GameData.selectedGameMode).itemId);
		}

		public bool IsNewChampionBonusReward()
		{
				if (GameData.currentTrackHeatData.heatCount > 3)
						return true;

				return false;
		}

		public bool IsNewRecord()
		{
				if (GameData.oldRecord <= 0.0f || GameData.GetGameRecord() < GameData.oldRecord)
						return true;

				return false;
		}

		public bool IsNewChampionRecord()
		{
				TrackHeatData trackHeat = GameData.currentTrackHeatData;
				if (trackHeat.heatCount > 3 && (GameData.oldRecord <= 0.0f || trackHeat.bestRecord < GameData.oldRecord)) {
						return true;
				}

				return false;
		}

		public bool IsNewBonusRecord()
		{
				if (GameData.BonusCoin > GameData.oldRecord)
						return true;

				return false;
		}

		public bool IsNewLevel()
		{
				if (GameData.oldLevel < userData.Level)
						return true;

				return false;
		}

		// 전체 골드 개수
		public bool IsNewItemUnlock()
		{
				int totalGoldMadalCount = userData.GetTotalMedalOf(3);
				int seasonGoldMadalCount = GameData.GetCurrentSeasonData().GetEachMedalColor(3);
				List<ItemStatic> itemUniformList = ItemStatic.listUniform;
				for (int i = 0; i < itemUniformList.Count; i++) {
						if (itemUniformList [i].requireGoldMedal == totalGoldMadalCount && seasonGoldMadalCount > GameData.oldGoldCount)
								return true;
				}
				return false;
		}

		// 아이템 index
		public int GetNewItemUnlockNum()
		{
				int totalGoldMadalCount = userData.GetTotalMedalOf(3);
				int seasonGoldMadalCount = GameData.GetCurrentSeasonData().GetEachMedalColor(3);
				List<ItemStatic> itemUniformList = ItemStatic.listUniform;
				for (int i = 0; i < itemUniformList.Count; i++) {
						if (itemUniformList [i].requireGoldMedal == totalGoldMadalCount && seasonGoldMadalCount > GameData.oldGoldCount)
								return i;
				}
				return 0;
		}

		// 시즌 골드 개수
		public bool IsNewGoldMedal()
		{
				int seasonGoldMadalCount = GameData.GetCurrentSeasonData().GetEachMedalColor(3);
				if (seasonGoldMadalCount > GameData.oldGoldCount)
						return true;

				return false;
		}

		public bool IsTrackAllClear()
		{
				int seasonStageNum = GameData.GetCurrentSeasonData().GetAllPassedStage();
				if (seasonStageNum > GameData.oldPassStageNum &&
						seasonStageNum >= GameData.GetCurrentSeasonStatic().maxStage)
						return true;
				return false;
		}

		public bool IsTrackAllGold()
		{
				int seasonGoldMadalCount = GameData.GetCurrentSeasonData().GetEachMedalColor(3);
				int maxStage = GameData.GetCurrentSeasonStatic().maxStage;
				int validMaxStage = maxStage;
				for (int i = 0; i < maxStage; i++) {
						if (StageData.IsBonusStage(i))
								validMaxStage--;
				}
				if (seasonGoldMadalCount > GameData.oldGoldCount &&
						seasonGoldMadalCount >= validMaxStage)
						return true;
				return false;
		}

		public bool IsChampionCupTrackClear()
		{
				return false;
		}

		public void ReturnFromReplay()
		{
				GameData.selectedRecordOrder = -1;
				GameData.isReplayMode = false;
		}

		public void TrackScoreUploadToSocial(long score, float time, System.Action<bool> callback)
		{
				switch (GameData.selectedGameMode) {
				case DCGameMode.Bobsleigh:
						Social.ReportScore (score, "YOUR_LEADERBOARD_TRACKSCORE_BOBSLEIGH_ID", null);
						break;
				case DCGameMode.Luge:
						Social.ReportScore (score, "YOUR_LEADERBOARD_TRACKSCORE_LUGE_ID", null);
						break;
				case DCGameMode.Skeleton:
						Social.ReportScore (score, "YOUR_LEADERBOARD_TRACKSCORE_SKELETON_ID", null);
						break;
				}

				string leaderboardID = DCConst.GetSingleGameLeaderboardID (GameData.selectedGameMode, GameData.selectedSeasonNum);
				if (!string.IsNullOrEmpty (leaderboardID))
						Social.ReportScore ((long)(time * 1000.0f), leaderboardID, callback);
		}

		public void ConsumeAutoPushCount()
		{
				userData.AutoPushUseCount--;
		}

		public int TestGameType()
		{
				switch (userData.lastGameType) {
				case DCGameType.Single:
						return 0;
				case DCGameType.VS:
						return 1;
				case DCGameType.ChampionCup:
						return 2;
				}

				return 0;
		}

		public bool IsChampResultEndTime()
		{
				return (Time.time > GameData.endTime + 2.5f &&
						ChampRecordDisplayByStartOrder.isListEnd) ? true : false;
		}

		public bool GetChampionRank1AtRaceOver()
		{
				TrackHeatData trackHeat = GameData.currentTrackHeatData;
				if (trackHeat.heatCount < 4) {
						return false;
				}
				trackHeat.SortingListByRankingOrder(trackHeat.heatCount - 1);
				return trackHeat.GetPlayerRecord().rankNum == 1 ? true : false;
		}

		public void CheckChampionSuddenExit()
		{
				if (GameData.isChampionCupHeatRetry) {
						GameData.currentTrackHeatData.heatCount++;
				}
		}
}
