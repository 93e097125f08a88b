/*
 * Full-screen tap catcher: taps send the stored event name to SubGameControl's state machine, and
 * Startup replaces that name only with a non-empty string argument.
 */
using UnityEngine;

public class TapScreen : DCObject {

	public string eventName = string.Empty;

	public override void Startup(object arg){
		string eventNameTemp = arg as string;

		if(!string.IsNullOrEmpty(eventNameTemp)){
			eventName = eventNameTemp;
		}

		base.Startup (arg);
	}

	public void ButtonAct_TapScreen(){
		SubGameControl.Instance.fsm.SendEvent (eventName);
	}

}
