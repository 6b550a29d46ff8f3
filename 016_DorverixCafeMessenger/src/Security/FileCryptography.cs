/*
 * Stores and reads text files encrypted with DES, using the same key string as both the key and
 * the IV. Text is converted with the shared CryptoEncode encoding, so a file decrypts correctly
 * only if it is read with the same key and encoding it was written with.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;


namespace Dorverix.CafeMessenger.Security
{
    static class FileCryptography
    {
        /// <summary>
        /// Set once, from a localized code page, when the class is first used; assigning
        /// CryptoEncode changes the encoding for every later call.
        /// </summary>
        private static Encoding cryptoEncode = Encoding.GetEncoding(Localizer.GetString(StringID.DefaultEncodingCodePage));

        public static Encoding CryptoEncode
        {
            get { return cryptoEncode; }
            set { cryptoEncode = value; }
        }

        /// <summary>
        /// A missing file throws, but any failure while decrypting is logged and returns an empty
        /// string, just as an empty file would.
        /// </summary>
        public static string Decrypt(string fileName, string key)
        {
            string retValue = string.Empty;

            FileInfo file = new FileInfo(fileName);

            if (file.Exists)
            {
                try
                {
                    using (DESCryptoServiceProvider provider = new DESCryptoServiceProvider())
                    {
                        // DES needs an 8-byte key and IV, so the key must give exactly 8 ASCII
                        // bytes; any other length throws here and is logged by the catch.
                        provider.Key = Encoding.ASCII.GetBytes(key);
                        provider.IV = Encoding.ASCII.GetBytes(key);

                        ICryptoTransform transform = provider.CreateDecryptor();

                        using (FileStream fs = new FileStream(file.FullName, FileMode.Open, FileAccess.Read))
                        {
                            CryptoStream cs = new CryptoStream(fs, transform, CryptoStreamMode.Read);
                            StreamReader sr = new StreamReader(cs, cryptoEncode);

                            retValue = sr.ReadToEnd();

                            sr.Close();
                            cs.Close();
                            fs.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogUtil.ERROR("[FileCryptography.Decrypt] Ex:{0}", ex);
                }
            }
            else
            {
                throw new FileNotFoundException(fileName + " Config file NotFound - Decrypt !!");
            }

            return retValue;
        }

        /// <summary>
        /// Creates the parent directory if needed and overwrites any existing file; returns true on
        /// success, or false after logging the exception.
        /// </summary>
        public static bool Encrypt(string fileName, string sourceStr, string key)
        {
            FileInfo file = new FileInfo(fileName);

            if (!file.Directory.Exists)
            {
                file.Directory.Create();
            }

            try
            {
                using (DESCryptoServiceProvider provider = new DESCryptoServiceProvider())
                {
                    provider.Key = Encoding.ASCII.GetBytes(key);
                    provider.IV = Encoding.ASCII.GetBytes(key);

                    ICryptoTransform transform = provider.CreateEncryptor();

                    using (FileStream fs = new FileStream(file.FullName, FileMode.Create, FileAccess.Write))
                    {
                        byte[] buffer = cryptoEncode.GetBytes(sourceStr);
                        CryptoStream cs = new CryptoStream(fs, transform, CryptoStreamMode.Write);

                        cs.Write(buffer, 0, buffer.Length);

                        // Closing the CryptoStream writes the final padded block, so it has to
                        // happen before the file stream closes.
                        cs.Close();
                        fs.Close();
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                LogUtil.ERROR("[FileCryptography.Encrypt] Ex:{0}", ex);
            }
            return false;
        }
    }
}
