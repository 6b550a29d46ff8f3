/*
 * Filters log messages and queues them for a writer, and deletes expired log files. Each level
 * method and format overload ends in Write(level, msg). That method drops the call when logging is
 * off or the level is outside the settings mask, builds a LogMsg, hands it to the writer's queue
 * and then raises LogWrited on the caller's thread. The constructor deletes old files at once, and
 * LogClear repeats that on a background thread.
 */
using System;
using System.Linq;
using Cafe.Lib.Logger.Info;
using Cafe.Lib.Logger.Enums;
using System.IO;
using System.Threading;

namespace Cafe.Lib.Logger
{
    /// <summary>
    /// 로거 추상 클래스
    /// </summary>
    internal abstract class AbLogger : ILogger
    {
        /// <summary>
        /// Raised after the message is queued, so a handler can run before the writer thread has
        /// put it in the file.
        /// </summary>
        public event Action<LogMsg> LogWrited;

        /// <summary>
        /// 로그라이팅
        /// </summary>
        protected AbLogWriter Writer;

        protected LogSettingInfo SettingInfo;
        private Thread _logClearTrd;

        #region from ILogger
        protected AbLogger(LogSettingInfo _settingInfo, AbLogWriter writer)
        {
            this.SettingInfo = _settingInfo;
            this.Writer = writer;
            LogEnable = true;
            RaiseLogEvent = true;
            // Runs synchronously and after Writer and LogEnable are set, because a failure here is
            // logged through ERROR and needs both.
            LogFileClear();
        }

        /// <summary>
        /// 로그 쓰기 허용 여부
        /// </summary>
        public bool LogEnable { get; set; }

        /// <summary>
        /// 로그쓰기 이벤트 허용 여부
        /// </summary>
        public bool RaiseLogEvent { get; set; }

        /// <summary>
        /// 로그 출력 레벨
        /// </summary>
        public LogLevel LogLevel
        {
            get
            {
                if (SettingInfo != null)
                {
                    return SettingInfo.WriteLevel;
                }

                return LogLevel.ALL;
            }
            set
            {
                if (SettingInfo != null)
                {
                    SettingInfo.WriteLevel = value;
                }
            }
        }
        #endregion


        public void DEBUG(string msg)
        {
            Write(LogLevel.DEBUG, msg);
        }

        public void DEBUG(string format, params object[] args)
        {
            this.DEBUG(string.Format(format, args));
        }

        public void INFO(string msg)
        {
            Write(LogLevel.INFO, msg);
        }

        public void INFO(string format, params object[] args)
        {
            this.INFO(string.Format(format, args));
        }

        public void WARN(string msg)
        {
            Write(LogLevel.WARN, msg);
        }

        public void WARN(string format, params object[] args)
        {
            this.WARN(string.Format(format, args));
        }

        public void ERROR(string msg)
        {
            Write(LogLevel.ERROR, msg);
        }

        public void ERROR(string format, params object[] args)
        {
            this.ERROR(string.Format(format, args));
        }

        /// <summary>
        /// Takes string arguments only, unlike the level methods, which take objects.
        /// </summary>
        public void Write(LogLevel level, string format, params string[] args)
        {
            this.Write(level, string.Format(format, args));
        }

        /// <summary>
        /// 로그 라이트
        /// </summary>
        /// <param name="level">로그레벨</param>
        /// <param name="msg">로그 메시지문자열</param>
        public virtual void Write(LogLevel level, string msg)
        {
            if (!LogEnable)
                return;

            string callFrame = string.Empty;
            // The level must lie wholly inside the mask: with the default INFO|WARN|ERROR (0x0E),
            // DEBUG gives 0x0E & 0x01 = 0, not 0x01, and is dropped, while WARN gives 0x04 and
            // passes.
            if ((this.SettingInfo.WriteLevel & level) != level)
                return;

            // callFrame stays empty, so LogMsg.ToString leaves out the bracketed frame part.
            LogMsg log = new LogMsg(level, callFrame, msg);
            Writer.Enqueue(log);

            if (RaiseLogEvent && this.LogWrited != null)
            {
                this.LogWrited(log);
            }
        }

        protected virtual void LogFileClear()
        {
            try
            {
                DirectoryInfo logFolder = new DirectoryInfo(SettingInfo.LogPath);
                if (logFolder.Exists)
                {
                    FileInfo[] fileList = logFolder.GetFiles();
                    foreach (FileInfo fileInfo in fileList)
                    {
                        if (fileInfo.Extension == ".log")
                        {
                            // The sign of RetentionPeriod is ignored, so 7 or -7 both delete .log
                            // files last written more than seven days ago. Only files directly in
                            // LogPath are checked, and .err files are kept.
                            if (fileInfo.LastWriteTime < DateTime.Now.AddDays(Math.Abs(SettingInfo.RetentionPeriod) * -1))
                            {
                                fileInfo.Delete();
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                this.ERROR("LogUtil.LogFileClear Fail Exception: {0}", err);
            }
        }

        public virtual void LogClear()
        {
            // A second call while a clearing thread is still alive is ignored rather than starting
            // another.
            if (_logClearTrd == null || !_logClearTrd.IsAlive)
            {
                _logClearTrd = new Thread(this.LogFileClear);
                _logClearTrd.Start();
            }
        }
    }
}
