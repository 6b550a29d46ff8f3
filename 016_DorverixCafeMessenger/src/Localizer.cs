/*
 * Static front for localization: it holds one shared ResLocalizer and routes string and image
 * lookups to it. It also stores the chosen UI language as an empty marker file in the application
 * folder. SaveLanguage writes that marker, and LoadLanguage reads it back on a later start,
 * setting the thread's UI culture when a marker is found. Enum-based helpers build lowercase
 * resource keys from enum member names before asking the active localizer.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Enums;

namespace Dorverix.CafeMessenger
{
    internal class Localizer
    {
        public static event EventHandler ActiveChanged;

        /// <summary>
        /// Created when the type initializes; Active recreates it if it is ever null, so callers
        /// never see a null localizer.
        /// </summary>
        private static ResLocalizer activeCore = CreateDefaultLocalizer();

        private static string LanguageFileFmt = "Language.{0}";

        [Browsable(false)]
        internal static ResLocalizer Active
        {
            get
            {
                if (activeCore == null)
                    activeCore = CreateDefaultLocalizer();
                return activeCore;
            }
        }

        internal static string Language
        {
            get
            {
                return System.Globalization.CultureInfo.CurrentUICulture.Name;
            }
        }

        internal static string TwoLetterISOLanguageName
        {
            get
            {
                return System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            }
        }

        internal static string SpecificCulturesName { get; private set; }

        /// <summary>
        /// Raises ActiveChanged with the current localizer as sender; it does not replace the
        /// localizer itself, so subscribers only learn that they should refresh.
        /// </summary>
        internal static void OnActiveChanged()
        {
            if (ActiveChanged != null)
            {
                ActiveChanged(Active, EventArgs.Empty);
            }
        }

        internal static ResLocalizer CreateDefaultLocalizer()
        {
            return new ResLocalizer();
        }

        internal static string GetString(StringID id)
        {
            return Active.GetString(id);
        }

        internal static string GetString(string name)
        {
            return Active.GetString(name);
        }

        internal static void SaveLanguage(string appPath, string cultureName)
        {
            // With no folder given, nothing is deleted or written.
            if (string.IsNullOrEmpty(appPath))
            {
                return;
            }

            try
            {
                // 기존 파일 전부 삭제
                DirectoryInfo dir = new DirectoryInfo(appPath);
                // The pattern becomes "Language.*", which matches every marker whatever its
                // language suffix.
                FileInfo[] files = dir.GetFiles(string.Format(LanguageFileFmt, "*"));
                foreach (FileInfo file in files)
                {
                    file.Delete();
                }

                files = null;
                dir = null;

                // Only "en" and "ko" produce a new marker. Any other name, including a full name
                // like "en-US", leaves the folder without one, so LoadLanguage then falls back to
                // the current UI culture.
                if (string.Equals(cultureName, "en"))
                {
                    string fileName = appPath + @"\" + string.Format(LanguageFileFmt, "en");
                    FileStream fs = File.Create(fileName);
                    fs.Close();
                    fs = null;
                }
                else if (string.Equals(cultureName, "ko"))
                {
                    string fileName = appPath + @"\" + string.Format(LanguageFileFmt, "ko");
                    FileStream fs = File.Create(fileName);
                    fs.Close();
                    fs = null;
                }
            }
            catch
            {
            }
        }

        internal static string LoadLanguage(string appPath)
        {
            // If an exception is thrown, whatever value was last assigned is returned.
            string defaultLang = "ko";

            try
            {
                // The "en" marker is checked first, so if both markers exist, English wins.
                if (File.Exists(appPath + @"\" + string.Format(LanguageFileFmt, "en")))
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en");
                    defaultLang = "en";
                }
                else if (File.Exists(appPath + @"\" + string.Format(LanguageFileFmt, "ko")))
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("ko");
                    defaultLang = "ko";
                }
                else
                {
                    // Without a marker the thread culture is left untouched and only the return
                    // value is chosen: for a UI culture of "ja-JP" the two-letter name is "ja",
                    // which is neither supported language, so "en" is returned.
                    string cultureName = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLower();

                    if (string.Equals(cultureName, "ko") || string.Equals(cultureName, "en"))
                    {
                        defaultLang = cultureName;
                    }
                    else
                    {
                        defaultLang = "en";
                    }
                }
            }
            catch
            {
            }

            return defaultLang;
        }

        internal static string GetSearchTypeText(UserSearchType sType)
        {
            // The key is the prefix plus the member name, lowercased: a member named Name gives
            // "txt_name". A value that is not a defined member has no name, so the key is just
            // "txt_".
            string s = string.Format("txt_" + Enum.GetName(typeof(UserSearchType), sType), new object[] { });
            return Active.GetString(s.ToLower());
        }

        internal static string GetStatusTypeText(StatusType sType)
        {
            string s = string.Format("sta_" + Enum.GetName(typeof(StatusType), sType), new object[] { });
            // Same key scheme with the "sta_" prefix, so text keys come from the enum member name
            // rather than from the status code name that the image keys use.
            return Active.GetString(s.ToLower());
        }
        internal static string GetPhoneStatusTypeText(PhoneStatusType sType)
        {
            string s = string.Format("psta_" + Enum.GetName(typeof(PhoneStatusType), sType), new object[] { });
            return Active.GetString(s.ToLower());
        }

        internal static Image GetStatusImage(StatusType status, int size)
        {
            return Active.GetStatusImage(status, size);
        }

        internal static Image GetStatusImageEx(StatusType status, int size)
        {
            return Active.GetStatusImageEx(status, size);
        }

        internal static Image GetPhoneStatusImage(PhoneStatusType status, int size)
        {
            return Active.GetPhoneStatusImage(status, size);
        }

        internal static Image GetPhoneStatusImageEx(PhoneStatusType status, int size)
        {
            return Active.GetPhoneStatusImageEx(status, size);
        }


        internal static Image GetButtonFaceImage(string name, int size)
        {
            return Active.GetButtonFaceImage(name, size);
        }
    }
}
