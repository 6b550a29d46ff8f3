using System;
using Cafe.Lib.Logger.Info;

namespace Cafe.Lib.Logger
{
    /// <summary>
    /// 로거 인터페이스
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// 로그 남길시 발생 이벤트
        /// </summary>
        event Action<LogMsg> LogWrited;

        /// <summary>
        /// 로그 쓰기 활성화 여부
        /// </summary>
        Boolean LogEnable { get; set; }

        /// <summary>
        /// 로그기록시 이벤트 활성화 여부
        /// </summary>
        Boolean RaiseLogEvent { get; set; }

        /// <summary>
        /// 로그 출력 레벨
        /// </summary>
        Enums.LogLevel LogLevel { get; set; }

        /// <summary>
        /// 디버그 로그 기록
        /// </summary>
        /// <param name="msg">로그메시지</param>
        void DEBUG(string msg);

        /// <summary>
        /// 디버그 로그 기록
        /// </summary>
        /// <param name="format">문자열 Format</param>
        /// <param name="args">문자열 Format 파라미터</param>
        void DEBUG(string format, params object[] args);

        /// <summary>
        /// 일반 로그 기록
        /// </summary>
        /// <param name="msg">로그메시지</param>
        void INFO(string msg);

        /// <summary>
        /// 일반 로그 기록
        /// </summary>
        /// <param name="format">문자열 Format</param>
        /// <param name="args">문자열 Format 파라미터</param>
        void INFO(string format, params object[] args);

        /// <summary>
        /// 경고 로그 기록
        /// </summary>
        /// <param name="msg">로그메시지</param>
        void WARN(string msg);

        /// <summary>
        /// 경고 로그 기록
        /// </summary>
        /// <param name="format">문자열 Format</param>
        /// <param name="args">문자열 Format 파라미터</param>
        void WARN(string format, params object[] args);

        /// <summary>
        /// 오류 로그 기록
        /// </summary>
        /// <param name="msg">로그메시지</param>
        void ERROR(string msg);

        /// <summary>
        /// 오류 로그 기록
        /// </summary>
        /// <param name="format">문자열 Format</param>
        /// <param name="args">문자열 Format 파라미터</param>
        void ERROR(string format, params object[] args);

        /// <summary>
        /// 지정된 로그레벨로 로그기록
        /// </summary>
        /// <param name="level">로그레벨(LogLevel.[DEBUG,INFO,WARN,ERROR])</param>
        /// <param name="msg">로그내용</param>
        void Write(Enums.LogLevel level, string msg);

        /// <summary>
        /// 지정된 로그레벨로 로그기록
        /// </summary>
        /// <param name="level">로그레벨</param>
        /// <param name="format">Format 문자열</param>
        /// <param name="args">Format 파라이터 리스트</param>
        void Write(Enums.LogLevel level, string format, params string[] args);

        /// <summary>
        /// 로그파일 클리어
        /// </summary>
        void LogClear();
    }
}
