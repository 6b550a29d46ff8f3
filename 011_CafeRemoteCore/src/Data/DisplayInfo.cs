using System;
using System.IO;

namespace CafeRemote.Core.Data
{
    /// <summary>
    /// A display block as it travels in a DisplaySend frame; a frame holds several back to back.
    /// Layout (little-endian Int32): ScreenWidth | ScreenHeight | PositionX | PositionY |
    /// BlockWidth | BlockHeight | data length, then the data bytes.
    /// </summary>
    public class DisplayInfo : DisplayData
    {
        public const int FIXED_LENGTH = 7 * 4;

        public byte[] GetBytes()
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(ScreenWidth);
                writer.Write(ScreenHeight);
                writer.Write(PositionX);
                writer.Write(PositionY);
                writer.Write(BlockWidth);
                writer.Write(BlockHeight);
                writer.Write(Data == null ? 0 : Data.Length);
                if (Data != null)
                    writer.Write(Data);
                writer.Flush();
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Reads one block starting at offset and returns the bytes it took; a cut-off block throws.
        /// </summary>
        public int SetData(byte[] buf, int offset)
        {
            ScreenWidth = BitConverter.ToInt32(buf, offset);
            ScreenHeight = BitConverter.ToInt32(buf, offset + 4);
            PositionX = BitConverter.ToInt32(buf, offset + 8);
            PositionY = BitConverter.ToInt32(buf, offset + 12);
            BlockWidth = BitConverter.ToInt32(buf, offset + 16);
            BlockHeight = BitConverter.ToInt32(buf, offset + 20);
            int length = BitConverter.ToInt32(buf, offset + 24);
            Data = new byte[length];
            Buffer.BlockCopy(buf, offset + FIXED_LENGTH, Data, 0, length);
            return FIXED_LENGTH + length;
        }
    }
}
