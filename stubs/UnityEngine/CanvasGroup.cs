// Stand-in for UnityEngine's CanvasGroup and CanvasRenderer (engine not available here): values are kept, nothing is drawn.
namespace UnityEngine
{
	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}

	public class CanvasRenderer : Component
	{
	}
}
