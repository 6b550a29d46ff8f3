using Cafe.Lib.Logger.Info;

namespace Cafe.Lib.Logger
{
    /// <summary>
    /// 일반 로거
    /// </summary>
    internal class NomalLogger : AbLogger
    {
        /// <summary>
        /// The writer is built from the same settings object the base logger receives.
        /// </summary>
        public NomalLogger(LogSettingInfo info) : base(info, new NomalLogWriter(info))
        { }
    }

}
