using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs ButtonAct when the Button on the same object is clicked.
/// </summary>
public class DCButtonToAction : MonoBehaviour {

	private Button button;

	void Start () {
		button = GetComponent<Button>();
		if (button != null)
			button.onClick.AddListener(ButtonAct);
	}

	void OnDestroy () {
		if (button != null)
			button.onClick.RemoveListener(ButtonAct);
	}

	public virtual void ButtonAct () {
	}
}
