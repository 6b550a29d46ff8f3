/*
 * Follows one existing text file and raises an event for each line appended to it. Start opens the
 * file for shared reading from either the beginning or the current end. It then attaches a
 * FileSystemWatcher whose Changed events rerun the same read. ReadLogFile keeps the byte offset in
 * _readPosition between runs and holds _locker, so overlapping change events read one at a time.
 * Each line goes through LogMessage.Parse with the current separator and data and remark flags,
 * and open or read failures are reported through ReadException rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace Dorverix.CafeMessenger.Log
{
    public sealed class LogReader : IDisposable
    {
        private const string DateFormat = "yyyMMdd";

        public event EventHandler<ReadLogMessageEventArgs> ReadLogMessage;

        public event EventHandler<ReadLogMessageEventArgs> ReadException;

        public byte LogLevel { get { return _logLevel; } set { _logLevel = value; } }

        public WriteType WriteType { get { return _writeType; } set { _writeType = value; } }

        public string Path 
        { 
            get 
            { 
                if(_target != null) return _target.FullName; 
                return "";
            } 
        }

        public string LogName
        {
            get
            {
                if (_target != null) return _target.Name;
                return "";
            }
        }

        /// <summary>
        /// 로그 읽기 대기 상태
        /// </summary>
        public bool ReadPause 
        { 
            get 
            { 
                return _readPause; 
            } 
            set 
            {
                _readPause = value;

                if(!_readPause)
                    _readEwh.Set();
            } 
        }

        /// <summary>
        /// 로그 읽기 단위
        /// </summary>
        public int ReadBufferSize 
        { 
            get 
            { 
                return _readBufferSize; 
            } 
            set 
            { 
                _readBufferSize = value; 
            } 
        }

        /// <summary>
        /// 로그 필드 구분 문자
        /// </summary>
        public string Separator 
        { 
            get 
            {
                // A null or empty separator falls back to " | ", so assigning "" restores the
                // default.
                if (!string.IsNullOrEmpty(_separator))
                    return _separator; 
                return " | ";
            }
            set 
            { 
                _separator = value; 
            } 
        }

        /// <summary>
        /// 로그 Data부분 Parsing 여부
        /// </summary>
        public bool IsWriteData
        { 
            get 
            { 
                return _isWriteData; 
            } 
            set 
            { 
                _isWriteData = value; 
            } 
        }

        /// <summary>
        /// 로그 remark 부분 parsing 여부
        /// </summary>
        public bool IsWriteRemarks
        { 
            get 
            { 
                return _isWriteRemarks; 
            } 
            set 
            { 
                _isWriteRemarks = value; 
            } 
        }

        /// <summary>
        /// 로그 Encoding 값
        /// </summary>
        public Encoding Encode 
        { 
            get 
            { 
                return _encode; 
            } 
            set 
            { 
                _encode = value; 
            } 
        }
        
        private string _date = DateTime.Now.ToString(DateFormat);
        /// <summary>
        /// Serializes ReadLogFile, which runs from Start and from watcher callbacks on other
        /// threads.
        /// </summary>
        private object _locker = new object();

        private FileInfo _target;
        private byte _logLevel;
        private WriteType _writeType;
        private LogCategory _logCategory;
        /// <summary>
        /// Byte offset where the next read begins; Start sets it to the file length when asked to
        /// skip existing content.
        /// </summary>
        private long _readPosition;
        private string _postfix;
        private Queue<LogMessage> _queue;
        private bool _isStop;

        private int _readBufferSize = 1024 * 10;
        private int _fileId;
        private FileStream _fs;
        private StreamReader _sr;

        private string _separator;
        private bool _isWriteData;
        private bool _isWriteRemarks;
        private bool _readPause;
        private Encoding _encode = Encoding.UTF8;

        /// <summary>
        /// Auto-reset: each Set releases at most one waiting thread and then returns to unsignaled;
        /// only clearing ReadPause sets it.
        /// </summary>
        private EventWaitHandle _readEwh = new EventWaitHandle(false, EventResetMode.AutoReset);


        // 읽기 대상이 파일일 때
        public LogReader(FileInfo target)
        {
            // A missing file is rejected up front, so the reader never creates the log file.
            if (!target.Exists)
                throw new ArgumentException("Log file not exists!! -- " + target.FullName);

            _target = target;

            _queue = new Queue<LogMessage>(100);
        }

        public LogReader(string fileName)
            : this(new FileInfo(fileName))
        {
        }

        /// <summary>
        /// 읽기 시작
        /// </summary>
        /// <param name="readToEnd"></param>
        public void Start(bool readToEnd)
        {
            // With readToEnd true, only lines written after this call are reported; with false,
            // the whole file is read first. The initial read runs before the watcher is attached.
            try
            {
                // OpenFileStream has already reported its own failure and returns false, so no
                // read or watch follows.
                if (OpenFileStream(readToEnd))
                {
                    ReadLogFile();
                    StartLogFileWatcher();
                }
            }
            catch (Exception ex)
            {
            }
        }

        private FileSystemWatcher _logFileWatcher;

        private void StartLogFileWatcher()
        {
            if (_target != null)
            {
                // Watches only this file name in its own directory, so changes to other files
                // there are ignored.
                _logFileWatcher = new FileSystemWatcher(_target.DirectoryName, _target.Name);
                // Only Changed is handled; renaming or deleting the file raises nothing here.
                _logFileWatcher.Changed += new FileSystemEventHandler(_logFileWatcher_Changed);
                _logFileWatcher.EnableRaisingEvents = true;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread chosen by FileSystemWatcher; one write can raise several
        /// Changed events, and each reruns the locked read.
        /// </summary>
        void _logFileWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            ReadLogFile();   
        }

        private void ReadLogFile()
        {
            string error;
            try
            {
                lock (_locker)
                {
                    // A file shorter than the saved offset is reported through ReadException, but
                    // the offset is kept and the seek below still uses it.
                    if (_sr.BaseStream.Length < _readPosition)
                    {
                        error = string.Format("Over file size !! [file size {0} : current read size {1}]",
                                        _fs.Length, _readPosition);
                        OnReadException(new FileLoadException(error, _target.FullName));
                    }

                    _sr.BaseStream.Position = _readPosition;
                    _sr.BaseStream.Seek(_readPosition, SeekOrigin.Begin);

                    while (!_sr.EndOfStream)
                    {
                        string msg = _sr.ReadLine();
                        // Lines for which Parse returns null are skipped without an event.
                        LogMessage logMsg = LogMessage.Parse(msg, Separator, _isWriteData, _isWriteRemarks);
                        if (logMsg != null)
                            OnReadLogMessage(logMsg);
                        // Saves the underlying stream's position after each line so the next call
                        // seeks from there.
                        _readPosition = _sr.BaseStream.Position;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including an exception thrown by a ReadLogMessage handler, is
                // wrapped with the original as inner exception and reported; the streams stay open
                // for the next change event.
                error = string.Format("ReadLogFile Exception!!");
                OnReadException(new FileLoadException(error, ex));
            }
        }

        /// <summary>
        /// 로그파일 Open
        /// </summary>
        /// <param name="readToEnd"></param>
        /// <returns></returns>
        private bool OpenFileStream(bool readToEnd)
        {
            try
            {
                // FileShare.ReadWrite lets another process keep the file open for writing while
                // this reader follows it.
                _fs = _target.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                if (_fs != null)
                {
                    // Starting at the current length makes the first read find nothing, so only
                    // appended lines are reported.
                    if (readToEnd)
                        _readPosition = _fs.Length;

                    // Decodes as UTF-8 with byte-order-mark detection turned off.
                    _sr = new StreamReader(_fs, Encoding.UTF8, false);
                }
                else
                {
                    throw new FileLoadException("File Stream을 얻지 못했습니다.", _target.FullName);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Releases whatever was opened before the failure and then reports it; Start sees
                // false and skips reading and watching.
                DisposeFileStream();
                this.OnReadException(ex);

                return false;
            }
        }

        private void DisposeFileStream()
        {
            // Nulling each field makes repeated calls harmless; closing the reader also closes the
            // stream it wraps.
            if (_sr != null)
            {
                _sr.Close();
                _sr = null;
            }

            if (_fs != null)
            {
                _fs.Close();
                _fs = null;
            }
        }

        /// <summary>
        /// LogReader 해제
        /// </summary>
        public void Dispose()
        {
            // Stops the watcher, then closes the reader, stream and wait handle.
            if (_logFileWatcher != null)
            {
                // Stopping events before disposal keeps the watcher from raising further Changed
                // callbacks.
                _logFileWatcher.EnableRaisingEvents = false;
                _logFileWatcher.Dispose();
                _logFileWatcher = null;
            }

            DisposeFileStream();
            _readEwh.Close();
        }


        /// <summary>
        /// LogMessage 읽기 이벤트 호출
        /// </summary>
        /// <param name="logMsg"></param>
        private void OnReadLogMessage(LogMessage logMsg)
        {
            // Handlers run synchronously on the reading thread while _locker is held, so a slow
            // handler delays later lines and blocks other reads.
            if (ReadLogMessage != null)
            {
                EventArgs e = new ReadLogMessageEventArgs(_logCategory, _target.FullName, logMsg);
                ReadLogMessage(this, (ReadLogMessageEventArgs)e);
            }
        }

        /// <summary>
        /// 예외 Event 호출
        /// </summary>
        /// <param name="ex"></param>
        private void OnReadException(Exception ex)
        {
            // Called from ReadLogFile's size check under the lock, and from its catch block and
            // OpenFileStream without the lock.
            if (ReadException != null)
            {
                EventArgs e = new ReadLogMessageEventArgs(_logCategory, _target.FullName, ex);
                ReadException(this, (ReadLogMessageEventArgs)e);
            }
        }
    }
}
