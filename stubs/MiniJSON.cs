// Stand-in for MiniJSON: JSON text to and from Hashtable/ArrayList/double/string/bool/null, done by System.Text.Json.
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Json;

/// <summary>
/// jsonDecode parses the text with JsonDocument and ToValue converts each element recursively.
/// jsonEncode has Write walk the value recursively into a Utf8JsonWriter, which is disposed to
/// flush it before the buffered bytes are read back as text.
/// </summary>
public class MiniJSON
{
	// Returns null when the text is not valid JSON.
	public static object jsonDecode(string json)
	{
		if (json == null) return null;
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
				return ToValue(doc.RootElement);
		}
		catch (JsonException)
		{
			return null;
		}
	}

	public static string jsonEncode(object json)
	{
		using (MemoryStream stream = new MemoryStream())
		{
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
				Write(writer, json);
			return Encoding.UTF8.GetString(stream.ToArray());
		}
	}

	static object ToValue(JsonElement e)
	{
		switch (e.ValueKind)
		{
		case JsonValueKind.Object:
			Hashtable table = new Hashtable();
			foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = ToValue(p.Value);
			return table;
		case JsonValueKind.Array:
			ArrayList list = new ArrayList();
			foreach (JsonElement x in e.EnumerateArray()) list.Add(ToValue(x));
			return list;
		case JsonValueKind.String: return e.GetString();
		case JsonValueKind.Number: return e.GetDouble();
		case JsonValueKind.True: return true;
		case JsonValueKind.False: return false;
		}
		return null;
	}

	static void Write(Utf8JsonWriter w, object o)
	{
		switch (o)
		{
		case null: w.WriteNullValue(); break;
		case string s: w.WriteStringValue(s); break;
		case bool b: w.WriteBooleanValue(b); break;
		case float f: w.WriteNumberValue(f); break;
		case double d: w.WriteNumberValue(d); break;
		case decimal m: w.WriteNumberValue(m); break;
		case sbyte or byte or short or ushort or int or uint or long: w.WriteNumberValue(System.Convert.ToInt64(o)); break;
		case IDictionary dict:
			w.WriteStartObject();
			foreach (DictionaryEntry entry in dict)
			{
				w.WritePropertyName(entry.Key.ToString());
				Write(w, entry.Value);
			}
			w.WriteEndObject();
			break;
		case IList list:
			w.WriteStartArray();
			foreach (object x in list) Write(w, x);
			w.WriteEndArray();
			break;
		default: w.WriteStringValue(o.ToString()); break;
		}
	}
}
