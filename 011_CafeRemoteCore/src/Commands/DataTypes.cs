/*
 * Defines byte and short enumerations that tag a telegram's payload format, its sender and
 * direction, and a success or fail result.
 */
using System;

namespace CafeRemote.Core.Commands
{
    public enum DataTypes : byte
    {
        None  = 0,
        Image = 1,
        Text  = 2,
        Xml   = 3,
        Json  = 4,
        File  = 5,
        Bytes = 6  // binary, e.g. DisplayInfo blocks back to back
    }


    [Flags]
    public enum TelegramTypes : byte
    {
        S_Agent       = 0x10,
        S_Client      = 0x20,
        S_RelayServer = 0x40,
        D_Request     = 0x01,
        D_Response    = 0x02,
        D_Notify      = 0x04,
        /// <summary>
        /// Client sender 0x20 ORed with request direction 0x01 gives 0x21.
        /// </summary>
        RequestTelegram = S_Client | D_Request,
    }

    public enum ResponseCodes : short
    {
        Fail    = 0, //명시적 Enum 무시
        Success = 1
    }
}
