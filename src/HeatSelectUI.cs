/*
 * Receives the heat panel's tween callbacks: DeactiveSlot hides the panel, and ActiveSlot raises
 * champion cup tips from the current heat data.
 */
using UnityEngine;

public class HeatSelectUI : MonoBehaviour {

		public void DeactiveSlot() {
				gameObject.SetActive(false);
		}
    public void ActiveSlot() {

      TrackHeatData trackData = GameData.currentTrackHeatData;
      if(trackData.IsEliminatedPlayer()) {
        TipManager.Instance.CheckTip("champEliminated");
      }

      if(trackData.heatCount > 1 && trackData.retryLastHeatCount == 0) {
        GameObject tip = TipManager.Instance.CheckTip("champRetry");
        if(tip != null) {
          // Places the tip by heatCount: 2 gives 0, 3 gives 1 and 4 gives 2, clamped to 0–2.
          tip.GetComponent<TipChampRetry>().SetPos(Mathf.Clamp(trackData.heatCount-2, 0, 2));
        }
      }

      if(trackData.heatCount == 0) {
        TipManager.Instance.CheckTip("champ4heat");
      }
    }
}
