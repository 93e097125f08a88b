// Stand-in for the Firebase Realtime Database (Firebase.Database): one in-memory JSON tree per process; paths, get and multi-path update. Nothing is sent anywhere.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Firebase.Database
{
	public class FirebaseDatabase
	{
		private static FirebaseDatabase defaultInstance;

		public static FirebaseDatabase DefaultInstance
		{
			get
			{
				if (defaultInstance == null)
					defaultInstance = new FirebaseDatabase();
				return defaultInstance;
			}
		}

		// The tree: nodes are Dictionary<string, object>, leaves long, double, bool or string. Empty nodes are not kept.
		internal readonly Dictionary<string, object> root = new Dictionary<string, object>();

		public DatabaseReference RootReference
		{
			get { return new DatabaseReference(this, new string[0]); }
		}
	}

	public class DatabaseReference
	{
		private readonly FirebaseDatabase database;
		private readonly string[] path;

		internal DatabaseReference(FirebaseDatabase database, string[] path)
		{
			this.database = database;
			this.path = path;
		}

		// pathString may hold several segments split by '/'.
		public DatabaseReference Child(string pathString)
		{
			List<string> segments = new List<string>(path);
			segments.AddRange(Split(pathString));
			return new DatabaseReference(database, segments.ToArray());
		}

		public InlineTask<DataSnapshot> GetValueAsync()
		{
			object value = Read(Find(path));
			return new InlineTask<DataSnapshot>(new DataSnapshot(value));
		}

		// Each key is a path below this reference (leading '/' allowed); its value replaces what is there, and null removes it.
		public InlineTask UpdateChildrenAsync(IDictionary<string, object> update)
		{
			foreach (KeyValuePair<string, object> entry in update)
			{
				List<string> target = new List<string>(path);
				target.AddRange(Split(entry.Key));
				Write(target, Normalize(entry.Value));
			}
			return new InlineTask();
		}

		private static string[] Split(string pathString)
		{
			return (pathString ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
		}

		private object Find(IList<string> segments)
		{
			object node = database.root;
			foreach (string key in segments)
			{
				Dictionary<string, object> dict = node as Dictionary<string, object>;
				if (dict == null || !dict.TryGetValue(key, out node))
					return null;
			}
			return node;
		}

		private void Write(List<string> segments, object value)
		{
			if (segments.Count == 0)
			{
				database.root.Clear();
				Dictionary<string, object> newRoot = value as Dictionary<string, object>;
				if (newRoot != null)
					foreach (KeyValuePair<string, object> e in newRoot)
						database.root[e.Key] = e.Value;
				return;
			}
			// Walk down, making nodes where needed (a leaf in the way is replaced by a node).
			List<Dictionary<string, object>> chain = new List<Dictionary<string, object>>();
			Dictionary<string, object> node = database.root;
			for (int i = 0; i < segments.Count - 1; i++)
			{
				chain.Add(node);
				object next;
				Dictionary<string, object> child = node.TryGetValue(segments[i], out next) ? next as Dictionary<string, object> : null;
				if (child == null)
				{
					if (value == null)
						return;
					child = new Dictionary<string, object>();
					node[segments[i]] = child;
				}
				node = child;
			}
			string last = segments[segments.Count - 1];
			if (value == null)
				node.Remove(last);
			else
				node[last] = value;
			// Drop nodes left empty, upwards.
			for (int i = chain.Count - 1; i >= 0 && node.Count == 0; i--)
			{
				chain[i].Remove(segments[i]);
				node = chain[i];
			}
		}

		// Turns a value the game hands in into the tree's form: whole numbers long, other numbers double, lists as "0","1",... nodes.
		private static object Normalize(object value)
		{
			if (value == null)
				return null;
			if (value is string || value is bool)
				return value;
			if (value is int || value is long || value is short || value is byte || value is sbyte || value is ushort || value is uint)
				return Convert.ToInt64(value, CultureInfo.InvariantCulture);
			if (value is float || value is double || value is decimal || value is ulong)
			{
				double d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
				if (d == Math.Floor(d) && Math.Abs(d) < 9.2e18)
					return (long)d;
				return d;
			}
			IDictionary dict = value as IDictionary;
			if (dict != null)
			{
				Dictionary<string, object> node = new Dictionary<string, object>();
				foreach (DictionaryEntry e in dict)
				{
					object v = Normalize(e.Value);
					if (v != null)
						node[Convert.ToString(e.Key, CultureInfo.InvariantCulture)] = v;
				}
				return node.Count == 0 ? null : node;
			}
			IList list = value as IList;
			if (list != null)
			{
				Dictionary<string, object> node = new Dictionary<string, object>();
				for (int i = 0; i < list.Count; i++)
				{
					object v = Normalize(list[i]);
					if (v != null)
						node[i.ToString(CultureInfo.InvariantCulture)] = v;
				}
				return node.Count == 0 ? null : node;
			}
			if (value is Enum)
				return Convert.ToInt64(value, CultureInfo.InvariantCulture);
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		// A copy of a node as Firebase hands it out: Dictionary<string, object> in Firebase's key order, or List<object> when the keys are mostly 0..n.
		private static object Read(object node)
		{
			Dictionary<string, object> dict = node as Dictionary<string, object>;
			if (dict == null)
				return node;
			int max = -1;
			bool allIndices = true;
			foreach (string key in dict.Keys)
			{
				int index;
				if (key.Length > 0 && (key == "0" || key[0] != '0') && int.TryParse(key, NumberStyles.None, CultureInfo.InvariantCulture, out index))
					max = Math.Max(max, index);
				else
				{
					allIndices = false;
					break;
				}
			}
			if (allIndices && max >= 0 && dict.Count * 2 > max + 1)
			{
				List<object> list = new List<object>();
				for (int i = 0; i <= max; i++)
				{
					object v;
					list.Add(dict.TryGetValue(i.ToString(CultureInfo.InvariantCulture), out v) ? Read(v) : null);
				}
				return list;
			}
			List<string> keys = new List<string>(dict.Keys);
			keys.Sort(CompareKeys);
			Dictionary<string, object> copy = new Dictionary<string, object>();
			foreach (string key in keys)
				copy[key] = Read(dict[key]);
			return copy;
		}

		// Integer keys first, by value, then the rest in ordinal order.
		private static int CompareKeys(string a, string b)
		{
			int x, y;
			bool ax = int.TryParse(a, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out x);
			bool bx = int.TryParse(b, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out y);
			if (ax && bx)
				return x.CompareTo(y);
			if (ax != bx)
				return ax ? -1 : 1;
			return string.CompareOrdinal(a, b);
		}
	}

	public class DataSnapshot
	{
		// Dictionary<string, object> for a node, List<object> for an array-like node, long, double, bool or string for a leaf, null when nothing is there.
		public object Value { get; private set; }

		internal DataSnapshot(object value) { Value = value; }
	}
}
