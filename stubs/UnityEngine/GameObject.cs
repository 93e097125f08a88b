// Stand-in for UnityEngine.GameObject (engine not available here): name, tag, layer, activation, components, Find, messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		internal bool destroying;
		bool activeSelfValue = true;
		Transform transformValue;

		/// <summary>
		/// Any string can be set as a tag in this stub, whereas Unity accepts only tags defined in
		/// its tag manager and throws for any other.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			all.Add(this);
			Transform t = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(t);
			transformValue = t;
			foreach (Type type in components)
				if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
		}

		public Transform transform { get { return transformValue; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeSelfValue) return false;
				Transform p = transformValue.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			bool wasActive = activeInHierarchy;
			activeSelfValue = value;
			bool nowActive = activeInHierarchy;
			if (!wasActive && nowActive) AwakeTree();
			else if (wasActive && !nowActive) DisableTree();
		}

		void Attach(Component c)
		{
			c.gameObjectValue = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Object.FillSerializedDefaults(c);
			Attach(c);
			if (activeInHierarchy) c.Activate();
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
		public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(type, includeInactive, found);
			return found.ToArray();
		}
		void CollectInChildren(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange(GetComponents(type));
			foreach (Transform child in transformValue.children.ToList()) child.gameObject.CollectInChildren(type, includeInactive, found);
		}
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				GameObject root = all.FirstOrDefault(g => g.activeInHierarchy && g.transformValue.parent == null && g.name == parts[0]);
				if (root == null) return null;
				Transform t = root.transform.Find(parts[1]);
				return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
			}
			return all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}
		/// <summary>
		/// A tag that is not defined gives null here, and FindGameObjectsWithTag gives an empty
		/// array, unlike Unity, which throws in both cases.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return all.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return all.Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!BroadcastTree(methodName, parameter) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		bool BroadcastTree(string methodName, object parameter)
		{
			if (!activeInHierarchy) return false;
			bool any = Deliver(methodName, parameter);
			foreach (Transform child in transformValue.children.ToList()) any |= child.gameObject.BroadcastTree(methodName, parameter);
			return any;
		}

		internal bool Deliver(string methodName, object value)
		{
			if (!activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in components.ToList())
			{
				if (c.destroyed || !(c is MonoBehaviour)) continue;
				MethodInfo m = Messages.Find(c.GetType(), methodName, value);
				if (m == null) continue;
				any = true;
				Messages.Call(c, m, value);
			}
			return any;
		}

		internal GameObject CloneTree(Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(name);
			clone.tag = tag;
			clone.activeSelfValue = activeSelfValue;
			map[this] = clone;
			Transform src = transformValue;
			if (src is RectTransform)
			{
				clone.components.Remove(clone.transformValue);
				clone.transformValue = new RectTransform();
				clone.Attach(clone.transformValue);
			}
			map[src] = clone.transformValue;
			clone.transformValue.localPosition = src.localPosition;
			clone.transformValue.localRotation = src.localRotation;
			clone.transformValue.localScale = src.localScale;
			foreach (Component c in components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				clone.Attach(copy);
				if (c is Behaviour) ((Behaviour)copy).enabledValue = ((Behaviour)c).enabledValue;
				map[c] = copy;
			}
			foreach (Transform child in src.children)
			{
				GameObject childClone = child.gameObject.CloneTree(map);
				childClone.transformValue.SetParentRaw(clone.transformValue);
			}
			return clone;
		}

		internal void AwakeTree()
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToList()) if (!c.destroyed && c.gameObjectValue == this) c.Activate();
			foreach (Transform child in transformValue.children.ToList()) child.gameObject.AwakeTree();
		}

		internal void DisableTree()
		{
			foreach (Component c in components.ToList()) if (!c.destroyed) c.Deactivate();
			foreach (Transform child in transformValue.children.ToList()) if (child.gameObject.activeSelfValue) child.gameObject.DisableTree();
		}

		internal override void DestroyNow()
		{
			if (destroyed || destroying) return;
			destroying = true;
			if (activeInHierarchy) DisableTree();
			foreach (Transform child in transformValue.children.ToList()) child.gameObject.DestroyNow();
			foreach (Component c in components.ToList()) c.DestroyNow();
			if (transformValue.parent != null) transformValue.parent.children.Remove(transformValue);
			destroyed = true;
			all.Remove(this);
		}
	}

	static class Messages
	{
		static readonly Dictionary<(Type, string, Type), MethodInfo> cache = new Dictionary<(Type, string, Type), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, object value)
		{
			var key = (type, name, value == null ? null : value.GetType());
			MethodInfo found;
			if (cache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n > 1) continue;
					if (value != null && n == 1 && !m.GetParameters()[0].ParameterType.IsInstanceOfType(value)) continue;
					if (found == null || (value == null ? n == 0 : n == 1)) found = m;
				}
			cache[key] = found;
			return found;
		}

		internal static void Call(Component target, MethodInfo m, object value)
		{
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value ?? DefaultOf(m.GetParameters()[0].ParameterType) };
			object result;
			try { result = m.Invoke(target, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			System.Collections.IEnumerator routine = result as System.Collections.IEnumerator;
			if (routine != null && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine(routine);
		}

		static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }
	}
}
