/*
 * Creates one file logger on the first access to DLog, configured with the application's startup
 * folder and the names Log and Core, then returns that same instance on later calls.
 */
using Cafe.Lib.Logger;
using Cafe.Lib.Logger.Enums;
using Cafe.Lib.Logger.Info;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger
{
    internal class LogUtil
    {
        private static ILogger _dLog = null;
        internal static ILogger DLog
        {
            get
            {
                if (_dLog == null)
                {
                    LogSettingInfo loggerinfo = new LogSettingInfo(LoggerType.File, Application.StartupPath, "Log", "Core");
                    _dLog = LogManager.GetLogger(loggerinfo);
                }
                return _dLog;
            }
        }
    }
}
