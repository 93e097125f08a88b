/*
 * Each time the goal panel is enabled, shows the current season's localized track name and the
 * recorded run time, split into whole seconds and two-digit hundredths.
 */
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
		// Rounded to hundredths as a whole, so 12.996 prints as "13.00".
		int milScond = Mathf.RoundToInt(timeScore * 100);
		timeNumText.text = string.Format("{0}<size=60>.{1:00}sec</size>", milScond / 100, milScond % 100);
	}
}
