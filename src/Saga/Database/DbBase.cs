using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using SimpleJSON;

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
				JSONClass obj = JSON.Parse(json) as JSONClass;
				if (obj == null) return false;
				foreach (PropertyInfo property in GetType().GetProperties()) {
					DbAttribute db = property.GetCustomAttribute<DbAttribute>();
					JSONNode node = db == null ? null : obj[db.key];
					if (node == null) continue;
					property.SetValue(this, node is JSONData ? FromNode(node, property.PropertyType) : TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(node.ToString()));
				}
				return true;
			} catch (Exception) {
				return false;
			}
		}

		/// <summary>
		/// The marked properties as a JSON object; null properties are left out.
		/// </summary>
		public override string ToString() {
			JSONClass obj = new JSONClass();
			foreach (PropertyInfo property in GetType().GetProperties()) {
				DbAttribute db = property.GetCustomAttribute<DbAttribute>();
				object value = db == null ? null : property.GetValue(this);
				if (value == null) continue;
				if (value is string || value is bool || value is int || value is long || value is float || value is double) {
					obj.Add(db.key, ToNode(value));
				} else if (value is DbBase) {
					obj.Add(db.key, JSON.Parse(value.ToString()));
				} else {
					obj.Add(db.key, TypeDescriptor.GetConverter(property.PropertyType).ConvertToInvariantString(value));
				}
			}
			return obj.ToString();
		}

		/// <summary>
		/// A plain value read from JSON: an object's public fields and settable properties by name
		/// (absent keys keep their default), a list from an array, a dictionary from an object, a
		/// string, number or enum name by the type's converter; JSON null gives null.
		/// </summary>
		public static object FromNode(JSONNode node, Type type) {
			if (node is JSONData) return node.ToString() == "null" ? null : TypeDescriptor.GetConverter(type).ConvertFromInvariantString(node.Value);
			object value = Activator.CreateInstance(type);
			Type generic = type;
			while (!generic.IsGenericType && generic.BaseType != null) generic = generic.BaseType;
			Type[] args = generic.GetGenericArguments();
			if (value is IDictionary) {
				foreach (KeyValuePair<string, JSONNode> entry in (JSONClass)node) {
					((IDictionary)value)[TypeDescriptor.GetConverter(args[0]).ConvertFromInvariantString(entry.Key)] = FromNode(entry.Value, args[1]);
				}
			} else if (value is IList) {
				for (int i = 0; i < node.Count; i++) ((IList)value).Add(FromNode(node[i], args[0]));
			} else {
				foreach (KeyValuePair<string, JSONNode> entry in (JSONClass)node) {
					FieldInfo field = type.GetField(entry.Key, BindingFlags.Public | BindingFlags.Instance);
					PropertyInfo property = type.GetProperty(entry.Key, BindingFlags.Public | BindingFlags.Instance);
					if (field != null) field.SetValue(value, FromNode(entry.Value, field.FieldType));
					else if (property != null && property.CanWrite) property.SetValue(value, FromNode(entry.Value, property.PropertyType));
				}
			}
			return value;
		}

		/// <summary>
		/// A plain value as JSON, the other way from FromNode; enums are written by name.
		/// </summary>
		public static JSONNode ToNode(object value) {
			if (value == null) return new JSONData("null", false);
			if (value is bool) return new JSONData((bool)value ? "true" : "false", false);
			if (value is string || value is Enum) return value.ToString();
			if (value.GetType().IsPrimitive) return new JSONData(Convert.ToString(value, CultureInfo.InvariantCulture), false);
			if (value is IDictionary) {
				JSONClass map = new JSONClass();
				foreach (DictionaryEntry entry in (IDictionary)value) map.Add(entry.Key.ToString(), ToNode(entry.Value));
				return map;
			}
			if (value is IEnumerable) {
				JSONArray array = new JSONArray();
				foreach (object item in (IEnumerable)value) array.Add(ToNode(item));
				return array;
			}
			JSONClass obj = new JSONClass();
			foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) obj.Add(field.Name, ToNode(field.GetValue(value)));
			foreach (PropertyInfo property in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)) {
				if (property.CanWrite) obj.Add(property.Name, ToNode(property.GetValue(value)));
			}
			return obj;
		}
	}
}
