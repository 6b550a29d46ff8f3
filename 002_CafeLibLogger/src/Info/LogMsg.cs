using System;
using Cafe.Lib.Logger.Enums;

namespace Cafe.Lib.Logger.Info
{
    /// <summary>
    /// 로그 메시지 정보
    /// </summary>
    public class LogMsg
    {
        /// <summary>
        /// Renders e.g. "[2024-05-17 09:30:01.250] ##INFO##  [frame] text"; the frame part is left
        /// out when empty.
        /// </summary>
        internal const string LogFormat = "{0:[yyyy-MM-dd HH:mm:ss.fff]} ##{1}##  {2} {3}";

        /// <summary>
        /// 로그 기록 시간
        /// </summary>
        public DateTime WriteTime { get; set; }

        /// <summary>
        /// 로그레벨
        /// </summary>
        public LogLevel Level { get; set; }

        /// <summary>
        /// 호출부 프레임 정보
        /// </summary>
        public string CallFrame { get; set; }

        /// <summary>
        /// 로그 메시지
        /// </summary>
        public string LogMessage { get; set; }

        public LogMsg(DateTime writeTime, LogLevel level, string callFrame, string msg)
        {
            this.WriteTime = writeTime;
            this.Level = level;
            this.CallFrame = callFrame;
            this.LogMessage = msg;
        }
        /// <summary>
        /// Stamps the entry when it is created, not when the writer thread writes it, so queued
        /// entries keep their caller time.
        /// </summary>
        public LogMsg(LogLevel level, string callFrame, string msg)
            : this(DateTime.Now, level, callFrame, msg)
        {

        }

        /// <summary>
        /// 포맷에 맞쳐서 로그 메시지 출력
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string _format = LogFormat;

            string logMsg = string.Format(_format,
                            WriteTime,
                            Enum.GetName(typeof(LogLevel), Level),
                            string.IsNullOrEmpty(CallFrame) ? string.Empty : "[" + CallFrame + "]",
                            LogMessage);

            return logMsg;
        }
    }
}
