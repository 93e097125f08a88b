/*
 * A singleton that shows each tip prefab at most once per user, using a user flag, and can remove
 * the live instance. CheckTip returns null in the vrGame state, for a tip already flagged, for an
 * unknown id, and when prevTipId has not been shown. In every other case it sets the flag and
 * instantiates the prefab under UIAnchor.
 */
using UnityEngine;

public class TipManager : MonoBehaviour {

	public static TipManager Instance;

	public TipEntry[] tipEntry;

	void Awake(){
		Instance = this;
	}

	/// <summary>
	/// Linear search returning the first entry with a matching id, or null.
	/// </summary>
	TipEntry GetTipEntry (string id)
	{
		for (int i = 0; i < tipEntry.Length; i++) {
			if (tipEntry [i].id == id) {
				return tipEntry [i];
			}
		}

		return null;
	}
		

	public GameObject	CheckTip(string id) {
		if (GameControl.Instance.fsm.ActiveStateName == "vrGame") {
			return null;
		}

		UserData data  = DataClass.Instance.userData;

		if (data.GetFlag (id) >= 1)
			return null;

		TipEntry entry = GetTipEntry (id);

		if (entry == null)
			return null;

		// 이전 Flag Tip -- 전에 설명한게 없을 경우 TIP을 띄우지않음

		if (string.IsNullOrEmpty (entry.prevTipId) == false && (data.GetFlag (entry.prevTipId) <= 0)) {
			return null;
		}

		// The flag is set before the prefab is spawned, so a second call for the same id returns
		// null.
		data.SetFlag (id, 1);

		// 생성
		entry.instance = PrefabProvider.Instance.InstancePrefab (entry.tipPrefab,null,"UIAnchor");
		return entry.instance;
	}

	public void RemoveTip (string id) {
		TipEntry entry = GetTipEntry(id);

		if (entry == null)
			return;

		if (entry.instance == null)
			return;

		GameObjectProvider.Instance.KillObject (entry.instance);
	}


	[System.Serializable]
	public class TipEntry {
		public string id;
		public string prevTipId;
		public GameObject tipPrefab;
		/// <summary>
		/// Kept out of serialization, so it only ever holds a runtime instance.
		/// </summary>
		[System.NonSerialized]
		public GameObject instance;
	}

}
