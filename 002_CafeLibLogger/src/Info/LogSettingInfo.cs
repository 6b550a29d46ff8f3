using Cafe.Lib.Logger.Enums;

namespace Cafe.Lib.Logger.Info
{
    /// <summary>
    ///  로그관련 설정 정보
    /// </summary>
    public class LogSettingInfo
    {
        /// <summary>
        /// 로그타입
        /// </summary>
        public LoggerType LogType { get; private set; }

        /// <summary>
        /// '.' 접근으로 부터 대상 폴더(상대경로/절대경로)
        /// 상대경로시 "./"로 시작, 그외의 경우 절대경로 사용
        /// </summary>
        public string RootPath { get; private set; }

        /// <summary>
        /// RootPath 부터 로그경로
        /// </summary>
        public string FolderName { get; private set; }
        
        /// <summary>
        /// 로그파일 생성위치
        /// </summary>
        public string LogPath
        {
            // Always ends with a backslash; e.g. RootPath "./Log" and FolderName "App" give
            // "./Log\App\".
            get
            {
                return string.Format("{0}\\{1}\\", RootPath, FolderName);
            } 
        }

        /// <summary>
        /// 로그 파일명
        /// </summary>
        public string LogName { get; private set; }

        /// <summary>
        /// 로그파일 제한 용량
        /// </summary>
        private long _maxSize = 50;
        /// <summary>
        /// Its unit is whatever the file-length comparison treats it as: bytes.
        /// </summary>
        public long MaxSize
        {
            get { return this._maxSize; }
        }

        /// <summary>
        /// 로그파일 제한 갯수
        /// </summary>
        private int _maxFile = 20;

        /// <summary>
        /// 로그파일 제한 갯수
        /// </summary>
        public int MaxFile
        {
            // Set only through the second constructor; the default is 20.
            get 
            {
                return this._maxFile;
            }
        }

        /// <summary>
        /// 로그 기록 레벨(우선순위가 낮은 설정으로 하면 상위 레벨 로깅도 됨 DEBUG가 가장 우선순위가 낮음)
        /// </summary>
        public LogLevel WriteLevel { get; set; }

        /// <summary>
        /// 로그파일 보존 기간(기간(일))
        /// </summary>
        public int RetentionPeriod = 7; 
        /// <summary>
        /// 로그 기본 설정
        /// </summary>
        /// <param name="logType"></param>
        /// <param name="rootPath"></param>
        /// <param name="folderName"></param>
        /// <param name="logName"></param>
        public LogSettingInfo(LoggerType logType, string rootPath, string folderName, string logName)
        {
            // The level set here includes everything except DEBUG.
            LogType = logType;
            FolderName = folderName;
            RootPath = rootPath;
            LogName = logName;
            WriteLevel = LogLevel.INFO | LogLevel.WARN | LogLevel.ERROR;
        }

        /// <summary>
        /// 로그 Maxsize 및 Maxfile과 로그레벨 설정
        /// </summary>
        /// <param name="logType"></param>
        /// <param name="rootPath"></param>
        /// <param name="folderName"></param>
        /// <param name="logName"></param>
        /// <param name="maxSize"></param>
        /// <param name="maxFile"></param>
        /// <param name="writeLevels"></param>
        public LogSettingInfo(LoggerType logType, string rootPath, string folderName, string logName, long maxSize, int maxFile, LogLevel writeLevels)
        {
            LogType = logType;
            FolderName = folderName;
            RootPath = rootPath;
            LogName = logName;
            // Size splitting in the writer only takes effect when this value is negative.
            this._maxSize = maxSize;
            // Rollover cycles through MaxFile suffixed names plus the unsuffixed one.
            this._maxFile = maxFile;
            WriteLevel = writeLevels;
        }


    }
}
