using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

using Cafe.Lib.Logger;
using Dorverix.CafeMessenger.Core.Commands;

namespace Dorverix.CafeMessenger.Core
{
    /// <summary>
    /// Shared helpers of the messenger: program and setting paths, text conversions for phone
    /// numbers, dates, file names and sizes, the file dialogs and the command type names.
    /// </summary>
    public static class CoreUtils
    {
        #region Nested Types
        /// <summary> 전화번호 종류 </summary>
        public enum PhoneType
        {
            Etc,
            Number,
            LocalNo,
            DirectPhone,
            InLine,
            LocalPhone,
            MobilePhone,
            Mobile = MobilePhone,
            HiTalk,
        }

        /// <summary> 날짜 표시 지역 </summary>
        public enum Locale
        {
            NONE,
            Local,
            Korean,
            CurrentLocale = Local,
            KO = Korean,
            KR = Korean,
            KOREA = Korean,
            SystemKor = Korean,
        }

        /// <summary> 날짜 표시 형식 </summary>
        public enum TimeView
        {
            Normal,
            Full,
            Simple7,
            Left,
            FileName,
            HourMinSecond,
            YYYYMMDDHHMM = Normal,
            YYYY_MM_DD_DIV_HH24MM = Normal,
            DateTime = Full,
            DATE_TIME = Full,
            SECOND = Full,
        }
        #endregion

        /// <summary>
        /// The root certificate auto update policy of Windows. With it on, the first TLS handshake
        /// may wait for the certificate lists to download.
        /// </summary>
        private const string AuthRootKey = @"SOFTWARE\Policies\Microsoft\SystemCertificates\AuthRoot";
        private const string DisableRootAutoUpdateValue = "DisableRootAutoUpdate";

        private static readonly string[] DateFormats = { "yyyyMMddHHmmss", "yyyyMMddHHmm", "yyyyMMdd", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm" };

        #region Properties
        /// <summary> 프로그램 폴더 </summary>
        public static string RootPath { get; set; } = Application.StartupPath;

        /// <summary>
        /// Writable folder for the settings files, ending with a backslash; created on first use.
        /// </summary>
        public static string SettingPath
        {
            get
            {
                string path = RootPath + "\\Setting\\";
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary> 내 문서 아래 프로그램 폴더. SetMyDocumentPath 전에는 null </summary>
        public static string MyDocumentPath { get; private set; }

        /// <summary> 네트워크 로그를 디버그 로그에도 남긴다 </summary>
        public static bool UseNetLog { get; set; }

        /// <summary> 외부 발신 번호 </summary>
        public static char Prefix { get; set; } = '0';

        public static ILogger DLogger { get { return LogUtil.DLog; } }
        #endregion

        #region Paths and files
        public static void SetMyDocumentPath(string folderName)
        {
            MyDocumentPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), folderName);
        }

        /// <summary>
        /// Expands environment variables; a relative folder is taken under RootPath.
        /// </summary>
        public static string ConvertFolderPath(this string path)
        {
            path = Environment.ExpandEnvironmentVariables(path ?? string.Empty);
            if (!Path.IsPathRooted(path))
                path = RootPath + "\\" + path;
            return path;
        }

        /// <summary>
        /// The file name of an attachment without the server folder in front of it.
        /// </summary>
        public static string GetAttachFileName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return string.Empty;
            return name.Substring(name.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
        }

        /// <summary>
        /// 1536 gives "1.5 KB".
        /// </summary>
        public static string ConvertFileLength(long length)
        {
            string[] units = { "Bytes", "KB", "MB", "GB", "TB" };
            double size = length;
            int unit = 0;
            while (size >= 1024 && unit < units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            return string.Format("{0:0.##} {1}", size, units[unit]);
        }

        public static OpenFileDialog CreateOpenFileDialog()
        {
            return new OpenFileDialog { InitialDirectory = MyDocumentPath, RestoreDirectory = true };
        }

        public static SaveFileDialog CreateSaveFileDialog()
        {
            return new SaveFileDialog { InitialDirectory = MyDocumentPath, RestoreDirectory = true };
        }

        public static bool IsDisableRootAutoUpdate()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(AuthRootKey))
            {
                return key != null && Convert.ToInt32(key.GetValue(DisableRootAutoUpdateValue, 0)) == 1;
            }
        }

        public static void SetDisableRootAutoUpdate(bool disable)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(AuthRootKey))
            {
                key.SetValue(DisableRootAutoUpdateValue, disable ? 1 : 0, RegistryValueKind.DWord);
            }
        }
        #endregion

        #region Text
        public static bool StringEquals(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Doubles single quotes so the value can stand inside '...' in a DataTable filter.
        /// </summary>
        public static string ConvertQueryStr(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        public static string GetMD5Hash(string value)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder hash = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(value)))
                    hash.Append(b.ToString("x2"));
                return hash.ToString();
            }
        }

        public static string GetCommandTypeString(CommandType type)
        {
            return type.ToString();
        }

        public static CommandType GetCommandType(string name)
        {
            return (CommandType)Enum.Parse(typeof(CommandType), name, true);
        }
        #endregion

        #region Date
        public static string GetDateTime(string date)
        {
            return GetDateTime(date, Locale.Local, TimeView.Full);
        }

        /// <summary>
        /// Shows a date sent as "yyyyMMddHHmmss" (or shorter); text that is no date comes back
        /// unchanged.
        /// </summary>
        public static string GetDateTime(string date, Locale locale, TimeView view)
        {
            DateTime time;
            if (!DateTime.TryParseExact(date, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
                return date ?? string.Empty;

            CultureInfo culture = locale == Locale.Korean ? new CultureInfo("ko-KR") : CultureInfo.CurrentCulture;
            switch (view)
            {
                case TimeView.Full: return time.ToString("yyyy-MM-dd HH:mm:ss", culture);
                case TimeView.Simple7: return time.ToString("MM-dd HH:mm", culture);
                case TimeView.Left: return time.ToString("yyyy-MM-dd (ddd) HH:mm", culture);
                case TimeView.FileName: return time.ToString("yyyyMMdd_HHmmss", culture);
                case TimeView.HourMinSecond: return time.ToString("HH:mm:ss", culture);
                default: return time.ToString("yyyy-MM-dd HH:mm", culture);
            }
        }
        #endregion

        #region Phone Number
        public static string ConvertPhoneNumber(string number)
        {
            PhoneType type = PhoneType.Etc;
            return ConvertPhoneNumber(number, ref type);
        }

        public static string ConvertPhoneNumber(string number, ref PhoneType type)
        {
            return ConvertPhoneNumber(number, true, Prefix, MobileNumDisplayType.HyphenIn, ref type);
        }

        public static string ConvertPhoneNumber(string number, MobileNumDisplayType displayType, ref PhoneType type)
        {
            return ConvertPhoneNumber(number, true, Prefix, displayType, ref type);
        }

        public static string ConvertPhoneNumber(string number, bool isKorea, char prefix, ref PhoneType type)
        {
            return ConvertPhoneNumber(number, isKorea, prefix, MobileNumDisplayType.HyphenIn, ref type);
        }

        /// <summary>
        /// Puts hyphens into a Korean number and tells its kind: "01012345678" gives
        /// "010-1234-5678" (MobilePhone), "0212345678" gives "02-1234-5678" (LocalPhone), 3 to 5
        /// digits are an InLine extension. Unless isKorea, a leading outside-line prefix other
        /// than '0' is kept in front ("9-010-1234-5678"). Text with letters comes back as it was
        /// (Etc).
        /// </summary>
        public static string ConvertPhoneNumber(string number, bool isKorea, char prefix, MobileNumDisplayType displayType, ref PhoneType type)
        {
            if (string.IsNullOrEmpty(number))
                return string.Empty;

            StringBuilder digits = new StringBuilder();
            foreach (char c in number)
            {
                if (char.IsDigit(c))
                    digits.Append(c);
                else if (char.IsLetter(c))
                {
                    type = PhoneType.Etc;
                    return number;
                }
            }
            string no = digits.ToString();

            string head = string.Empty;
            if (!isKorea && prefix != '0' && no.Length > 8 && no[0] == prefix)
            {
                head = prefix + "-";
                no = no.Substring(1);
            }

            string result;
            if (no.Length >= 3 && no.Length <= 5)
            {
                type = PhoneType.InLine;
                result = no;
            }
            else if (no.StartsWith("01") && no.Length >= 10)
            {
                type = PhoneType.MobilePhone;
                if (displayType == MobileNumDisplayType.SrhAndDisplaySame)
                    result = no;
                else
                {
                    result = Hyphenate(no, 3);
                    if (displayType == MobileNumDisplayType.Global)
                        result = "+82-" + result.Substring(1);
                }
            }
            else if (no.StartsWith("070") && no.Length >= 10)
            {
                type = PhoneType.HiTalk;
                result = Hyphenate(no, 3);
            }
            else if (no.StartsWith("02") && no.Length >= 9)
            {
                type = PhoneType.LocalPhone;
                result = Hyphenate(no, 2);
            }
            else if (no.StartsWith("0") && no.Length >= 10)
            {
                type = PhoneType.LocalPhone;
                result = Hyphenate(no, 3);
            }
            else if (no.StartsWith("1") && no.Length == 8)
            {
                type = PhoneType.Number;
                result = no.Substring(0, 4) + "-" + no.Substring(4);
            }
            else if (no.Length == 7 || no.Length == 8)
            {
                type = PhoneType.DirectPhone;
                result = Hyphenate(no, 0);
            }
            else
            {
                type = PhoneType.Etc;
                result = no;
            }
            return head + result;
        }

        /// <summary>
        /// Area code of areaLength digits, then the exchange, then the last four digits.
        /// </summary>
        private static string Hyphenate(string no, int areaLength)
        {
            string area = no.Substring(0, areaLength);
            string exchange = no.Substring(areaLength, no.Length - areaLength - 4);
            string line = no.Substring(no.Length - 4);
            return (area.Length > 0 ? area + "-" : string.Empty) + exchange + "-" + line;
        }
        #endregion
    }
}
