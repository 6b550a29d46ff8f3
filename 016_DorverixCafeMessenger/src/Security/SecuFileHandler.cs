/*
 * Screens a list of files through an external checker process on a background thread and reports
 * which ones passed. Start hands the request to a SecuUnit, which writes the paths as an INI-style
 * list into the request's file. It then runs the checker on that file, waits for it to exit, and
 * reads the same file back, now expected to carry INC_PRI_INFO and ALLOWED keys for each file.
 * Each section becomes a SecuFileInfo and is sorted into success or failure paths. The filled-in
 * request is passed back through Completed on the worker thread, so subscribers must marshal to
 * the UI themselves.
 */
namespace Dorverix.CafeMessenger.Security
{
    using Cafe.Lib.Logger;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Threading;

    internal class SecuFileHandler : ISecuFileHandler
    {
        /// <summary>
        /// Raised on the worker thread, with this handler as sender and the same SecuFileEventArgs
        /// passed to Start, after the checker's output has been parsed; it is not raised when
        /// building the FileInfo, writing the list or starting the checker fails.
        /// </summary>
        public event EventHandler<SecuFileEventArgs> Completed;

        /// <summary>
        /// Returns at once; each call gets its own SecuUnit and thread, so several requests can run
        /// side by side, sharing only this handler's Completed event.
        /// </summary>
        public void Start(SecuFileEventArgs info)
        {
            SecuUnit unit = new SecuUnit(this);
            unit.info = info;
            new Thread(new ThreadStart(unit.Start)) { Name = "SecuFileHandler.Start" }.Start();
        }

        /// <summary>
        /// One [FILE_nnnnn] section of the checker's output; both flags start at -1, so a section
        /// that lacks a key keeps -1 for it.
        /// </summary>
        private class SecuFileInfo
        {
            private int incPriInfo = -1;
            private int allowed = -1;

            internal SecuFileInfo()
            {
            }

            internal SecuFileInfo(string fileTag, string fileFullPath, int hasPersnalInfo, int allowed)
            {
                this.FileTAG = fileTag;
                this.FileFullPath = fileFullPath;
                this.IncPriInfo = hasPersnalInfo;
                this.Allowed = allowed;
            }

            internal int Allowed
            {
                get
                {
                    return this.allowed;
                }
                set
                {
                    this.allowed = value;
                }
            }

            internal string FileFullPath { get; set; }

            internal string FileTAG { get; set; }

            internal int IncPriInfo
            {
                get
                {
                    return this.incPriInfo;
                }
                set
                {
                    this.incPriInfo = value;
                }
            }

            /// <summary>
            /// Fails only when the section reports personal information (INC_PRI_INFO = 1) and it
            /// is not allowed (ALLOWED = 0); any other value, including the default -1 for a
            /// missing key, counts as success.
            /// </summary>
            internal bool IsConfirmSuccess
            {
                get
                {
                    if ((this.IncPriInfo == 1) && (this.Allowed == 0))
                    {
                        return false;
                    }
                    return true;
                }
            }
        }

        private class SecuUnit
        {
            private SecuFileHandler _owner;
            /// <summary>
            /// The request being processed: the list file path comes from ReqFileName, and the
            /// result arrays and message are written back into this same object before it is handed
            /// to Completed.
            /// </summary>
            public SecuFileEventArgs info;

            public SecuUnit(SecuFileHandler owner)
            {
                this._owner = owner;
            }

            public void Start()
            {
                FileInfo info;
                bool flag = false;
                try
                {
                    // A bad path is caught here, logged, and ends the unit without raising
                    // Completed.
                    info = new FileInfo(this.info.ReqFileName);
                }
                catch (Exception exception)
                {
                    LogUtil.DLog.ERROR("{0} Exception: {1}", new object[] { "SecuFileHandler.SecuUnit.Start", exception });
                    return;
                }
                // Create truncates any existing file at that path, so the list always starts from
                // empty.
                using (FileStream stream = info.Create())
                {
                    using (StreamWriter writer = new StreamWriter(stream, Encoding.Default))
                    {
                        StringBuilder builder = new StringBuilder();
                        builder.AppendLine("[FILE_LIST]");
                        // For two files the text is [FILE_LIST] and COUNT = 2, then [FILE_00001]
                        // with SRC_PATH = first path and [FILE_00002] with the second, each
                        // followed by a blank line.
                        builder.AppendFormat("COUNT = {0}{1}{1}", this.info.Files.Length, Environment.NewLine);
                        for (int i = 0; i < this.info.Files.Length; i++)
                        {
                            builder.AppendFormat("[FILE_{0:D5}]{1}", i + 1, Environment.NewLine);
                            builder.AppendFormat("SRC_PATH = {0}{1}{1}", this.info.Files[i], Environment.NewLine);
                        }
                        try
                        {
                            writer.Write(builder.ToString());
                            // flag records that the list reached the writer; only then is the
                            // checker run and the file read back.
                            flag = true;
                        }
                        catch (Exception exception2)
                        {
                            LogUtil.DLog.ERROR("{0} Exception: {1}", new object[] { "SecuFileHandler.SecuUnit.Start", exception2 });
                        }
                    }
                }
                if (flag)
                {
                    try
                    {
                        // The full path of the list file is quoted so that spaces in it survive;
                        // the checker is expected to rewrite this same file in place with its
                        // verdicts.
                        ProcessStartInfo psi = new ProcessStartInfo("CQPChk.exe", string.Format("\"{0}\" KeepList NoOpMsg Email", info.FullName));
                        Process process = new Process();
                        process.StartInfo = psi;
                        process.Start();
                        // Blocks only this worker thread until the checker exits, so the caller of
                        // Start is not held up.
                        process.WaitForExit();
                    }
                    catch (Exception exception3)
                    {
                        LogUtil.DLog.ERROR("{0} Exception: {1}", new object[] { "SecuFileHandler.SecuUnit.Start", exception3 });
                        return;
                    }
                    // If reading fails, s stays empty and the request still completes, with no
                    // successful and no failed files.
                    string s = string.Empty;
                    try
                    {
                        using (FileStream stream2 = info.OpenRead())
                        {
                            using (StreamReader reader = new StreamReader(stream2, Encoding.Default))
                            {
                                s = reader.ReadToEnd();
                            }
                        }
                    }
                    catch (Exception exception4)
                    {
                        LogUtil.DLog.ERROR("{0} Exception: {1}", new object[] { "SecuFileHandler.SecuUnit.Start", exception4 });
                    }
                    List<string> list = new List<string>();
                    List<string> list2 = new List<string>();
                    if (!string.IsNullOrEmpty(s.Trim()))
                    {
                        // Blank lines are dropped by the split, so the parser sees only headers
                        // and key = value lines.
                        string[] strArray = s.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                        int num = 0;
                        // Moves past the header line and, when the header matches, past the COUNT
                        // line too; the count value is not used to drive the loop below.
                        if (string.Equals(strArray[num++].Trim(), "[FILE_LIST]"))
                        {
                            int.Parse(strArray[num++].Split(new char[] { '=' })[1].Trim());
                        }
                        List<SecuFileInfo> list3 = new List<SecuFileInfo>();
                        int num3 = 1;
                        // str5 is the next section tag expected, so sections are recognised only
                        // in ascending order from [FILE_00001]; an out-of-order tag is ignored,
                        // and the keys after it keep updating the previous entry.
                        string str5 = string.Format("[FILE_{0:D5}]", num3++);
                        // Placeholder that absorbs any keys appearing before the first section
                        // header; it is never added to list3.
                        SecuFileInfo item = new SecuFileInfo();
                        while (num < strArray.Length)
                        {
                            string str6 = strArray[num++];
                            if (!string.IsNullOrEmpty(str6))
                            {
                                if (str6.StartsWith(str5))
                                {
                                    LogUtil.DLog.INFO("SecuFile Loader : " + str5);
                                    item = new SecuFileInfo();
                                    item.FileTAG = str5;
                                    list3.Add(item);
                                    str5 = string.Format("[FILE_{0:D5}]", num3++);
                                }
                                else if (str6.StartsWith("SRC_PATH"))
                                {
                                    // The value is the second piece of a split on '=', with
                                    // surrounding spaces trimmed.
                                    item.FileFullPath = str6.Split(new char[] { '=' })[1].Trim();
                                }
                                else if (str6.StartsWith("INC_PRI_INFO"))
                                {
                                    item.IncPriInfo = Convert.ToInt32(str6.Split(new char[] { '=' })[1].Trim());
                                }
                                else if (str6.StartsWith("ALLOWED"))
                                {
                                    item.Allowed = Convert.ToInt32(str6.Split(new char[] { '=' })[1].Trim());
                                }
                            }
                        }
                        // Entries keep the order of their sections, so SuccessFile and FailedFile
                        // follow the order of the checker's output.
                        foreach (SecuFileInfo info2 in list3)
                        {
                            if (info2.IsConfirmSuccess)
                            {
                                list.Add(info2.FileFullPath);
                            }
                            else
                            {
                                list2.Add(info2.FileFullPath);
                            }
                        }
                    }
                    // Results are stored on info only when Completed has a subscriber; otherwise
                    // the parsed lists are discarded.
                    if (this._owner.Completed != null)
                    {
                        this.info.SuccessFile = list.ToArray();
                        this.info.FailedFile = list2.ToArray();
                        if (this.info.FailedFile.Length > 0)
                        {
                            StringBuilder builder2 = new StringBuilder();
                            // The message is the localized failure text and a blank line, then
                            // each failed path in brackets on its own line, with one extra newline
                            // at the end.
                            builder2.AppendFormat("{0}{1}{1}", Localizer.GetString("Sid.Frm_FileSecu_Fail"), Environment.NewLine);
                            foreach (string str7 in this.info.FailedFile)
                            {
                                builder2.AppendFormat("[{0}]{1}", str7, Environment.NewLine);
                            }
                            builder2.Append(Environment.NewLine);
                            this.info.Message = builder2.ToString();
                        }
                        this._owner.Completed(this._owner, this.info);
                    }
                }
            }
        }
    }
}
