// Stand-in for Ferr2D's JSON helper (Ferr.JSON, Ferr.JSONValue); not the library. It parses and writes JSON
// for real through System.Text.Json (JsonNode). A JSONValue set by a string key becomes an object, set by an
// int index an array; array entries are read back as JSONValue; the two-argument indexers give the second
// argument when the entry is missing or of another kind. ToString writes the value as JSON text.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Ferr
{
	public static class JSON
	{
		public static JSONValue Parse(string text)
		{
			return new JSONValue(JsonNode.Parse(text));
		}
	}

	public class JSONValue
	{
		private JsonNode node;

		public JSONValue()
		{
		}

		internal JSONValue(JsonNode node)
		{
			this.node = node;
		}

		public static JSONValue From(object value)
		{
			return new JSONValue(ToNode(value));
		}

		private static JsonNode ToNode(object value)
		{
			JSONValue json = value as JSONValue;
			if (json != null)
				return json.node == null || json.node.Parent == null ? json.node : json.node.DeepClone();
			object[] array = value as object[];
			if (array == null)
				return JsonSerializer.SerializeToNode(value);
			JsonArray result = new JsonArray();
			foreach (object item in array)
				result.Add(ToNode(item));
			return result;
		}

		public JSONValue this[string key]
		{
			set
			{
				if (!(node is JsonObject))
					node = new JsonObject();
				node[key] = ToNode(value);
			}
		}

		public JSONValue this[int index]
		{
			set
			{
				if (!(node is JsonArray))
					node = new JsonArray();
				JsonArray array = (JsonArray)node;
				while (array.Count <= index)
					array.Add(null);
				array[index] = ToNode(value);
			}
		}

		public bool this[string key, bool defaultValue]
		{
			get
			{
				JsonNode entry = Entry(key);
				JsonValueKind kind = entry == null ? JsonValueKind.Null : entry.GetValueKind();
				return kind == JsonValueKind.True || kind == JsonValueKind.False ? kind == JsonValueKind.True : defaultValue;
			}
		}

		public object[] this[string key, object[] defaultValue]
		{
			get
			{
				JsonArray array = Entry(key) as JsonArray;
				if (array == null)
					return defaultValue;
				object[] result = new object[array.Count];
				for (int i = 0; i < array.Count; i++)
					result[i] = new JSONValue(array[i]);
				return result;
			}
		}

		public float this[int index, float defaultValue]
		{
			get
			{
				JsonArray array = node as JsonArray;
				JsonNode entry = array != null && index >= 0 && index < array.Count ? array[index] : null;
				if (entry == null || entry.GetValueKind() != JsonValueKind.Number)
					return defaultValue;
				return float.Parse(entry.ToJsonString(), CultureInfo.InvariantCulture);
			}
		}

		private JsonNode Entry(string key)
		{
			JsonObject obj = node as JsonObject;
			JsonNode entry;
			return obj != null && obj.TryGetPropertyValue(key, out entry) ? entry : null;
		}

		public override string ToString()
		{
			return node == null ? "null" : node.ToJsonString();
		}
	}
}
