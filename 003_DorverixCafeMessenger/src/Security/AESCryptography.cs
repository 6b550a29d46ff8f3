/*
 * Encrypts and decrypts strings with Rijndael, deriving a 32-byte key and a 16-byte IV from the
 * key string through PasswordDeriveBytes, so both methods need the same key string. Plain text is
 * euc-kr and cipher text is Base64, and a null or empty source returns an empty string before the
 * key is used.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Dorverix.CafeMessenger.Security
{
	/// <summary>
	/// Class for encrypt/decrypt data
	/// </summary>
    public class AESCryptography
    {
		/// <summary>
		/// Encrypt string
		/// </summary>
		/// <param name="source">source</param>
		/// <param name="key">key</param>
		/// <returns>encrypted string</returns>
		public static string EncryptString(string source, string key)
		{
			if(string.IsNullOrEmpty(source))
			{
				return "";
			}

			RijndaelManaged rm = new RijndaelManaged();
			byte[] bSource = cryptoEncode.GetBytes(source);
			// The salt is the key's length as text, e.g. a key of length 8 gives the bytes of "8".
			byte[] bSalt = cryptoEncode.GetBytes(key.Length.ToString());
			PasswordDeriveBytes pd = new PasswordDeriveBytes(key, bSalt);
			// PasswordDeriveBytes yields one continuous byte stream, so the key must be read
			// before the IV, and swapping the calls changes both.
			ICryptoTransform ct = rm.CreateEncryptor(pd.GetBytes(32), pd.GetBytes(16));
			MemoryStream ms = new MemoryStream();
			CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
			cs.Write(bSource, 0, bSource.Length);
			// FlushFinalBlock writes the last padded block into ms; calling ToArray before it
			// would miss that block.
			cs.FlushFinalBlock();
			byte[] bEnc = ms.ToArray();
			ms.Close();
			cs.Close();
			string enc = Convert.ToBase64String(bEnc);
			return enc;
		}

		/// <summary>
		/// Decrypt string
		/// </summary>
		/// <param name="source">source</param>
		/// <param name="key">key</param>
		/// <returns>original string</returns>
		public static string DecryptString(string source, string key)
		{
			if(string.IsNullOrEmpty(source))
			{
				return "";
			}

			RijndaelManaged rm = new RijndaelManaged();
			byte[] bSource = Convert.FromBase64String(source);
			byte[] bSalt = cryptoEncode.GetBytes(key.Length.ToString());
			PasswordDeriveBytes pd = new PasswordDeriveBytes(key, bSalt);
			ICryptoTransform ct = rm.CreateDecryptor(pd.GetBytes(32), pd.GetBytes(16));
			MemoryStream ms = new MemoryStream(bSource);
			CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Read);
			// Padded cipher text is never shorter than its plain text, so bSource.Length bounds
			// the output.
			byte[] bOutput = new byte[bSource.Length];
			int length = cs.Read(bOutput, 0, bOutput.Length);
			ms.Close();
			cs.Close();
			string dec = cryptoEncode.GetString(bOutput, 0, length);
			return dec;
		}

		private static Encoding cryptoEncode = Encoding.GetEncoding("euc-kr");
	}
}
