// Stand-in for UnityEngine.Events (engine not available here): UnityAction delegates and a UnityEvent whose Invoke calls its listeners.
using System;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public class UnityEvent
	{
		UnityAction listeners;

		public void AddListener(UnityAction call) { listeners += call; }
		public void RemoveListener(UnityAction call) { listeners -= call; }

		public void Invoke()
		{
			UnityAction calls = listeners;
			if (calls != null) calls();
		}
	}
}
