// Stand-in for Google Play Games' configuration and leaderboard types (GooglePlayGames.BasicApi; the plugin is not available here).
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		private PlayGamesClientConfiguration() { }

		public class Builder
		{
			public Builder EnableSavedGames() { return this; }

			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}

	public enum LeaderboardStart
	{
		PlayerCentered = 2
	}

	public enum LeaderboardCollection
	{
		Public = 1
	}

	public enum LeaderboardTimeSpan
	{
		Daily = 1
	}

	public enum DataSource
	{
		ReadCacheOrNetwork
	}

	// One page of a leaderboard as loaded; the caller may change it (it is a copy).
	public class LeaderboardScoreData
	{
		private readonly List<IScore> scores = new List<IScore>();

		internal LeaderboardScoreData(string id) { Id = id; }

		public string Id { get; private set; }

		// The signed-in player's entry (value 0 and rank 0 when nothing was reported), null when not signed in.
		public IScore PlayerScore { get; internal set; }

		public IScore[] Scores { get { return scores.ToArray(); } }

		public int AddScore(PlayGamesScore score)
		{
			scores.Add(score);
			return scores.Count;
		}
	}
}
