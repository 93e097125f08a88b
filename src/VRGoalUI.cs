using UnityEngine;

using UnityEngine.UI;

public class VRGoalUI : MonoBehaviour {
    public Text trackNameText;
	public Text timeNumText;

    void OnEnable () {
		UpdateUI();
	}

    void UpdateUI () {
		trackNameText.text = Localization.Get(GameData.GetCurrentSeasonStatic().fieldName);
		var timeScore = GameData.GetGameRecord();
		// Hundredths are rounded, so 12.996 gives 100 and prints as "12.100".
		int milScond = Mathf.RoundToInt((timeScore - (int)timeScore) * 100);
		timeNumText.text = string.Format("{0}<size=60>.{1:00}sec</size>", (int)timeScore, milScond);
	}
}
