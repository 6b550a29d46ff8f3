using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Dorverix.MiriTia.Updater.FileChecksum
{
    /// <summary>
    /// 파일의 체크섬(MD5, 소문자 16진수 32자)을 만든다. 메신저 서버가 알려 주는 업데이트 파일의 체크섬과 같은 형식이다.
    /// </summary>
    internal class FileChecksumGenerator
    {
        public string GenerateChecksumString(string filePath)
        {
            StringBuilder sb = new StringBuilder();
            using (MD5 md5 = new MD5CryptoServiceProvider())
            using (FileStream stream = File.OpenRead(filePath))
            {
                foreach (byte b in md5.ComputeHash(stream))
                    sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
