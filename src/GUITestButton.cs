/*
 * Each OnGUI pass draws a label and, below it, a button; both are sized from the screen, and
 * pressing the button asks UnityAdsHandler for a rewarded ad with no callback.
 */
using UnityEngine;

public class GUITestButton : MonoBehaviour {
	public AudioClip sound;

    string str;

    Rect rect = new Rect();

void OnGUI () {
		GUI.skin.button.fontSize = 35;

        rect.x = 20;
        rect.y = Screen.height / 10;
        rect.width = Screen.width * 0.3f;
        // Two thirds of a tenth, so each row is one fifteenth of the screen height.
        rect.height = Screen.height * 0.1f * 2 / 3f;

        GUI.Label(rect, str);
        
        rect.y += rect.height + 10;

        if(GUI.Button (rect, "Show UnityAds")) {
            UnityAdsHandler.Instance.ShowRewardedAd(null);
        }
	}
}
