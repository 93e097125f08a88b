/*
 * Extends the turn indicator for VR. While the destination point is positive, it jitters the
 * indicator and shrinks the effect from 1.5x to normal scale as the point nears 1. It mirrors the
 * indicator by track state and fills a circular gauge while the control axis matches the turn
 * side. It shows the anchor on entry, recording the entry time, and hides it once the point goes
 * negative.
 */
using UnityEngine;

public class VRTurnAccelIndicator : TurnAccelIndicator {

	public SpriteCircleGauge circleGauge;
	public float noiseAnimScale = 0.75f;

	void Update () {
		if (GameData.destinationPoint > 0) {
			trans.localPosition = NoiseAnim.GetNoiseAnimScaled(noiseAnimScale ,noiseAnimScale, 0);
			actionFxTrans.localScale = Vector3.Lerp(Vector3.one * 1.5f, Vector3.one, GameData.destinationPoint);
			if (GameData.trackState == 1) {
				trans.localScale = Vector3.one;
				if (GameData.controlAxis > 0) {
					// The fill grows by 5 per second while held, and any other axis value resets
					// it to zero.
					circleGauge.fillAmt += Time.deltaTime * 5;
				} else {
					circleGauge.fillAmt = 0;
				}
			} else {
				trans.localScale = new Vector3(-1, 1, 1);
				if (GameData.controlAxis < 0) {
					circleGauge.fillAmt += Time.deltaTime * 5;
				} else {
					circleGauge.fillAmt = 0;
				}
			}
			if (!anchor.activeSelf) {
				areaEnterTime = Time.time;
				anchor.SetActive(true);
			}
		} else if (GameData.destinationPoint < 0 && anchor.activeSelf) {
			anchor.SetActive(false);
			areaEnterTime = 0;
		}
	}
}
