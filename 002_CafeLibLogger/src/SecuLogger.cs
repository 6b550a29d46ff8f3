/*
 * LogManager returns this logger for SECU and NullLogger settings; it is built on the writer that
 * keeps no log file.
 */
using Cafe.Lib.Logger.Info;

namespace Cafe.Lib.Logger
{
    /// <summary>
    /// 전자서명 기능이 삽입될 로거
    /// </summary>
    internal class SecuLogger : AbLogger
    {
        public string LogCryptKey
        {
            get { return "CHANGEME"; }
        }

        public SecuLogger(LogSettingInfo settingInfo)
            : base(settingInfo, new SecuLogWriter(settingInfo))
        {

        }
    }
}
