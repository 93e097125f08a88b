// Stand-in for UnityEngine.Object (engine not available here): names, Unity's null rule, Destroy, Instantiate, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;
		readonly int instanceId = nextId++;
		string objectName = "";
		internal bool destroyed;
		internal bool destroyPending;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
		public override int GetHashCode() { return instanceId; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj)
		{
			if (IsNull(obj) || obj.destroyPending) return;
			obj.destroyPending = true;
			Engine.QueueDestroy(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			obj.DestroyNow();
		}

		internal virtual void DestroyNow() { destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Marks the root of a child's hierarchy; Unity instead logs that DontDestroyOnLoad
			// only works for root objects and does not keep it.
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null, null, true); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, null, null, worldPositionStays); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, position, rotation, true); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, position, rotation, true); }

		static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldPositionStays)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType());
				CopyFields(original, copy, new Dictionary<Object, Object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = srcGo.CloneTree(map);
			clone.name = srcGo.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				CopyFields(pair.Key, pair.Value, map);
			Transform t = clone.transform;
			if (worldPositionStays)
			{
				t.localPosition = srcGo.transform.position;
				t.localRotation = srcGo.transform.rotation;
				t.localScale = srcGo.transform.lossyScale;
			}
			if (parent != null) t.SetParent(parent, worldPositionStays);
			if (position.HasValue) t.position = position.Value;
			if (rotation.HasValue) t.rotation = rotation.Value;
			clone.AwakeTree();
			if (original is Component) return map[original];
			return clone;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] fields;
			if (fieldCache.TryGetValue(type, out fields)) return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				if (t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(GameObject)) continue;
				bool engineType = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || !UnitySerializable(f.FieldType)) continue;
					if (engineType || f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) list.Add(f);
				}
			}
			fields = list.ToArray();
			fieldCache[type] = fields;
			return fields;
		}

		/// <summary>What Unity's serializer keeps: plain values, engine objects, serializable classes and structs, and arrays or lists of those.</summary>
		static bool UnitySerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && UnitySerializable(t.GetElementType());
			// Arrays and lists are accepted at any nesting, such as a list of lists, which Unity's
			// serializer skips.
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && UnitySerializable(t.GetGenericArguments()[0]);
			return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t);
		}

		/// <summary>As Unity's serializer does for a new component: null strings, arrays, lists and serializable classes get empty values.</summary>
		internal static void FillSerializedDefaults(object target) { FillSerializedDefaults(target, 0); }
		static void FillSerializedDefaults(object target, int depth)
		{
			// Stops after seven levels of nesting, where Unity's serializer goes ten levels deep.
			if (depth > 6) return;
			foreach (FieldInfo f in SerializedFields(target.GetType()))
			{
				if (f.GetValue(target) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(target, "");
				else if (t.IsArray && t.GetArrayRank() == 1) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
				else if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null && t != target.GetType())
				{
					object value = Activator.CreateInstance(t);
					FillSerializedDefaults(value, depth + 1);
					f.SetValue(target, value);
				}
			}
		}

		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			// A null stays null in the clone, while Unity's serializer gives a null string, array,
			// list or serializable class an empty value.
			if (value == null) return null;
			Object uo = value as Object;
			if (!ReferenceEquals(uo, null))
			{
				Object mapped;
				return map.TryGetValue(uo, out mapped) ? mapped : value;
			}
			Type type = value.GetType();
			// Past depth eight the clone shares the value with the original instead of copying it.
			if (type.IsPrimitive || type.IsEnum || value is string || depth > 8) return value;
			if (type.IsArray)
			{
				Array src = (Array)value;
				Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), map, depth + 1), i);
				return dst;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList src = (IList)value;
				IList dst = (IList)Activator.CreateInstance(type);
				foreach (object item in src) dst.Add(CopyValue(item, map, depth + 1));
				return dst;
			}
			if (!type.IsValueType && type.GetConstructor(Type.EmptyTypes) != null)
			{
				object copy = Activator.CreateInstance(type);
				foreach (FieldInfo f in SerializedFields(type)) f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
				return copy;
			}
			// A struct comes back as a whole, so lists, classes and engine references inside it
			// stay shared and are not remapped to the clone, unlike Unity's Instantiate.
			return value;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in GameObject.all.ToList())
			{
				if (!go.activeInHierarchy || go.destroyed) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			}
			return found.ToArray();
		}
	}
}
