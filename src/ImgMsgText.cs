/*
 * A toast entry showing a sprite and a line of text; Init fills both, and PopSound plays the
 * stored sound only when it is non-empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImgMsgText : MonoBehaviour {

	public Image img;
	public Text msgText;
	private string popSound;

	public void PopSound(){
		if(!string.IsNullOrEmpty(popSound))
			DCUtility.soundPopAtOrigin(popSound);
	}

	public void Init(Sprite spr, string msg, string soundName = ""){
		img.sprite = spr;
		msgText.text = msg;
		popSound = soundName;
	}

}
