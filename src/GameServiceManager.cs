using UnityEngine;
using System.Collections;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;
using System.Text;
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;


#if UNITY_IOS
using UnityEngine.SocialPlatforms.GameCenter;
#endif
using System.Linq;

public class GameServiceManager : MonoBehaviour
{
	public static GameServiceManager Instance;
	public CharacterData playerInfo;

	Dictionary<string,IUserProfile> profileCache;
	Dictionary<string,Sprite> profileIconCache;
	Dictionary<string,bool> profileIconIsLoading;

	Dictionary<string,LeaderboardScoreData > leaderboardCache;

	int currentRank;

	void Awake()
	{
		if (Instance == null && StartFlag.isStart)
		{
			Instance = this;
			// 初始化操作
			InitBuild();
		}
		else
		{
			Destroy(gameObject);
		}
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void InitBuild()
	{
		
		profileCache = new Dictionary<string , IUserProfile>();
		profileIconCache = new Dictionary<string , Sprite>();
		profileIconIsLoading = new Dictionary<string , bool>();
		playerInfo = new CharacterData();
		if(SettingData.Instance != null)
		{
			playerInfo.flagCode = SettingData.Instance.nationFlagCode;
		}

		// create client configuration
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration
			.Builder()
				.EnableSavedGames()          
				.Build();
		
        // configure PlayGamesPlatform
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
	}

	public void SignIn(System.Action<bool> callback = null)
	{
		if (!PlayGamesPlatform.Instance.IsAuthenticated())
		{
			Social.localUser.Authenticate((bool success) => {
				if (success)
				{
					playerInfo.name = ((PlayGamesLocalUser)Social.localUser).userName;
					playerInfo.id = ((PlayGamesLocalUser)Social.localUser).id;
					playerInfo.avatarURL = ((PlayGamesLocalUser)Social.localUser).AvatarURL;
					
					LoadProfileIcon(playerInfo.avatarURL);
				}
				
				if (callback != null)
				{
					callback(success);
				}
			});
		}
		else
		{
			if (callback != null)
			{
				callback(true);
			}
		}
	}

	public void SignOut()
	{
		if (PlayGamesPlatform.Instance.IsAuthenticated())
		{
			PlayGamesPlatform.Instance.SignOut();
		}
	}

	public bool IsAuthenticated()
	{
		return PlayGamesPlatform.Instance.IsAuthenticated();
	}

	// Bring up the default Google Play UI for viewing leaderboards.
	// If you want to include any preset leaderboards, you can do that here as well.
	// It is recommended that you keep the authentication success branch minimal
	// (for example, only call the function to show the leaderboards, and optionally any initialization processing you don't want to delay)
	// otherwise it can delay the timing between the user authenticating and the UI appearing
	public void ShowLeaderboardUI(string boardID = null)
	{
		if (string.IsNullOrEmpty(boardID))
		{
			Social.ShowLeaderboardUI();	
		}
		else
		{
			PlayGamesPlatform.Instance.ShowLeaderboardUI(boardID);
		}

	}
	
	// See notes on ShowLeaderboardUI() regarding notes - honestly you probably don't want to use the default leaderboard
	public void ShowAchievementsUI()
	{
		Social.ShowAchievementsUI();
	}
	
	// Here are some wrapper functions for reporting scores, getting achievements, and showing the required UI
	// You can expand on these similar to how you might report achievements or whatever you want to expose	
	public void UnlockAchievement(string achievementID, Action<bool> callback = null)
	{
		Social.ReportProgress(achievementID, 100, (bool success) => {
			if (callback != null)
			{
				callback(success);
			}
		});
	}

	public void IncrementAchievement(string achievementID, int step, Action<bool> callback = null)
	{
		PlayGamesPlatform.Instance.IncrementAchievement(achievementID, step, (bool success) => {
			if (callback != null)
			{
				callback(success);
			}
		});
	}

	public void ReportScore(long score, string leaderboardID, Action<bool> callback = null)
	{
		Social.ReportScore(score, leaderboardID, (bool success) => {
			if (callback != null)
			{
				callback(success);
			}
		});
	}

	public void LoadRanking(string leaderboardID)
	{
		if(leaderboardCache == null)
		{
			leaderboardCache = new Dictionary<string , LeaderboardScoreData >();
		}

		leaderboardCache[leaderboardID] = null;
		PlayGamesPlatform.Instance.LoadScores(
			leaderboardID,
			LeaderboardStart.PlayerCentered,
			25,
			LeaderboardCollection.Public,
			LeaderboardTimeSpan.Daily,
			OnLoadRankingcomplete);
	}

	void OnLoadRankingcomplete(LeaderboardScoreData data)
	{
		leaderboardCache[data.Id] = data;
	}

	public LeaderboardScoreData GetLeaderboardCache(string leaderboardId)
	{
		if(leaderboardCache == null || !leaderboardCache.ContainsKey(leaderboardId))
		{
			return null;
		}

		return leaderboardCache[leaderboardId];
	}

	public int UpdatePlayerScoreCachedLeaderboard(string leaderboardId , long score, int scoreOrderType)
	{
		if(leaderboardCache == null)
		{
			leaderboardCache = new Dictionary<string , LeaderboardScoreData >();
		}

		if(!leaderboardCache.ContainsKey(leaderboardId))
		{
			// not caching
			return -1;
		}

		if(leaderboardCache[leaderboardId] == null)
		{
			leaderboardCache.Remove(leaderboardId);
			// not caching
			return -1;
		}

		if(leaderboardCache[leaderboardId].PlayerScore == null)
		{
			// not caching
			return -1;
		}

		if(leaderboardCache[leaderboardId].PlayerScore.value == 0)
		{
			leaderboardCache[leaderboardId].PlayerScore.value = score;
		}
		else if(
			(scoreOrderType == 0 && leaderboardCache[leaderboardId].PlayerScore.value > score)
			|| (scoreOrderType == 1 && leaderboardCache[leaderboardId].PlayerScore.value < score)
		)
		{
			leaderboardCache[leaderboardId].PlayerScore.value = score;
		}

		IScore[] lsScore;
		if(leaderboardCache[leaderboardId].Scores != null)
		{
			lsScore = leaderboardCache[leaderboardId].Scores;
		}
		else
		{
			lsScore = new IScore[0];
		}

		int myRank = -1;
		bool scoreExist = false;
		for(int i = 0; i < lsScore.Length ; i++)
		{
			if(lsScore[i] == null)
			{
				continue;
			}
			
			if(lsScore[i].userID == playerInfo.id)
			{
				lsScore[i].value = leaderboardCache[leaderboardId].PlayerScore.value;
				scoreExist = true;
			}

			if(myRank == -1 || (myRank > lsScore[i].rank && lsScore[i].rank > 0) )
			{
				myRank = lsScore[i].rank;
			}
		}

		if(!scoreExist)
		{
			leaderboardCache[leaderboardId].AddScore(leaderboardCache[leaderboardId].PlayerScore as PlayGamesScore);
			lsScore = leaderboardCache[leaderboardId].Scores;

			if(leaderboardCache[leaderboardId].PlayerScore.rank < myRank && leaderboardCache[leaderboardId].PlayerScore.rank > 0)
			{
				myRank = leaderboardCache[leaderboardId].PlayerScore.rank;
			}
		}
			
		if(scoreOrderType == 0)
		{
			lsScore = (from element in lsScore orderby element.value ascending select element).ToArray();
		}
		else
		{
			lsScore = (from element in lsScore orderby element.value descending select element).ToArray();
		}

		if(myRank <= 0)
		{
			myRank = 1;
		}

		long tempValue = lsScore[0].value;
		
		for(int i = 0; i < lsScore.Length; i++)
		{
			if(lsScore[i].value != tempValue)
			{
				myRank++;
			}

			if(lsScore[i].userID == playerInfo.id)
			{
				return myRank;
			}
			tempValue = lsScore[i].value;
		}

		return 1;
	}

	public IScore GetScoreDataFromCachedLeaderboard(string leaderboardId, int rank, int scoreOrderType)
	{
		if(leaderboardCache == null)
		{
			leaderboardCache = new Dictionary<string , LeaderboardScoreData >();
		}
		
		if(!leaderboardCache.ContainsKey(leaderboardId))
		{
			// not caching
			return null;
		}
		
		if(leaderboardCache[leaderboardId] == null)
		{
			leaderboardCache.Remove(leaderboardId);
			// not caching
			return null;
		}

		if(leaderboardCache[leaderboardId].Scores == null)
		{
			// not caching
			return null;
		}

		IScore[] lsScore;
		if(leaderboardCache[leaderboardId].Scores != null)
		{
			lsScore = leaderboardCache[leaderboardId].Scores;
		}
		else
		{
			lsScore = new IScore[0];
		}

		if(lsScore.Length == 0)
		{
			// no lsScore
			return null;
		}

		int myRank = -1;
		for(int i = 0; i < lsScore.Length ; i++)
		{
			if(myRank == -1 || (myRank > lsScore[i].rank && lsScore[i].rank > 0) )
			{
				myRank = lsScore[i].rank;
			}
		}
		
		if(scoreOrderType == 0)
		{
			lsScore = (from element in lsScore orderby element.value ascending select element).ToArray();
		}
		else
		{
			lsScore = (from element in lsScore orderby element.value descending select element).ToArray();
		}
		
		if(myRank <= 0)
		{
			myRank = 1;
		}
		
		long tempValue = lsScore[0].value;
		
		for(int i = 0; i < lsScore.Length; i++)
		{
			if(lsScore[i].value != tempValue)
			{
				myRank++;
			}
			
			if(myRank == rank)
			{
				return lsScore[i];
			}

			tempValue = lsScore[i].value;
		}

		return null;
	}

	public void LoadRankFromLeaderboard(string leaderboardID, Action<int,LeaderboardScoreData> callback)
	{
		PlayGamesPlatform.Instance.LoadScores(
			leaderboardID,
			LeaderboardStart.PlayerCentered,
			25,
			LeaderboardCollection.Public,
			LeaderboardTimeSpan.Daily,
			(LeaderboardScoreData data) => {
				currentRank = 0 ;
				List<string> userIds = new List<string>();
				foreach(IScore score in data.Scores)
				{
					userIds.Add(score.userID);
					
					if(score.userID.Equals(playerInfo.id))
					{
						currentRank = score.rank;
					}
				}
				callback(currentRank, data);
			});
	}

	public void LoadUserProfile(string[] users,Action<Dictionary<string , IUserProfile>> callback)
	{
		Social.LoadUsers( users,(IUserProfile[] userProfils) => {
			if(profileCache == null)
			{
				profileCache = new Dictionary<string , IUserProfile>();
			}

			for(int i = 0 ; i < userProfils.Length ; i++)
			{
				if(profileCache.ContainsKey(userProfils[i].id))
				{
					continue;
				}
				
				profileCache.Add(userProfils[i].id,userProfils[i]);
			}
		
			callback(profileCache);
		});
	}

	IUserProfile FindUser(IUserProfile[] users, string id)
	{
		IUserProfile user = null;
		for(int i = 0; i < users.Length; i++)
		{
			if(users[i].id.Equals(id))
			{
				user = users[i];
				break;
			}
		}
		
		return user;
	}

	public IUserProfile GetPlayerInfoFromId(string userId)
	{
		if(profileCache == null)
		{
			return null;
		}

		if(profileCache.ContainsKey(userId))
		{
			return profileCache[userId];
		}

		return null;
	}

	public IUserProfile GetMyLPlayerInfo()
	{
		string myKey = playerInfo.id;
		if(profileCache.ContainsKey(myKey))
		{
			return profileCache[myKey];
		}
		
		return null;
	}

	public int GetPlayerRank()
	{
		return currentRank;
	}

	public Sprite GetProfileIcon(string url)
	{
		if(string.IsNullOrEmpty(url))
		{
			return null;
		}

		if(profileIconCache == null || !profileIconCache.ContainsKey(url))
		{
			return null;
		}

		return profileIconCache[url];
	}

	public void LoadProfileIcon(string url)
	{
		if(profileIconIsLoading == null)
		{
			profileIconIsLoading = new Dictionary<string , bool>();
		}


		if(string.IsNullOrEmpty (url) || url.Equals("ios"))
		{
			return;
		}
		
		if(profileIconIsLoading.ContainsKey(url) && profileIconIsLoading[url])
		{
			return;
		}
		
		if(profileIconCache != null && profileIconCache.ContainsKey(url))
		{
			return;
		}
		
		profileIconIsLoading[url] = true;
		StartCoroutine(LoadWWWProfileIcon(url));
	}

	IEnumerator LoadWWWProfileIcon(string url)
	{
		if(string.IsNullOrEmpty(url))
		{
			yield break;
		}
		else
		{
			WWW www = new WWW(url);
			yield return www;

			profileIconIsLoading[url] = false;

			if(profileIconCache == null)
			{
				profileIconCache = new Dictionary<string , Sprite>();
			}

			if(www.texture.width > 10 && www.texture.height > 10)
			{
				profileIconCache[url] = Sprite.Create(www.texture,new Rect(0.0f,0.0f,www.texture.width,www.texture.height), new Vector2());
			}

			www.Dispose();

		}


		
	}

	public void CloudSave()
	{
		GameObjectProvider.Instance.StartupObject("cover-trans");
		SignIn( (bool success) =>
    		{
				if (success)
				{
					OpenCloudSaveData();
				}
				else
				{
					GameObjectProvider.Instance.QuitObject("cover-trans");
					ToasterMessage.Instance.SetSimpleMessage(Localization.Get("noConnect"),string.Empty);
				}
    		});
	}
	
	public void CloudLoad()
	{
		GameObjectProvider.Instance.StartupObject("cover-trans");
		SignIn( (bool success) =>
    		{
				if (success)
				{
					OpenCloudLoadData();
				}
				else
				{
					GameObjectProvider.Instance.QuitObject("cover-trans");
					ToasterMessage.Instance.SetSimpleMessage(Localization.Get("noConnect"),string.Empty);
				}
    		});
	}

	bool isSaving;
	double totalPlayTime = 0;
	void OpenCloudSaveData()
	{
		isSaving = true;
		
		// Show Select UI
		((PlayGamesPlatform)Social.Active).SavedGame.ShowSelectSavedGameUI("Save game progress",
		                                                         1,
		                                                         true,
		                                                         true,
		                                                         OnSavedGameSelected);
	}

	void OpenCloudLoadData()
	{
		isSaving = false;
		
		// Show Select UI
		((PlayGamesPlatform)Social.Active).SavedGame.ShowSelectSavedGameUI("Select saved game to load",
		                                                         1,
		                                                         false,
		                                                         false,
		                                                         OnSavedGameSelected);
	}
	
	public void OnSavedGameSelected(SelectUIStatus status, ISavedGameMetadata game)
	{
		if (status == SelectUIStatus.SavedGameSelected)
		{
			string filename =  game.Filename;
			if(isSaving && (filename == null || filename.Length == 0))
			{
				filename = "save" + DateTime.Now.ToBinary();
			}
			
			((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution(
				filename, 
				DataSource.ReadCacheOrNetwork,       
				ConflictResolutionStrategy.UseLongestPlaytime, 
				OnSavedGameOpened);
		}
		else
		{
			GameObjectProvider.Instance.QuitObject("cover-trans");
			ToasterMessage.Instance.SetSimpleMessage(Localization.Get("noCloud"),string.Empty);
		}
	}
	
	public void OnSavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		if (status == SavedGameRequestStatus.Success)
		{
			// handle reading or writing of saved game.
			if (isSaving)
			{
				// if is saving directly call write to save 
				SaveGame(
					game, 
					DCFileManager.ToByteArray(DataClass.Instance.userData),
					DataClass.Instance.userData.totalPlayTime);
			}
			else
			{
				totalPlayTime = game.TotalTimePlayed.TotalSeconds;
				((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(
					game,
					OnSavedGameLoaded);
			}
		}
		else
		{
			GameObjectProvider.Instance.QuitObject("cover-trans");
			ToasterMessage.Instance.SetSimpleMessage(Localization.Get("noCloud"),"help_bt");
		}
	}

	private void SaveGame(ISavedGameMetadata game, string savedData, double playTime = 0)
	{
		TimeSpan totalPlaytime = TimeSpan.FromSeconds(playTime);
		SaveGame(game,Encoding.UTF8.GetBytes (savedData),totalPlaytime);
	}

	private void SaveGame(ISavedGameMetadata game, byte[] savedData, double playTime = 0)
	{
		TimeSpan totalPlaytime = TimeSpan.FromSeconds(playTime);
		SaveGame(game,savedData,totalPlaytime);
	}
	
	private void SaveGame(ISavedGameMetadata game, byte[] savedData, TimeSpan totalPlaytime)
	{
		ISavedGameClient savedGameClient= PlayGamesPlatform.Instance.SavedGame;
		SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
		builder = builder
			.WithUpdatedPlayedTime(totalPlaytime)
				.WithUpdatedDescription("Gold : "+DataClass.Instance.userData.Bucks+", Coin : "+ DataClass.Instance.userData.Coin);
		SavedGameMetadataUpdate updatedMetadata = builder.Build();
		savedGameClient.CommitUpdate(game, updatedMetadata, savedData, OnSavedGameWritten);
	}
	
	public void OnSavedGameLoaded(SavedGameRequestStatus status, byte[] data)
	{
		GameObjectProvider.Instance.QuitObject("cover-trans");
		if (status == SavedGameRequestStatus.Success)
		{
			ToasterMessage.Instance.SetSimpleMessage(Localization.Get("cloudLoadOK"),string.Empty);
			try
			{
				UserData newData = DCFileManager.ByteArrayToObject<UserData>(data);
				
				DCFileData userData = DCFileManager.getFileData("userData");
				userData.FileBody = newData; 
				DataClass.Instance.userData = userData.FileBody as UserData;
				DataClass.Instance.userData.DataInit();
				DataClass.Instance.SaveUserData();

				GameControl.Instance.fsm.SendEvent("GLOBAL_INIT");
			}
			catch
			{
				ToasterMessage.Instance.SetSimpleMessage(Localization.Get("cloudLoadNO"),string.Empty);
			}
		}
		else
		{
			// handle error
			ToasterMessage.Instance.SetSimpleMessage(Localization.Get("cloudLoadNO"),string.Empty);
		}
	}

	public void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		GameObjectProvider.Instance.QuitObject("cover-trans");
		if (status == SavedGameRequestStatus.Success)
		{
			ToasterMessage.Instance.SetSimpleMessage(Localization.Get("cloudSaveOK"),string.Empty);
		}
		else
		{
			// handle error
			ToasterMessage.Instance.SetSimpleMessage(Localization.Get("cloudSaveNO"),string.Empty);
		}
	}

	public void LoadAchievement()
	{
	}
}

public class LPlayerInfo
{
	public string userID;
	public string userName;
	public long value;

	public LPlayerInfo()
	{
	}

	public LPlayerInfo(string userID, string userName, long value)
	{
		this.userID = userID;
		this.userName = userName;
		this.value = value;
	}
}
