/*
 * Holds a UI Text whose contents callers replace through SetText.
 */
using UnityEngine;

public class Count : MonoBehaviour {

	public UnityEngine.UI.Text countText;

	public void SetText(string txt) {
		countText.text = txt;
	}

}
