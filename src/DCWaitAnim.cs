using System;
using UnityEngine;

/// <summary>
/// The wait added by DCAnimation.AddWaitAnim: counts down, calls its action once and removes
/// itself.
/// </summary>
public class DCWaitAnim : MonoBehaviour {

	private float remain;
	private Action onEnd;
	private bool realTime;
	private bool done;

	public void Init(float waitTime, Action onEnd, bool realTime) {
		this.remain = waitTime;
		this.onEnd = onEnd;
		this.realTime = realTime;
		this.done = false;
	}

	public void Cancel() {
		done = true;
		Destroy(this);
	}

	void Update() {
		if (done)
			return;

		remain -= realTime ? Time.unscaledDeltaTime : Time.deltaTime;
		if (remain > 0)
			return;

		done = true;
		if (onEnd != null)
			onEnd();
		Destroy(this);
	}
}
