/*
 * Holds a text toast until destroyTime seconds pass, on game time or real time. It then sends the
 * text and sound to ToasterMessage.SetSimpleMessage and releases itself. OnEnable restarts the
 * timer on reuse.
 */
using UnityEngine;

public class MsgSimpleTextDelayed : MonoBehaviour {

	public float destroyTime;
	public string msg;
	public string sound;

	private float startTime;
	private bool isCompleted = false;
	private bool isRealTime = false;

	public void Quit(){
		GameObjectProvider.Instance.KillObject (gameObject);
	}

	public void Init(float _destroyTime, string _msg, string _sound, bool _isRealTime = false){
		destroyTime = _destroyTime;
		msg = _msg;
		sound = _sound;
		isRealTime = _isRealTime;

		isCompleted = false;

		// OnEnable already ran during AddComponent with the default game clock, so the start time
		// is taken again here.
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
			// Latched before sending, so the message is queued only once.
			isCompleted = true;

			ToasterMessage.Instance.SetSimpleMessage (msg, sound);

			Quit ();
		}
	}
}
