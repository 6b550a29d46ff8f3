/*
 * Pairs the base logger with a writer that appends each message to a dated log file.
 */
using Cafe.Lib.Logger.Info;

namespace Cafe.Lib.Logger
{
    /// <summary>
    /// 로그 기록
    /// </summary>
    internal class NomalLogger : AbLogger
    {
        public NomalLogger(LogSettingInfo setInfo)
            : base(setInfo, new NomalLogWriter(setInfo))
        {

        }
    }
}
