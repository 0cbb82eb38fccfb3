// Replacement for the JSONObject library (a small JSON tree): written for this project from how the game's scripts call it; System.Text.Json does the parsing.
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

// An object keeps its values in list and their names, in the same order, in keys; an array its items
// in list. ToString gives compact JSON, so a string comes back in its quotes.
public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }
	static readonly JsonSerializerOptions relaxed = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	public Type type = Type.NULL;
	public List<JSONObject> list = new List<JSONObject>();
	public List<string> keys = new List<string>();
	public string str;
	public bool b;
	string number;

	public JSONObject(string text)
	{
		if (string.IsNullOrWhiteSpace(text)) return;
		try { using (JsonDocument doc = JsonDocument.Parse(text)) Read(doc.RootElement); }
		catch (JsonException) { type = Type.NULL; }
	}
	JSONObject(JsonElement e) { Read(e); }

	void Read(JsonElement e)
	{
		switch (e.ValueKind)
		{
		case JsonValueKind.Object:
			type = Type.OBJECT;
			foreach (JsonProperty p in e.EnumerateObject()) { keys.Add(p.Name); list.Add(new JSONObject(p.Value)); }
			break;
		case JsonValueKind.Array:
			type = Type.ARRAY;
			foreach (JsonElement item in e.EnumerateArray()) list.Add(new JSONObject(item));
			break;
		case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
		case JsonValueKind.Number: type = Type.NUMBER; number = e.GetRawText(); break;
		case JsonValueKind.True: case JsonValueKind.False: type = Type.BOOL; b = e.GetBoolean(); break;
		default: type = Type.NULL; break;
		}
	}

	public override string ToString()
	{
		switch (type)
		{
		case Type.STRING: return JsonSerializer.Serialize(str, relaxed);
		case Type.NUMBER: return number;
		case Type.BOOL: return b ? "true" : "false";
		case Type.OBJECT: return "{" + string.Join(",", list.Select((v, i) => JsonSerializer.Serialize(keys[i], relaxed) + ":" + v)) + "}";
		case Type.ARRAY: return "[" + string.Join(",", list) + "]";
		default: return "null";
		}
	}
}
