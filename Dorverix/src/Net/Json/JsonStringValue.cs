using System;
using System.Text;

namespace Dorverix.Net.Json
{
	/// <summary>
	/// A JSON string. A null value is written as JSON null, and the parser reads null back as one.
	/// </summary>
	public class JsonStringValue : JsonObject
	{
		private readonly string _value;

		public JsonStringValue(string name, string value)
		{
			Name = name;
			_value = value;
		}

		public override object GetValue()
		{
			return _value;
		}

		internal override void WriteTo(StringBuilder sb, int depth)
		{
			if (_value == null)
				sb.Append("null");
			else
				JsonUtility.WriteString(sb, _value);
		}
	}
}
