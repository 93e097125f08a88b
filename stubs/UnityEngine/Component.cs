// Stand-in for UnityEngine.Component and Behaviour (engine not available here).
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectValue;

		public GameObject gameObject { get { return gameObjectValue; } }
		public Transform transform { get { return gameObjectValue.transform; } }
		public override string name { get { return gameObjectValue.name; } set { gameObjectValue.name = value; } }
		public string tag { get { return gameObjectValue.tag; } set { gameObjectValue.tag = value; } }

		public T GetComponent<T>() { return gameObjectValue.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObjectValue.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() { return gameObjectValue.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectValue.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName, object value) { gameObjectValue.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObjectValue.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObjectValue.SendMessage(methodName, value, options); }

		internal virtual void Activate() { }
		internal virtual void Deactivate() { }

		internal override void DestroyNow()
		{
			if (destroyed) return;
			// Destroying a Transform here destroys its whole object; Unity refuses and logs an
			// error.
			if (this is Transform && !gameObjectValue.destroying) { gameObjectValue.DestroyNow(); return; }
			Deactivate();
			OnDestroyed();
			gameObjectValue.components.Remove(this);
			destroyed = true;
		}

		internal virtual void OnDestroyed() { }
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;
		internal bool enabledState;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (gameObjectValue == null || !gameObjectValue.activeInHierarchy) return;
				if (value) Activate(); else DisableBehaviour();
			}
		}

		internal virtual void DisableBehaviour() { enabledState = false; }
		internal override void Activate() { if (enabledValue) enabledState = true; }
		internal override void Deactivate() { enabledState = false; }
	}
}
