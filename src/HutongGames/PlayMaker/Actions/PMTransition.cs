/*
 * PlayMaker action that quits and then starts a named transition object through GameObjectProvider
 * and waits transtionTime. It then either clears the active objects or removes only the transition
 * object, and finishes without sending an event.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("GameObject")]
	public class PMTransition : FsmStateAction {
        public string transitionObj;
        public float transtionTime;
        public string[] quitExceptObj;
        public bool dontClear;
        public bool forcedDisable;
		public bool realTime;
        private float startTime;
        private float timer;

		public override void Reset() {
            transitionObj = "transition";
			transtionTime = 0.15f;
            quitExceptObj = new string[0];
		}

		public override void OnEnter() {
            GameObjectProvider.Instance.QuitObject(transitionObj);
            GameObjectProvider.Instance.StartupObject(transitionObj, null);
            startTime = FsmTime.RealtimeSinceStartup;
            timer = 0f;
		}

		public override void OnUpdate() {
            // Real-time mode measures unscaled time since entering; otherwise scaled frame deltas
            // are summed, so a zero time scale stalls the wait.
            if (realTime) {
                timer = FsmTime.RealtimeSinceStartup - startTime;
            }
            else {
                timer += Time.deltaTime;
            }

            if (timer >= transtionTime) {
                // With dontClear off, every active object except those named in quitExceptObj is
                // quit, or disabled when forcedDisable is set; with dontClear on, only the
                // transition object is quit.
                if (dontClear == false) {
                    if (forcedDisable == false) {
                        GameObjectProvider.Instance.QuitAllActivedObject(quitExceptObj);
                    }
                    else {
                        GameObjectProvider.Instance.DisableAllActivedObject(quitExceptObj);
                    }
                }
                else {
                    GameObjectProvider.Instance.QuitObject(transitionObj);
                }
				Finish();
			}
		}
	}
}
