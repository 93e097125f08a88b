/*
 * Shows one heat's start card. The title reads "RUN n" for luge and "HEAT n" otherwise, the circle
 * is colored ready or standby, and a start button appears only on the heat that runs next. State
 * comes from GameData.currentTrackHeatData when the card is enabled.
 */
using UnityEngine;
using UnityEngine.UI;


public class ChampionCupReadyStandbyUI : MonoBehaviour {
  public Text heatNumText;
  public int heatNum;
  public Image circleImage;
  public Color readyColor;
  public Color standbyColor;

  public GameObject startBtnObj;
  public GameObject eliminatedObj;

  TrackHeatData trackHeatData;

  void OnEnable() {
    if(DataClass.Instance == null ||
       !StartFlag.isStart) {
      return;
    }
    trackHeatData = GameData.currentTrackHeatData;
    UpdateUI();
  }

  void UpdateUI() {

    heatNumText.text = string.Format("{0} {1}", (GameData.selectedGameMode == DCGameMode.Luge ? Localization.Get("run") : Localization.Get("heat")).ToUpper(), heatNum + 1);

    // The fourth heat (index 3) is special once three heats are done: an eliminated player sees
    // the eliminated marker instead of the start button.
    if(heatNum == 3 && trackHeatData.heatCount == 3) {
      if(trackHeatData.IsEliminatedPlayer()) {
        startBtnObj.SetActive(false);
        eliminatedObj.SetActive(true);
        circleImage.color = standbyColor;
      }
      else {
        startBtnObj.SetActive(true);
        eliminatedObj.SetActive(false);
        circleImage.color = readyColor;
      }
    }
    else {
      if(eliminatedObj != null) {
        eliminatedObj.SetActive(false);
      }
      // heatCount counts finished heats, so the card whose index equals it is next. For example,
      // heatCount 1 readies index 1, shown as heat 2.
      startBtnObj.SetActive(trackHeatData.heatCount == heatNum);
      circleImage.color = trackHeatData.heatCount == heatNum ? readyColor : standbyColor;
    }
  }

  public void ButtonAct_Play() {
    GameData.isChampionCupHeatRetry = false;
    GameControl.Instance.fsm.SendEvent("START");
  }
}
