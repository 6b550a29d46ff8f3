/*
 * Static logger that stamps each message with the time and level, prints it to the console,
 * appends it to a file in a Log folder and can raise LogWrited. Info, Warning, Error and AlertLog
 * all funnel into LogWrite, which formats the line and passes it to Write. Write fills in the
 * folder and file name on first use, moves to the next sequence number once the file passes
 * LogMaxSize, and opens, appends and closes the file for each message under _logLock.
 * GetLogFullName builds file names and prunes older same-day files, and LogClearStart removes
 * stale .log files on a separate thread.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace CafeRemote.Core.Log
{
    /// <summary>
    /// Log파일정리file생성개수세기
    /// </summary>
    public class LogUtil
    {
        /// <summary>
        /// Log 파일순번
        /// </summary>
        private static int LogFileSeq = 0;
        /// <summary>
        /// {0} takes the current date as yyyyMMdd and {1} the sequence number, so sequence 3 yields
        /// REMOTE_yyyyMMdd_3.log; with "*" the same format becomes the search pattern in
        /// GetLogFullName.
        /// </summary>
        private const string LogFileFmt = "REMOTE_{0:yyyyMMdd}_{1}.log"; //LogFile이름형식지정(날짜+index) LogFileSeq
        /// <summary>
        /// In bytes; Write rolls over only when the existing file is strictly larger, so a file can
        /// grow past this by the message that crosses it.
        /// </summary>
        private const int LogMaxSize = 20000000;                       //20MB 20000000
        private static int MaxLogFileCnt = 9;                           //Log file 개수(20MB*9개=180MB)
        /// <summary>
        /// Used by LogFileClear, where Math.Abs makes a negative value count back the same number
        /// of days.
        /// </summary>
        private static int LogDelPeriodDay = 7;                         //Log file 지우는 기준 날짜

        //property
        /// <summary>
        /// Log(File/Console)을 기록여부설정
        /// </summary>
        public static bool LogEnable = true;
        public static bool IsAllLog { get; set; }
        public static string StartupPath { get; set; }

        /// <summary>
        /// 실행directory폴더에서log폴더에있는경로를Full경로로바꿈
        /// </summary>
        public static string LogDirFullPath
        {
            get
            {
                if (string.IsNullOrEmpty(StartupPath))
                    return "";

                return StartupPath + @"\Log\"; //실행폴더아래Log폴더
            }
        }

        /// <summary>
        /// LogFile(Log\REMOTE_yyyyMMdd_0.log) 전체경로를반환
        /// </summary>
        public static string LogFileFullName
        {
            get;
            private set;
        }

        /// <summary>
        /// 외부메시지이벤트
        /// </summary>
        public class LogEventArgs : EventArgs
        {
            public LogEventArgs(string msg)
            {
                LogMessage = msg;
            }

            public string LogMessage
            {
                get;
                private set;
            }
        }
        /// <summary>
        /// log 메시지를화면에표시할이벤트인스턴스
        /// LogEvent호출종류(구분)인instance 생성
        /// </summary>
        public static event EventHandler<LogEventArgs> LogWrited; //LogEventHandler
        public static bool RaiseLogEvent = false;

        /// <summary>
        /// 로그종류
        /// </summary>
        private enum LogType
        {
            INFO = 0,
            WARN = 1,
            ERROR = 2,
            ALERT = 3
        }

        /// <summary>
        /// Thread안정성을위한메시지(log) 기록 =>Info, Error, Warning
        /// </summary>
        /// <param name="msg"></param>
        public static void Info(string msg)
        {
            LogWrite(LogType.INFO, msg);
        }
        //format에메시지(log)를기록
        public static void Info(string format, params object[] args)
        {
            // string.Format throws FormatException when the format names more arguments than are
            // given, before anything is logged.
            Info(string.Format(format, args));
        }

        public static void Error(string msg)
        {
            LogWrite(LogType.ERROR, msg);
        }
        public static void Error(string format, params object[] args)
        {
            Error(string.Format(format, args));
        }

        public static void Warning(string msg)
        {
            LogWrite(LogType.WARN, msg);
        }
        public static void Warning(string format, params object[] args)
        {
            Warning(string.Format(format, args));
        }

        public static void AlertLog(string msg)
        {
            LogWrite(LogType.ALERT, msg, true);
        }

        //file을기록하고입·출력기
        private static volatile StreamWriter _streamWriter = null;
        private static readonly object _logLock = new object();
        //syncronized가이미되어있기때문에조작에용이함. 폴더와변수명을별로로추가할경우 sycronized(this)를사용 (_streamWriter)

        private static void Write(string msg) //file 생성, file write
        {//msg: 로그메시지
            if (string.IsNullOrEmpty(StartupPath)) //실행StartupPath가null 또는빈문자열
            {
                // When no folder was set, the log goes into a Log subfolder of the WinForms
                // executable's folder.
                StartupPath = Application.StartupPath; //기록할폴더경로가null값일경우실행파일경로에log폴더를생성하고file을저장
            }

            if (string.IsNullOrEmpty(LogFileFullName)) //LogFileFullName가null일경우
            {
                //log 폴더아래file경로생성
                LogFileFullName = GetLogFullName(LogFileSeq); //경로생성('Log\REMOTE_yyyyMMdd_X.log') LogFileFullName property에할당, 
            }

            // The lock covers the whole try block, so one thread at a time creates the folder,
            // rolls over and appends; any exception inside is swallowed and that message is
            // dropped silently.
            lock (_logLock)
            try //file 정리, 경로생성을하지못할경우에외부(log폴더)경로를확인하고 생성한다.
            {
                //현재LogFile을정리
                FileInfo logFile = new FileInfo(LogFileFullName);

                //폴더가없을경우
                if (!logFile.Directory.Exists)
                    logFile.Directory.Create();// 폴더를생성

                //외부경로에파일이미있고 파일크기가LogMaxSize 이상일경우(현 파일의크기가20MB이상일경우)
                if (logFile.Exists && logFile.Length > LogMaxSize)
                    LogFileFullName = GetLogFullName(++LogFileSeq);// 파일크기가큰경우다음순번으로갱신

                //log파일이름경로가만드러지지않으면리턴(=경로생성이불가능)
                if (string.IsNullOrEmpty(LogFileFullName)) return;

                //_streamWriter에msg을 LogFileFullName경로에다가씀

                if (_streamWriter != null)
                {
                    // Monitor locks are reentrant, so taking _logLock again on the thread that
                    // already holds it does not block.
                    lock (_logLock)
                    // 임계볍위설정. 임계영역(로직)의모든코드는하나의스레드만수행. 한스레드가먼저 점군하면 Lock을 얻어수행. 다른스레드는 Lock을얻을떄까지대기.
                    {
                        // Opens in append mode and closes after one line, so the line is flushed
                        // and no handle stays open between messages.
                        _streamWriter = new StreamWriter(LogFileFullName, true);
                        _streamWriter.WriteLine(msg);
                        _streamWriter.Close();
                    }
                }
                else
                {
                    _streamWriter = new StreamWriter(LogFileFullName, true);
                    _streamWriter.WriteLine(msg);
                    _streamWriter.Close();
                }
            }
            catch (Exception) { }
        }

        #region LogWrite
        private static void LogWrite(LogType type, string msg, bool showMsgBox = false)
        {   //메시지/로그(종류, 로그메시지, 변수 showMsg=false 메시지(log)는 박스에 안보임
            // With LogEnable false the message reaches neither the console, the file nor the
            // event.
            if (!LogEnable) return; //LogEnable true일경우

            //Console에 log 메시지 출력
            msg = string.Format("{0} ##[{1}] {2}",
                DateTime.Now.ToString("HH:mm:ss.fff"), //fff는 밀리초 표시
                GetLogTypeName(type),
                msg);

            // Each line reads like 14:05:09.123 ##[WARN] text, with the time to the millisecond
            // and no date; the same text goes to the console, the file and the event.
            System.Console.WriteLine(msg);

            Write(msg);//file 저장

            if (RaiseLogEvent && LogWrited != null)
            {
                // The sender is null because the event is static.
                LogWrited(null, new LogEventArgs(msg));
            }
        }//LogWrite


        //LogFile의 새로운 [경로]이름생성 => LogFileFullName 변수 의out
        //실행폴더아래로그폴더에log 파일에 yyyyMMdd_X 숫자가 add 되는 위치
        private static string GetLogFullName(int logSeq) //로그파일의실행폴더아래log 폴더에생성
        {//순번생성
            // The sequence in the name comes from the LogFileSeq field, which Write sets or
            // increments before calling.
            string logPath = LogDirFullPath + string.Format(LogFileFmt, DateTime.Now, LogFileSeq); //log파일경로+이름yyyyMMdd_x.log
            if (LogFileSeq > 0 && !string.IsNullOrEmpty(LogFileFullName))
            {
                int beginIndex = logPath.LastIndexOf("DLOG_") + 1;   //log파일이름에서 어디서부터 날짜인지 찾음
                int endIndex = logPath.LastIndexOf("_");      //경로에서 log파일이름의_ 위치 찾음
                String d1 = logPath.Substring(beginIndex, endIndex - beginIndex);
                if (!LogFileFullName.Contains(d1))
                {
                    LogFileSeq = 0;
                    logPath = LogDirFullPath + string.Format(LogFileFmt, DateTime.Now, LogFileSeq);
                }
            }

            // For example, LogFileSeq 12 gives 3, and today's files numbered 0, 1 and 2 are
            // deleted; at 9 or below nothing is removed.
            int searchSeq = LogFileSeq - MaxLogFileCnt; //정리하는 file의 수
            if (searchSeq > 0)
            {
                DirectoryInfo logDirInfo = new DirectoryInfo(LogDirFullPath);           //log file정리를 위해 사용하는 폴더info를 생성
                // Only files named with today's date match the pattern, so earlier days are left
                // to LogFileClear.
                FileInfo[] arrFileInfo = logDirInfo.GetFiles
                    (string.Format(LogFileFmt, DateTime.Now, "*"));               //log폴더에 있는 logfile 정리
                foreach (FileInfo logFileInfo in arrFileInfo)
                {
                    string logFileName = logFileInfo.Name; //log파일 _ 찾기
                    string fileSeq = logFileName.Substring(logFileName.LastIndexOf('_') + 1)
                        .Replace(".log", "");
                    // A suffix that is not a whole number makes Int32.Parse throw, which ends the
                    // loop and leaves the method with that exception.
                    int seq = Int32.Parse(fileSeq);

                    if (seq < searchSeq)
                    {
                        logFileInfo.Delete();
                    }
                }
            }//end if(searchSeq(log파일정리갯수) > 0)

            return logPath; // string으로
        }//end method(int logSeq)


        /// <summary>
        /// Log 파일을 지운다.
        /// </summary>
        private static void LogFileClear()
        {
            try
            {
                DirectoryInfo logDirInfo = new DirectoryInfo(LogDirFullPath);
                // Only files directly in the Log folder, with a .log extension and a last write
                // older than LogDelPeriodDay days, are deleted; subfolders are not searched.
                if (logDirInfo.Exists) //EXIST file 존재
                {
                    foreach (FileInfo fileInfo in logDirInfo.GetFiles())
                    {
                        if (fileInfo.Extension == ".log")
                        {
                            if (fileInfo.LastWriteTime < DateTime.Now.AddDays(Math.Abs(LogDelPeriodDay) * -1))
                            {
                                fileInfo.Delete();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures go to the console only and end the sweep.
                Console.WriteLine("LogUtil.LogFileClear Fail Exception: {0}", ex); // Console에LOG메시지
            }
        }

        /// <summary>
        /// Trd로 LOGCLEAR시작
        /// </summary>
        public static void LogClearStart()
        {
            // The sweep runs on its own thread so the caller is not held up; the thread is not
            // marked as background, so the process waits for it before exiting.
            Thread clk = new Thread(LogFileClear);
            clk.Start();

        }

        private static bool IsFirstLog = true;
        #endregion

        /// <summary>
        /// 로그타입을 문자열로 반환한다.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private static string GetLogTypeName(LogType type)
        {
            // A value outside the four enum members shows as UNKNOWN.
            string logName = "UNKNOWN";

            switch (type)
            {
                case LogType.INFO:
                    logName = "INFO";
                    break;
                case LogType.WARN:
                    logName = "WARN";
                    break;
                case LogType.ERROR:
                    logName = "ERROR";
                    break;
                case LogType.ALERT:
                    logName = "ALERT";
                    break;
            }

            return logName;
        }

        /// <summary>
        /// 객체배열을 로그에 표시하기 위해 문자열로 변환한다.
        /// </summary>
        /// <param name="arr">object[]</param>
        /// <returns></returns>
        public static string GetString(object[] arr)
        {
            if (arr == null)
            {
                // A null array gives the literal text null rather than an empty string.
                return "null";
            }

            string ret = string.Empty;

            // Elements are joined with single spaces, and a null adds only its space, so {1, "a",
            // null} gives "1 a "; while the result is still empty the next element gets no leading
            // space, so {"", "x"} gives "x".
            foreach (object value in arr)
                ret += string.IsNullOrEmpty(ret) ? value : " " + value;

            return ret;
        }

    }
}
