using System;

using Dorverix.CafeMessenger.Log;

namespace Dorverix.CafeMessenger.Core
{
    /// <summary>
    /// An error raised by the network core and the command layer: whether there is one, its
    /// message, the exception behind it, remarks for the log and the log code.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        public bool HasError { get; private set; }
        public string Message { get; private set; }
        public Exception Exception { get; set; }
        public string Remarks { get; set; }
        public LogCategory Category { get; private set; }
        public LogCode LogCode { get; private set; }

        public ErrorEventArgs()
        {
        }

        public ErrorEventArgs(LogCategory category, LogCode code, string message)
            : this(category, code, message, null)
        {
        }

        public ErrorEventArgs(LogCategory category, LogCode code, string message, Exception exception)
        {
            HasError = true;
            Category = category;
            LogCode = code;
            Message = message;
            Exception = exception;
        }

        public void SetHasError(bool hasError)
        {
            HasError = hasError;
        }

        public void SetError(string message)
        {
            Message = message;
        }
    }
}
