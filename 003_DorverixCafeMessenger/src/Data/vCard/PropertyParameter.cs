/*
 * Holds the parameters parsed from one vCard property line: charset, value encoding, and telephone
 * or email type. Each Set method scans values from index for count entries, and stops early at the
 * end of the array. CharSet reports ISO-8859-1 whenever no charset was set or it was set to an
 * empty string.
 */
using System;
using System.Text;

namespace Dorverix.CafeMessenger.Data.vCard
{
	internal class PropertyParameter
	{
		/// <summary>
		/// 지정되어 있지 않을 경우 기본적으로 사용할 CharSet
		/// </summary>
		private const string DefaultCharSet = "ISO-8859-1";

		/// <summary>
		/// 문자열 인코딩(대부분 지정되어 있지 않음)
		/// </summary>
		private string _charset;

		/// <summary>
		/// 값 인코딩(지정할 경우 Base64 또는 QuotedPrintable 형식의 문자열로 처리돼 있음)
		/// </summary>
		private PropertyEncodings _encoding;

		/// <summary>
		/// (Telephone 형식만 지원)
		/// </summary>
		private TelephoneType _telType;

		/// <summary>
		/// (EMAIL 형식만 지원)
		/// </summary>
		private EmailType _emailType;

		/// <summary>
		/// 문자열 인코딩 형식
		/// </summary>
		public string CharSet
		{
			get
			{
				if (!string.IsNullOrEmpty(this._charset))
					return this._charset;

				return DefaultCharSet;
			}
			set { this._charset = value; }
		}

		/// <summary>
		/// 값 인코딩 형식
		/// </summary>
		public PropertyEncodings Encoding
		{
			get { return this._encoding; }
			set { this._encoding = value; }
		}

		/// <summary>
		/// (Telephone Key only)
		/// </summary>
		public TelephoneType TelephoneType
		{
			get { return this._telType; }
			set { this._telType = value; }
		}

		/// <summary>
		/// (EMail Key only)
		/// </summary>
		public EmailType EmailType
		{
			get { return this._emailType; }
			set { this._emailType = value; }
		}

		public void SetParameter(string[] values, int index, int count)
		{
			// The end is clipped to the array length, e.g. Length 5, index 3, count 10 gives max
			// 5, so only entries 3 and 4 are read.
			int max = Math.Min(values.Length, index + count);
			string value = string.Empty;

			for (int i = index; i < max; i++)
			{
				value = values[i];

				// "CHARSET=UTF-8" splits into two parts; an entry with no '=' or an empty side
				// yields fewer than two and is skipped.
				string[] pv = value.Split(new char[] { '=' },
					StringSplitOptions.RemoveEmptyEntries);

				if (pv.Length < 2)
					continue;

				switch (pv[0].ToUpper())
				{
					case "CHARSET":
						this._charset = pv[1];
						break;
					case "ENCODING":
						// Any encoding name not matched below, including "7BIT", leaves the value
						// as _7Bit.
						PropertyEncodings pe = PropertyEncodings._7Bit;

						switch (pv[1].ToUpper())
						{
							case "8BIT":
								pe = PropertyEncodings._8Bit;
								break;
							case "BASE64":
								pe = PropertyEncodings.Base64;
								break;
							case "QUOTED-PRINTABLE":
								pe = PropertyEncodings.QuotedPrintable;
								break;
						}

						this._encoding = pe;
						break;
				}
			}
		}

		public void SetTelephoneType(string[] values, int index, int count)
		{
			int max = Math.Min(values.Length, index + count);
			string value = string.Empty;

			// The field is reset and then each parsed value is ORed in, so several type entries
			// combine. The uppercased text must match a TelephoneType member name exactly, or
			// Enum.Parse throws.
			this._telType = TelephoneType.UnKnown;

			for (int i = index; i < max; i++)
			{
				value = values[i].ToUpper();

				TelephoneType t = (TelephoneType)Enum.Parse(typeof(TelephoneType), value);

				this._telType |= t;
			}
		}

		public void SetEmailType(string[] values, int index, int count)
		{
			int max = Math.Min(values.Length, index + count);
			string value = string.Empty;

			// INTERNET is kept only when no entries fall in range, since every scanned entry
			// overwrites the field.
			this._emailType = EmailType.INTERNET;

			for (int i = index; i < max; i++)
			{
				value = values[i].ToUpper();

				EmailType e = EmailType.UnKnown;

				switch (value)
				{
					case "AOL":
						e = EmailType.AOL;
						break;
					case "APPLELINK":
						e = EmailType.AppleLink;
						break;
					case "ATTMAIL":
						e = EmailType.ATTmail;
						break;
					case "CIS":
						e = EmailType.CIS;
						break;
					case "EWORLD":
						e = EmailType.eWorld;
						break;
					case "INTERNET":
						e = EmailType.INTERNET;
						break;
					case "IBMMAIL":
						e = EmailType.IBMMail;
						break;
					case "MCIMAIL":
						e = EmailType.MCIMail;
						break;
					case "POWERSHARE":
						e = EmailType.POWERSHARE;
						break;
					case "PRODIGY":
						e = EmailType.PRODIGY;
						break;
					case "TLX":
						e = EmailType.TLX;
						break;
					case "X400":
						e = EmailType.X400;
						break;
				}

				// Assignment rather than combination means the last entry wins, and an
				// unrecognized name ends as UnKnown.
				this._emailType = e; 
			}
		}
	}
}
