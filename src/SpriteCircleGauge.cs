using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A round gauge: fillAmt, kept between 0 and 1, is the filled part of the gauge image.
/// </summary>
public class SpriteCircleGauge : MonoBehaviour {

	public Image gaugeImage;

	private float fill;

	public float fillAmt {
		get { return fill; }
		set {
			fill = Mathf.Clamp01(value);
			if (gaugeImage != null)
				gaugeImage.fillAmount = fill;
		}
	}
}
