// Stand-in for the SimpleJSON library (outside code): parses JSON text into a tree of nodes,
// with System.Text.Json.
using System.Text.Json;

namespace SimpleJSON {
	public static class JSON {
		public static JSONNode Parse(string json) {
			// Malformed text throws a JsonException here, while SimpleJSON's own lenient parser
			// accepts much of it.
			using (JsonDocument document = JsonDocument.Parse(json)) {
				return Node(document.RootElement);
			}
		}

		static JSONNode Node(JsonElement element) {
			switch (element.ValueKind) {
				case JsonValueKind.Object:
					JSONClass obj = new JSONClass();
					foreach (JsonProperty property in element.EnumerateObject()) obj.Add(property.Name, Node(property.Value));
					return obj;
				case JsonValueKind.Array:
					JSONArray array = new JSONArray();
					foreach (JsonElement item in element.EnumerateArray()) array.Add(Node(item));
					return array;
				case JsonValueKind.String:
					return new JSONData(element.GetString(), true);
				default:
					return new JSONData(element.GetRawText(), false);
			}
		}
	}
}
