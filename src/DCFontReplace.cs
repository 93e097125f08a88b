using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gives the Text on this object the font of the current language (Resources "font/" + language),
/// so localized words show in a font that has their letters. Without such a font the Text keeps
/// its own.
/// </summary>
public class DCFontReplace : MonoBehaviour {

	void Awake () {
		Replace();
	}

	public void Replace () {
		Text text = GetComponent<Text>();
		if (text == null)
			return;

		Font font = Resources.Load<Font>("font/" + Localization.language);
		if (font != null)
			text.font = font;
	}
}
