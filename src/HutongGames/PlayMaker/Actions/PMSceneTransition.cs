/*
 * PlayMaker action that loads a scene behind a transition effect. It finishes the state once
 * loading has ended and transtionTime has passed. On entering, it subscribes a one-shot handler to
 * the level-load-end event before starting the load. That handler disables the active provider
 * objects and then starts each name in startupObjs.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
    [ActionCategory("GameObject")]
	public class PMSceneTransition : FsmStateAction {
        public string sceneName;
        public float transtionTime;
        public FsmEvent finishEvent;
		public bool realTime;
        public int transitionType;
        public string[] startupObjs;
        private float startTime;
        private float timer;
        private bool loadEnd;

		public override void Reset() {
			transtionTime = 0.15f;
		}

		public override void OnEnter() {
            loadEnd = false;
            GameControl.Instance.OnLevelLoadEnd.OnAction += LoadIsEnd;
            SceneTransition.Instance.TurnOn(transitionType);
            Application.LoadLevel(sceneName);

            startTime = FsmTime.RealtimeSinceStartup;
            timer = 0f;
		}

        private void LoadIsEnd() {
            GameControl.Instance.OnLevelLoadEnd.OnAction -= LoadIsEnd;
            loadEnd = true;
            if (GameObjectProvider.Instance != null) {
                GameObjectProvider.Instance.DisableAllActivedObject();
                if (startupObjs != null) {
                    for (int i = 0; i < startupObjs.Length; i++) {
                        GameObjectProvider.Instance.StartupObject(startupObjs[i], null);
                    }
                }
            }
        }

		public override void OnUpdate() {
            if (loadEnd == false) return;

            // Real-time mode counts from entering the state, so a load longer than transtionTime
            // ends on the first update after loading. Otherwise only scaled frame time after the
            // load is counted.
            if (realTime) {
                timer = FsmTime.RealtimeSinceStartup - startTime;
            }
            else {
                timer += Time.deltaTime;
            }

            if (timer >= transtionTime) {
                // The effect is turned off before finishEvent is sent, so the next state starts
                // without it.
                SceneTransition.Instance.TurnOff();
                
                Fsm.Event(finishEvent);
                Finish();
			}
		}
	}
}
