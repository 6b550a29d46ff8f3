using System;
using System.Collections.Generic;
using Cafe.Lib.Logger.Info;
using System.Collections;
using System.Threading;
using System.IO;
using Cafe.Lib.Logger.Enums;

namespace Cafe.Lib.Logger
{
    /// <summary>
    /// Owns the message queue and one background thread that drains it; subclasses only decide how
    /// a single message is written.
    /// </summary>
    internal abstract class AbLogWriter
    {
        protected LogSettingInfo _settingInfo;

        /// <summary>
        /// 파일 쓰레드
        /// </summary>
        protected Thread _writeTrd;

        /// <summary>
        /// 현재 파일명에 붙는 숫자 
        /// </summary>
        protected int LogFileSeq = -1;

        /// <summary>
        /// Only ever assigned a freshly opened writer that is closed again before the method
        /// returns.
        /// </summary>
        private StreamWriter logErrStream;
        /// <summary>
        /// 쓰레드 동기화를 위한 lock 용 객체
        /// </summary>
        protected object writeTrdLocker = new object();

        /// <summary>
        /// 로그 메시지 버퍼큐
        /// </summary>
        private volatile Queue _msgQueue = Queue.Synchronized(new Queue(100));

        /// <summary>
        /// 로그가 쓰여지고 잇는 상태
        /// </summary>
        protected bool IsRunning = false;

        protected AbLogWriter(LogSettingInfo settingInfo)
        {
            this._settingInfo = settingInfo;
        }

        /// <summary>
        /// 로그메시지 입력
        /// </summary>
        /// <param name="msg">로그메시지</param>
        internal virtual void Enqueue(LogMsg msg)
        {
            // 메시지 큐에 쌓는다.
            _msgQueue.Enqueue(msg);

            // 쓰기 쓰레드 상태확인 후 작동
            lock (this.writeTrdLocker)
            {
                // A thread that emptied the queue has ended or cleared IsRunning, so a new thread
                // is started for the next message.
                if (!IsRunning || this._writeTrd == null || !this._writeTrd.IsAlive)
                {
                    // 기존 쓰레드가 잇으면 자원해제
                    if (this._writeTrd != null)
                    {
                        // Abort throws on some runtimes; the empty catch lets a fresh thread be
                        // started regardless.
                        try
                        {
                            this._writeTrd.Abort();
                            this._writeTrd = null;
                        }
                        catch { }
                    }

                    // The thread is a foreground thread, so the process stays alive until the
                    // queue is drained.
                    this._writeTrd = new Thread(this.WriteProc);
                    // Set before the start, so the next message does not find the new thread
                    // "not running" and abort it while it starts (under Mono that abort ends the process).
                    IsRunning = true;
                    this._writeTrd.Start();
                }
            }
        }

        /// <summary>
        /// 파일 쓰기 쓰레드 프로세스
        /// </summary>
        private void WriteProc()
        {
            IsRunning = true;

            LogMsg msg = null;
            // Runs only while messages remain; the thread ends once the queue is empty and Enqueue
            // starts a new one.
            while (this._msgQueue.Count > 0)
            {
                try
                {
                    msg = this._msgQueue.Dequeue() as LogMsg;

                    // The entry goes to the file first and the console second; if Write throws,
                    // the console line is skipped.
                    this.Write(msg);
                    Console.WriteLine(msg.ToString());
                }
                catch (Exception e)
                {
                    // Failures are reported to the error file and the loop continues with the next
                    // message, so one bad entry does not stop the rest.
                    LogErrWrite(string.Format("[LogWriter.Write]  {0} \r\n {1}", e.Message, msg));
                }
            }

            IsRunning = false;
        }

        /// <summary>
        /// Appends one line to a monthly error file beside the logs, e.g.
        /// RootPath\FolderName\2405.err for May 2024; the file is opened and closed for every line.
        /// </summary>
        protected void LogErrWrite(string msg)
        {
            try
            {

                msg = string.Format("[{0}]::{1}", DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fff"), msg);
                string fullPath = string.Format("{0}\\{1}\\{2}.err", _settingInfo.RootPath, this._settingInfo.FolderName, DateTime.Now.ToString("yyMM"));
                if (logErrStream == null)
                {
                    logErrStream = new StreamWriter(fullPath, true);
                    logErrStream.WriteLine(msg);
                    logErrStream.Close();
                }
                else
                {
                    lock (logErrStream)
                    {
                        this.logErrStream = new StreamWriter(fullPath, true);

                        this.logErrStream.WriteLine(msg);

                        this.logErrStream.Close();
                    }
                }
            }
            catch (Exception e)
            {
                // The error log itself failed, so the console is the last place left to report it.
                Console.WriteLine("################# {0} \r\n {1}", e.Message, msg);

            }     
        }

        /// <summary>
        /// 실제 파일(스트림)에 쓰여지는 부분
        /// </summary>
        /// <param name="msg"></param>
        protected abstract void Write(LogMsg msg);

        /// <summary>
        /// 현재 사용할 로그 파일 경로
        /// </summary>
        /// <returns></returns>
        protected string GetLogFullName()
        {
            string fileName = string.Empty;
            DateTime writeTime = DateTime.Now;

            // A negative sequence means the base name with no suffix, e.g. App_20240517.log;
            // otherwise App_20240517_3.log.
            if (LogFileSeq < 0)
            {
                fileName = string.Format("{0}_{1:yyyyMMdd}.log", _settingInfo.LogName, writeTime);
            }
            else
            {
                fileName = string.Format("{0}_{1:yyyyMMdd}_{2}.log", _settingInfo.LogName, writeTime, LogFileSeq);
            }

            // LogPath already ends with a backslash, so the file name is appended directly.
            FileInfo logFI = new FileInfo(string.Format("{0}{1}", _settingInfo.LogPath, fileName));
            // Because of the 0 > MaxSize test, this rollover loop only runs when MaxSize is
            // negative.
            while (logFI.Exists && 0 > _settingInfo.MaxSize
                    && logFI.Length > _settingInfo.MaxSize)
            {
                // The sequence wraps from MaxFile - 1 back to -1, so files are reused in a cycle
                // of MaxFile + 1 names.
                LogFileSeq++;
                if (LogFileSeq >= _settingInfo.MaxFile)   // 파일개수를 맞추기 위함.
                    LogFileSeq = -1;

                if (LogFileSeq < 0)
                {
                    fileName = string.Format("{0}_{1:yyyyMMdd}.log", _settingInfo.LogName, writeTime);
                }
                else
                {
                    fileName = string.Format("{0}_{1:yyyyMMdd}_{2}.log", _settingInfo.LogName, writeTime, LogFileSeq);
                }

                logFI = new FileInfo(string.Format("{0}{1}", _settingInfo.LogPath, fileName));
            }

            // 날짜 경로가 없으면 만든다.
            if (!logFI.Directory.Exists)
            {
                // Creates any missing folders on the path before the first write of the day.
                logFI.Directory.Create();
            }

            return logFI.FullName;
        }
    }
}
