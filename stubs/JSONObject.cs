// Replacement for the JSONObject plug-in: the text is parsed by System.Text.Json into a tree of
// JSONObjects with the members the scripts read.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public class JSONObject {
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type;
	public List<JSONObject> list = new List<JSONObject>();
	public List<string> keys = new List<string>();
	public string str;
	public float n;
	public bool b;

	public float f { get { return n; } }

	public JSONObject(string text) : this(JsonDocument.Parse(text).RootElement) {}

	JSONObject(JsonElement e) {
		switch (e.ValueKind) {
		case JsonValueKind.Object:
			type = Type.OBJECT;
			foreach (JsonProperty p in e.EnumerateObject()) {
				keys.Add(p.Name);
				list.Add(new JSONObject(p.Value));
			}
			break;
		case JsonValueKind.Array:
			type = Type.ARRAY;
			list.AddRange(e.EnumerateArray().Select(x => new JSONObject(x)));
			break;
		case JsonValueKind.String:
			type = Type.STRING;
			str = e.GetString();
			break;
		case JsonValueKind.Number:
			type = Type.NUMBER;
			n = e.GetSingle();
			break;
		case JsonValueKind.True:
		case JsonValueKind.False:
			type = Type.BOOL;
			b = e.GetBoolean();
			break;
		default:
			type = Type.NULL;
			break;
		}
	}

	/// <summary>
	/// An index past the end of the list throws here, while the JSONObject plug-in's indexer
	/// returns null for it.
	/// </summary>
	public JSONObject this[int index] { get { return list[index]; } }
	public JSONObject this[string key] { get { int i = keys.IndexOf(key); return i < 0 ? null : list[i]; } }
}
