/*
 * Activates one rival marker slot per current versus player, binds each to the VSControl player at
 * the same index and hides the remaining slots.
 */
using UnityEngine;

public class VSRivalPos : MonoBehaviour {

	public VSRivalPosSlot[] slot;

	void OnEnable () {
		for (int i = 0; i < slot.Length; i++) {
			if (i < GameData.currentVSPlayerCount) {
				slot[i].gameObject.SetActive(true);
				slot[i].Init(VSControl.Instance.vsPlayer[i]);
			} else {
				slot[i].gameObject.SetActive(false);
			}
		}
	}
}
