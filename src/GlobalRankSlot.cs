/*
 * Shows one leaderboard row with an ordinal rank, a name and a score, and an empty name hides the
 * row. When asked to read the name, the stored value is treated as a user id. It is replaced by
 * the cached profile name, or a profile load is started and the name is swapped in by the
 * callback.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

/* Global Ranking */
public class GlobalRankSlot : MonoBehaviour
{
	public Text rankText;
	public Text nameText;
	public Text scoreText;

	int rank;
	string userName;
	long score;

	int type;

	//=========================================================================
	public void Init(int _rank, string _userName, long _score, int _type, bool readUserName = false)
	{
		if (string.IsNullOrEmpty(_userName))
		{
			gameObject.SetActive(false);
			return;
		}
		gameObject.SetActive(true);

		rank = _rank;
		userName = _userName;
		score = _score;
		type = _type;

		if (readUserName)
		{
			IUserProfile profile;
			profile = GameServiceManager.Instance.GetPlayerInfoFromId(userName);
			if (profile != null)
			{
				userName = profile.userName;
			}
			else
			{
				GameServiceManager.Instance.LoadUserProfile(new string[] { userName }, UpdateUserName);
			}
		}

		UpdateUI();
	}

	//=========================================================================
	void UpdateUserName(Dictionary<string, IUserProfile> profilesCache)
	{
		if (profilesCache == null)
			return;

		// The lookup key is userName, which still holds the requested id until this callback
		// replaces it.
		if (!profilesCache.ContainsKey(userName))
			return;

		userName = profilesCache[userName].userName;

		nameText.text = userName.Length > 18 ? userName.Substring(0, 16) + ".." : userName; 
	}

	//=========================================================================
	void UpdateUI()
	{
		rankText.text = DCUtility.numberToOrdinary(rank, false);
		nameText.text = userName.Length > 18 ? userName.Substring(0, 16) + ".." : userName; 
		// Type 0 scores are stored in thousandths and shown as seconds, so 61234 shows as "61.23".
		scoreText.text = type == 0 ? (score / 1000.0f).ToString("0.00") : score.ToString();
	}
}
