/*
 * Ramps a push value from 0 to 1 at half a unit per second after each enable and feeds it to the
 * sub-game every frame. It reaches 1 two seconds after enable and stays clamped there.
 */
using UnityEngine;

public class VRAutoPush : MonoBehaviour {

	float accPercent;
	public float autoStepTime = 0.333f;
	
	void OnEnable () {
		accPercent = 0;
	}

	void Update () {
		accPercent = Mathf.Clamp(accPercent + Time.deltaTime * 0.5f, 0, 1);
		SubGameControl.Instance.PushHotSetAcc(accPercent);
	}
}
