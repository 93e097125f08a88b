using DCTools.Anim;
using UnityEngine;

/// <summary>
/// The full ranking of one champion cup heat, in ranking order, one row per racer; the mode tab
/// shows the game mode's mark. Rows beyond the racers are hidden.
/// </summary>
public class ChampRankDetailUI : DCAnimateClose {

  public DCTab modeTab;
  public ChampionCupRecordUI[] recordUI;

  public void Init(DCGameMode gameMode, int heatNum, TrackHeatData trackHeatData, int displayMode) {
    if(modeTab != null) {
      modeTab.TabSelect((int)gameMode);
    }

    // Sorting reorders heatRecord in place, as the simple rank list does.
    trackHeatData.SortingListByRankingOrder(heatNum);

    for(int i = 0; i < recordUI.Length; i++) {
      if(i < trackHeatData.heatRecord.Count) {
        recordUI[i].gameObject.SetActive(true);
        recordUI[i].Init(heatNum, trackHeatData.heatRecord[i], displayMode);
      }
      else {
        recordUI[i].gameObject.SetActive(false);
      }
    }
  }
}
