using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Dorverix.Text
{
	/// <summary>
	/// Quoted-printable text (RFC 2045), as vCard values carry it.
	/// </summary>
	public static class QuotedPrintableEncoding
	{
		/// <summary>
		/// Decodes "=XX" bytes and drops soft line breaks ("=" at the end of a line), then reads the
		/// bytes in the given character set. An "=" not followed by two hex digits stays as it is.
		/// </summary>
		public static string Decode(string data, string charSet)
		{
			Encoding encoding = Encoding.GetEncoding(charSet);
			List<byte> bytes = new List<byte>(data.Length);

			for (int i = 0; i < data.Length; i++)
			{
				char c = data[i];
				if (c == '=')
				{
					int code;
					if (i + 2 < data.Length && data[i + 1] == '\r' && data[i + 2] == '\n')
					{
						i += 2;
						continue;
					}
					if (i + 1 < data.Length && data[i + 1] == '\n')
					{
						i += 1;
						continue;
					}
					if (i + 2 < data.Length && int.TryParse(data.Substring(i + 1, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
					{
						bytes.Add((byte)code);
						i += 2;
						continue;
					}
				}

				if (c < 0x80)
					bytes.Add((byte)c);
				else
					bytes.AddRange(encoding.GetBytes(c.ToString()));
			}
			return encoding.GetString(bytes.ToArray());
		}
	}
}
