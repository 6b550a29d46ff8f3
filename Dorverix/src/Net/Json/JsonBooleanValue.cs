using System;
using System.Text;

namespace Dorverix.Net.Json
{
	/// <summary>
	/// A JSON true or false.
	/// </summary>
	public class JsonBooleanValue : JsonObject
	{
		private readonly bool _value;

		public JsonBooleanValue(string name, bool value)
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
			sb.Append(_value ? "true" : "false");
		}
	}
}
