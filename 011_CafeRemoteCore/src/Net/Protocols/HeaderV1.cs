using System;
using System.IO;
using CafeRemote.Core.Commands;

namespace CafeRemote.Core.Net.Protocols
{
    /// <summary>
    /// Protocol version 1 frame: the 26 header bytes in the order of Header's WIDTH_ constants
    /// (little-endian, as BinaryReader/BinaryWriter write them), then DataLength bytes of data.
    /// DataLength(8) | HeaderLength(1) | ProtocolVersion(1) | TelegramType(1) | CommandCode(4) |
    /// ResponseCode(2) | DataType(1) | TransTime(8, carried in UniqueCode)
    /// </summary>
    public class HeaderV1 : Header
    {
        public const int HEADER_LENGTH = WIDTH_DATA_LENGTH + WIDTH_HEADER_LENGTH + WIDTH_PROTOCOL_VERSION + WIDTH_TELEGRAM_TYPE
                                         + WIDTH_COMMAND_CODE + WIDTH_RESPONSE_CODE + WIDTH_DATA_TYPE + WIDTH_TRANS_TIME;

        public HeaderV1(object owner)
        {
            Owner = owner;
            ProtocolVersion = ProtocolVersions.Version1;
        }

        /// <summary>
        /// Blocks until one whole frame is read; the data is read in pieces of databufferSize bytes.
        /// A stream that ends inside a frame throws EndOfStreamException.
        /// </summary>
        public override void ReadData(BinaryReader reader, int databufferSize)
        {
            long dataLength = reader.ReadInt64();
            int headerLength = reader.ReadByte();
            ProtocolVersion = (ProtocolVersions)reader.ReadByte();
            TelegrameType = (TelegramTypes)reader.ReadByte();
            CommandCode = (CommandCodes)reader.ReadUInt32();
            ResponseCode = reader.ReadInt16();
            DataType = (DataTypes)reader.ReadByte();
            UniqueCode = reader.ReadUInt64();

            // A longer header from a later version keeps its extra bytes before the data.
            if (headerLength > HEADER_LENGTH)
                reader.ReadBytes(headerLength - HEADER_LENGTH);

            if (dataLength <= 0)
            {
                Data = null;
                return;
            }

            byte[] data = new byte[dataLength];
            int read = 0;
            while (read < data.Length)
            {
                int n = reader.Read(data, read, Math.Min(Math.Max(databufferSize, 1), data.Length - read));
                if (n <= 0)
                    throw new EndOfStreamException("[HeaderV1.ReadData] Stream closed in the middle of a frame");
                read += n;
            }
            Data = data;
        }

        public override byte[] ToBytes()
        {
            if (UniqueCode == 0)
                UniqueCode = (ulong)DataUtils.GetCurrentMilisecond();

            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write((long)(HasData ? Data.Length : 0));
                writer.Write((byte)HEADER_LENGTH);
                writer.Write((byte)ProtocolVersion);
                writer.Write((byte)TelegrameType);
                writer.Write((uint)CommandCode);
                writer.Write(ResponseCode);
                writer.Write((byte)DataType);
                writer.Write(UniqueCode);
                if (HasData)
                    writer.Write(Data);
                writer.Flush();
                return stream.ToArray();
            }
        }

        public override string ToString()
        {
            return string.Format("[HeaderV1] Type:{0} Cmd:{1} Res:{2} DataType:{3} Length:{4}",
                                 TelegrameType, CommandCode, ResponseCode, DataType, HasData ? Data.Length : 0);
        }
    }
}
