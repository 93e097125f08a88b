/*
 * Shows the user's total versus reward on enable and opens the versus leaderboard when the social
 * login check passes.
 */
using UnityEngine;

using UnityEngine.UI;

public class VSTotalReward : MonoBehaviour {

    public UnityEngine.UI.Text rewardCoinText;

	void OnEnable () {
		UpdateScoreUI();
	}

    void UpdateScoreUI()
    {
        rewardCoinText.text = string.Format("{0}", DataClass.Instance.userData.totalVsReward); //coin
    }

    public void ButtonAct_leaderboard () {
		if(SocialService.IsAuthenticatedReqLogin())
			GameServiceManager.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_VERSUS_SCORE_ID");
	}
}
