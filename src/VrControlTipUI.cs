/*
 * Jitters the tip anchor every frame and switches the control tip tab only when
 * GameData.controlAxis changes. Axis 1 selects tab 0, -1 selects tab 1, and 0 clears the selection
 * with -1.
 */
using UnityEngine;

public class VrControlTipUI : MonoBehaviour {

	public DCTab tipTab;
	int oldState;

	public Transform noiseMoveAnchor;
	public float noiseAnimScale = 0.75f;

	void OnEnable () {
		oldState = 0;
		tipTab.TabSelect(-1);
	}

	void Update() {
		noiseMoveAnchor.localPosition = NoiseAnim.GetNoiseAnimScaled(noiseAnimScale ,noiseAnimScale, 0);
		if (oldState != GameData.controlAxis) {
			oldState = GameData.controlAxis;
			switch (oldState) {
			case 0:
				tipTab.TabSelect(-1);
				break;
			case -1:
				tipTab.TabSelect(1);
				break;
			case 1:
				tipTab.TabSelect(0);
				break;
			// Other axis values are remembered in oldState but leave the current tab unchanged.
			default:
				break;
			}
		}
	}
}
