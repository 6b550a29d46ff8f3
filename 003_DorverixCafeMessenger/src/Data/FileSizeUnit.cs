using System;

namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// Byte, KiloByte, MegaByte 등 파일 크기를 표시하는 단위
    /// </summary>
    public enum FileSizeUnit : byte
    {
        Byte,
        KiloByte,
        MegaByte,
        GigaByte,
        TeraByte,
        /// <summary>
        /// MB and GB alias MegaByte (2) and GigaByte (3); Byte is 0.
        /// </summary>
        MB = MegaByte,
        GB = GigaByte,
    }
}
