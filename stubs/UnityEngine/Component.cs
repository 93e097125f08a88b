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

		public bool CompareTag(string tag) { return gameObjectValue.tag == tag; }
		public T GetComponent<T>() { return gameObjectValue.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObjectValue.GetComponent(type); }
		public Component GetComponent(string type) { return gameObjectValue.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObjectValue.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObjectValue.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return gameObjectValue.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return gameObjectValue.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectValue.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return gameObjectValue.GetComponentInParent<T>(); }
		public T[] GetComponentsInParent<T>() { return gameObjectValue.GetComponentsInParent<T>(); }

		public void SendMessage(string methodName) { gameObjectValue.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObjectValue.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObjectValue.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObjectValue.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { gameObjectValue.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { gameObjectValue.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObjectValue.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { gameObjectValue.BroadcastMessage(methodName, parameter, options); }

		internal virtual void Activate() { }
		internal virtual void Deactivate() { }

		internal override void DestroyNow()
		{
			if (destroyed) return;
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

		public bool isActiveAndEnabled { get { return enabledState; } }

		internal virtual void DisableBehaviour() { enabledState = false; }
		internal override void Activate() { if (enabledValue) enabledState = true; }
		internal override void Deactivate() { enabledState = false; }
	}
}
