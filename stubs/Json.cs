// Working replacement, own code, for the Prime31 plug-ins' JSON decoder (OldPrime31.Json.jsonDecode),
// handing on to System.Text.Json: objects come back as Hashtable, arrays as ArrayList, numbers as
// double.
using System.Collections;
using System.Linq;
using System.Text.Json;

namespace OldPrime31
{
	public static class Json
	{
		public static object jsonDecode(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				return Decode(doc.RootElement);
			}
		}

		static object Decode(JsonElement e)
		{
			switch (e.ValueKind)
			{
			case JsonValueKind.Object:
				var table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = Decode(p.Value);
				return table;
			case JsonValueKind.Array:
				return new ArrayList(e.EnumerateArray().Select(Decode).ToList());
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				return e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
