/*
 * Reports Coin-tagged colliders to SubGameControl without destroying them here.
 */
using UnityEngine;

public class SledCoinGather : MonoBehaviour {
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Coin") {
			SubGameControl.Instance.SledHitCoin(other.gameObject);
		}
	}
}
