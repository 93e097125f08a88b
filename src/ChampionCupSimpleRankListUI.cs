/*
 * Shows a short ranking for one heat: the player's time and place, four ChampionCupRecordUI rows
 * and a retry offer for the latest finished heat. When enabled, it sorts currentTrackHeatData's
 * records by this heat's ranking before filling the rows. A confirmed retry spends the cost, rolls
 * heatCount back to this heat and sends START.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChampionCupSimpleRankListUI : MonoBehaviour {

  public Animator anim;

  public Text playerRankText;
  public Text playerHeatTimeText;

	public ChampionCupRecordUI[] recordUI;

  public GameObject retryButton;
  public DCCostControl retryCost;

  TrackHeatData trackHeatData;

  public int heatNum;

  void OnEnable() {
    if(DataClass.Instance == null ||
       !StartFlag.isStart) {
      return;
    }
    trackHeatData = GameData.currentTrackHeatData;
    UpdateUI();
  }

  void UpdateUI() {
    // Only the panel for the latest finished heat pops and clears isChampionCupHeatEnd.
    if(GameData.currentTrackHeatData.heatCount-1 == heatNum) {
      GameData.isChampionCupHeatEnd = false;
      anim.Play("pop", 0, 0f);
    }
    
    playerHeatTimeText.text = DCUtility.GetSecString(trackHeatData.GetPlayerRecord().record[heatNum], 32);

    // Sorting reorders heatRecord, so the loop below and GetPlayerIndex must run after it.
    trackHeatData.SortingListByRankingOrder(heatNum);
    // If the player is in the top three, the first four records fill all rows. Otherwise rows 0–2
    // show the top three and row 3 shows the player; for example, player index 7 gives records 0,
    // 1, 2 and then the player.
    int end = trackHeatData.GetPlayerIndex() < 3 ? 4 : 3;
    for(int i = 0; i < end; i++){
      recordUI[i].Init(heatNum, trackHeatData.heatRecord[i], 0);
    }

    if(end == 3) {
      recordUI[3].Init(heatNum, trackHeatData.GetPlayerRecord(), 0);
    }

    playerRankText.text = DCUtility.getNumberSeqString(trackHeatData.GetPlayerRecord().rankNum);

    if(retryButton != null) {
      retryButton.SetActive(heatNum == trackHeatData.heatCount-1 && trackHeatData.retryLastHeatCount < DCConst.maxRetryHeatCount);
    }

    if(retryCost != null) {
      retryCost.Cost = AppData.Instance.championCupHeatRetryCost[heatNum];
    }
  }

  public void ButtonAct_Retry() {

    // Repeats the retry button's visibility condition, so a press on an older heat or past the
    // retry limit does nothing.
    if(heatNum != trackHeatData.heatCount-1 || trackHeatData.retryLastHeatCount >= DCConst.maxRetryHeatCount) {
      return;
    }

    UserData userData = DataClass.Instance.userData;

    if(userData.IsExistCost(AppData.Instance.championCupHeatRetryCost[heatNum])) {
      DialogueCost dlg = PrefabProvider.Instance.InstancePrefab("dlgCost").GetComponent<DialogueCost>();
      dlg.Init(string.Empty, null, Localization.Get("championCupHeatRetryDesc"), Localization.Get("yes"), Localization.Get("no"), AppData.Instance.championCupHeatRetryCost[heatNum], ActionRetry);
    }
    else {
      NotEnoughCredit.PopNotEnoughDig(AppData.Instance.championCupHeatRetryCost[heatNum]);
    }
  }

  /// <summary>
  /// Index 0 confirms. heatCount is set back to heatNum so this heat runs again; for example,
  /// retrying heatNum 2 turns heatCount 3 into 2.
  /// </summary>
  void ActionRetry(int selectionNum) {
    if(selectionNum != 0) {
      return;
    }

    DataClass.Instance.userData.ConsumeCost(AppData.Instance.championCupHeatRetryCost[heatNum]);

    GameData.isChampionCupHeatRetry = true;
    GameData.currentTrackHeatData.retryLastHeatCount++;
    GameData.currentTrackHeatData.heatCount = heatNum;
    GameControl.Instance.fsm.SendEvent("START");
  }

  public void ButtonAct_DetailRank() {
    ChampRankDetailUI champRankDetailUI = PrefabProvider.Instance.InstancePrefab("champRankDetail").GetComponent<ChampRankDetailUI>();
    champRankDetailUI.Init(GameData.selectedGameMode, heatNum, GameData.currentTrackHeatData, 1);
  }
}
