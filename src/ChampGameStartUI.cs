/*
 * Fills the championship pre-start popup from the current track heat data. It shows the localized
 * track name, the cup points earned over the points needed to clear the season, and the next heat
 * number. That number is labelled "run" for Luge and "heat" otherwise, and the start button sends
 * "START" to the sub-game state machine.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChampGameStartUI : MonoBehaviour
{
	public Text trackNameText;
	public Text championPointText;
	public Text heatNumText;

	//=========================================================================
	void OnEnable()
	{
		UpdateUI();
	}

	//=========================================================================
	void UpdateUI()
	{
		trackNameText.text = Localization.Get( GameData.GetCurrentSeasonStatic().fieldName );
		championPointText.text = string.Format("{0}<color=yellow><size=48>/{1}</size></color>",
			GameData.currentTrackHeatData.championCupPoint, GameData.GetCurrentSeasonStatic().championCupClearPoint);

		// heatCount is zero-based, so a count of 0 shows as 1.
		if (GameData.selectedGameMode == DCGameMode.Luge)
			heatNumText.text = string.Format("{0} {1}", Localization.Get("run").ToUpper(), GameData.currentTrackHeatData.heatCount + 1);
		else
			heatNumText.text = string.Format("{0} {1}", Localization.Get("heat").ToUpper(), GameData.currentTrackHeatData.heatCount + 1);
	}

	//=========================================================================
	public void ButtonAct_Start()
	{
		SubGameControl.Instance.fsm.SendEvent("START");
	}
}
