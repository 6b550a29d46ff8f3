/*
 * Builds and parses a version-6 binary command header. The fixed fields are the protocol version,
 * a 64-bit unique id, the command type, the command code, a four-byte response code and the data
 * type. Three length-prefixed strings follow: locale, owner id and session id. SetData parses the
 * header bytes, and GetBytes writes them after a size prefix. Each string property keeps an
 * encoded byte copy in step with its text, so GetBytes can size the frame directly. Unique ids
 * come from a nested generator that packs the current time, to the millisecond, together with a
 * per-millisecond counter into one long; ToLogString decodes it again. ILogOutput provides a
 * readable and a full delimited text form, each parsed back by its matching Read method.
 */
using System;
using System.Text;

using Dorverix.Log;

namespace Dorverix.CafeMessenger.Core.Commands.Headers
{
    public sealed class CommandHeaderVer6 : ICommandHeader, ILogOutput
    {
		#region Constants

        /// <summary>
        /// 서버 구분 코드
        /// </summary>
        public const string INSTITUTE_SVR = "sv";
        /// <summary>
        /// PC 구분 코드
        /// </summary>
        public const string INSTITUTE_PC = "pc";
        /// <summary>
        /// 모바일 구분 코드
        /// </summary>
        public const string INSTITUTE_MOBILE = "mb";

        /// <summary>
        /// 정상 코드
        /// </summary>
        public const string RESULT_OK = "ok";
        /// <summary>
        /// 알수 없는 코드
        /// </summary>
        public const string UNKNOWN_CODE = "ee";

        /// <summary>
        /// 시간 포맷
        /// </summary>
        public const string TIME_FORMAT = "hh:mm:ss";

        /// <summary>
        /// 데이터 크기 길이
        /// </summary>
        public const byte DATA_SIZE = 8;

        /// <summary>
        /// 기본 헤더 크기 (추가 존재 가능)
        /// </summary>
        public const byte HEADER_SIZE = 23;
        #endregion

        #region Constants

        /// <summary>
        /// 헤더 체계 버전명
        /// </summary>
        private const string _name = "CommandHeaderVer6";

        /// <summary>
        /// These are the split counts that the full and readable log forms must match exactly when
        /// read back.
        /// </summary>
        private const int LogOutItemCount = 6;
        private const int LogOutReadabilityItemCount = 7;

        #endregion

        #region Local Variables

        /// <summary>
        /// 메시지프로토콜버전
        /// </summary>
        private byte _protocolVer = 6;
        /// <summary> 명령 타입 </summary>
        private CommandType _cmdType;
        /// <summary> 명령 코드 </summary>
        private uint _cmdCode;
        /// <summary> 응답코드 </summary>
        private string _resCode;
        /// <summary> 응답코드의 바이트형 </summary>
        private byte[] _resCode_Bytes = new byte[0];
        /// <summary> 데이터 타입 </summary>
        private CommandDataType _dataType;
        /// <summary> 날짜 </summary>
        private long _date;
        /// <summary> 자원 소유자 아이디 </summary>
        private string _ownerId = string.Empty;
        /// <summary> 자원 소유자 아이디의 바이트형 </summary>
        private byte[] _ownerId_Bytes = new byte[0];
        /// <summary> 요청자 지역 </summary>
        private string _locale = string.Empty;
        /// <summary> 요청자 지역의 바이트형 </summary>
        private byte[] _locale_Bytes = new byte[0];
        /// <summary> 세션아이디</summary>
        private string _sessionId = string.Empty;
        /// <summary> 세션아이디의 바이트형 </summary>
        private byte[] _sessionId_Bytes = new byte[0];
        /// <summary> 데이터 헥사코드 </summary>
        private string _hex;
        #endregion

        #region Properties
        /// <summary> 헤더 체계 버전명 </summary>
        public string Name { get { return _name; } }
        /// <summary> 메시지프로토콜버전 </summary>
        public byte ProtocolVersion
        {
            get
            {
                return _protocolVer;
            }
            set
            {
                _protocolVer = value;
            }
        }
        /// <summary> 명령 타입 </summary>
        public CommandType CommandType { get { return _cmdType; } set { _cmdType = value; } }
        /// <summary> 전문 코드 </summary>
        public uint CommandCode { get { return _cmdCode; } set { _cmdCode = value; } }
        /// <summary> 응답코드 </summary>
        public string ResponseCode 
        {
            get
            {
                return _resCode;
            }
            set
            {
                // An empty code is stored as four zero bytes so that GetBytes can still copy the
                // fixed four-byte field. A non-empty code is encoded, and GetBytes copies only its
                // first four bytes.
                _resCode = value;
                if (string.IsNullOrEmpty(_resCode))
                {
                    _resCode_Bytes = new byte[4];
                }
                else
                {
                    _resCode_Bytes = SystemConstants.Encoding.GetBytes(_resCode);
                }
            }
        }
        /// <summary> 데이터 타입 </summary>
        public CommandDataType CommandDataType { get { return _dataType; } set { _dataType = value; } }
        /// <summary> 유일인식코드 </summary>
        public long UniqueId { get { return _date; } set { _date = value; } }
        /// <summary> 날짜 </summary>
        public DateTime DateTime 
        {
            // This property reads the same field as UniqueId. It is meaningful only when the field
            // was written through this property's setter, because a generated unique id is not a
            // ToBinary value.
            get
            {
                return DateTime.FromBinary(_date);
            }
            set
            {
                _date = value.ToBinary();
            }
        }
        /// <summary> 헥사코드 </summary>
        public string Hex
        {
            get
            {
                return _hex;
            }
        }
        #region Extensions

        /// <summary> 자원 소유자 아이디 </summary>
        public string OwnerId 
        {
            get
            {
                return _ownerId;
            }
            set
            {
                // Setting the same value again does nothing. Null and empty both become an empty
                // string with an empty byte array, so GetBytes writes a length of zero.
                if (_ownerId == value)
                    return;

                if (string.IsNullOrEmpty(value))
                {
                    _ownerId_Bytes = new byte[0];
                    _ownerId = string.Empty;
                }
                else
                {
                    _ownerId = value;
                    _ownerId_Bytes = SystemConstants.Encoding.GetBytes(_ownerId);
                }
            }
        }
        /// <summary> 요청자 지역 </summary>
        public string Locale 
        {
            get
            {
                return _locale;
            }
            set
            {
                if (_locale == value)
                    return;

                if (string.IsNullOrEmpty(value))
                {
                    _locale_Bytes = new byte[0];
                    _locale = string.Empty;
                }
                else
                {
                    _locale = value;
                    _locale_Bytes = SystemConstants.Encoding.GetBytes(_locale);
                }
            }
        }

        /// <summary> 세션아이디</summary>
        public string SessionId 
        {
            get
            {
                return _sessionId;
            }
            set
            {
                if (_sessionId == value)
                    return;

                if (string.IsNullOrEmpty(value))
                {
                    _sessionId = string.Empty;
                    _sessionId_Bytes = new byte[0];
                }
                else
                {
                    _sessionId = value;
                    _sessionId_Bytes = SystemConstants.Encoding.GetBytes(_sessionId);
                }
            }
        }
        #endregion

        /// <summary> 응답 정상 여부 </summary>
        public bool ResponseSuccess
        {
            get
            {
                return IsSuccess(ResponseCode);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// A new header starts with the code 0101, so ResponseSuccess is false until a code ending
        /// in ok is set.
        /// </summary>
        public CommandHeaderVer6()
        {
            ResponseCode = "0101";
        }

        #endregion

        #region ICommandHeader 구현

        /// <summary>
        /// Expects the header bytes that come after the eight-byte size and one-byte length written
        /// by GetBytes, starting at the protocol version. The hex dump is built first, so Hex is
        /// filled in even for input too short to parse.
        /// </summary>
        public void SetData(Byte[] header)
        {
            if (header == null)
                return;

            int idx = 0;

            StringBuilder dataHex = new StringBuilder();
            for (int i = 0; i < header.Length; i++)
            {
                dataHex.AppendFormat("{0:X2} ", header[i]);
            }
            _hex = dataHex.ToString();

            // 23 is the fixed part: 1+8+1+4+4+2 = 20 bytes plus three one-byte string lengths.
            // Shorter input leaves every field unchanged.
            if (header.Length < HEADER_SIZE)
                return;

            // Message Protocol Version
            ProtocolVersion = header[idx];
            idx += 1;

            // Message Unique ID
            this.UniqueId = BitConverter.ToInt64(header, idx);
            idx += 8;

            // 메시지 타입
            this.CommandType = (CommandType)header[idx];
            idx += 1;

            // 메시지 코드
            this.CommandCode = BitConverter.ToUInt32(header, idx);
            idx += 4;

            // 응답 코드
            ResponseCode = SystemConstants.Encoding.GetString(header, idx, 4);
            idx += 4;

            // 데이터 타입
            this._dataType = (CommandDataType)BitConverter.ToUInt16(header, idx);
            idx += 2;

            // Locale Info
            byte localeLen = header[idx];
            idx += 1;
            // If a string length runs past the end of the input, parsing stops and the later
            // strings keep their previous values.
            if (idx + localeLen > header.Length)
                return;
            Locale = SystemConstants.Encoding.GetString(header, idx, localeLen);
            idx += localeLen;
            // Owner ID
            if (idx >= header.Length)
                return;
            byte ownerIdLen = header[idx];
            idx += 1;
            if (idx + ownerIdLen > header.Length)
                return;
            OwnerId = SystemConstants.Encoding.GetString(header, idx, ownerIdLen);
            idx += ownerIdLen;
            // Session ID
            if (idx >= header.Length)
                return;
            byte sessionIdLen = header[idx];
            idx += 1;
            if (idx + sessionIdLen > header.Length)
                return;
            SessionId = SystemConstants.Encoding.GetString(header, idx, sessionIdLen);
            idx += sessionIdLen;
        }

        public void SetUniqueId()
        {
            UniqueId = InternalUniqueId.GetUniqueId();
        }

        /// <summary>
        /// The layout is an 8-byte size, a 1-byte header length, and then the header in the order
        /// SetData reads it. Example with no strings: headerSize is 23, the array is 8+23+1 = 32
        /// bytes, and the first field holds dataSize + 23.
        /// </summary>
        public byte[] GetBytes(long dataSize)
        {
            int headerSize = HEADER_SIZE + _ownerId_Bytes.Length + _locale_Bytes.Length + _sessionId_Bytes.Length;

            // The header-length byte keeps only the low byte of headerSize. Convert.ToByte below
            // throws OverflowException for any encoded string longer than 255 bytes.
            byte[] header = new byte[DATA_SIZE + headerSize + 1];
            byte[] tmp;
            int idx = 0;

            // 데이터 크기 + 헤더 길이
            tmp = BitConverter.GetBytes(dataSize + headerSize);
            // BitConverter writes in the machine's byte order, and SetData reads with BitConverter
            // as well, so both ends must use the same byte order.
            Array.Copy(tmp, 0, header, idx, tmp.Length);
            idx += tmp.Length;

            // 헤더 길이
            header[idx] = (byte)headerSize;
            idx += 1;

            // Message Protocol Version
            header[idx] = ProtocolVersion;
            idx += 1;
            
            // Message Unique ID
            tmp = BitConverter.GetBytes(UniqueId);
            Array.Copy(tmp, 0, header, idx, tmp.Length);
            idx += tmp.Length;

            // 메시지 타입
            header[idx] = (byte)this.CommandType;
            idx += 1;

            // 메시지 코드
            tmp = BitConverter.GetBytes(CommandCode);
            Array.Copy(tmp, 0, header, idx, tmp.Length);
            idx += tmp.Length;

            // 응답 코드
            Array.Copy(_resCode_Bytes, 0, header, idx, 4);
            idx += 4;

            // 데이터 타입
            tmp = BitConverter.GetBytes((ushort)this.CommandDataType);
            Array.Copy(tmp, 0, header, idx, tmp.Length);
            idx += tmp.Length;

            // Locale Info
            header[idx] = Convert.ToByte(_locale_Bytes.Length);
            idx++;
            Array.Copy(_locale_Bytes, 0, header, idx, _locale_Bytes.Length);
            idx += _locale_Bytes.Length;

            // Owner ID
            header[idx] = Convert.ToByte(_ownerId_Bytes.Length);
            idx++;
            Array.Copy(_ownerId_Bytes, 0, header, idx, _ownerId_Bytes.Length);
            idx += _ownerId_Bytes.Length;

            // Session ID
            header[idx] = Convert.ToByte(_sessionId_Bytes.Length);
            idx++;
            Array.Copy(_sessionId_Bytes, 0, header, idx, _sessionId_Bytes.Length);
            idx += _sessionId_Bytes.Length;

            return header;
        }
        #endregion

        public static long GetUniqueID()
        {
            return InternalUniqueId.GetUniqueId();
        }

        #region Override Methods

        public override string ToString()
        {
            StringBuilder buffer = new StringBuilder();

            buffer.AppendFormat("Protocol: {0}\r\n", ProtocolVersion);
            // ResponseCode is a string, so the X4 specifier on it has no effect and the code is
            // printed as stored.
            buffer.AppendFormat("MsgCode1: {0:X2}/{1}\r\n", (byte)CommandType, Enum.GetName(typeof(CommandType), CommandType));
            buffer.AppendFormat("MsgCode2: {0:X8}\r\n", CommandCode);
            buffer.AppendFormat("ResCode : {0:X4}\r\n", ResponseCode);
            buffer.AppendFormat("DataType: {0:X4}/{1}\r\n", (ushort)CommandDataType, Enum.GetName(typeof(CommandDataType), CommandDataType));
            buffer.AppendFormat("UniqueID: {0}\r\n", UniqueId);

            return buffer.ToString();
        }

        public string ToLogString(bool viewCode)
        {
            return ToLogString(",", viewCode);
        }

        public string ToLogString(string separator, bool viewCode)
        {
            StringBuilder buffer = new StringBuilder();

            buffer.AppendFormat("{0}{1:D3}", viewCode ? "V:" : "", ProtocolVersion);
            buffer.AppendFormat("{0} {1}{2:X2}", separator, viewCode ? "T:" : "", (byte)CommandType);
            // The command code is split into its high byte, printed as G, and its low 24 bits,
            // printed as M. Example: 0x0201000A gives G 02 and M 01000A.
            buffer.AppendFormat("{0} {1}{2:X2}", separator, viewCode ? "G:" : "", (CommandCode & 0xFF000000) >> 24);
            buffer.AppendFormat("{0} {1}{2:X6}", separator, viewCode ? "M:" : "", CommandCode & (uint)0x00FFFFFF);
            buffer.AppendFormat("{0} {1}{2:X4}", separator, viewCode ? "R:" : "", ResponseCode);
            buffer.AppendFormat("{0} {1}{2:X4}", separator, viewCode ? "D:" : "", (ushort)CommandDataType);

            // The last field decodes the unique id back into its time and counter.
            InternalUniqueId uid = InternalUniqueId.Decoding(UniqueId);
            buffer.AppendFormat("{0} {1}", separator, uid.ToLogString());
            return buffer.ToString();
        }
        #endregion

        #region ILogOutput 구현
        string ILogOutput.Write()
        {
            return ((ILogOutput)this).Write("|");
        }
        string ILogOutput.Write(string separator)
        {
            string[] items = new string[LogOutReadabilityItemCount];
            int i = 0;
            
            items[i++] = UniqueId.ToString();
            items[i++] = ProtocolVersion.ToString();
            // The command type byte is logged as two names, one for the high nibble and one for
            // the low nibble. Read looks each name up and ORs the two back together.
            items[i++] = CoreUtils.GetCommandTypeString((CommandType)(byte)((byte)CommandType & 0xF0));
            items[i++] = CoreUtils.GetCommandTypeString((CommandType)(byte)((byte)CommandType & 0x0F));
            items[i++] = ((CommandCode & 0xFF000000) >> 24).ToString("X2");
            items[i++] = (CommandCode & (uint)0x00FFFFFF).ToString("X6");
            items[i++] = ResponseCode.ToString();

            return string.Join(separator, items);
        }
        void ILogOutput.Read(string data, string remarks)
        {
            ((ILogOutput)this).Read(data, "|", remarks);
        }
        void ILogOutput.Read(string data, string separator, string remarks)
        {
            if (string.IsNullOrEmpty(data))
                return;

            // Exactly seven parts are required. The data type is not in this form, so Read leaves
            // it unchanged.
            string[] datas = data.Split(separator.ToCharArray());
            if(datas.Length != LogOutReadabilityItemCount)
            {
                return;
            }

            int i = 0;
            UniqueId = long.Parse(datas[i++]);
            ProtocolVersion = byte.Parse(datas[i++]);

            byte type0 = (byte)CoreUtils.GetCommandType(datas[i++]);
            byte type1 = (byte)CoreUtils.GetCommandType(datas[i++]);
            CommandType = (CommandType)(byte)(type0 | type1);

            // These lines reverse the G/M split made by Write. Example: 02 and 01000A give
            // 0x0201000A.
            uint hi = (uint)(Convert.ToInt32(datas[i++], 16) << 24);
            uint lo = (uint)Convert.ToInt32(datas[i++], 16);
            CommandCode = hi | lo;

            ResponseCode = datas[i++];
        }
        string ILogOutput.WriteFull()
        {
            return ((ILogOutput)this).WriteFull("|");
        }
        string ILogOutput.WriteFull(string separator)
        {
            string[] items = new string[LogOutItemCount];

            items[0] = UniqueId.ToString();
            items[1] = ProtocolVersion.ToString();
            items[2] = ((byte)CommandType).ToString();
            items[3] = CommandCode.ToString();
            items[4] = ResponseCode.ToString();
            items[5] = ((ushort)CommandDataType).ToString();

            return string.Join(separator, items);
        }
        void ILogOutput.ReadFull(string data, string remarks)
        {
            ((ILogOutput)this).ReadFull(data, "|", remarks);
        }
        void ILogOutput.ReadFull(string data, string separator, string remarks)
        {
            if (string.IsNullOrEmpty(data))
                return;

            // Unlike the readable form, all six fields here are plain decimal numbers, and the
            // data type is included.
            string[] datas = data.Split(separator.ToCharArray());
            if (datas.Length != LogOutItemCount)
            {
                return;
            }

            int i = 0;
            UniqueId = long.Parse(datas[i++]);
            ProtocolVersion = byte.Parse(datas[i++]);
            CommandType = (CommandType)(byte.Parse(datas[i++]));
            
            CommandCode = uint.Parse(datas[i++]);

            ResponseCode = datas[i++];

            CommandDataType = (CommandDataType)(ushort.Parse(datas[i++]));
        }
        #endregion

       
        #region Static Methods
        /// <summary>
        /// This is a case-insensitive test of the code's ending. Example: 01OK succeeds, while 0101
        /// does not.
        /// </summary>
        public static bool IsSuccess(string resCode)
        {
            if (string.IsNullOrEmpty(resCode))
                return false;

            return resCode.ToLower().EndsWith(RESULT_OK);
        }

        /// <summary>
        /// Returns everything after the first two characters, in lower case, so 01OK gives ok. A
        /// non-empty code shorter than two characters throws from Substring.
        /// </summary>
        public static string GetResultCode(string resCode)
        {
            if (string.IsNullOrEmpty(resCode))
                return UNKNOWN_CODE;

            return resCode.Substring(2).ToLower();
        }

        /// <summary>
        /// Returns the first two characters without changing their case, so 01ok gives 01.
        /// </summary>
        public static string GetPartCode(string resCode)
        {
            if (string.IsNullOrEmpty(resCode))
                return UNKNOWN_CODE;

            return resCode.Substring(0, 2);
        }

        #region Internal Method
        /// <summary>
        /// Generates and decodes the packed 64-bit ids. The static fields hold the millisecond last
        /// seen and a counter shared by every header instance. The instance fields hold one decoded
        /// result.
        /// </summary>
        private sealed class InternalUniqueId
        {
            #region Local Variables

            private static DateTime time = DateTime.Now;
            private static object _subIdLocker = new object();
            private static int subId = 0;

            private int _subId;
            private DateTime _time;
            
            #endregion
            #region Properties
            public int SubId { get { return _subId; } }
            public DateTime Time { get { return _time; } }
            #endregion

            #region Static Methods

            /// <summary>
            /// The counter rises while the clock stays on the same millisecond. When the
            /// millisecond changes or the counter reaches 0x80000, the stored time moves to now and
            /// the counter restarts at 1.
            /// </summary>
            private static int GetSubId()
            {
                // GetUniqueId already holds this lock. Monitor locks are re-entrant, so taking it
                // again here does not block.
                lock (_subIdLocker)
                {
                    DateTime current = DateTime.Now;

                    if (subId < 0x80000 && // 19비트까지
                        current.Year == time.Year &&
                        current.Month == time.Month &&
                        current.Day == time.Day &&
                        current.Hour == time.Hour &&
                        current.Minute == time.Minute &&
                        current.Second == time.Second &&
                        current.Millisecond == time.Millisecond)
                    {
                        subId++;
                    }
                    else
                    {
                        time = current;
                        subId = 1;
                    }

                    return subId;
                }
            }

            public static long GetUniqueId()
            {
                long uid = 0;

                /*
                 * 인코딩 비트 길이
                 * 년월일시분초밀리초순차번호
                 * (6비트)(4비트)(5비트)(5비트)(6비트)(6비트)(10비트)(19비트)
                 */

                DateTime current;
                int sub;
                // The time is read inside the lock, right after the counter is updated, so the
                // time and counter in one id belong together.
                lock (_subIdLocker)
                {
                    sub = GetSubId();
                    current = time;
                }
                // Each shift makes room for the bit width of the next field. Example: with a year
                // offset of 20, month 1, day 1 (stored as 0), every smaller field 0 and counter 1,
                // the id is 20·2^55 + 2^51 + 1. That is because 55 bits lie below the year and 51
                // below the month.
                uid = current.Year - 2000;
                uid <<= 4;
                uid += current.Month;
                uid <<= 5;
                uid += current.Day - 1;
                uid <<= 5;
                uid += current.Hour;
                uid <<= 6;
                uid += current.Minute;
                uid <<= 6;
                uid += current.Second;
                uid <<= 10;
                uid += current.Millisecond;
                uid <<= 19;
                uid += sub;

                return uid;
            }

            private void SetTime(DateTime time)
            {
                _time = time;
            }

            private void SetSubId(int subId)
            {
                _subId = subId;
            }

            /// <summary>
            /// Reverses GetUniqueId by masking each field from the low end and then shifting it
            /// off. Example: the id 20·2^55 + 2^51 + 1 gives counter 1, month 1, day 1 and year
            /// 2020.
            /// </summary>
            public static InternalUniqueId Decoding(long uniqueId)
            {
                InternalUniqueId uid = new InternalUniqueId();
                /*
                 * 인코딩 비트 길이
                 * 년월일시분초밀리초순차번호
                 * (6비트)(4비트)(5비트)(5비트)(6비트)(6비트)(10비트)(19비트)
                 */
                int subId = (int) uniqueId & 0x7FFFF; // 19비트까지
                uniqueId >>= 19;
                int msec = (int)uniqueId & 0x3FF; // 10비트까지
                uniqueId >>= 10;;
                int sec = (int)uniqueId & 0x3F; // 6비트까지
                uniqueId >>= 6;
                int min = (int)uniqueId & 0x3F; // 6비트까지
                uniqueId >>= 6;
                int hor = (int)uniqueId & 0x1F; // 5비트까지
                uniqueId >>= 5;
                int day = (int)uniqueId & 0x1F; // 5비트까지
                day += 1;
                uniqueId >>= 5;
                int mon = (int)uniqueId & 0xF; // 4비트까지
                uniqueId >>= 4;
                // The year is masked to eight bits and then offset by 2000.
                int year = (int)uniqueId & 0xFF;
                year += 2000;

                DateTime time = DateTime.MinValue;
                try
                {
                    // If any part is out of range, the time stays at MinValue. The DateTime
                    // constructor can still reject combinations that pass these checks, such as
                    // hour 24 or day 31 in a shorter month, and the catch then leaves MinValue
                    // too. Milliseconds are checked but not put into the time.
                    if (mon >= 1 && mon <= 12)
                    {
                        if (day >= 1 && day <= 32)
                        {
                            if (hor >= 0 && hor <= 24)
                            {
                                if (min >= 0 && min <= 60)
                                {
                                    if (sec >= 0 && sec <= 60)
                                    {
                                        if (msec >= 0 && msec <= 999)
                                        {
                                            time = new DateTime(year, mon, day, hor, min, sec);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {

                }
                
                uid.SetTime(time);
                uid.SetSubId(subId);

                return uid;
            }
            #endregion

            #region Override Methods

            #region ToString() method
            /// <summary>
            /// 문자열 변환
            /// </summary>
            /// <returns>문자열</returns>
            public override string ToString()
            {
                string value = string.Format("{0} {1}", _time.ToString("yyyy-MM-dd HH:mm:ss"), _subId);
                return value;
            }
            #endregion

            #region ToLogString method
            /// <summary>
            /// Log 출력용 문자열 변환
            /// </summary>
            public string ToLogString()
            {
                return ToLogString(",");
            }

            /// <summary>
            /// Log 출력용 문자열 변환
            /// </summary>
            public string ToLogString(string separator)
            {
                // The log form is the date and time, then the separator, then the counter
                // zero-padded to ten digits.
                string value = string.Format("{1}{0} {2:D10}", separator, _time.ToString("yyyy-MM-dd HH:mm:ss"), _subId);
                return value;
            }
            #endregion
            #endregion
        }

        #endregion
        #endregion
    }
}
