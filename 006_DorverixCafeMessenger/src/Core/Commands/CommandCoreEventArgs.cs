/*
 * Carries one command message between the messaging core and its listeners: a header, a payload
 * held either as an object (usually a string) or as a TextReader, the send start and end times,
 * and a size in bytes. The payload accessors build their views on demand: Stream wraps a string
 * payload in a StringReader once and keeps it, while GetStringReader makes a new reader on every
 * call. GetData picks between the reader and the stored object according to the header's data
 * type. For logging, it implements ILogOutput with two formats that its own Read methods parse
 * back. The short form holds the header, size and elapsed milliseconds. The full form holds the
 * header, start and end tick counts, and size. Parsing either form replaces the header with a new
 * CommandHeaderVer1.
 */
using System;
using System.Text;
using System.IO;

using Dorverix.CafeMessenger.Core.Commands.Headers;
using Dorverix.Log;

namespace Dorverix.CafeMessenger.Core.Commands
{
    public class CommandCoreEventArgs : EventArgs, ILogOutput
    {
        /// <summary>
        /// These are the field counts of the full and the readable log formats. The Read methods
        /// ignore any input whose split count differs from them.
        /// </summary>
        private const int LogOutItemCount = 4;
        private const int LogOutReadabilityItemCount = 3;

        #region Local Variables

        private ICommandHeader _header = null;
        private TextReader _streamReader = null;
        private object _data = null;
        private DateTime _startTime;
        private DateTime _endTime;
        private long _size;

        /// <summary>
        /// A value of -1 means no elapsed time is stored, so ElapsedTime computes it from the start
        /// and end times. Only Read stores a value here.
        /// </summary>
        private double _elapsedTime = -1;

        #endregion

        #region Properties

        /// <summary> 메시지 헤더 </summary>
        public ICommandHeader Header { get { return _header; } }

        /// <summary>
        /// 데이타 스트림
        /// </summary>
        public TextReader Stream
        {
            get
            {
                // The reader is created once and cached, so repeated calls share one read
                // position. A reader passed to a constructor is returned unchanged.
                if (_streamReader == null)
                {
                    if (_data == null)
                    {
                        return null;
                    }

                    // A payload that is not a string, such as a byte array, gives null here rather
                    // than a reader.
                    if ((_data as string) == null)
                    {
                        return null;
                    }

                    _streamReader = new StringReader((string)_data);
                }

                return _streamReader;
            }
        }

        public string Data
        {
            get
            {
                if (_data == null)
                {
                    return null;
                }

                // The check matches the short name of the runtime type, so only a string payload
                // is returned. Any other payload gives null here, although ObjectData still
                // returns it.
                if (string.Compare(_data.GetType().Name, typeof(string).Name) == 0)
                {
                    return _data as string;
                }

                return null;
            }

            protected set
            {
                _data = value;
            }
        }

        /// <summary>
        /// 실제 데이터 객체
        /// </summary>
        public object ObjectData
        {
            get
            {
                return _data;
            }
            protected set
            {
                _data = value;
            }
        }

        /// <summary>
        /// 메시지 전송 시작 시간
        /// </summary>
        public DateTime StartTime
        {
            get { return _startTime; }
            protected set { _startTime = value; }
        }

        /// <summary>
        /// 메시지 전송 완료 시간
        /// </summary>
        public DateTime EndTime
        {
            get
            {
                return _endTime;
            }
            protected set
            {
                _endTime = value;
            }
        }

        public double ElapsedTime
        {
            get
            {
                // Example: a start of 10:00:00.000 and an end of 10:00:01.250 give 1250. The
                // header-only constructors set both times to MinValue, so the result is 0 until
                // they are set.
                if (_elapsedTime == -1)
                {
                    return _endTime.Subtract(_startTime).TotalMilliseconds;
                }

                return _elapsedTime;
            }
        }

        /// <summary>
        /// 전송 데이터 크기 단위: Byte
        /// </summary>
        public long Size
        {
            get
            {
                return _size;
            }
        }

        /// <summary>
        /// 데이터 여부
        /// </summary>
        public bool HasData
        {
            get
            {
                // With neither a payload nor a reader there is no data. A reader on its own counts
                // as data without being inspected.
                if (_data == null && _streamReader == null)
                {
                    return false;
                }

                if (_data != null)
                {
                    string type = _data.GetType().Name;

                    // An empty string and a zero-length byte array count as no data. Any other
                    // payload type falls through to true.
                    if (string.Compare(type, typeof(string).Name) == 0)
                    {
                        return !string.IsNullOrEmpty(_data as string);
                    }
                    else if (string.Compare(type, typeof(byte[]).Name) == 0)
                    {
                        return (_data as byte[]).Length > 0;
                    }
                    else if (string.Compare(type, typeof(Stream).Name) == 0)
                    {
                        return (_data as Stream).Length > 0;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// This reads straight from the header, so this property and the Is* flags below need a
        /// non-null header.
        /// </summary>
        public long UniqueID { get { return _header.UniqueId;} }
            
        public bool IsRequest {
            get
            {
                // CommandType is tested bit by bit, so one value can set several of these flags at
                // once, for example both Request and Client.
                return ((byte)this._header.CommandType & (byte)CommandType.Request) == (byte)CommandType.Request;
            }
        }

        public bool IsResponse {
            get
            {
                return ((byte)this._header.CommandType & (byte)CommandType.Response) == (byte)CommandType.Response;
            }
        }

        public bool IsNotify {
            get
            {
                return ((byte)this._header.CommandType & (byte)CommandType.Notify) == (byte)CommandType.Notify;
            }
        }

        public bool IsServer
        {
            get
            {
                return ((byte)this._header.CommandType & (byte)CommandType.Server) == (byte)CommandType.Server;
            }
        }

        public bool IsClient
        {
            get
            {
                return ((byte)this._header.CommandType & (byte)CommandType.Client) == (byte)CommandType.Client;
            }
        }

        public bool HasExitCode { get; set; }

        #endregion

        #region Constructor
        
        public CommandCoreEventArgs()
        {
            // The default instance gets a version-1 header, an empty string payload, and both
            // times set to now, so ElapsedTime is close to zero.
            _header = new CommandHeaderVer1();
            _data = string.Empty;

            _startTime = DateTime.Now;
            _endTime = DateTime.Now;
            _size = 0;
        }

        public CommandCoreEventArgs(ICommandHeader header, object data)
        {
            _header = header;
            _data = data;

            // Both times start at MinValue here. Callers set them through the protected setters or
            // use the overload that takes them.
            _startTime = DateTime.MinValue;
            _endTime = DateTime.MinValue;
            _size = 0;
        }

        public CommandCoreEventArgs(ICommandHeader header, TextReader stream)
        {
            _header = header;
            _streamReader = stream;

            _startTime = DateTime.MinValue;
            _endTime = DateTime.MinValue;
            _size = 0;
        }

        public CommandCoreEventArgs(ICommandHeader header, object data, DateTime startTime, DateTime endTime, long size)
        {
            _header = header;
            _data = data;

            _startTime = startTime;
            _endTime = endTime;
            _size = size;
        }

        public CommandCoreEventArgs(ICommandHeader header, TextReader stream, DateTime startTime, DateTime endTime, long size)
        {
            _header = header;
            _streamReader = stream;

            _startTime = startTime;
            _endTime = endTime;
            _size = size;
        }

        #endregion

        #region Destructor
        /// <summary>
        /// The finalizer closes the cached reader or the one supplied by the caller. A reader
        /// handed to a constructor is therefore closed when this object is collected.
        /// </summary>
        ~CommandCoreEventArgs()
        {
            if (_streamReader != null)
            {
                _streamReader.Close();
                _streamReader.Dispose();
                _streamReader = null;
            }

            if (_data != null)
            {
                _data = null;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Unlike Stream, this returns a new reader on every call, and each one starts at the
        /// beginning of the string.
        /// </summary>
        public StringReader GetStringReader()
        {
            if (_data == null)
            {
                return null;
            }

            if (string.Compare(_data.GetType().Name, typeof(string).Name) != 0)
            {
                return null;
            }

            return new StringReader((string)_data);
        }

        /// <summary>
        /// For XML data a reader takes priority over the stored object, and an XML message never
        /// returns null. Every other data type returns only the string payload, which may be null.
        /// </summary>
        public string GetData()
        {
            if (_header.CommandDataType == CommandDataType.Xml)
            {
                if (_streamReader != null)
                {
                    string data = string.Empty;

                    // Any failure while reading gives an empty string instead of an exception.
                    try
                    {
                        // If the reader wraps a seekable stream, it is rewound before and after
                        // reading so that every call returns the whole text. With any other
                        // reader, a second call returns only what the first call left unread.
                        StreamReader stream = _streamReader as StreamReader;
                        if (stream != null && stream.BaseStream.Position != 0)
                        {
                            stream.BaseStream.Position = 0;
                        }

                        data = _streamReader.ReadToEnd();

                        if (stream != null && stream.BaseStream.Position != 0)
                        {
                            stream.BaseStream.Position = 0;
                        }

                    }
                    catch
                    {

                    }

                    return data;
                }

                if (!string.IsNullOrEmpty(Data))
                {
                    return Data;
                }

                return string.Empty;
            }
            else
            {
                return Data;
            }
        }

        /// <summary>
        /// The text is the header's log string with codes shown, followed by the payload only when
        /// HasData is true.
        /// </summary>
        public override string ToString()
        {
            StringBuilder buffer = new StringBuilder();

            if (_header != null)
            {
                buffer.Append(_header.ToLogString(true));
            }

            // The payload is printed with its own ToString, so a byte array prints its type name
            // rather than its contents.
            if (HasData)
            {
                buffer.AppendFormat(", {0}", _data);
            }

            return buffer.ToString();
        }


        #region ILogOutput 구현
        public string Write()
        {
            return Write(":");
        }
        /// <summary>
        /// Example with the default separator: the header text, then 512(byte), then 1250(ms),
        /// joined by colons. Read expects exactly three parts, so the header text must not contain
        /// the separator characters.
        /// </summary>
        public string Write(string separator)
        {
            string[] items = new string[LogOutReadabilityItemCount];
            items[0] = _header.Write();
            items[1] = Size + "(byte)";
            items[2] = ElapsedTime + "(ms)";

            return string.Join(separator, items);
        }

        public void Read(string data, string remarks)
        {
            Read(data, ":", remarks);
        }
        public void Read(string data, string separator, string remarks)
        {
            if (string.IsNullOrEmpty(data))
                return;

            // The input is split on each character of the separator, not on the whole string. The
            // unit suffixes are stripped before parsing, and a non-numeric part throws from Parse.
            string[] datas = data.Split(separator.ToCharArray());
            if (datas.Length != LogOutReadabilityItemCount)
            {
                return;
            }
            
            // The header is always rebuilt as a CommandHeaderVer1, whichever header version wrote
            // the log line.
            _header = new CommandHeaderVer1();
            _header.Read(datas[0],null);
            // Storing the parsed elapsed time makes ElapsedTime return it, because the start and
            // end times are not present in this format.
            _size = long.Parse(datas[1].Replace("(byte)", ""));
            _elapsedTime = double.Parse(datas[2].Replace("(ms)", ""));
        }

        public string WriteFull()
        {
            return WriteFull("<!~?>");
        }
        /// <summary>
        /// Times are written as tick counts so that ReadFull restores them exactly. The payload is
        /// not part of this format.
        /// </summary>
        public string WriteFull(string separator)
        {
            string[] items = new string[LogOutItemCount];
            items[0] = _header.WriteFull();
            items[1] = _startTime.Ticks.ToString();
            items[2] = _endTime.Ticks.ToString();
            items[3] = _size.ToString();

            return string.Join(separator, items);
        }

        public void ReadFull(string data, string remarks)
        {
            ReadFull(data, "<!~?>", remarks);
        }
        public void ReadFull(string data, string separator, string remarks)
        {
            if (string.IsNullOrEmpty(data))
                return;

            // Unlike Read, this splits on the separator as a whole string, so its characters may
            // appear on their own inside a field.
            string[] datas = data.Split(new string[] { separator }, StringSplitOptions.None);
            if (datas.Length != LogOutItemCount)
            {
                return;
            }

            _header = new CommandHeaderVer1();
            _header.ReadFull(datas[0],null);
            _startTime = new DateTime(long.Parse(datas[1]));
            _endTime = new DateTime(long.Parse(datas[2]));
            _size = long.Parse(datas[3]);
            // The remarks argument becomes the payload, which is how a logged entry gets its text
            // back.
            _data = remarks;
        }
        #endregion
        #endregion
    }
}
