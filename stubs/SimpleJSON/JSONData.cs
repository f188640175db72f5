// Stand-in for the SimpleJSON library (outside code): a JSON string, number, boolean or null,
// kept as its text.
namespace SimpleJSON {
	public class JSONData : JSONNode {
		readonly string value;
		readonly bool isString;

		public JSONData(string value, bool isString) {
			this.value = value;
			this.isString = isString;
		}

		public override string Value {
			get { return value; }
		}

		internal static string Quote(string text) {
			return System.Text.Json.JsonSerializer.Serialize(text);
		}

		public override string ToString() {
			return isString ? Quote(value) : value;
		}
	}
}
