/*
 * Handles the three mode buttons. Each button records the chosen sled mode in user data and
 * GameData and loads that mode's play and heat data. It then picks a random playable season, which
 * becomes both the season and the versus track. It selects that season's highest playable stage
 * and fires SELECT on the game state machine.
 */
using UnityEngine;
using System.Collections.Generic;

public class VRModeSelectUI : MonoBehaviour {

	public void ButtonAct_Select_Bobsleigh() {
		ModeSelect(DCGameMode.Bobsleigh);
	}

	public void ButtonAct_Select_Luge() {
		ModeSelect(DCGameMode.Luge);
	}

	public void ButtonAct_Select_Skeletion() {
		ModeSelect(DCGameMode.Skeleton);
	}

	void ModeSelect(DCGameMode gameMode) {
		var userData = DataClass.Instance.userData;
		userData.lastGameMode = gameMode;
		GameData.selectedGameMode = gameMode;

		GameData.currentPlayData = userData.GetPlayData(gameMode);
		GameData.currentTrackHeatData = userData.GetChampCupRecentTrackHeatData(gameMode);

		List<int> playableRound = new List<int>();
		for (int i = 0; i < GameData.currentPlayData.seasonData.Count; i++) {
			if (GameData.currentPlayData.seasonData[i].playableStageMaxNum >= 0) {
				playableRound.Add(i);
			}
		}
		// Random.Range with int bounds excludes the max, so the index falls in 0..Count-1. An
		// empty list, with no season playable, leaves no valid index.
		int selectedRandom = playableRound[UnityEngine.Random.Range(0, playableRound.Count)];
		GameData.selectedSeasonNum = selectedRandom;
		GameData.selectedVSTrack = selectedRandom;

		GameData.selectedStageNum = DataClass.Instance.GetSelectedSeasonData().playableStageMaxNum;
		GameData.selectedGameType = DCGameType.Single;

		GameControl.Instance.fsm.SendEvent("SELECT");
	}
}
