/*
 * A toast entry with one line of text; PopSound plays the sound given to Init, or "uiPop" when
 * none was given.
 */
using UnityEngine;
using UnityEngine.UI;

public class MsgSimpleText : MonoBehaviour {

	public Text msgText;
	private string popSound;

	public void PopSound(){
		// Default Sound
		if(string.IsNullOrEmpty(popSound)){
			DCUtility.soundPopAtOrigin("uiPop");
		}else{
			DCUtility.soundPopAtOrigin(popSound);
		}
			
	}

	public void Init(string msg, string soundName = ""){
		msgText.text = msg;
		popSound = soundName;
	}

}
