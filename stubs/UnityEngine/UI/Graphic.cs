// Stand-in for UnityEngine.UI's Graphic, MaskableGraphic, Text and Image (engine not available here): values are kept, nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public Material material;
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		public string text = "";
		public Font font;
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
		public bool preserveAspect;

		// Nothing is drawn, so the image keeps the size it has.
		public void SetNativeSize() { }
	}
}
