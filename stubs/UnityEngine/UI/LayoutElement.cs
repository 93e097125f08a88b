// Stand-in for UnityEngine.UI.LayoutElement (engine not available here): sizes are kept, no layout runs.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class LayoutElement : UIBehaviour
	{
		public float minWidth = -1f;
		public float minHeight = -1f;
	}
}
