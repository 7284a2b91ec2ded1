// Stand-in for the Boomlagoon JSON library: JSONArray, JSONObject and JSONValue, parsed with
// System.Text.Json and written back as JSON text by ToString().
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace Boomlagoon.JSON
{
	public enum JSONValueType { String, Number, Object, Array, Null }

	public class JSONValue
	{
		public JSONValueType Type { get; private set; }
		public string Str { get; private set; }
		public double Number { get; private set; }
		public JSONObject Obj { get; private set; }
		public JSONArray Array { get; private set; }

		public JSONValue(string value) { Type = value == null ? JSONValueType.Null : JSONValueType.String; Str = value; }
		public JSONValue(double value) { Type = JSONValueType.Number; Number = value; }
		public JSONValue(JSONObject value) { Type = JSONValueType.Object; Obj = value; }
		public JSONValue(JSONArray value) { Type = JSONValueType.Array; Array = value; }
		JSONValue() { Type = JSONValueType.Null; }
		public static implicit operator JSONValue(string value) { return new JSONValue(value); }
		public static implicit operator JSONValue(double value) { return new JSONValue(value); }
		public static implicit operator JSONValue(JSONObject value) { return new JSONValue(value); }
		public static implicit operator JSONValue(JSONArray value) { return new JSONValue(value); }

		internal static JSONValue From(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.String: return new JSONValue(e.GetString());
				case JsonValueKind.Number: return new JSONValue(e.GetDouble());
				case JsonValueKind.Object:
					JSONObject o = new JSONObject();
					foreach (JsonProperty p in e.EnumerateObject()) o.Add(p.Name, From(p.Value));
					return new JSONValue(o);
				case JsonValueKind.Array:
					JSONArray a = new JSONArray();
					foreach (JsonElement item in e.EnumerateArray()) a.Add(From(item));
					return new JSONValue(a);
				// true and false also land here and come out as Null, because this stub has no
				// boolean type. The Boomlagoon library keeps them as JSONValueType.Boolean values.
				default: return new JSONValue();
			}
		}

		public override string ToString()
		{
			switch (Type)
			{
				case JSONValueType.String: return JsonSerializer.Serialize(Str);
				case JSONValueType.Number: return Number.ToString("R", CultureInfo.InvariantCulture);
				case JSONValueType.Object: return Obj.ToString();
				case JSONValueType.Array: return Array.ToString();
				default: return "null";
			}
		}
	}

	public class JSONObject
	{
		readonly List<KeyValuePair<string, JSONValue>> values = new List<KeyValuePair<string, JSONValue>>();

		public void Add(string key, JSONValue value)
		{
			values.RemoveAll(p => p.Key == key);
			values.Add(new KeyValuePair<string, JSONValue>(key, value));
		}
		public JSONValue GetValue(string key) { return values.Where(p => p.Key == key).Select(p => p.Value).FirstOrDefault(); }
		/// <summary>The string under the key, or null when there is none or it holds no string.</summary>
		public string GetString(string key) { JSONValue v = GetValue(key); return v != null && v.Type == JSONValueType.String ? v.Str : null; }
		public double GetNumber(string key) { JSONValue v = GetValue(key); return v != null && v.Type == JSONValueType.Number ? v.Number : double.NaN; }

		public override string ToString() { return "{" + string.Join(",", values.Select(p => JsonSerializer.Serialize(p.Key) + ":" + p.Value)) + "}"; }
	}

	public class JSONArray : IEnumerable<JSONValue>
	{
		readonly List<JSONValue> values = new List<JSONValue>();

		public static JSONArray Parse(string text)
		{
			using (JsonDocument doc = JsonDocument.Parse(text)) return doc.RootElement.ValueKind == JsonValueKind.Array ? JSONValue.From(doc.RootElement).Array : null;
		}
		public void Add(JSONValue value) { values.Add(value); }
		public void Remove(int index) { if (index >= 0 && index < values.Count) values.RemoveAt(index); }
		public int Length { get { return values.Count; } }
		public JSONValue this[int index] { get { return values[index]; } set { values[index] = value; } }

		public IEnumerator<JSONValue> GetEnumerator() { return values.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
		public override string ToString() { return "[" + string.Join(",", values) + "]"; }
	}
}
