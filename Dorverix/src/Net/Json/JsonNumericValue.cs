using System;
using System.Globalization;
using System.Text;

namespace Dorverix.Net.Json
{
	/// <summary>
	/// A JSON number. GetValue gives it as a double; the text keeps whole numbers exact, so a long
	/// id is written and read back without rounding.
	/// </summary>
	public class JsonNumericValue : JsonObject
	{
		private readonly string _text;

		public JsonNumericValue(string name, double value)
			: this(name, value.ToString("R", CultureInfo.InvariantCulture))
		{
		}

		public JsonNumericValue(string name, long value)
			: this(name, value.ToString(CultureInfo.InvariantCulture))
		{
		}

		internal JsonNumericValue(string name, string text)
		{
			Name = name;
			_text = text;
		}

		/// <summary>
		/// The number as written in JSON text (invariant culture).
		/// </summary>
		internal string Text
		{
			get { return _text; }
		}

		public override object GetValue()
		{
			return double.Parse(_text, NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		internal override void WriteTo(StringBuilder sb, int depth)
		{
			sb.Append(_text);
		}
	}
}
