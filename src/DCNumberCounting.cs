using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A number label that counts from the shown value to the new Val over countTime seconds of real
/// time. While the object is inactive the new value is shown at once.
/// </summary>
public class DCNumberCounting : MonoBehaviour {

	public Text numLabel;
	public float countTime = 0.5f;

	private int val;
	private float shown;
	private float from;
	private float elapsed;

	public int Val {
		get { return val; }
		set {
			val = value;
			from = shown;
			elapsed = 0f;

			if (!gameObject.activeInHierarchy || countTime <= 0)
				Show(val);
		}
	}

	void OnEnable() {
		Show(val);
	}

	void Update() {
		if (shown == val)
			return;

		elapsed += Time.unscaledDeltaTime;
		if (elapsed >= countTime)
			Show(val);
		else
			Show(Mathf.Lerp(from, val, elapsed / countTime));
	}

	void Show(float num) {
		shown = num;
		if (numLabel != null)
			numLabel.text = Mathf.RoundToInt(num).ToString();
	}
}
