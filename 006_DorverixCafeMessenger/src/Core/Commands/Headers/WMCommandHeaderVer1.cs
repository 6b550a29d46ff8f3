/*
 * Builds and parses the text header of the WM command format. It is a fixed-width string: a
 * two-digit command code, a one-digit type, a two-digit response code, a one-digit data type and a
 * 17-character unique id. SetData parses such a string and GetData writes one, and WMCommand puts
 * it in front of its payload. Unique ids come from a nested generator that combines the current
 * time, to the second, with a per-second counter of at least three digits.
 */
using System;
using System.Text;

namespace Dorverix.CafeMessenger.Core.Commands.Headers
{
    public sealed class WMCommandHeaderVer1 : IWMCommandHeader
    {
        #region Constants

        /// <summary>
        /// 시간 포맷
        /// </summary>
        public const string TIME_FORMAT = "hh:mm:ss";

        /// <summary>
        /// The size is 2+1+2+1 digits for the fixed fields plus the 17-character id, giving 23.
        /// </summary>
        public const byte HEADER_SIZE = 23;

        #endregion

        #region Constants

        /// <summary>
        /// 헤더 체계 버전명
        /// </summary>
        public const string _name = "WMHeaderVer1";

        #endregion

        #region Local Variables

        /// <summary> 명령 타입 </summary>
        private WMCommandType _cmdType;
        /// <summary> 명령 코드 </summary>
        private byte _cmdCode;
        /// <summary> 응답코드 </summary>
        private byte _resCode;
        /// <summary> 데이터 타입 </summary>
        private WMCommandDataType _dataType;
        /// <summary> 날짜 </summary>
        private string _date;

        #endregion

        #region Properties

        /// <summary> 헤더 체계 버전명 </summary>
        public string Name { get { return _name; } }

        /// <summary> 명령 타입 </summary>
        public WMCommandType CommandType { get { return _cmdType; } set { _cmdType = value; } }
        /// <summary> 전문 코드 </summary>
        public byte CommandCode { get { return _cmdCode; } set { _cmdCode = value; } }
        /// <summary> 응답코드 </summary>
        public byte ResponseCode { get { return _resCode; } set { _resCode = value; } }
        /// <summary> 데이터 타입 </summary>
        public WMCommandDataType CommandDataType { get { return _dataType; } set { _dataType = value; } }
        /// <summary> 날짜 </summary>
        public string UniqueId { get { return _date; } set { _date = value; } }
        public DateTime DateTime
        {
            get
            {
                int year = 0;
                int month = 0;
                int day = 0;
                int hour = 0;
                int min = 0;
                int sec = 0;

                // _date holds yyyyMMddHHmmss, with counter digits after it when the id was
                // generated. Fewer than 14 characters give the default DateTime. Parts that fail
                // to parse stay 0, which the DateTime constructor rejects with an exception.
                if (string.IsNullOrEmpty(_date) || _date.Length < 14)
                {
                    return new DateTime();
                }

                int.TryParse(_date.Substring(0, 4), out year);
                int.TryParse(_date.Substring(4, 2), out month);
                int.TryParse(_date.Substring(6, 2), out day);

                int.TryParse(_date.Substring(8, 2), out hour);
                int.TryParse(_date.Substring(10, 2), out min);
                int.TryParse(_date.Substring(12, 2), out sec);

                return new DateTime(year, month, day, hour, min, sec);
            }
            set
            {
                // The setter writes 14 characters, so GetData then emits a 14-character id instead
                // of the 17 that SetData reads.
                _date = value.ToString("yyyyMMddHHmmss");
            }
        }
        #endregion
        
        #region ICommandHeader 구현
        
        public void SetData(String header)
        {
            if (string.IsNullOrEmpty(header) || header.Length < HEADER_SIZE)
                return;

            int idx = 0;

            // Each field moves idx forward only if it parses. A non-numeric field leaves idx in
            // place, so the following fields, including the 17-character id, are read from shifted
            // positions.
            byte code = 0;
            // MSG_CODE
            if (byte.TryParse(header.Substring(idx, 2), out code))
            {
                CommandCode = code;
                idx += 2;
                code = 0;
            }

            // MSG_TYPE
            if (byte.TryParse(header.Substring(idx, 1), out code))
            {
                CommandType = (WMCommandType) code;
                idx += 1;
                code = 0;
            }

            // RES_CODE
            if (byte.TryParse(header.Substring(idx, 2), out code))
            {
                ResponseCode = code;
                idx += 2;
                code = 0;
            }

            // DATA_TYPE
            if (byte.TryParse(header.Substring(idx, 1), out code))
            {
                CommandDataType = (WMCommandDataType) code;
                idx += 1;
                code = 0;
            }

            // ID
            UniqueId = header.Substring(idx, 17);
        }

        /// <summary>
        /// Example: code 5, type 1, response 0 and data type 2 give 05, 1, 00 and 2, followed by
        /// the id.
        /// </summary>
        public string GetData()
        {
            StringBuilder dt = new StringBuilder();
            dt.AppendFormat("{0:D2}", CommandCode);
            // The type and data type are appended without padding, so a value of 10 or more makes
            // the header longer and shifts the id.
            dt.Append((byte)CommandType);
            dt.AppendFormat("{0:D2}", ResponseCode);
            dt.Append((byte)CommandDataType);
            dt.Append(UniqueId);

            return dt.ToString();
        }
        #endregion

        public static string GetUniqueID()
        {
            return InternalUniqueId.GetUniqueId();
        }

        #region Internal Method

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
            /// This generator restarts its counter each second and has no upper limit. It takes no
            /// lock of its own and depends on the caller's lock.
            /// </summary>
            private static int GetSubId()
            {
                {
                    DateTime current = DateTime.Now;

                    if (current.Year == time.Year &&
                        current.Month == time.Month &&
                        current.Day == time.Day &&
                        current.Hour == time.Hour &&
                        current.Minute == time.Minute &&
                        current.Second == time.Second)
                    {
                        subId++;
                    }
                    else
                    {
                        time = current;
                        subId = 1;
                    }
                }

                return subId;
            }

            public static string GetUniqueId()
            {
                string uid = string.Empty;

                DateTime current;
                int sub;
                lock (_subIdLocker)
                {
                    sub = GetSubId();
                    current = time;
                }
                // The id is the 14-digit time followed by the counter padded to three digits. The
                // first id in a second ends in 001, and a counter above 999 makes the id 18
                // characters long.
                uid = current.ToString("yyyyMMddHHmmss");
                uid += string.Format("{0:D3}", sub);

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
            /// Expects the 17-character form. A shorter id throws from Substring, and parts that
            /// fail to parse become 0, which the DateTime constructor rejects with an exception.
            /// </summary>
            public static InternalUniqueId Decoding(string uniqueId)
            {
                InternalUniqueId uid = new InternalUniqueId();

                int year, mon, day, hor, min, sec, msg;

                int.TryParse(uniqueId.Substring(0, 4), out year);
                int.TryParse(uniqueId.Substring(4, 2), out mon);
                int.TryParse(uniqueId.Substring(6, 2), out day);

                int.TryParse(uniqueId.Substring(8, 2), out hor);
                int.TryParse(uniqueId.Substring(10, 2), out min);
                int.TryParse(uniqueId.Substring(12, 2), out sec);

                int.TryParse(uniqueId.Substring(14, 3), out msg);

                uid.SetTime(new DateTime(year, mon, day, hor, min, sec));
                uid.SetSubId(msg);

                return uid;
            }
            #endregion
        }

        #endregion
    }
}
