/*
 * Provides a lazily created debug logger that writes under the application's startup folder. The
 * WARN and ERROR helpers write only after DLog has been read once and the logger exists; messages
 * sent before that are dropped.
 */
using Cafe.Lib.Logger;
using Cafe.Lib.Logger.Enums;
using Cafe.Lib.Logger.Info;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger
{
    class LogUtil
    {
        static ILogger _dLog;
        internal static ILogger DLog
        {
            get
            {
                if (_dLog == null)
                {
                    LogSettingInfo settingInfo = new LogSettingInfo(LoggerType.DEBUG,Application.StartupPath,"Log","INTERFACE");
                    _dLog = LogManager.GetLogger(settingInfo);
                }

                return _dLog;
            }
        }

        internal static void WARN(string msg)
        {
            if (_dLog != null)
                _dLog.WARN(msg);
        }

        internal static void ERROR(string msg)
        {
            if (_dLog != null)
                _dLog.ERROR(msg);
        }
    }
}
