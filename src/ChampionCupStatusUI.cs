/*
 * Shows champion cup status during a race: the label of the heat being run, the player's times for
 * finished heats, and a mode icon placed on the current heat's slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChampionCupStatusUI : MonoBehaviour {

  public Text heatNumText;

  public Text[] recordText;

  public Image markImage;
  public Sprite bobsleighSpr;
  public Sprite lugeSpr;
  public Sprite skeletonSpr;

  void OnEnable() {
    if(DataClass.Instance == null ||
       !StartFlag.isStart) {
      return;
    }
    UpdateUI();
  }

  void UpdateUI() {
    TrackHeatData trackHeat = GameData.currentTrackHeatData;

    // With heatCount heats finished, heat heatCount+1 is running; unlike the ready card, this
    // label is not upper-cased.
    heatNumText.text = string.Format("{0} {1}", (GameData.selectedGameMode == DCGameMode.Luge ? Localization.Get("run") : Localization.Get("heat")), (trackHeat.heatCount + 1));

    HeatRecord playerRecord = trackHeat.GetPlayerRecord();
    for(int i = 0; i < recordText.Length; i++) {
      if(i >= trackHeat.heatCount) {
        recordText[i].text = string.Empty;
      }
      else {
        recordText[i].text = DCUtility.GetSecString(playerRecord.record[i], 32);
      }
    }


    switch(GameData.selectedGameMode) {
      case DCGameMode.Bobsleigh:
        markImage.sprite = bobsleighSpr;
        break;
      case DCGameMode.Luge:
        markImage.sprite = lugeSpr;
        break;
      case DCGameMode.Skeleton:
        markImage.sprite = skeletonSpr;
        break;
    }

    // The icon sits on the first empty time slot; for example, heatCount 2 moves it to
    // recordText[2], so recordText needs an entry at index heatCount.
    markImage.transform.localPosition = recordText[trackHeat.heatCount].transform.localPosition;

  }
}
