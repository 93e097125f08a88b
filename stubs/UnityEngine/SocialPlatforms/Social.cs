// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (engine not available here): calls go to Social.Active, by default an in-memory platform with one local player.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; } = new Local();

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { Active.LoadUsers(userIDs, callback); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}

	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	/// <summary>
	/// Unity's ILocalUser also declares authenticated, friends and underage; here only the default
	/// platform's user has authenticated.
	/// </summary>
	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
	}

	/// <summary>
	/// Narrower than Unity's IScore, which also has leaderboardID, date, formattedValue and
	/// ReportScore.
	/// </summary>
	public interface IScore
	{
		string userID { get; }
		long value { get; set; }
		int rank { get; }
	}

	// The default platform: sign-in always succeeds for one local player.
	public class Local : ISocialPlatform
	{
		class LocalUser : ILocalUser
		{
			public string userName { get { return "Player"; } }
			public string id { get { return "local-player"; } }
			public bool authenticated { get; private set; }
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				if (callback != null) callback(true);
			}
		}

		readonly LocalUser user = new LocalUser();

		public ILocalUser localUser { get { return user; } }

		// Reports fail until the local player has signed in.
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (callback != null) callback(user.authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (callback != null) callback(user.authenticated);
		}

		// Only the local player is known.
		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
		{
			List<IUserProfile> found = new List<IUserProfile>();
			foreach (string userID in userIDs)
				if (userID == user.id) found.Add(user);
			callback(found.ToArray());
		}

		public void ShowLeaderboardUI() { }
		public void ShowAchievementsUI() { }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	/// <summary>
	/// Empty here; in Unity this class is the Game Center ISocialPlatform.
	/// </summary>
	public class GameCenterPlatform
	{
	}
}
