// Stand-in for UnityEngine's immediate-mode GUI and Gizmos (engine not available here): nothing is drawn and no button is ever pressed.
namespace UnityEngine
{
	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin
	{
		public GUIStyle button { get; set; } = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin();

		public static void Label(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return false; }
	}

	public static class Gizmos
	{
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
