using System;
using System.Collections.Generic;
using System.Globalization;

namespace Dorverix.CafeMessenger.Log
{
    /// <summary>
    /// One log entry: written as a single line of fields joined by a separator, and read back
    /// from such a line by LogReader.
    /// </summary>
    public class LogMessage
    {
        public const string DefaultSeparator = " | ";
        private const string TimeFormat = "yyyy-MM-dd HH:mm:ss.fff";

        private static readonly Dictionary<LogCode, string[]> _texts = new Dictionary<LogCode, string[]>
        {
            { LogCode.CreateSocket, new[] { "Create socket", "Socket created (receive timeout {0}, send timeout {1})" } },
            { LogCode.ConnectSuccess, new[] { "Connected", "Connected to {0}" } },
            { LogCode.ConnectFailure, new[] { "Connect failure", "Connect to {0} failed: {1}" } },
            { LogCode.DisconnectSuccess, new[] { "Disconnected", "Disconnected from {0}" } },
            { LogCode.DisconnectFailure, new[] { "Disconnect failure", "Disconnect from {0} failed" } },
            { LogCode.DataSendSuccess, new[] { "Command sent", "Command sent" } },
            { LogCode.DataSendFailure, new[] { "Command send failure", "Command send failed" } },
            { LogCode.DataSendTimeout, new[] { "Send timeout", "Send timed out" } },
            { LogCode.DataReceiveSuccess, new[] { "Command received", "Command received" } },
            { LogCode.DataReceiveFailure, new[] { "Receive failure", "Receive failed" } },
            { LogCode.DataReceiveTimeout, new[] { "Receive timeout", "Receive timed out" } },
            { LogCode.JsonParseError, new[] { "JSON parse error", "JSON parse error" } },
        };

        public DateTime WriteTime { get; set; }
        public LogType Type { get; set; }
        public LogCategory Category { get; set; }
        public byte Level { get; set; }
        public int Code { get; set; }
        public string Name { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        public string Data { get; set; }
        public Exception Exception { get; set; }
        public byte[] RawData { get; set; }
        public string Remarks { get; set; }

        public LogMessage(LogType type, LogCategory category, byte level, int code, string name, string subject, string message, string data)
            : this(type, category, level, code, name, subject, message, data, null, null, null)
        {
        }

        public LogMessage(LogType type, LogCategory category, byte level, int code, string name, string subject, string message, string data, string remarks)
            : this(type, category, level, code, name, subject, message, data, null, null, remarks)
        {
        }

        public LogMessage(LogType type, LogCategory category, byte level, int code, string name, string subject, string message, string data, Exception exception, byte[] rawData, string remarks)
        {
            WriteTime = DateTime.Now;
            Type = type;
            Category = category;
            Level = level;
            Code = code;
            Name = name;
            Subject = subject;
            Message = message;
            Data = data;
            Exception = exception;
            RawData = rawData;
            Remarks = remarks;
        }

        public static string GetLogSubject(LogCode code)
        {
            string[] text;
            return _texts.TryGetValue(code, out text) ? text[0] : code.ToString();
        }

        public static string GetLogMessage(LogCode code, params object[] args)
        {
            string[] text;
            if (!_texts.TryGetValue(code, out text))
                return string.Join(" ", Array.ConvertAll(args ?? new object[0], a => Convert.ToString(a)));
            return string.Format(text[1], args ?? new object[0]);
        }

        public override string ToString()
        {
            return ToString(DefaultSeparator);
        }

        /// <summary>
        /// time, type, category, level, code, name, subject, message, data and, when set, the remarks;
        /// line breaks inside a field are written as spaces so that one entry stays one line.
        /// </summary>
        public string ToString(string separator)
        {
            List<string> fields = new List<string> {
                WriteTime.ToString(TimeFormat, CultureInfo.InvariantCulture), Type.ToString(), Category.ToString(),
                Level.ToString(), Code.ToString(), Name, Subject, Message, Data };
            if (!string.IsNullOrEmpty(Remarks))
                fields.Add(Remarks);
            return string.Join(separator, fields.ConvertAll(f => (f ?? string.Empty).Replace("\r", " ").Replace("\n", " ")));
        }

        /// <summary>
        /// Reads a line written by ToString; null when the line is not a log entry.
        /// </summary>
        public static LogMessage Parse(string line, string separator, bool withData, bool withRemarks)
        {
            if (string.IsNullOrEmpty(line))
                return null;
            string[] f = line.Split(new[] { separator }, 10, StringSplitOptions.None);
            DateTime time;
            LogType type;
            LogCategory category;
            byte level;
            int code;
            if (f.Length < 8 || !DateTime.TryParseExact(f[0], TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out time)
                || !Enum.TryParse(f[1], out type) || !Enum.TryParse(f[2], out category)
                || !byte.TryParse(f[3], out level) || !int.TryParse(f[4], out code))
                return null;
            LogMessage msg = new LogMessage(type, category, level, code, f[5], f[6], f[7],
                withData && f.Length > 8 ? f[8] : null, withRemarks && f.Length > 9 ? f[9] : null);
            msg.WriteTime = time;
            return msg;
        }
    }
}
