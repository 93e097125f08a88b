/*
 * Hands any Block-tagged collider entering the trigger to SubGameControl, then destroys it.
 */
using UnityEngine;

public class SledBlockGather : MonoBehaviour {
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Block") {
			SubGameControl.Instance.SledHitBlock(other.gameObject);
			Destroy(other.gameObject);
		}
	}
}
