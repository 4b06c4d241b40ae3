// Stand-in for MiniJSON: Deserialize hands on to System.Text.Json and returns List<object> for
// arrays, Dictionary<string, object> for objects, string, long, double, bool or null.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			using (var document = JsonDocument.Parse(json)) return Convert(document.RootElement);
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
			case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.TryGetInt64(out var l) ? (object)l : e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
			}
		}
	}
}
