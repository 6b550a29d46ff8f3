using System;
using System.Text;

namespace Dorverix.CafeMessenger.Core.Commands.Headers
{
    /// <summary>
    /// Binary header for protocol versions 1 and 2: version 1, unique id 8, type 1, code 4,
    /// response code 1 and data type 2 bytes, with no strings. Unlike version 6, the length in
    /// front of it counts the body only. A response code of 1 means success.
    /// </summary>
    public sealed class CommandHeaderVer1 : ICommandHeader
    {
        /// <summary> 기본 헤더 크기 </summary>
        public const byte HEADER_SIZE = 17;

        /// <summary> 정상 응답코드 </summary>
        public const byte RESULT_OK = 1;

        private const int LogOutItemCount = 6;
        private const int LogOutReadabilityItemCount = 7;

        #region Properties
        public byte ProtocolVersion { get; set; } = (byte)CommandProtocolVersion.Version_1;
        public CommandType CommandType { get; set; }
        public uint CommandCode { get; set; }
        public byte ResponseCode { get; set; }
        public CommandDataType CommandDataType { get; set; }
        public long UniqueId { get; set; }
        public bool ResponseSuccess { get { return ResponseCode == RESULT_OK; } }
        #endregion

        #region ICommandHeader 구현
        public void SetData(byte[] header)
        {
            // Shorter input leaves every field unchanged, as in version 6.
            if (header == null || header.Length < HEADER_SIZE)
                return;

            ProtocolVersion = header[0];
            UniqueId = BitConverter.ToInt64(header, 1);
            CommandType = (CommandType)header[9];
            CommandCode = BitConverter.ToUInt32(header, 10);
            ResponseCode = header[14];
            CommandDataType = (CommandDataType)BitConverter.ToUInt16(header, 15);
        }

        public void SetUniqueId()
        {
            UniqueId = GetUniqueID();
        }

        public byte[] GetBytes(long dataSize)
        {
            // The 8-byte length, the 1-byte header length, then the header.
            byte[] header = new byte[CommandHeaderVer6.DATA_SIZE + 1 + HEADER_SIZE];
            BitConverter.GetBytes(dataSize).CopyTo(header, 0);
            header[8] = HEADER_SIZE;
            header[9] = ProtocolVersion;
            BitConverter.GetBytes(UniqueId).CopyTo(header, 10);
            header[18] = (byte)CommandType;
            BitConverter.GetBytes(CommandCode).CopyTo(header, 19);
            header[23] = ResponseCode;
            BitConverter.GetBytes((ushort)CommandDataType).CopyTo(header, 24);
            return header;
        }

        public string ToLogString(bool viewCode)
        {
            StringBuilder buffer = new StringBuilder();
            buffer.AppendFormat("{0}{1:D3}", viewCode ? "V:" : "", ProtocolVersion);
            buffer.AppendFormat(", {0}{1:X2}", viewCode ? "T:" : "", (byte)CommandType);
            buffer.AppendFormat(", {0}{1:X8}", viewCode ? "C:" : "", CommandCode);
            buffer.AppendFormat(", {0}{1}", viewCode ? "R:" : "", ResponseCode);
            buffer.AppendFormat(", {0}{1:X4}", viewCode ? "D:" : "", (ushort)CommandDataType);
            buffer.AppendFormat(", {0}{1}", viewCode ? "U:" : "", UniqueId);
            return buffer.ToString();
        }
        #endregion

        /// <summary>
        /// Ids come from the same generator as version 6, so pending requests of both versions
        /// never share one.
        /// </summary>
        public static long GetUniqueID()
        {
            return CommandHeaderVer6.GetUniqueID();
        }

        #region ILogOutput 구현
        // The same fields and order as CommandHeaderVer6, with the response code as a number.
        public string Write()
        {
            return Write("|");
        }
        public string Write(string separator)
        {
            return string.Join(separator, new string[] {
                UniqueId.ToString(),
                ProtocolVersion.ToString(),
                CoreUtils.GetCommandTypeString((CommandType)((byte)CommandType & 0xF0)),
                CoreUtils.GetCommandTypeString((CommandType)((byte)CommandType & 0x0F)),
                ((CommandCode & 0xFF000000) >> 24).ToString("X2"),
                (CommandCode & 0x00FFFFFF).ToString("X"),
                ResponseCode.ToString() });
        }
        public void Read(string data, string remarks)
        {
            Read(data, "|", remarks);
        }
        public void Read(string data, string separator, string remarks)
        {
            if (string.IsNullOrEmpty(data))
                return;
            string[] datas = data.Split(separator.ToCharArray());
            if (datas.Length != LogOutReadabilityItemCount)
                return;

            UniqueId = long.Parse(datas[0]);
            ProtocolVersion = byte.Parse(datas[1]);
            CommandType = CoreUtils.GetCommandType(datas[2]) | CoreUtils.GetCommandType(datas[3]);
            CommandCode = (Convert.ToUInt32(datas[4], 16) << 24) | Convert.ToUInt32(datas[5], 16);
            ResponseCode = byte.Parse(datas[6]);
        }
        public string WriteFull()
        {
            return WriteFull("|");
        }
        public string WriteFull(string separator)
        {
            return string.Join(separator, new string[] {
                UniqueId.ToString(), ProtocolVersion.ToString(), ((byte)CommandType).ToString(),
                CommandCode.ToString(), ResponseCode.ToString(), ((ushort)CommandDataType).ToString() });
        }
        public void ReadFull(string data, string remarks)
        {
            ReadFull(data, "|", remarks);
        }
        public void ReadFull(string data, string separator, string remarks)
        {
            if (string.IsNullOrEmpty(data))
                return;
            string[] datas = data.Split(separator.ToCharArray());
            if (datas.Length != LogOutItemCount)
                return;

            UniqueId = long.Parse(datas[0]);
            ProtocolVersion = byte.Parse(datas[1]);
            CommandType = (CommandType)byte.Parse(datas[2]);
            CommandCode = uint.Parse(datas[3]);
            ResponseCode = byte.Parse(datas[4]);
            CommandDataType = (CommandDataType)ushort.Parse(datas[5]);
        }
        #endregion
    }
}
