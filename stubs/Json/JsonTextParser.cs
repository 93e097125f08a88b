// Stand-in for the System.Net.Json library (JsonTextParser and its object tree); parsing is done by System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace System.Net.Json
{
	/// <summary>
	/// Builds this library's object tree from a System.Text.Json parse: objects keyed by member
	/// name, where a repeated name keeps its last value; arrays in order; and each scalar as a
	/// string, double, bool or null inside one JsonValue class.
	/// </summary>
	public abstract class JsonObject
	{
		public abstract object GetValue();
	}

	// A string, number (double), true/false or null.
	public class JsonValue : JsonObject
	{
		private readonly object value;

		internal JsonValue(object value) { this.value = value; }

		public override object GetValue() { return value; }
	}

	public class JsonObjectCollection : JsonObject
	{
		private readonly Dictionary<string, JsonObject> members = new Dictionary<string, JsonObject>();

		// The member with this name, or null.
		public JsonObject this[string name]
		{
			get
			{
				JsonObject member;
				return members.TryGetValue(name, out member) ? member : null;
			}
		}

		internal void Add(string name, JsonObject member) { members[name] = member; }

		public override object GetValue() { return new List<JsonObject>(members.Values); }
	}

	public class JsonArrayCollection : JsonObject
	{
		private readonly List<JsonObject> items = new List<JsonObject>();

		public JsonObject this[int index] { get { return items[index]; } }

		internal void Add(JsonObject item) { items.Add(item); }

		public override object GetValue() { return new List<JsonObject>(items); }
	}

	public class JsonTextParser
	{
		// Throws (JsonException) on text that is not JSON.
		public JsonObject Parse(string text)
		{
			using (JsonDocument document = JsonDocument.Parse(text))
			{
				return Convert(document.RootElement);
			}
		}

		private static JsonObject Convert(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					JsonObjectCollection obj = new JsonObjectCollection();
					foreach (JsonProperty property in element.EnumerateObject())
						obj.Add(property.Name, Convert(property.Value));
					return obj;
				case JsonValueKind.Array:
					JsonArrayCollection array = new JsonArrayCollection();
					foreach (JsonElement item in element.EnumerateArray())
						array.Add(Convert(item));
					return array;
				case JsonValueKind.String:
					return new JsonValue(element.GetString());
				case JsonValueKind.Number:
					return new JsonValue(element.GetDouble());
				case JsonValueKind.True:
					return new JsonValue(true);
				case JsonValueKind.False:
					return new JsonValue(false);
				default:
					return new JsonValue(null);
			}
		}
	}
}
