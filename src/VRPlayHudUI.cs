/*
 * Drives the in-run HUD. In Run or Push state, while time is not paused, it shows elapsed time and
 * a speed estimate. The speed comes from a ten-slot ring buffer of sled positions and timestamps
 * sampled each frame. On enable it subscribes to the run-state event and resets the buffer, and on
 * Goal it freezes the time display at end minus start. OnDisable unsubscribes, so enable and
 * disable must stay paired.
 */
using UnityEngine;

public class VRPlayHudUI : MonoBehaviour {
	public TextMesh timeText;
	public TextMesh speedText;

	void OnEnable () {
		if (SubGameControl.Instance == null) {
			return;
		}
		SubGameControl.Instance.OnRunStateChange.OnAction += OnRunStateChange;
		ResetTimeCheckArray();
		UpdateTime(timeText, 0);
		UpdateSpeed(speedText, 0);
	}

	/// <summary>
	/// Creates the buffers once, then marks every slot empty with time -1, so GetSpeed skips them
	/// until they are filled again.
	/// </summary>
	void ResetTimeCheckArray() {
		if (posArray == null) {
			posArray = new Vector3[10];
		}
		if (timeArray == null) {
			timeArray = new float[10];
		}
		writePoint = 0;
		for (int i = 0; i < posArray.Length; i++) {
			posArray[i] = Vector3.zero;
			timeArray[i] = -1;
		}
	}

	void OnDisable () {
		if (SubGameControl.Instance == null) {
			return;
		}
		SubGameControl.Instance.OnRunStateChange.OnAction -= OnRunStateChange;
	}

	void OnRunStateChange(SubGameControl.RunState runState) {
		if (runState == SubGameControl.RunState.Goal) {
			UpdateTime(timeText, GameData.endTime - GameData.startTime);
		}
	}

	void UpdateSpeed(TextMesh label, float speedNum) {
		int left = (int)speedNum;
		// Digits are truncated, not rounded: 12.999 shows as 12.99.
		int right = (int)((speedNum - left) * 100);
		label.text = string.Format("{0}.<size=48>{1:00}km/h</size>", left, right);
	}

	void UpdateTime(TextMesh label, float timeNum) {
		int left = (int)timeNum;
		int right = (int)((timeNum - left) * 100);
		label.text = string.Format("{0}.<size=48>{1:00} sec</size>", left, right);
	}

	Vector3[] posArray;
	float[] timeArray;
	int writePoint;
	/// <summary>
	/// Walks the ring oldest-first, starting at writePoint, and skips slots still at -1. It sums
	/// the distance and elapsed time between consecutive filled samples and returns average units
	/// per second. It returns 0 when fewer than two samples exist.
	/// </summary>
	float GetSpeed () {
		float dist = 0;
		float time = 0;
		Vector3 prepos = Vector3.zero;
		float pretime = 0;
		bool valid = false;
		for (int i = 0; i < posArray.Length; i++) {
			int idx = (writePoint + i) % posArray.Length;
			if (valid) {
				time += timeArray[idx] - pretime;
				dist += Vector3.Distance(posArray[idx], prepos);
				prepos = posArray[idx];
				pretime = timeArray[idx];
			}
			if (!valid && timeArray[idx] >= 0) {
				valid = true;
				prepos = posArray[idx];
				pretime = timeArray[idx];
			}
		}
		if (time == 0) {
			return 0;
		} else {
			return dist / time;
		}

	}

	void Update () {
		if (SubGameControl.Instance.runState == SubGameControl.RunState.Run || SubGameControl.Instance.runState == SubGameControl.RunState.Push) {
			if (Time.timeScale > 0) {
				UpdateTime(timeText, Time.time - GameData.startTime);
				// Speed is read before this frame's sample is written and is scaled by 4 before
				// display.
				UpdateSpeed(speedText, GetSpeed()*4);

				posArray[writePoint] = PathMoveControl.Instance.sledObj.position;
				timeArray[writePoint] = Time.time;
				writePoint = (writePoint + 1) % posArray.Length;
			}
		}
	}

	void BackEvent() {
		var pausePop = GameObjectProvider.Instance.GetObject("inGamePause");
		if (pausePop.activeSelf) {
			GameObjectProvider.Instance.QuitObject(pausePop);
		} else {
			GameObjectProvider.Instance.StartupObject(pausePop, null);
		}
		
	}
}
