/*
 * Track picker for VS play. When enabled after startup, it clears the stage and heat select modes
 * and initialises each season slot with its index. SelectSeasonSlot copies the slot's season into
 * GameData and the champ cup data, and then sends PLAY to GameControl's state machine.
 */
using UnityEngine;

public class VSTrackSelect : MonoBehaviour {

	public SeasonSelectSlotUI[] seasonSlot;

	void OnEnable() {
		if (!StartFlag.isStart || DataClass.Instance == null)
			return;

		SeasonSelectUI.isStageSelectMode = false;
		ChampSeasonSelectUI.isHeatSelectMode = false;

		UpdateSeasonUI();
	}

	private void UpdateSeasonUI() {
		for (int i = 0; i < seasonSlot.Length; i++) {
			seasonSlot [i].Init (gameObject, GameData.selectedGameMode, i);
		}
	}

	public void SelectSeasonSlot (SeasonSelectSlotUI slot) {
		if (slot == null)
			return;

		UserData data = DataClass.Instance.userData;

		GameData.selectedVSTrack = slot.seasonNum;
		GameData.selectedSeasonNum = slot.seasonNum;
		GameData.selectedStageNum = DataClass.Instance.GetSelectedSeasonData ().playableStageMaxNum;

		data.GetChampCupData(GameData.selectedGameMode).recentPlaySeason = slot.seasonNum;
		GameData.currentTrackHeatData = data.GetChampCupRecentTrackHeatData (GameData.selectedGameMode);

		GameControl.Instance.fsm.SendEvent("PLAY");
	}
}
