/*
 * Shows the player's leaderboard position next to one neighbour, once authenticated. scoreType 0
 * uses the single-game board for the selected mode and season; any other value uses the versus
 * board. It shows tab 0 and polls every 0.2 s for up to 10 s for the cached board. On success it
 * shows tab 1 and fills two rows; otherwise it shows tab 2.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

/* Global Ranking */
public class GlobalRankUI : MonoBehaviour
{
	public DCTab contentsTab;

	public GlobalRankSlot[] rankSlot;
	public GameObject playerLineObj;

	private string leaderId = string.Empty;

	public int scoreType;

	void OnEnable()
	{
		if (!SocialService.IsAuthenticated())
			return;

		leaderId = scoreType == 0 ? DCConst.GetSingleGameLeaderboardID(GameData.selectedGameMode, GameData.selectedSeasonNum) : "YOUR_LEADERBOARD_VERSUS_SCORE_ID";

		contentsTab.TabSelect(0);
		
		StartCoroutine(WaitForLeaderboard());
	}

	//=========================================================================
	IEnumerator WaitForLeaderboard()
	{
		var startTime = Time.time;
		bool isSucess = true;
		while (GameServiceManager.Instance.GetLeaderboardCache(leaderId) == null)
		{
			if (Time.time > startTime + 10)
			{
				isSucess = false;
				break;
			}
			yield return new WaitForSeconds(0.2f);
		}

		if (isSucess)
		{
			UpdateUI();
		}
		else
		{
			contentsTab.TabSelect(2);
		}
	}

	//=========================================================================
	void UpdateUI()
	{
		contentsTab.TabSelect(1);

		// The rank is computed once by sending either the game record in thousandths or the total
		// versus reward into the cached board. Later enables reuse it from GameData. A rank of -1
		// means none and shows tab 2.
		if (GameData.leaderboardPlayerRank == -1)
		{
			if (scoreType == 0)
				GameData.leaderboardPlayerRank = GameServiceManager.Instance.UpdatePlayerScoreCachedLeaderboard(leaderId, (long)(GameData.GetGameRecord() * 1000f), 0);
			else
				GameData.leaderboardPlayerRank = GameServiceManager.Instance.UpdatePlayerScoreCachedLeaderboard(leaderId, DataClass.Instance.userData.totalVsReward, 1);
		}

		if (GameData.leaderboardPlayerRank == -1)
		{
			contentsTab.TabSelect(2);
			return;
		}

		// The neighbour is the entry one rank above the player, or rank 2 when the player is
		// first. At rank 5, rank 4 fills the top row and the player the lower one. At rank 1, the
		// player is on top and rank 2 is below.
		var othersRank = GameData.leaderboardPlayerRank == 1 ? 2 : GameData.leaderboardPlayerRank - 1;
		GameData.leaderboardOthersScore = GameServiceManager.Instance.GetScoreDataFromCachedLeaderboard(leaderId, othersRank, scoreType);

		var playerScore = GameServiceManager.Instance.GetLeaderboardCache(leaderId).PlayerScore;
		rankSlot[GameData.leaderboardPlayerRank == 1 ? 0 : 1].Init(GameData.leaderboardPlayerRank, GameServiceManager.Instance.playerInfo.name, playerScore.value, scoreType);
		if (GameData.leaderboardOthersScore == null)
		{
			rankSlot[GameData.leaderboardPlayerRank == 1 ? 1 : 0].Init(0, string.Empty, 0, 0);
		}
		else
		{
			rankSlot[GameData.leaderboardPlayerRank == 1 ? 1 : 0].Init(othersRank, GameData.leaderboardOthersScore.userID, GameData.leaderboardOthersScore.value, scoreType, true);
		}

		// As the row's first child, the player marker is drawn behind the row's other UI elements.
		playerLineObj.transform.SetParent(rankSlot[GameData.leaderboardPlayerRank == 1 ? 0 : 1].transform);
		playerLineObj.transform.SetSiblingIndex(0);
		playerLineObj.transform.localPosition = Vector3.zero;
	}

}
