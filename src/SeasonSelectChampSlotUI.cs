/*
 * One champion cup track slot. An unlocked track shows its showcase art, name, earned points and
 * clear points, while a locked one is dimmed. Init stores the activator, mode and season index;
 * OnEnable redraws only after Init has run. Pressing an unlocked slot sends SelectSeasonSlot to
 * the activator. Pressing a locked one opens a cost dialog, and confirming it spends the unlock
 * cost, marks stage 0 playable, raises the mode's playable season limit and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class SeasonSelectChampSlotUI : MonoBehaviour {

		private GameObject activator;
		[HideInNormalInspector]
		public DCGameMode gameMode;
		[HideInNormalInspector]
		public int seasonNum;
		public Text trackNameText;
    public Text champPointText;
    public Text champClearClearPointText;

		public Image seasonBgImage;
		public DCTab stateTab;
		
		/// <summary>
		/// A null activator means Init has not run yet, so gameMode and seasonNum are not set.
		/// </summary>
		void OnEnable() {
				if(activator != null) {
						UpdateUI();
				}
		}
		
		public void Init(GameObject activator, DCGameMode gameMode, int seasonNum) 
		{
				this.activator = activator;
				this.gameMode = gameMode;
				this.seasonNum = seasonNum;
				UpdateUI();
		}
		
		public void DeactiveSlot()
		{
				gameObject.SetActive(false);
		}


    void OnLocalize() {
      UpdateUI();
    }
		
		private void UpdateUI()
		{
				SeasonStatic seasonStatic = SeasonStatic.GetSeasonStatic(gameMode)[seasonNum];

				UserData userData = DataClass.Instance.userData;
        ChampionCupData championCupData = userData.GetChampCupData(gameMode);
				TrackHeatData trackHeatData = championCupData.trackHeatData[seasonNum];
				SeasonData seasonData = userData.GetPlayData(gameMode).seasonData[seasonNum];

				seasonBgImage.sprite = seasonStatic.showcaseSprite;

				// A playableStageMaxNum below zero marks the track as locked.
				if(seasonData.playableStageMaxNum >= 0) {
						seasonBgImage.color = Color.white;
            stateTab.TabSelect(0);
						trackNameText.text = Localization.Get(seasonStatic.fieldName);

            if(champPointText != null) {
              champPointText.text = trackHeatData.championCupPoint.ToString();
            }

            if(champClearClearPointText != null) {
              champClearClearPointText.text = seasonStatic.championCupClearPoint.ToString();
            }
				}
				else {
						seasonBgImage.color = new Color(0.1f, 0.1f, 0.1f, 1f);
            stateTab.TabSelect(1);
				}
		}
		
		public void ButtonAct_Selected() {
				SeasonStatic seasonStatic = SeasonStatic.GetSeasonStatic(gameMode)[seasonNum];
				SeasonData seasonData = DataClass.Instance.userData.GetPlayData(gameMode).seasonData[seasonNum];
				if(seasonData.playableStageMaxNum >= 0) {
						if(activator != null) {
								// SendMessage passes this slot to a SelectSeasonSlot method on the
								// activator.
								activator.SendMessage("SelectSeasonSlot", this);
						}
				}
				else {
          DialogueCost dlg = PrefabProvider.Instance.InstancePrefab("dlgCost").GetComponent<DialogueCost>();
          dlg.Init(string.Empty, SpriteProvider.Instance.GetSprite("icon-unlock-big"), Localization.Get("unlockTrack"), Localization.Get("unlock").ToUpper(), Localization.Get("no").ToUpper(), seasonStatic.unlockCost, UnlockSeason);
				}
		}
		
		private void UnlockSeason(int selectNum) {
				SeasonStatic seasonStatic = SeasonStatic.GetSeasonStatic(gameMode)[seasonNum];
				SeasonData seasonData = DataClass.Instance.userData.GetPlayData(gameMode).seasonData[seasonNum];
				UserData userData = DataClass.Instance.userData;
				if(selectNum == 0) {
						// Nothing changes unless ConsumeCost returns true. On success the slot
						// redraws before the user data is saved.
						if(userData.ConsumeCost(seasonStatic.unlockCost) == true) {
								seasonData.playableStageMaxNum = 0;
								userData.GetPlayData(gameMode).RaisePlayableSeasonMaxNum(seasonNum);

								PrefabProvider.Instance.InstancePrefab("unlockVSDlg", string.Format(Localization.Get("itemUnlock"), Localization.Get("track")));

								UpdateUI();
                DataClass.Instance.SaveUserData();
						}
						else {
								NotEnoughCredit.PopNotEnoughDig(seasonStatic.unlockCost);
						}
				}
		}
}
