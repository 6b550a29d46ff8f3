/*
 * A static logging front end that builds one ILogger on first use and hands ERROR, WARN and DEBUG
 * calls to it. Each call has a plain and a format-string overload.
 */
using System;
using System.IO;
using Cafe.Lib.Logger;
using Cafe.Lib.Logger.Info;
using Cafe.Lib.Logger.Enums;

namespace Dorverix.CafeMessenger.WpfControls.Utils {
    class LogUtil {

        private static ILogger _dLog = null;
        /// <summary>
        /// The getter creates the logger lazily and keeps it, so every later call reuses the same
        /// instance.
        /// </summary>
        internal static ILogger DLog {
            get {
                if (_dLog == null) {
                    // Settings use the process's current directory at the moment of the first log
                    // call, together with a NullLogger type and the names "Log" and "Wpf".
                    LogSettingInfo logInfo = new LogSettingInfo(LoggerType.NullLogger, Directory.GetCurrentDirectory(), "Log", "Wpf");
                    _dLog = LogManager.GetLogger(logInfo);
                }
                return _dLog;
            }
        }
        /// <summary>
        /// The null checks mean that if GetLogger gives null, logging calls do nothing.
        /// </summary>
        internal static void ERROR(String msg) {
            if (DLog != null)
                DLog.ERROR(msg);
        }
        internal static void ERROR(String fmt, params Object[] args) {
            if (DLog != null)
                DLog.ERROR(fmt, args);
        }

        internal static void WARN(String msg) {
            if (DLog != null)
                DLog.WARN(msg);
        }
        internal static void WARN(String fmt, params Object[] args) {
            if (DLog != null)
                DLog.WARN(fmt, args);
        }

        internal static void DEBUG(String msg) {
            if (DLog != null)
                DLog.DEBUG(msg);
        }
        internal static void DEBUG(String fmt, params Object[] args) {
            if (DLog != null)
                DLog.DEBUG(fmt, args);
        }
    }
}
