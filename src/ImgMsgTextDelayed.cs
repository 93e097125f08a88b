/*
 * Holds an image toast until destroyTime seconds pass, on game time or real time. It then hands
 * the sprite, text and sound to ToasterMessage.SetImageMessage and releases itself through
 * GameObjectProvider. OnEnable restarts the timer when the object is reused.
 */
using UnityEngine;

public class ImgMsgTextDelayed : MonoBehaviour {

	public float destroyTime;
	public Sprite spr;
	public string msg;
	public string sound;

	private float startTime;
	private bool isCompleted = false;
	private bool isRealTime = false;

	public void Quit(){
		GameObjectProvider.Instance.KillObject (gameObject);
	}

	public void Init(float _destroyTime, Sprite _spr, string _msg, string _sound, bool _isRealTime = false){
		destroyTime = _destroyTime;
		spr = _spr;
		msg = _msg;
		sound = _sound;
		isRealTime = _isRealTime;

		isCompleted = false;

		// AddComponent runs OnEnable before Init, while isRealTime is still false, so Init sets
		// startTime again with the chosen clock.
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
			// Latches so later frames return early and the toast is sent just once.
			isCompleted = true;

			ToasterMessage.Instance.SetImageMessage (spr, msg, sound);

			Quit ();
		}
	}
}
