/*
 * Lists a mode's tracks as slots. When a slot reports a selection, it stores the track, season and
 * highest playable stage, then sends PLAY to the game state machine; enabling it clears
 * SeasonSelectUI.isStageSelectMode.
 */
using UnityEngine;

public class ChampTrackSelect : MonoBehaviour {

		public SeasonSelectSlotUI[] seasonSlot;

    void OnEnable() {
        if(!StartFlag.isStart ||
           DataClass.Instance == null) {
            return;
        }
				SeasonSelectUI.isStageSelectMode = false;
				UpdateSeasonUI();
		}
		
		private void UpdateSeasonUI() {
				for(int i=0; i<seasonSlot.Length; i++) {
						// Each slot gets this GameObject as its activator and its index as its
						// season number.
						seasonSlot[i].Init(gameObject, GameData.selectedGameMode, i);
				}
		}
		
		public void SelectSeasonSlot(SeasonSelectSlotUI slot)
		{
				if(slot == null) {
						return;
				}

				GameData.selectedVSTrack = slot.seasonNum;

				GameData.selectedSeasonNum = slot.seasonNum;
				GameData.selectedStageNum = DataClass.Instance.GetSelectedSeasonData().playableStageMaxNum;

				GameControl.Instance.fsm.SendEvent("PLAY");
				
		}
}
