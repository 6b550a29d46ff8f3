using System;
using System.Globalization;
using System.Text;

namespace Dorverix.Net.Json
{
	/// <summary>
	/// How ToString writes JSON text: indented over several lines (the default), or compact on one.
	/// </summary>
	public static class JsonUtility
	{
		private static bool _generateIndentedJsonText = true;

		public static bool GenerateIndentedJsonText
		{
			get { return _generateIndentedJsonText; }
			set { _generateIndentedJsonText = value; }
		}

		internal static void WriteIndent(StringBuilder sb, int depth)
		{
			sb.Append("\r\n").Append('\t', depth);
		}

		internal static void WriteString(StringBuilder sb, string value)
		{
			sb.Append('"');
			foreach (char c in value)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if (c < ' ')
							sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
						else
							sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}
	}
}
