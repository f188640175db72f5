using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Saga.Database {
	/// <summary>
	/// A record read from and written to JSON: each property marked [Db("key")] maps to that key.
	/// A value is converted to the property's type by the type's converter, so a nested record
	/// with a JSONClassConverter is read from its JSON.
	/// </summary>
	public class DbBase {
		/// <summary>
		/// Fills the marked properties from a JSON object; keys that are absent leave their
		/// property as it is. False when the text is not a JSON object or a value does not convert.
		/// </summary>
		public virtual bool Parse(string json) {
			try {
				JsonObject obj = JsonNode.Parse(json) as JsonObject;
				if (obj == null) return false;
				foreach (PropertyInfo property in GetType().GetProperties()) {
					DbAttribute db = property.GetCustomAttribute<DbAttribute>();
					JsonNode node;
					if (db == null || !obj.TryGetPropertyValue(db.key, out node)) continue;
					string text = node == null ? null : node.GetValueKind() == JsonValueKind.String ? node.GetValue<string>() : node.ToJsonString();
					property.SetValue(this, text == null ? null : TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(text));
				}
				return true;
			} catch (Exception e) when (e is JsonException || e is FormatException || e is NotSupportedException || e is ArgumentException) {
				return false;
			}
		}

		/// <summary>
		/// The marked properties as a JSON object; null properties are left out.
		/// </summary>
		public override string ToString() {
			JsonObject obj = new JsonObject();
			foreach (PropertyInfo property in GetType().GetProperties()) {
				DbAttribute db = property.GetCustomAttribute<DbAttribute>();
				object value = db == null ? null : property.GetValue(this);
				if (value == null) continue;
				if (value is string || value is bool || value is int || value is long || value is float || value is double) {
					obj[db.key] = JsonValue.Create(value);
				} else if (value is DbBase) {
					obj[db.key] = JsonNode.Parse(value.ToString());
				} else {
					obj[db.key] = TypeDescriptor.GetConverter(property.PropertyType).ConvertToInvariantString(value);
				}
			}
			return obj.ToJsonString();
		}
	}
}
