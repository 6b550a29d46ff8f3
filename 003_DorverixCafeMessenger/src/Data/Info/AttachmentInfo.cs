/*
 * Holds attachment limits for messages and chats, each kept as a plain number plus a FileSizeUnit
 * and filled from text by the Set methods. A size setting is given as "number,unit"; for example
 * "10,2" sets the number to 10 and the unit to the FileSizeUnit whose value is 2. Text that is
 * empty, has the wrong shape or fails to parse leaves the current value as it was. MessageMaxSize
 * and ChatMaxSize turn the pair into bytes through Power. The *SizeString properties pair the
 * number with the label from GetFileSizeString.
 */
using System;

namespace Dorverix.CafeMessenger.Data.Info
{
    public class AttachmentInfo
    {
        #region Attribute

        /// <summary>
        /// Client is also what SetDestType falls back to for null or empty text.
        /// </summary>
        private DestType _destType = DestType.Client;

        private Int32 _msgMaxSize;
        private FileSizeUnit _msgMaxUnit;
        private Int32 _msgMaxCnt;

        private Int32 _chatMaxSize;
        private FileSizeUnit _chatMaxUnit;

        #endregion

        #region Property
        public DestType DestType
        {
            get { return _destType; }
            set { _destType = value; }
        }

        public Int64 MessageMaxSize
        {
            // The Int32 is widened to Int64 before multiplying, so large limits do not overflow
            // Int32; e.g. 5 with MegaByte gives 5 × 1048576 = 5242880.
            get { return _msgMaxSize * Power(_msgMaxUnit); }
        }
        public Int32 MessageMaxSizeWithOutUnit
        {
            get { return _msgMaxSize; }
            set { _msgMaxSize = value; }
        }
        public FileSizeUnit MessageSizeUnit
        {
            get { return _msgMaxUnit; }
            set { _msgMaxUnit = value; }
        }
        public Int32 MessageMaxCount
        {
            get { return _msgMaxCnt; }
            set { _msgMaxCnt = value; }
        }

        public String MessageSizeString
        {
            // Gives text such as "10 MB".
            get { return MessageMaxSizeWithOutUnit.ToString() + " " + GetFileSizeString(MessageSizeUnit); }
        }

        public Int64 ChatMaxSize
        {
            get { return _chatMaxSize * Power(_chatMaxUnit); }
        }
        public Int32 ChatMaxSizeWithOutUnit
        {
            get { return _chatMaxSize; }
            set { _chatMaxSize = value; }
        }
        public FileSizeUnit ChatSizeUnit
        {
            get { return _chatMaxUnit; }
            set { _chatMaxUnit = value; }
        }

        public String ChatSizeString
        {
            get { return ChatMaxSizeWithOutUnit.ToString() + " " + GetFileSizeString(ChatSizeUnit); }
        }

        #endregion

        #region Method

        public void SetDestType(String value)
        {
            if (String.IsNullOrEmpty(value))
            {// 데이터가 없을 땐 PC로 가정
                _destType = DestType.Client;
                return;
            }

            Int32 tmp;
            // Text that is not a number leaves _destType as it was.
            if (Int32.TryParse(value, out tmp))
            {
                try
                {
                    _destType = (DestType)tmp;
                }
                catch
                {
                }
            }
        }

        public void SetMessageMaxSize(String value)
        {
            if (String.IsNullOrEmpty(value))
                return;

            // RemoveEmptyEntries makes "10,,2" split into two parts. Any other count of parts,
            // such as "10" or "10,2,3", ignores the whole value.
            String[] arrMsgMax = value.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (arrMsgMax.Length != 2)
                return;

            Int32 tmp;
            // Each half is parsed on its own: "abc,2" keeps the old number but still updates the
            // unit.
            if (Int32.TryParse(arrMsgMax[0], out tmp))
                _msgMaxSize = tmp;
            if (Int32.TryParse(arrMsgMax[1], out tmp))
            {
                try
                {
                    // The number passes through Byte first, which keeps only its low eight bits in
                    // the default unchecked context; for example, 258 becomes 2.
                    _msgMaxUnit = (FileSizeUnit)(Byte)tmp;
                }
                catch
                {
                }
            }
        }

        public void SetMessageMaxCount(String value)
        {
            if (String.IsNullOrEmpty(value))
                return;

            Int32 tmp;
            // A failed parse keeps the previous count.
            if (Int32.TryParse(value, out tmp))
                _msgMaxCnt = tmp;
        }

        public void SetChatMaxSize(String value)
        {
            if (String.IsNullOrEmpty(value))
                return;

            String[] arrChatMax = value.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (arrChatMax.Length != 2)
                return;

            Int32 tmp;
            // Follows the same rules as SetMessageMaxSize, applied to the chat fields.
            if (Int32.TryParse(arrChatMax[0], out tmp))
                _chatMaxSize = tmp;
            if (Int32.TryParse(arrChatMax[1], out tmp))
            {
                try
                {
                    _chatMaxUnit = (FileSizeUnit)(Byte)tmp;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns 1024 raised to the step of the unit; for example, GigaByte gives 1024³ =
        /// 1073741824. A unit not in the switch keeps pow at 0 and returns 1.
        /// </summary>
        public static Int64 Power(FileSizeUnit unit)
        {
            Int64 rt = 1;

            Int32 pow = 0;
            switch (unit)
            {
                case FileSizeUnit.Byte: pow = 0; break;
                case FileSizeUnit.KiloByte: pow = 1; break;
                case FileSizeUnit.MegaByte: pow = 2; break;
                case FileSizeUnit.GigaByte: pow = 3; break;
                case FileSizeUnit.TeraByte: pow = 4; break;
            }

            for (Int32 i = 0; i < pow; ++i)
                rt *= 1024;

            return rt;
        }

        public static String GetFileSizeString(FileSizeUnit unit)
        {
            String rt = String.Empty;
            // A unit not listed returns an empty label, so the size strings end in a trailing
            // space, such as "10 ".
            switch (unit)
            {
                case FileSizeUnit.Byte: rt = "Byte"; break;
                case FileSizeUnit.KiloByte: rt = "KB"; break;
                case FileSizeUnit.MegaByte: rt = "MB"; break;
                case FileSizeUnit.GigaByte: rt = "GB"; break;
                case FileSizeUnit.TeraByte: rt = "TB"; break;
            }
            return rt;
        }
        #endregion
    }
}
