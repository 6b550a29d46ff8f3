/*
 * Carries either one parsed log line or a read failure, together with the log file's full path.
 * The message constructor leaves HasError false and Exception null. The exception constructor sets
 * HasError true and leaves Message null, so handlers check HasError first.
 */
using System;

namespace Dorverix.CafeMessenger.Log
{
    public class ReadLogMessageEventArgs : EventArgs
    {
        private bool _hasError;
        private LogCategory _logCategory;
        private Exception _ex;
        private string _logFileNm;

        private LogMessage _message;

        public ReadLogMessageEventArgs(LogCategory logCate, string logFileNm, LogMessage logMsg)
            : this(logCate)
        {
            _logFileNm = logFileNm;
            _message = logMsg;
        }

        public ReadLogMessageEventArgs(LogCategory logCate, string logFileNm, Exception ex)
            : this(logCate)
        {
            _logFileNm = logFileNm;
            _hasError = true;
            _ex = ex;
        }

        /// <summary>
        /// Both public constructors chain here to store the category.
        /// </summary>
        private ReadLogMessageEventArgs(LogCategory logCate)
        {
            _logCategory = logCate;
        }

        public bool HasError { get { return _hasError; } }

        public string LogFileName { get { return _logFileNm; } }

        public Exception Exception { get { return _ex; } }

        public LogMessage Message { get { return _message; } }
    }
}
