/*
 * Each frame raises acceleration by 5 per second, capped at 3, and sends it on.
 */
using UnityEngine;

public class AutoPushBonus : MonoBehaviour {

	private float accPercent;

	void Awake () {
		accPercent = 0;
	}

	void Update () {
		accPercent = Mathf.Clamp (accPercent + Time.deltaTime * 5f, 0, 3.0f);

		SubGameControl.Instance.PushBonusSetAcc (accPercent);
	}

}
