using System;
using System.IO;
using System.Windows.Forms;

namespace Dorverix
{
    /// <summary>
    /// 업데이트 로그. updateLogDirectory 아래 UPDATE_yyyyMMdd.log 파일에 한 줄씩 덧붙인다.
    /// </summary>
    internal static class LogWriter
    {
        private const string LogFileFmt = "UPDATE_{0:yyyyMMdd}.log";
        /// <summary>
        /// LogFileClear removes .log files last written more than this many days ago.
        /// </summary>
        private const int LogDelPeriodDay = 7;
        private static readonly object _lock = new object();

        /// <summary>
        /// 로그 폴더. 비어 있으면 실행 폴더에 쓴다.
        /// </summary>
        public static string updateLogDirectory;

        public static void Info(string format, params object[] args)
        {
            Write("INFO", format, args);
        }

        public static void Warn(string format, params object[] args)
        {
            Write("WARN", format, args);
        }

        public static void Err(string format, params object[] args)
        {
            Write("ERROR", format, args);
        }

        /// <summary>
        /// 오래된 로그 파일을 지운다.
        /// </summary>
        public static void LogFileClear()
        {
            try
            {
                DirectoryInfo logDirInfo = new DirectoryInfo(LogDirectory);
                if (!logDirInfo.Exists) return;

                foreach (FileInfo fileInfo in logDirInfo.GetFiles("*.log"))
                {
                    if (fileInfo.LastWriteTime < DateTime.Now.AddDays(-LogDelPeriodDay))
                        fileInfo.Delete();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("LogWriter.LogFileClear Fail Exception: {0}", ex);
            }
        }

        private static string LogDirectory
        {
            get { return string.IsNullOrEmpty(updateLogDirectory) ? Application.StartupPath : updateLogDirectory; }
        }

        private static void Write(string level, string format, object[] args)
        {
            try
            {
                // A message passed alone is written as it is, braces and all.
                string msg = args == null || args.Length == 0 ? format : string.Format(format, args);
                lock (_lock)
                {
                    Directory.CreateDirectory(LogDirectory);
                    File.AppendAllText(LogDirectory + "\\" + string.Format(LogFileFmt, DateTime.Now),
                        string.Format("{0:HH:mm:ss.fff} ##[{1}] {2}{3}", DateTime.Now, level, msg, Environment.NewLine));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("LogWriter.Write Fail Exception: {0}", ex);
            }
        }
    }
}
