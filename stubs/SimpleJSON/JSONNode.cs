// Stand-in for the SimpleJSON library (outside code): a node of a JSON tree. Objects are
// JSONClass, arrays JSONArray, and strings, numbers, booleans and null are JSONData.
namespace SimpleJSON {
	public class JSONNode {
		public virtual JSONNode this[string key] {
			get { return null; }
		}

		public virtual JSONNode this[int index] {
			get { return null; }
		}

		public virtual string Value {
			get { return string.Empty; }
		}

		public virtual int Count {
			get { return 0; }
		}

		public JSONArray AsArray {
			get { return this as JSONArray; }
		}

		public static JSONNode Parse(string json) {
			return JSON.Parse(json);
		}

		public static implicit operator JSONNode(string value) {
			return new JSONData(value, true);
		}

		public static explicit operator string(JSONNode node) {
			return node == null ? null : node.Value;
		}
	}
}
