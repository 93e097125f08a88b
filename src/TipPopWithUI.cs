/*
 * Asks TipManager for its tip each time it is enabled and releases any returned instance when it
 * is disabled.
 */
using UnityEngine;

public class TipPopWithUI : MonoBehaviour {

	public string tipId;
	private GameObject tipInstance;

	void OnEnable(){
		tipInstance = TipManager.Instance.CheckTip (tipId);
	}

	void OnDisable(){
		if (tipInstance != null) {
			GameObjectProvider.Instance.KillObject (tipInstance);
		}
	}

}
