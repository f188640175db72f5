// Stand-in for the SimpleJSON library (outside code): a node of a JSON tree. Objects are
// JSONClass, arrays JArray, and strings, numbers, booleans and null are JSONData.
namespace SimpleJSON {
	public class JObject {
		public virtual JObject this[string key] {
			get { return null; }
		}

		public virtual JObject this[int index] {
			get { return null; }
		}

		public virtual string Value {
			get { return string.Empty; }
		}

		public virtual int Count {
			get { return 0; }
		}

		public JArray AsArray {
			get { return this as JArray; }
		}

		public static JObject Parse(string json) {
			return JSON.Parse(json);
		}

		public static implicit operator JObject(string value) {
			return new JSONData(value, true);
		}

		public static explicit operator string(JObject node) {
			return node == null ? null : node.Value;
		}
	}
}
