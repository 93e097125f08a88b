/*
 * A text toast whose SetSound and SetMessage match the names ToasterMessage sends by SendMessage;
 * PopSound plays the sound only if one was set.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleToastMessage : MonoBehaviour {

	public Text msgText;
	private string popSound;

	public void PopSound(){
		if(!string.IsNullOrEmpty(popSound))
			DCUtility.soundPopAtOrigin(popSound);
	}

	public void SetSound(string soundName){
		popSound = soundName;
	}

	public void SetMessage(string message){
		msgText.text = message;
	}

}
