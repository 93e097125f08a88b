/*
 * Drives a two-stage champion cup screen. First it shows a row of track slots, and once one is
 * picked it shows a heat panel for that track. Awake stores each slot's and the panel's starting
 * local position, and the intro and outro methods tween between those positions and positions 600
 * units higher. The static isHeatSelectMode flag, copied into SeasonSelectUI.isStageSelectMode,
 * records which stage is showing, and OnEnable restores that stage without animation. Selecting a
 * slot, BackEvent and NewGame update GameData and the current TrackHeatData, then redraw through
 * UpdateHeatUI.
 */
using UnityEngine;

public class ChampSeasonSelectUI : MonoBehaviour {

		public SeasonSelectChampSlotUI[] seasonSlot;
		public 	GameObject heatSelectObj;
    public DCTab renewGameBtnTab;

		/// <summary>
		/// Home local positions, indexed like seasonSlot and filled in Awake. Intros tween back to
		/// these, and outros add an offset to them.
		/// </summary>
		private Vector3[] seasonSlotInitPos;
		private Vector3 heatSelectInitPos;
		public iTween.EaseType outEaseType;
		public iTween.EaseType inEaseType;
		public iTween.EaseType positionEaseType;
		public float animTime;
		
		public GameObject renewEffect;
		public Transform selectedSeasonSlotPos;

		/// <summary>
		/// Static, so it survives this component being disabled and enabled again; OnEnable reads
		/// it to decide which stage to restore.
		/// </summary>
		public static bool isHeatSelectMode;

    public UnityEngine.UI.Text gameScoreText;

    public GameObject[] heatReadyStandby;
    public GameObject[] heatSimpleRank;

		/// <summary>
		/// Cancels any running tween on each slot and on the heat panel before reading its local
		/// position, which becomes its home position. This must run before any intro or outro,
		/// because those read these stored positions.
		/// </summary>
		void Awake () {
				seasonSlotInitPos = new Vector3[seasonSlot.Length];
				for(int i=0; i<seasonSlot.Length; i++) {
						iTween.Stop(seasonSlot[i].gameObject);
						seasonSlotInitPos[i] = seasonSlot[i].transform.localPosition;
				}

				iTween.Stop(heatSelectObj);
				heatSelectInitPos = heatSelectObj.transform.localPosition;
		}

    /// <summary>
    /// Returns early until DataClass exists and StartFlag.isStart is set. It then rebuilds the
    /// current stage with isAnim false, so everything snaps into place.
    /// </summary>
    void OnEnable() {
        if(DataClass.Instance == null ||
           !StartFlag.isStart) {
            return;
        }
				// Reopens on the track last stored in recentPlaySeason, which SelectSeasonSlot
				// writes.
				GameData.selectedSeasonNum = DataClass.Instance.userData.GetChampCupData(GameData.selectedGameMode).recentPlaySeason;
				UpdateSeasonUI();
				if(isHeatSelectMode == false) {
						HeatSlotOutro();
						// -1 matches no slot index; in this instant branch SeasonSlotIntro ignores
						// fixSlot anyway.
						SeasonSlotIntro(-1, false);
				}
				else {
						HeatSlotIntro(false);
						SeasonSlotOutro(GameData.selectedSeasonNum, false);
				}
		}


    void OnDisable() {
      RemoveTip();
    }
		
		private void UpdateSeasonUI() {
        gameScoreText.text = DataClass.Instance.userData.GetChampCupData(GameData.selectedGameMode).GetTotalChampionPoint().ToString();
				for(int i=0; i<seasonSlot.Length; i++) {
						// Each slot receives this GameObject as its activator, so its button sends
						// SelectSeasonSlot back here.
						seasonSlot[i].Init(gameObject, GameData.selectedGameMode, i);
				}
		}
    /// <summary>
    /// Chooses the renew-button tab from heat progress. For example, heatCount 4 gives tab 3 after
    /// a retry and tab 2 otherwise. heatCount 3 gives tab 0 unless the player is eliminated, then
    /// tab 2 after a retry and tab 1 otherwise. Any other positive count gives tab 0, and zero
    /// gives -1.
    /// </summary>
    private void UpdateHeatUI() {
        gameScoreText.text = DataClass.Instance.userData.GetChampCupData(GameData.selectedGameMode).GetTotalChampionPoint().ToString();

        TrackHeatData trackHeatData = GameData.currentTrackHeatData;

        if(trackHeatData.heatCount == 4) {
            renewGameBtnTab.TabSelect(trackHeatData.retryLastHeatCount > 0 ? 3 : 2);
        }
        else if(trackHeatData.heatCount == 3) {
            renewGameBtnTab.TabSelect(trackHeatData.IsEliminatedPlayer() ? (trackHeatData.retryLastHeatCount > 0 ? 2 : 1) : 0);
        }
        else if(trackHeatData.heatCount > 0) {
            renewGameBtnTab.TabSelect(0);
        }
        else {
            renewGameBtnTab.TabSelect(-1);
        }

        // Heats already run show their rank panel and the rest show ready or standby. For example,
        // heatCount 2 ranks heats 0 and 1 and readies heats 2 and 3. heatSimpleRank is indexed
        // with the same i, so it needs at least as many entries.
        for(int i = 0; i < heatReadyStandby.Length; i++) {
            heatReadyStandby[i].SetActive(false);
            heatSimpleRank[i].SetActive(false);
            if(i < trackHeatData.heatCount) {
                heatSimpleRank[i].SetActive(true);
            }
            else {
                heatReadyStandby[i].SetActive(true);
            }
        }

    }
		
		/// <summary>
		/// Reached through SendMessage from a slot. While the heat panel is up, any slot press acts
		/// as Back. Otherwise currentTrackHeatData is set before HeatSlotIntro, because
		/// HeatSlotIntro calls UpdateHeatUI, which reads it.
		/// </summary>
		public void SelectSeasonSlot(SeasonSelectChampSlotUI selectSlot) {

				UserData userData = DataClass.Instance.userData;
				if(isHeatSelectMode == true) {
						BackEvent();
				}
				else {

						GameData.selectedSeasonNum = selectSlot.seasonNum;
						GameData.selectedStageNum = 0;

						GameData.selectedVSTrack = selectSlot.seasonNum;

            // Saved so a later OnEnable reopens this same track.
            userData.GetChampCupData(GameData.selectedGameMode).recentPlaySeason = selectSlot.seasonNum;

            GameData.currentTrackHeatData = userData.GetChampCupRecentTrackHeatData(GameData.selectedGameMode);

						isHeatSelectMode = true;
						SeasonSelectUI.isStageSelectMode = true;

						HeatSlotIntro(true);
						SeasonSlotOutro(GameData.selectedSeasonNum, true);
				}
		}


    /// <summary>
    /// A finished run (four heats) or an eliminated player starts over at once. A run still in
    /// progress asks for confirmation first.
    /// </summary>
    public void ButtonAct_NewGame() {

      TrackHeatData trackHeatData = GameData.currentTrackHeatData;

      if(trackHeatData.heatCount >= 4 ||
         trackHeatData.IsEliminatedPlayer()) {
        NewGame();
      }
      else {
        Dialogue dlg = PrefabProvider.Instance.InstancePrefab("dlg").GetComponent<Dialogue>();
        dlg.Init(string.Empty, null, Localization.Get("startNewGameDesc"), Localization.Get("yes"), Localization.Get("no"), ActionNewGame);
      }
    }


    public void ButtonAct_Leaderboard() {
      if(SocialService.IsAuthenticatedReqLogin()) {
        switch(GameData.selectedGameMode) {
          case DCGameMode.Bobsleigh:
            GameServiceManager.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_CHAMPIONPOINT_BOBSLEIGH_ID");
            break;
          case DCGameMode.Luge:
            GameServiceManager.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_CHAMPIONPOINT_LUGE_ID");
            break;
          case DCGameMode.Skeleton:
            GameServiceManager.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_CHAMPIONPOINT_SKELETON_ID");
            break;
        }
      }
    }

    /// <summary>
    /// The dialogue callback's index 0 is treated as confirmation; any other index does nothing.
    /// </summary>
    private void ActionNewGame(int selectNum) {
      if(selectNum == 0) {
        NewGame();
      }
    }

    /// <summary>
    /// After NewTrackDataOf, reads trackHeatData for the season again, so
    /// GameData.currentTrackHeatData refers to whatever the array now holds before the panel
    /// redraws.
    /// </summary>
    private void NewGame() {

      RemoveTip();

      DCUtility.soundPopAtOrigin("newRecord", false);

      renewEffect.SetActive(true);

      DataClass.Instance.userData.GetChampCupData(GameData.selectedGameMode).NewTrackDataOf(GameData.selectedSeasonNum);
      GameData.currentTrackHeatData = DataClass.Instance.userData.GetChampCupData(GameData.selectedGameMode).trackHeatData[GameData.selectedSeasonNum];

      UpdateHeatUI();
    }

		/// <summary>
		/// On the track list, Back goes to the game state machine. On the heat panel, it animates
		/// back to the track list and clears both stage flags.
		/// </summary>
		public void BackEvent() {
				if(isHeatSelectMode == false) {
						GameControl.Instance.fsm.SendEvent("BACK");
				}
				else {
						HeatSlotOutro(true);
						SeasonSlotIntro(GameData.selectedSeasonNum, true);
						isHeatSelectMode = false;
						SeasonSelectUI.isStageSelectMode = false;
				}
		}
		
		/// <summary>
		/// Activates and redraws the panel before moving it. The animated path calls ActiveSlot
		/// through the tween's oncomplete. The instant path sends it at once, and
		/// DontRequireReceiver avoids an error when no component handles it.
		/// </summary>
		private void HeatSlotIntro(bool isAnim = false) {
				heatSelectObj.SetActive(true);
        UpdateHeatUI();
				if(isAnim == true) {
						iTween.Stop(heatSelectObj);
						iTween.MoveTo(heatSelectObj, iTween.Hash(
								"delay", 0.03f, 
								"islocal", true, 
								"time", 0.3f, 
								"position", heatSelectInitPos,
								"easetype", outEaseType,
								"oncomplete", "ActiveSlot"
						));
				}
				else {
						heatSelectObj.SendMessage("ActiveSlot", SendMessageOptions.DontRequireReceiver);

						iTween.Stop(heatSelectObj);
						heatSelectObj.transform.localPosition = heatSelectInitPos;
				}
		}

		/// <summary>
		/// The chosen slot tweens to selectedSeasonSlotPos over animTime and stays active. Every
		/// other slot flies up by 600 and sideways by i*10, staggered 0.03s per index, then
		/// deactivates itself. For example, slot 2 goes to home + (20, 600, 0) after 0.06s.
		/// </summary>
		private void SeasonSlotOutro(int fixSlot, bool isAnim = false) {
				if(isAnim == true) {
						for(int i=0; i<seasonSlot.Length; i++) {
								iTween.Stop(seasonSlot[i].gameObject);
								if(i == fixSlot) {
										iTween.MoveTo(seasonSlot[i].gameObject, iTween.Hash(
												"delay", 0f, 
												"islocal", true, 
												"time", animTime, 
												"position", selectedSeasonSlotPos.localPosition,
												"easetype", positionEaseType
										));
								}
								else {
										iTween.MoveTo(seasonSlot[i].gameObject, iTween.Hash(
												"delay", i*0.03f, 
												"islocal", true, 
												"time", 0.3f, 
												"position", seasonSlotInitPos[i] + new Vector3(i*10, 600f, 0f),
												"easetype", outEaseType,
												"oncomplete", "DeactiveSlot"
										));
								}
								
						}
				}
				else {
						for(int i=0; i<seasonSlot.Length; i++) {
								iTween.Stop(seasonSlot[i].gameObject);
								if(i == fixSlot) {
										seasonSlot[i].transform.localPosition = selectedSeasonSlotPos.localPosition;
										seasonSlot[i].gameObject.SetActive(true);
								}
								else {
										seasonSlot[i].transform.localPosition = seasonSlotInitPos[i] + new Vector3(i*10, 600f, 0f);
										seasonSlot[i].gameObject.SetActive(false);
								}
						}
				}
		}

    /// <summary>
    /// Removes the three tips that HeatSelectUI.ActiveSlot can raise.
    /// </summary>
    private void RemoveTip() {
      TipManager.Instance.RemoveTip("champ4heat");
      TipManager.Instance.RemoveTip("champRetry");
      TipManager.Instance.RemoveTip("champEliminated");
    }

    /// <summary>
    /// Tips are removed first so they do not stay over the departing panel. The panel uses the same
    /// 600 upward offset as the track slots.
    /// </summary>
    private void HeatSlotOutro(bool isAnim = false) {

        RemoveTip();

				if(isAnim == true) {
						iTween.Stop(heatSelectObj);
						iTween.MoveTo(heatSelectObj, iTween.Hash(
								"delay", 0.03f, 
								"islocal", true, 
								"time", 0.3f, 
								"position", heatSelectInitPos + new Vector3(0f, 600f, 0f),
								"easetype", outEaseType,
								"oncomplete", "DeactiveSlot"
						));
				}
				else {
						iTween.Stop(heatSelectObj);
						heatSelectObj.transform.localPosition = heatSelectInitPos + new Vector3(0f, 600f, 0f);
						heatSelectObj.SetActive(false);
				}

		}
		
		/// <summary>
		/// Reactivates every slot before tweening, since outros deactivate them. The previously
		/// chosen slot waits 0.2s, while the others start i*0.03s apart. The instant branch ignores
		/// fixSlot.
		/// </summary>
		private void SeasonSlotIntro(int fixSlot, bool isAnim = false) {
				if(isAnim == true) {
						for(int i=0; i<seasonSlot.Length; i++) {
								seasonSlot[i].gameObject.SetActive(true);
								iTween.Stop(seasonSlot[i].gameObject);
								iTween.MoveTo(seasonSlot[i].gameObject, iTween.Hash(
										"delay", (i==fixSlot ? 0.2f : i*0.03f), 
										"islocal", true, 
										"time", animTime, 
										"position", seasonSlotInitPos[i],
										"easetype", inEaseType
								));
						}
				}
				else {
						for(int i=0; i<seasonSlot.Length; i++) {
								iTween.Stop(seasonSlot[i].gameObject);
								seasonSlot[i].gameObject.SetActive(true);
								seasonSlot[i].transform.localPosition = seasonSlotInitPos[i];
						}
				}
		}
}
