/*
 * Queues and shows toast messages. Immediate calls instantiate a toast under storeAnchor, and
 * SetObject starts PopMessage. PopMessage moves the oldest stored toast to displayAnchor, plays
 * the pop animation and its PopSound, and waits 1 s per toast. The last toast is cleared delayTime
 * seconds after the queue empties. Delayed overloads create a bare timer object that calls the
 * immediate overload later. Toasts arriving in the first 0.5 s after Awake only queue until
 * WaitTime starts the display.
 */
using UnityEngine;
using System.Collections;

public class ToasterMessage : MonoBehaviour {

	public static ToasterMessage Instance;

	public Transform storeAnchor;
	public Transform displayAnchor;
	public GameObject simpleMsgObj;
	public GameObject imgMsgObj;
	public Animator anim;

	/// <summary>
	/// True while PopMessage is working through the queue; SetObject then only queues, and the
	/// running loop picks the new child up.
	/// </summary>
	private bool isPoped;

	public float delayTime = 2.5f;
	/// <summary>
	/// Blocks display for 0.5 s after Awake so early toasts wait under storeAnchor.
	/// </summary>
	private bool waiting = true;

	void Awake(){
		waiting = true;

		StartCoroutine (WaitTime ());
	}

	void OnEnable(){
		// Set on every enable, so the most recently enabled toaster is the one callers reach.
		Instance = this;
	}

	IEnumerator WaitTime(){
		yield return new WaitForSeconds (0.5f);

		waiting = false;


		// Starts showing anything that queued during the wait.
		if (storeAnchor.childCount > 0) {
			StopAllCoroutines();
			StartCoroutine(PopMessage());
		}
	}

	public void SetSimpleMessage(string msg, string soundName = ""){
		MsgSimpleText msg_temp  = GameObject.Instantiate(simpleMsgObj, storeAnchor.position, Quaternion.identity).GetComponent<MsgSimpleText>();

		msg_temp.Init(msg, soundName);

		SetObject (msg_temp.transform);
	}

	public void SetSimpleMessage(string msg, float delayTime, bool isRealTime, string soundName = ""){
		// The timer object lives outside the toaster and calls the immediate overload when its
		// delay ends.
		GameObject obj = new GameObject ("newMsg");
		MsgSimpleTextDelayed msgObj = obj.AddComponent<MsgSimpleTextDelayed> ();

		msgObj.Init (delayTime, msg, soundName, isRealTime);
	}


	public void SetPrefabMessage(GameObject prefab, string arg, string soundName = ""){
		GameObject obj = GameObject.Instantiate(prefab, storeAnchor.position, Quaternion.identity);

		// 사운드를전달한다..
		obj.SendMessage ("SetSound", soundName, SendMessageOptions.DontRequireReceiver);

		// 인자를전달한다
		obj.SendMessage ("SetMessage", arg, SendMessageOptions.DontRequireReceiver);

		// object : position 세팅하고, 메시지 출력!
		SetObject (obj.transform);
	}

	public void SetPrefabMessage(GameObject prefab, string arg, float delayTime , bool isRealTime, string soundName = ""){
		GameObject obj = new GameObject ("newMsg");
		PrefabMsgTextDelayed msgObj = obj.AddComponent<PrefabMsgTextDelayed> ();

		msgObj.Init (prefab, delayTime, arg, soundName, isRealTime);
	}

	public void SetImageMessage(Sprite spr, string msg, string soundName = ""){
		ImgMsgText msg_temp = GameObject.Instantiate(imgMsgObj, storeAnchor.position, Quaternion.identity).GetComponent<ImgMsgText>();

		msg_temp.Init(spr, msg, soundName);

		SetObject (msg_temp.transform);
	}

	public void SetImageMessage(Sprite spr, string msg, float delayTime, bool isRealTime, string soundName = ""){
		GameObject obj = new GameObject ("newMsg");
		ImgMsgTextDelayed msgObj = obj.AddComponent<ImgMsgTextDelayed> ();

		msgObj.Init (delayTime, spr, msg, soundName, isRealTime);
	}

	public void SetObject(Transform messageObj){
		// Keeps at most two waiting toasts: with stored [A, B], A is dropped so the queue becomes
		// [B, new]. The immediate destroy makes childCount correct at once.
		if (storeAnchor.childCount > 1) {
			DestroyImmediate (storeAnchor.GetChild (0).gameObject);
		}

		messageObj.SetParent (storeAnchor);
		messageObj.SetAsLastSibling ();

		messageObj.localPosition = Vector3.zero;
		messageObj.localScale = Vector3.one;

		// Coroutines cannot start on an inactive object, so the toaster is activated first.
		if (!isPoped && !waiting) {
			gameObject.SetActive(true);

			// Restarting also cancels a pending final clear, so that clear timer starts over after
			// the new toast.
			StopAllCoroutines();
			StartCoroutine(PopMessage());

		}
	}

	IEnumerator PopMessage(){
		while (storeAnchor.childCount > 0) {
			// Draws the toaster over its siblings.
			transform.SetAsLastSibling ();

			// Removes the toast currently on display before the next one is shown.
			for (int i = displayAnchor.childCount - 1; i >= 0; i--) {
				GameObject.Destroy (displayAnchor.GetChild (i).gameObject);
			}

			Transform temp = storeAnchor.GetChild (0);
			temp.SetParent (displayAnchor);
			temp.localPosition = Vector3.zero;
			temp.localScale = Vector3.one;

			isPoped = true;

			anim.Play ("pop", 0, 0);

			// Toasts without PopSound are skipped without error.
			temp.SendMessage ("PopSound", SendMessageOptions.DontRequireReceiver);

			// Each toast stays on display at least 1 s before the next one replaces it.
			yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (1.0f));

		}

		isPoped = false;

		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (delayTime));

		// Clears the last toast once the delay has passed with no new message.
		for (int i = displayAnchor.childCount - 1; i >= 0; i--) {
			GameObject.Destroy (displayAnchor.GetChild (i).gameObject);
		}
	}


}
