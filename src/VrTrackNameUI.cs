/*
 * Shows the current season's localized field name as the track title each time the object is
 * enabled.
 */
using UnityEngine;

using UnityEngine.UI;

public class VrTrackNameUI : MonoBehaviour {
    public Text trackNameText;
    void OnEnable () {
        UpdateUI();
    }

    void UpdateUI() {
		trackNameText.text = Localization.Get(GameData.GetCurrentSeasonStatic().fieldName);
	}
}
