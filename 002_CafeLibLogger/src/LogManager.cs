using Cafe.Lib.Logger.Info;
using System.Xml.Serialization;
using Cafe.Lib.Logger.Enums;

namespace Cafe.Lib.Logger
{
    /// <summary>
    /// Logger
    /// </summary>
    public class LogManager
    {
        /// <summary>
        /// 로그 설정 파일 명
        /// </summary>
        internal const string SettingFileName = "LogSetting.xml";

        /// <summary>
        /// 로거 생성 메서드
        /// </summary>
        /// <param name="setInfo">설정정보</param>
        /// <returns></returns>
        public static ILogger GetLogger(LogSettingInfo setInfo)
        {
            // A null setting throws here; SECU and NullLogger get the writer that keeps no file,
            // any other type gets the normal file logger.
            switch (setInfo.LogType)
            {
                case LoggerType.SECU:
                case LoggerType.NullLogger:
                    return new SecuLogger(setInfo);
                case LoggerType.NOMAL:
                default:
                    return new NomalLogger(setInfo);

            }
        }
    }
}
