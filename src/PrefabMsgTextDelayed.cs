/*
 * Waits destroyTime seconds, on game time or real time, and then asks
 * ToasterMessage.SetPrefabMessage to build a toast from the stored prefab, text and sound. After
 * that it releases itself through GameObjectProvider. OnEnable restarts the timer when the pooled
 * object is enabled again.
 */
using UnityEngine;

public class PrefabMsgTextDelayed : MonoBehaviour {

	public float destroyTime;
	public string msg;
	public string sound;
	public GameObject prefab;

	private float startTime;
	private bool isCompleted = false;
	private bool isRealTime = false;

	public void Quit(){
		GameObjectProvider.Instance.KillObject (gameObject);
	}

	public void Init(GameObject _prefab, float _destroyTime, string _msg, string _sound, bool _isRealTime = false){
		prefab = _prefab;
		destroyTime = _destroyTime;
		msg = _msg;
		sound = _sound;
		isRealTime = _isRealTime;

		isCompleted = false;

		// AddComponent fires OnEnable before Init, when isRealTime is still false, so the start
		// time is reset here on the right clock.
		if (isRealTime) {
			startTime = Time.realtimeSinceStartup;
		} else {
			startTime = Time.time;
		}
	}

	void OnEnable(){
		isCompleted = false;

		if (isRealTime) {
			startTime = Time.realtimeSinceStartup;
		} else {
			startTime = Time.time;
		}
	}

	void Update () {
		if (isCompleted)
			return;

		if ((isRealTime && (Time.realtimeSinceStartup - startTime > destroyTime)) || (!isRealTime && (Time.time - startTime > destroyTime))) {
			// Prevents a second toast on later frames before the object is gone.
			isCompleted = true;

			ToasterMessage.Instance.SetPrefabMessage (prefab, msg, sound);

			Quit ();
		}
	}
}
