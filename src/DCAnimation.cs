using System;
using UnityEngine;

/// <summary>
/// Timed helpers run by a component added to the given object, so they end with that object.
/// </summary>
public static class DCAnimation {

	/// <summary>
	/// Calls onEnd once waitTime has passed. With realTime the wait ignores Time.timeScale (it also
	/// runs while the game is paused); with clearPrev earlier waits on the object are cancelled.
	/// </summary>
	public static void AddWaitAnim(GameObject target, float waitTime, Action onEnd, bool realTime, bool clearPrev) {
		if (clearPrev) {
			foreach (DCWaitAnim prev in target.GetComponents<DCWaitAnim>())
				prev.Cancel();
		}

		DCWaitAnim wait = target.AddComponent<DCWaitAnim>();
		wait.Init(waitTime, onEnd, realTime);
	}
}
