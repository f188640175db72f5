/*
 * Converts values to text and text to values with the invariant culture, so results do not depend
 * on the device's locale; each parser returns the fallback when the text does not parse, null or
 * empty included.
 */
using System;
using System.Globalization;

namespace Saga.Utils {
	/// <summary>
	/// Culture-independent conversions between text and values; text that does not parse gives
	/// the fallback.
	/// </summary>
	public static class Convert {
		public static string toString(IFormattable value) {
			return value.ToString(null, CultureInfo.InvariantCulture);
		}

		public static DateTime toDateTime(string text, DateTime fallback) {
			DateTime value;
			return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out value) ? value : fallback;
		}

		public static float toFloat(string text, float fallback) {
			float value;
			// NumberStyles.Float allows a sign, a decimal point and an exponent but no thousands
			// separator, so "1,5" gives the fallback.
			return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : fallback;
		}

		public static bool toBool(string text, bool fallback) {
			bool value;
			// Only "true" or "false" parse, in any letter case; "1" or "yes" give the fallback.
			return bool.TryParse(text, out value) ? value : fallback;
		}
	}
}
