// Stand-in for Google Play Games' saved-game API (GooglePlayGames.BasicApi.SavedGame; the plugin is not available here): saved games are kept in memory.
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
	/// <summary>
	/// Mirrors the plugin's saved-game types with fewer enum and interface members, and only a
	/// played time reaches a built update.
	/// </summary>
	public enum SelectUIStatus
	{
		SavedGameSelected = 1,
		UserClosedUI = 2,
		AuthenticationError = -3
	}

	public enum SavedGameRequestStatus
	{
		Success = 1,
		AuthenticationError = -3,
		BadInputError = -4
	}

	public enum ConflictResolutionStrategy
	{
		UseLongestPlaytime
	}

	public interface ISavedGameMetadata
	{
		string Filename { get; }
		TimeSpan TotalTimePlayed { get; }
	}

	public class SavedGameMetadataUpdate
	{
		internal TimeSpan? playedTime;

		private SavedGameMetadataUpdate() { }

		public class Builder
		{
			private TimeSpan? playedTime;

			public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
			{
				playedTime = newPlayedTime;
				return this;
			}

			/// <summary>
			/// Ignores the description, which the plugin's builder keeps.
			/// </summary>
			public Builder WithUpdatedDescription(string newDescription)
			{
				return this;
			}

			public SavedGameMetadataUpdate Build()
			{
				SavedGameMetadataUpdate update = new SavedGameMetadataUpdate();
				update.playedTime = playedTime;
				return update;
			}
		}
	}

	public interface ISavedGameClient
	{
		void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback);
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
	}
}
