/*
 * Appends each queued message as one formatted line to the current log file, and reports its own
 * failures to the error file through LogErrWrite.
 */
using System;
using System.IO;
using Cafe.Lib.Logger.Info;

namespace Cafe.Lib.Logger
{
    /// <summary>
    /// 일반 로그 파일 기록
    /// </summary>
    internal class NomalLogWriter : AbLogWriter
    {
        /// <summary>
        /// 로그 파일 스트림
        /// </summary>
        private StreamWriter _streamWriter;

        public NomalLogWriter(LogSettingInfo settingInfo)
            : base(settingInfo)
        {
            this._settingInfo = settingInfo;
        }

        /// <summary>
        /// 로그 메시지를 파일에 기록
        /// </summary>
        /// <param name="log"></param>
        protected override void Write(LogMsg log)
        {
            // A queue item that is not a LogMsg arrives here as null from the base loop's cast.
            if (log == null)
            {
                LogErrWrite("Write Message Empty!");
                return;
            }

            if (this._settingInfo == null)
            {
                LogErrWrite("Log Setting Info Empty");
                return;
            }

            try
            {
                // The path is resolved for every message, so a change of day moves output to the
                // new dated file.
                string fullPath = GetLogFullName();
                // Each message opens the file in append mode, writes one line and closes it, so no
                // handle stays open between messages. The first message takes this branch, and
                // later ones lock on the writer left from the previous message.
                if (this._streamWriter == null)
                {
                    this._streamWriter = new StreamWriter(fullPath, true);
                    this._streamWriter.WriteLine(log.ToString());
                    this._streamWriter.Close();
                }
                else
                {
                    lock (this._streamWriter)
                    {
                        this._streamWriter = new StreamWriter(fullPath, true);

                        this._streamWriter.WriteLine(log.ToString());

                        this._streamWriter.Close();
                    }
                }
            }
            catch (Exception e)
            {
                LogErrWrite("[LogWriter.Write]  " + e);
            }
        }
    }
}
