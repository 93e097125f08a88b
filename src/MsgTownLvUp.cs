/*
 * A town level-up toast: Init selects the name and image tabs by type and shows level+1, so level
 * 4 reads "Lv5".
 */
using UnityEngine;
using UnityEngine.UI;

public class MsgTownLvUp : MonoBehaviour {

	public DCTab nameTab;
	public DCTab imageTab;
	public Text levelupText;

	public void PopSound(){
		DCUtility.soundPopAtOrigin("levelUp");
	}

	public void Init(int type, int level){
		nameTab.TabSelect(type);
		imageTab.TabSelect(type);
		levelupText.text = "Lv" + (level+1);
	}
}
