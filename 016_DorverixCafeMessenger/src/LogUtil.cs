namespace Dorverix.CafeMessenger
{
    using System.Windows.Forms;
    using Cafe.Lib.Logger;
    using Cafe.Lib.Logger.Enums;
    using Cafe.Lib.Logger.Info;

    /// <summary>
    /// The messenger's debug log, written under the program folder's Log directory. Program.Main
    /// creates it under the root path before anything logs; DLog creates it on first use otherwise.
    /// </summary>
    internal class LogUtil
    {
        /// <summary>
        /// The log files are named after this: CafeMessenger_yyyyMMdd.log.
        /// </summary>
        internal const string LogName = "CafeMessenger";

        private static ILogger _dLog;
        internal static ILogger DLog
        {
            get
            {
                if (_dLog == null)
                    InitializeManualLog(Application.StartupPath);
                return _dLog;
            }
        }

        internal static void InitializeManualLog(string rootPath)
        {
            LogSettingInfo info = new LogSettingInfo(LoggerType.File, rootPath, "Log", LogName);
            _dLog = LogManager.GetLogger(info);
        }

        internal static void DEBUG(string msg)
        {
            DLog.DEBUG(msg);
        }

        internal static void DEBUG(string format, params object[] args)
        {
            DLog.DEBUG(format, args);
        }

        internal static void WARN(string msg)
        {
            DLog.WARN(msg);
        }

        internal static void WARN(string format, params object[] args)
        {
            DLog.WARN(format, args);
        }

        internal static void ERROR(string msg)
        {
            DLog.ERROR(msg);
        }

        internal static void ERROR(string format, params object[] args)
        {
            DLog.ERROR(format, args);
        }
    }
}
