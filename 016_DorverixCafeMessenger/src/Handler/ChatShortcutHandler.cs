/*
 * Hands a chat target user ID from one start of the program to a running instance through a temp
 * file plus a window message, and makes desktop shortcuts that start such a hand-off. SendRequest
 * checks the ID against an MD5 hash and writes the ID to a file whose name holds today's date and
 * a number from 0 to 999. It then sends that number to the main window, found by its caption.
 * GetChatUserId rebuilds the file name from the number and the current date, reads the ID and
 * deletes the file.
 */
using System;
using System.IO;
using System.Text;
using System.IO.Compression;

using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Data;

using Dorverix.Windows;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraBars;

namespace Dorverix.CafeMessenger.Handler
{
    internal class ChatShortcutHandler
    {
        private static string GetPath()
        {
            return string.Format("{0}\\{1}", Environment.GetFolderPath(Environment.SpecialFolder.Personal), Application.ProductName);
        }
        private static string GetFileName(DateTime date, UInt32 wParam)
        {
            // The date is written as yyyyMMdd and the number is padded to three digits, so wParam
            // 7 gives a name ending in _007.tmp.
            return string.Format("chat{0}_{1}.tmp", date.ToString("yyyyMMdd"), wParam.ToString("000"));
        }
        public static void SendRequest(string destUserId, string md5Hash)
        {
            // The hash from the shortcut arguments must match the hash of the lower-cased ID,
            // compared ignoring case; otherwise nothing is written or sent.
            string hash = CoreUtils.GetMD5Hash(destUserId.ToLower());
            StringComparer sc = StringComparer.OrdinalIgnoreCase;
            if (sc.Compare(hash, md5Hash) != 0)
            {
                return;
            }

            DateTime now = DateTime.Now;
            // Ticks modulo 1000 gives 0 to 999, the value used both as the file suffix and as the
            // message's wParam.
            UInt32 wParam = (UInt32)(now.Ticks % 1000L);

            string path = GetPath();
            string fileName = GetFileName(now, wParam);

            FileInfo fileInfo = new FileInfo(path + "\\" + fileName);
            if (fileInfo.Exists)
            {
                fileInfo.Delete();
            }

            if (!Directory.Exists(fileInfo.DirectoryName))
            {
                Directory.CreateDirectory(fileInfo.DirectoryName);
            }

            // The ID is written without a newline, so ReadToEnd on the reading side returns
            // exactly the ID.
            StreamWriter writer = fileInfo.CreateText();
            writer.Write(destUserId);
            writer.Flush();
            writer.Close();
            writer.Dispose();

            SiteInfo siteInfo = new SiteInfo();
            siteInfo.Path = Application.StartupPath;
            siteInfo.Read();

            IntPtr mainHandle = Win32.GetWindowHandle(siteInfo.Program.Caption, false);
            if (mainHandle != IntPtr.Zero)
            {
                Win32.SendMessage(mainHandle, 1125, wParam, 0u);
            }
        }
        public static string GetChatUserId(uint wParam)
        {
            string ret = string.Empty;
            DateTime now = DateTime.Now;
            string path = GetPath();
            string fileName = GetFileName(now, wParam);

            FileInfo fileInfo = new FileInfo(path + "\\" + fileName);
            if (fileInfo.Exists == false)
            {
                return string.Empty;
            }

            StreamReader reader = fileInfo.OpenText();
            ret = reader.ReadToEnd();
            reader.Close();
            // Deleting the file after reading means a second call with the same number returns
            // empty.
            fileInfo.Delete();
            return ret;
        }
        public static void CreateUserShortcut(string userName, string userId)
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            string fileName = string.Format("{0}\\{1}.lnk", path, userName);

            // An existing shortcut with this name is kept as it is, whatever ID it points to.
            if (File.Exists(fileName) == false)
            {
                string md5Hash = CoreUtils.GetMD5Hash(userId.ToLower());
                Shortcut shortCut = new Shortcut(Shortcut.LinkType.File);

                shortCut.SetPath(Application.ExecutablePath);
                shortCut.SetArguments(string.Format("t=SC,i={0},p={1}", userId, md5Hash));
                shortCut.SetDescription(userName + " 바로가기\r\n[Cafe Messenger 5.0]");

                FileInfo fileInfo = new FileInfo(Application.ExecutablePath);
                string iconName = fileInfo.DirectoryName + Localizer.GetString("Sid.Path_Icon") + "\\UserShortCut.ico";
                shortCut.SetIconLocation(iconName, 0);

                shortCut.Save(fileName);
            }
        }
    }
}
