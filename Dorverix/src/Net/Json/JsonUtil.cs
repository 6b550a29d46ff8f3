using System;
using System.Diagnostics;
using System.Globalization;

namespace Dorverix.Net.Json
{
	/// <summary>
	/// Typed reads of parsed JSON values. A missing (null) value, or one that does not convert,
	/// gives the default. Numbers may come as JSON numbers or numeric strings; flags as JSON
	/// booleans, numbers (non-zero is true) or the strings "true"/"false"/"1"/"0".
	/// </summary>
	public static class JsonUtil
	{
		/// <summary>
		/// Parses JSON text whose top level is an object. Returns null, and traces the location and
		/// the error, when the text is not a JSON object.
		/// </summary>
		public static JsonObjectCollection JsonParser(string data, string location)
		{
			try
			{
				return (JsonObjectCollection)new JsonTextParser().Parse(data);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(string.Format("[JsonUtil.JsonParser] {0} data:{1} Ex:{2}", location, data, ex.Message));
				return null;
			}
		}

		public static string GetStringValue(this JsonObject obj, string defaultValue = "")
		{
			if (obj == null)
				return defaultValue;
			if (obj is JsonNumericValue)
				return ((JsonNumericValue)obj).Text;
			if (obj is JsonStringValue)
				return (string)obj.GetValue() ?? defaultValue;
			return obj.ToString();
		}

		public static bool GetBooleanValue(this JsonObject obj, bool defaultValue = false)
		{
			object value = obj == null ? null : obj.GetValue();
			if (value is bool)
				return (bool)value;

			bool flag;
			if (value is string && bool.TryParse((string)value, out flag))
				return flag;

			long number;
			return TryGetInt64(obj, out number) ? number != 0 : defaultValue;
		}

		public static byte GetByteValue(this JsonObject obj, byte defaultValue = 0)
		{
			long value;
			return TryGetInt64(obj, out value) && value >= byte.MinValue && value <= byte.MaxValue ? (byte)value : defaultValue;
		}

		public static short GetInt16Value(this JsonObject obj, short defaultValue = 0)
		{
			long value;
			return TryGetInt64(obj, out value) && value >= short.MinValue && value <= short.MaxValue ? (short)value : defaultValue;
		}

		public static int GetInt32Value(this JsonObject obj, int defaultValue = 0)
		{
			long value;
			return TryGetInt64(obj, out value) && value >= int.MinValue && value <= int.MaxValue ? (int)value : defaultValue;
		}

		public static long GetInt64Value(this JsonObject obj, long defaultValue = 0)
		{
			long value;
			return TryGetInt64(obj, out value) ? value : defaultValue;
		}

		/// <summary>
		/// Reads a JSON number or a numeric string as a whole number; a fraction is cut off.
		/// </summary>
		private static bool TryGetInt64(JsonObject obj, out long value)
		{
			value = 0;
			string text = obj is JsonNumericValue ? ((JsonNumericValue)obj).Text : (obj is JsonStringValue ? (string)obj.GetValue() : null);
			if (text == null)
				return false;
			if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
				return true;

			double number;
			if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) || number < long.MinValue || number > long.MaxValue)
				return false;
			value = (long)number;
			return true;
		}
	}
}
