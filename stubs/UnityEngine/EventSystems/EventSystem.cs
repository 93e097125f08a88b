// Stand-in for UnityEngine.EventSystems' EventSystem, PointerEventData and RaycastResult (engine not available here): nothing is drawn, so no pointer is ever over UI.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }

		public int pixelDragThreshold = 10;

		void OnEnable()
		{
			current = this;
		}

		void OnDisable()
		{
			if (current == this) current = null;
		}

		public void SetSelectedGameObject(GameObject selected) { }

		// There are no graphics to hit, so the list stays empty.
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { raycastResults.Clear(); }

		public bool IsPointerOverGameObject(int pointerId) { return false; }
	}

	public class PointerEventData
	{
		public PointerEventData(EventSystem eventSystem) { }

		public Vector2 position { get; set; }
	}

	public struct RaycastResult
	{
	}
}
