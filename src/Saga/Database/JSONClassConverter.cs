/*
 * Builds a record of type T from JSON text by letting a new T parse it; text that does not parse
 * throws FormatException.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Saga.Database {
	/// <summary>
	/// Converts a record from its JSON text.
	/// </summary>
	public class JSONClassConverter<T> : TypeConverter where T : DbBase, new() {
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
			string json = value as string;
			// Anything but a string goes to the base converter.
			if (json == null) return base.ConvertFrom(context, culture, value);
			T record = new T();
			if (!record.Parse(json)) throw new FormatException("Not a JSON object: " + json);
			return record;
		}
	}
}
