/*
 * Keeps the state of one file transfer and reports its lifecycle through events. The constructor
 * gives each transfer a time-based UniqueId and a FileID built from it. Start stamps the time that
 * every progress report and TotalElapsedTime measure from, so it has to run before
 * SetTransmitLength. A transfer ends through PerformOnTransmitCompleted, which sets IsCompleted,
 * or through SetTransmitFailure, which stamps the end time but leaves IsCompleted false. Every
 * event is raised synchronously on the thread that triggers it.
 */
using System;

using Dorverix.CafeMessenger.Log;

namespace Dorverix.CafeMessenger.Core.Net
{
    /// <summary>
    /// File 전송에 대한 상태정보를 담는다.
    /// </summary>
    public abstract class FileTransmitBase
    {
        public event EventHandler Started;
        public event EventHandler<FileTransmitCompletedEventArgs> TransmitCompleted;
        public event EventHandler<ProgressInfoEventArgs> Progressed;
        public event EventHandler<ErrorEventArgs> TransmitFailure;

        #region Fields
        private string _userId;

        /// <summary>File Destiation Type으로 전송 방향을 결정 한다.
        /// </summary>
        private FileDestType _destType;

        /// <summary>전송하는 File ID
        /// </summary>
        public string FileID { get; set; }

        /// <summary>시분초를 기반으로 한 Unique한 ID
        /// </summary>
        private long _uniqueId;

        /// <summary>전송하는 File 이름
        /// </summary>
        private string _fileName;

        /// <summary>전송하는 File이 위치한 Directory
        /// </summary>
        private string _localPath;

        /// <summary>전송하는 File이 위치한 Directory/저장할파일명
        /// </summary>
        private string _localFileName;

        /// <summary>전송 File이 위치할 위치한 Directory(Server)
        /// </summary>
        private string _remotePath;

        /// <summary>전송타입 (업로드 or 다운로드)
        /// </summary>
        private FileTransType _transType;

        private long _idx;

        /// <summary>File Size 
        /// </summary>
        private long _len;

        /// <summary>예상File Size 
        /// </summary>
        private long _expectedLen;

        /// <summary>전송된 File의 크기
        /// </summary>
        private long _transLen;

        /// <summary>File 전송시작 시간
        /// </summary>
        private DateTime _startTime;

        /// <summary>File 전송 종료
        /// </summary>
        private DateTime _endTime;

        /// <summary>File 전송 시작여부
        /// </summary>
        private bool _isStart;

        /// <summary>File 전송 완료
        /// </summary>
        private bool _isCompleted;

        /// <summary>File 덮어쓰기 (true : 덮어 쓰우기, false : 순서대로 접미사)
        /// </summary>
        private bool _isOverWrite;

        /// <summary>임의처리용
        /// </summary>
        private object _tag;
        #endregion

        #region Properties

        public string UserId
        {
            get
            {
                return _userId;
            }
            set
            {
                _userId = value;
            }
        }

        public FileDestType DestType
        {
            get
            {
                return _destType;
            }
            protected set
            {
                _destType = value;
            }
        }

        public long UniqueId
        {
            get
            {
                return _uniqueId;
            }
            set
            {
                _uniqueId = value;
            }
        }

        /// <summary>
        /// Null maps to an empty string here, as it does in LocalPath and RemotePath. LocalFileName
        /// has no such mapping.
        /// </summary>
        public string FileName
        {
            get
            {
                if (_fileName == null)
                    return string.Empty;
                return _fileName;
            }
            set
            {
                _fileName = value;
            }
        }
        public string LocalSavedName{ get; set;}

        public string LocalFileName
        {
            get
            {
                if (!string.IsNullOrEmpty(_localFileName))
                    return _localFileName;

                // Falls back to the raw file name field, which can be null, unlike the value from
                // the FileName getter.
                return _fileName;
            }
            set
            {
                _localFileName = value;
            }
        }

        public string LocalPath
        {
            get
            {
                if (_localPath == null)
                    return string.Empty;
                return _localPath;
            }
            set
            {
                _localPath = value;
            }
        }

        public string RemotePath
        {
            get
            {
                if (_remotePath == null)
                    return string.Empty;
                return _remotePath;
            }
            set
            {
                _remotePath = value;
            }
        }

        public FileTransType TransType
        {
            get
            {
                return _transType;
            }
            set
            {
                _transType = value;
            }
        }

        public long Length
        {
            get
            {
                return _len;
            }
            set
            {
                _len = value;
            }
        }

        public long Index
        {
            get
            {
                return _idx;
            }
            set
            {
                _idx = value;
            }
        }

        public long ExpectedLength
        {
            get
            {
                return _expectedLen;
            }
            set
            {
                _expectedLen = value;
            }
        }

        public long TransmitLength
        {
            get
            {
                return _transLen;
            }
            protected set
            {
                // Only a changed value raises Progressed, so reporting the same count twice
                // produces no second event. Each report uses Length as the total, not
                // ExpectedLength, so Percent stays 0 while Length is 0.
                if (_transLen != value)
                {
                    _transLen = value;

                    // ElapsedTime is measured from the stamp set by Start. Before Start runs, that
                    // stamp is DateTime's default, and the elapsed time is very large.
                    ProgressInfo info = new ProgressInfo()
                    {
                        TotalLength = this.Length,
                        TransmitLength = _transLen,
                        ElapsedTime = DateTime.Now.Subtract(_startTime)
                    };

                    OnProgressed(new ProgressInfoEventArgs(info));
                }
            }
        }

        public string FullName
        {
            // Joins the parts with a backslash. LocalPath "C:\Down" with no LocalFileName and
            // FileName "a.txt" gives "C:\Down\a.txt"; an empty LocalPath gives "\a.txt".
            get { return LocalPath + @"\" + LocalFileName; }
        }

        public DateTime StartTime
        {
            get
            {
                return _startTime;
            }
        }

        public DateTime EndTime
        {
            get
            {
                return _endTime;
            }
        }

        public TimeSpan TotalElapsedTime
        {
            get
            {
                // Reports zero until OnTransmitCompleted has run. A failed transfer has an end
                // stamp but still reports zero, because IsCompleted is not set.
                if (_isCompleted)
                {
                    return (_endTime.Subtract(_startTime));
                }
                return new TimeSpan();
            }
        }

        public bool IsStart
        {
            get
            {
                return _isStart;
            }
            protected set
            {
                _isStart = value;
            }
        }

        public bool IsCompleted
        {
            get
            {
                return _isCompleted;
            }
            protected set
            {
                _isCompleted = value;
            }
        }

        public bool IsOverWrite
        {
            get
            {
                return _isOverWrite;
            }
            set
            {
                _isOverWrite = value;
            }
        }

        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }
        #endregion

        public FileTransmitBase(FileDestType destType)
        {
            // FileID is the current date formatted yyyyMMdd followed by the UniqueId digits, both
            // taken when the object is built.
            UniqueId = TimeBaseGUID.NewGUID;
            FileID = String.Format("{0:yyyyMMdd}{1}", DateTime.Now, UniqueId);
            _destType = destType;
            
        }

        #region Methods: Public
        internal void Start()
        {
            _startTime = DateTime.Now;
            _isStart = true;
            OnStarted();
        }

        internal void SetTransmitLength(long len)
        {
            // Internal entry point to the protected setter, which decides whether Progressed
            // fires.
            TransmitLength = len;
        }

        internal void SetTransmitFailure(string message, LogCategory category, LogCode code)
        {
            LogUtil.DLog.ERROR("[FileTransmitBase.SetTiransmitFailure] File Transmit Fail!! : {0}", message);
            // Only the end time is stamped here. IsCompleted and IsStart keep their values, and
            // the caller's category and code pass straight into the error arguments.
            _endTime = DateTime.Now;            
            OnTransmitFailure(new ErrorEventArgs(category, code, message));
        }
        #endregion 

        #region Methods: Handle Event
        /// <summary>
        /// Called from the TransmitLength setter, so handlers run on whichever thread reports the
        /// byte count.
        /// </summary>
        protected void OnProgressed(ProgressInfoEventArgs e)
        {
            if (Progressed != null)
            {
                Progressed(this, e);        
            }
        }

        /// <summary>
        /// Virtual, so a subclass can add work around Started. An override that skips the base call
        /// suppresses the event.
        /// </summary>
        protected virtual void OnStarted()
        {
            if (Started != null)
            {
                Started(this, EventArgs.Empty);
            }
        }

        protected void OnTransmitCompleted(FileTransmitCompletedEventArgs ev)
        {
            LogUtil.DLog.DEBUG("[FileTransmitBase.OnTransmitCompleted] FIle Transmit Completed!! File:{0} TotalSize:{1}", FileName, TransmitLength);
            // The end time and IsCompleted are set before handlers run, so a TransmitCompleted
            // handler already sees the final TotalElapsedTime.
            _endTime = DateTime.Now;
            IsCompleted = true;

            if (TransmitCompleted != null)
            {
                TransmitCompleted(this, ev);
            }
        }

        /// <summary>
        /// Raises TransmitFailure without logging or stamping the end time. SetTransmitFailure does
        /// both before calling it.
        /// </summary>
        internal void OnTransmitFailure(ErrorEventArgs e)
        {
            if (TransmitFailure != null)
            {
                TransmitFailure(this, e);
            }
        }

        /// <summary>
        /// IsCompleted becomes true whatever success is, so it only marks that the transfer ended.
        /// The outcome travels in the event arguments' Success flag.
        /// </summary>
        public void PerformOnTransmitCompleted(bool success, string managedFileName)
        {
            this.OnTransmitCompleted(new FileTransmitCompletedEventArgs(success,managedFileName));
        }
        #endregion
    }
}
