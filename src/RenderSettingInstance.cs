/*
 * Overrides the global fog density while enabled and restores the value it found when disabled.
 */
using UnityEngine;

public class RenderSettingInstance : MonoBehaviour {
	public float fogDensity;
	float originalFogDensity;

	void OnEnable() {
		originalFogDensity = RenderSettings.fogDensity;
		RenderSettings.fogDensity = fogDensity;
	}

	void OnDisable () {
		RenderSettings.fogDensity = originalFogDensity;
	}
}
