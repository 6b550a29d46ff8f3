/*
 * Static helpers that screen files for executables before a transfer request goes further.
 * ExecutableFileCheck splits a path list into ordinary files and executables, judging first by
 * extension against a fixed list and then by the first two bytes of content. Request runs that
 * check, and when any executable is found it shows a localized message box on the given control
 * and returns false. SecuFileCompleted takes a finished request out of the shared dictionary under
 * a lock and forwards it to the request's own handler through owner.Invoke, so the handler runs on
 * the owner control's thread.
 */
namespace Dorverix.CafeMessenger.Security
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    internal class SecuFileManager : Control
    {
        /// <summary>
        /// Pending requests keyed by UniqueID; access is guarded by locking this dictionary, since
        /// completions arrive on worker threads.
        /// </summary>
        private static Dictionary<string, SecuFileEventArgs> dic = new Dictionary<string, SecuFileEventArgs>();
        /// <summary>
        /// Entries are upper case with a leading dot because the lookup upper-cases
        /// FileInfo.Extension, which includes the dot.
        /// </summary>
        private static readonly List<string> exeFileList = new List<string> { 
            ".A6P", ".AC", ".AS", ".ACR", ".ACTION", ".AIR", ".APP", ".AWK", ".BAT", ".CGI", ".CMD", ".COM", ".CSH", ".DEK", ".DLD", ".DS", 
            ".EBM", ".ESH", ".EXE", ".EZS", ".FKY", ".FRS", ".FXP", ".GADGET", ".HMS", ".HTA", ".ICD", ".INX", ".IPF", ".ISU", ".JAR", ".JS", 
            ".JSE", ".JSX", ".KIX", ".LUA", ".MCR", ".MSI", ".MST", ".OBS", ".PAF", ".PEX", ".PIF", ".PRC", ".PRG", ".PVD", ".PWC", ".PY", 
            ".PYC", ".PYO", ".QPX", ".RBX", ".REG", ".RGS", ".ROX", ".RPJ", ".SCAR", ".SCR", ".SCRIPT", ".SCT", ".SHB", ".SHS", ".SPR", ".TLB", 
            ".TMS", ".U3P", ".UDF", ".VB", ".VBE", ".VBS", ".VBSCRIPT", ".WCM", ".WPK", ".WS", ".WSF", ".XQT"
         };
        private static Control owner;
        private static int uniqueId = 0;

        /// <summary>
        /// Paths that do not exist are dropped from both outputs, so files can shrink; returns true
        /// when at least one executable was found. Example: {a.txt, b.exe, missing.doc} leaves
        /// files = {a.txt} and exeFiles = {b.exe}.
        /// </summary>
        public static bool ExecutableFileCheck(ref string[] files, out string[] exeFiles)
        {
            List<string> list = new List<string>();
            List<string> list2 = new List<string>();
            foreach (string str in files)
            {
                if (File.Exists(str))
                {
                    FileInfo info = new FileInfo(str);
                    string item = info.Extension.ToUpper();
                    if (exeFileList.Contains(item))
                    {
                        list2.Add(str);
                        continue;
                    }
                    // Files of two bytes or fewer skip the content test and count as ordinary.
                    if (info.Length > 2L)
                    {
                        byte[] buffer = new byte[0x22];
                        // FileShare.ReadWrite lets the header be read even while another process
                        // has the file open for writing.
                        using (FileStream stream = info.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            if (stream.Read(buffer, 0, 2) == 2)
                            {
                                // Only the first two bytes are read, and this byte pair in either
                                // order marks the file as executable.
                                if ((buffer[0] == 0x4d) && (buffer[1] == 90))
                                {
                                    list2.Add(str);
                                    continue;
                                }
                                if ((buffer[0] == 90) && (buffer[1] == 0x4d))
                                {
                                    list2.Add(str);
                                    continue;
                                }
                            }
                        }
                    }
                    list.Add(str);
                }
            }
            files = list.ToArray();
            exeFiles = list2.ToArray();
            return (list2.Count != 0);
        }

        private static void SecuFileCompleted(object sender, SecuFileEventArgs e)
        {
            lock (dic)
            {
                if (dic.ContainsKey(e.UniqueID))
                {
                    dic.Remove(e.UniqueID);
                }
            }
            // owner is the static control field, not a parameter; Invoke blocks the calling worker
            // thread until the handler has run on that control's thread.
            owner.Invoke(e.Handler, new object[] { sender, e });
        }

        /// <summary>
        /// The owner parameter hides the static field of the same name and is used here only as the
        /// parent of the message box.
        /// </summary>
        public static bool Request(Control owner, string[] files, Delegate handler)
        {
            string[] strArray;
            if (ExecutableFileCheck(ref files, out strArray))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(owner, Localizer.GetString("Sid.Frm_FileSecu_Executable"), Localizer.GetString("Sid.Frm_FileSecu_Cap"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }

        private static bool UsePrivacyScan()
        {
            bool flag = false;
            string s = string.Format("{0}\\CQSubWin.dll", Environment.GetFolderPath(Environment.SpecialFolder.System));
            string typeName = "";
            if (!File.Exists(s))
            {
                return false;
            }
            Assembly assembly = Assembly.LoadFile(s);
            object obj2 = assembly.CreateInstance(typeName);
            MethodInfo method = assembly.GetType(typeName).GetMethod("IsUsePrivacyScan");
            object obj3 = method.Invoke(obj2, new object[0]);
            if (obj3 is bool)
            {
                flag = (bool)obj3;
            }
            return flag;
        }

        public static bool UseSecuFileSystem
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Each read increments the counter, so two reads within the same millisecond give the same
        /// yyyyMMddHHmmss.fff text followed by 000000 and then 000001; the counter is never reset.
        /// </summary>
        private static string UniqueId
        {
            get
            {
                return string.Format("{0}{1:D6}", DateTime.Now.ToString("yyyyMMddHHmmss.fff"), uniqueId++);
            }
        }
    }
}
