// Stand-in for Google Play Games' platform (GooglePlayGames; the plugin is not available here): sign-in succeeds for one local player; scores, achievements and saved games are kept in memory, and every answer comes at once.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private static PlayGamesPlatform instance;

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
					instance = new PlayGamesPlatform();
				return instance;
			}
		}

		// One platform per process, so what was kept survives a second initialisation.
		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			if (instance == null)
				instance = new PlayGamesPlatform();
		}

		// Makes this platform the one Social's calls go to.
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		private readonly PlayGamesLocalUser user;
		private readonly SavedGameClient savedGames;
		private bool authenticated;
		// Per leaderboard, the score last reported (the board's own ordering is not known here).
		private readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		// Per achievement, the progress reported (100 = unlocked) or the steps incremented.
		private readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

		private PlayGamesPlatform()
		{
			user = new PlayGamesLocalUser(this);
			savedGames = new SavedGameClient(this);
		}

		public ILocalUser localUser { get { return user; } }

		public ISavedGameClient SavedGame { get { return savedGames; } }

		public bool IsAuthenticated() { return authenticated; }

		internal void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			if (callback != null)
				callback(true);
		}

		public void SignOut() { authenticated = false; }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (authenticated)
				scores[board] = score;
			if (callback != null)
				callback(authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (authenticated)
			{
				double old;
				achievements.TryGetValue(achievementID, out old);
				achievements[achievementID] = Math.Max(old, progress);
			}
			if (callback != null)
				callback(authenticated);
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			if (authenticated)
			{
				double old;
				achievements.TryGetValue(achievementID, out old);
				achievements[achievementID] = old + steps;
			}
			if (callback != null)
				callback(authenticated);
		}

		// The page holds the local player's reported score, ranked first; time span, collection and start do not change it.
		public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			LeaderboardScoreData data = new LeaderboardScoreData(leaderboardId);
			if (authenticated)
			{
				long value;
				if (scores.TryGetValue(leaderboardId, out value))
				{
					data.AddScore(new PlayGamesScore(user.id, value, 1));
					data.PlayerScore = new PlayGamesScore(user.id, value, 1);
				}
				else
				{
					data.PlayerScore = new PlayGamesScore(user.id, 0, 0);
				}
			}
			if (callback != null)
				callback(data);
		}

		// Only the local player is known.
		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
		{
			List<IUserProfile> found = new List<IUserProfile>();
			foreach (string userID in userIDs)
				if (userID == user.id)
					found.Add(user);
			if (callback != null)
				callback(found.ToArray());
		}

		// There is no UI to show.
		public void ShowLeaderboardUI() { }

		public void ShowLeaderboardUI(string leaderboardId) { }

		public void ShowAchievementsUI() { }

		// The saved games, in memory. The "select" UI picks the game saved last, or offers a new one when
		// there is none and creating is allowed; otherwise it is closed.
		private class SavedGameClient : ISavedGameClient
		{
			private class Entry
			{
				public byte[] data = new byte[0];
				public TimeSpan playedTime;
				public long order;
			}

			private class Metadata : ISavedGameMetadata
			{
				public string Filename { get; set; }
				public TimeSpan TotalTimePlayed { get; set; }
				public bool isOpen;
			}

			private readonly PlayGamesPlatform platform;
			private readonly Dictionary<string, Entry> games = new Dictionary<string, Entry>();
			private long writes;

			public SavedGameClient(PlayGamesPlatform platform) { this.platform = platform; }

			public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback)
			{
				if (!platform.authenticated)
				{
					callback(SelectUIStatus.AuthenticationError, null);
					return;
				}
				string latest = null;
				long latestOrder = -1;
				foreach (KeyValuePair<string, Entry> game in games)
				{
					if (game.Value.order > latestOrder)
					{
						latest = game.Key;
						latestOrder = game.Value.order;
					}
				}
				if (latest != null)
					callback(SelectUIStatus.SavedGameSelected, new Metadata { Filename = latest, TotalTimePlayed = games[latest].playedTime });
				else if (showCreateSaveUI)
					callback(SelectUIStatus.SavedGameSelected, new Metadata { Filename = string.Empty });
				else
					callback(SelectUIStatus.UserClosedUI, null);
			}

			// Opens the named game, creating it empty when it does not exist yet.
			public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
			{
				if (!platform.authenticated)
				{
					callback(SavedGameRequestStatus.AuthenticationError, null);
					return;
				}
				if (string.IsNullOrEmpty(filename))
				{
					callback(SavedGameRequestStatus.BadInputError, null);
					return;
				}
				Entry entry;
				if (!games.TryGetValue(filename, out entry))
				{
					entry = new Entry();
					entry.order = ++writes;
					games[filename] = entry;
				}
				callback(SavedGameRequestStatus.Success, new Metadata { Filename = filename, TotalTimePlayed = entry.playedTime, isOpen = true });
			}

			public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
			{
				Entry entry = Opened(metadata);
				if (entry == null)
				{
					completedCallback(SavedGameRequestStatus.BadInputError, null);
					return;
				}
				completedCallback(SavedGameRequestStatus.Success, (byte[])entry.data.Clone());
			}

			// Writes the bytes and the updated metadata; the metadata handed in is closed afterwards.
			public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
			{
				Entry entry = Opened(metadata);
				if (entry == null || updatedBinaryData == null)
				{
					callback(SavedGameRequestStatus.BadInputError, null);
					return;
				}
				entry.data = (byte[])updatedBinaryData.Clone();
				if (updateForMetadata.playedTime.HasValue)
					entry.playedTime = updateForMetadata.playedTime.Value;
				entry.order = ++writes;
				((Metadata)metadata).isOpen = false;
				callback(SavedGameRequestStatus.Success, new Metadata { Filename = metadata.Filename, TotalTimePlayed = entry.playedTime });
			}

			private Entry Opened(ISavedGameMetadata metadata)
			{
				Metadata m = metadata as Metadata;
				Entry entry;
				if (!platform.authenticated || m == null || !m.isOpen || !games.TryGetValue(m.Filename, out entry))
					return null;
				return entry;
			}
		}
	}

	public class PlayGamesLocalUser : ILocalUser
	{
		private readonly PlayGamesPlatform platform;

		internal PlayGamesLocalUser(PlayGamesPlatform platform) { this.platform = platform; }

		public string userName { get { return "Player"; } }

		public string id { get { return "local-player"; } }

		// The player has no picture.
		public string AvatarURL { get { return string.Empty; } }

		public void Authenticate(Action<bool> callback) { platform.Authenticate(callback); }
	}

	public class PlayGamesScore : IScore
	{
		internal PlayGamesScore(string userID, long value, int rank)
		{
			this.userID = userID;
			this.value = value;
			this.rank = rank;
		}

		public string userID { get; private set; }

		public long value { get; set; }

		public int rank { get; private set; }
	}
}
