using System;
using Newtonsoft.Json;

namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 메시지(통합박스) 유형
    /// </summary>
    [Flags]
    public enum MessageType : byte
    {
        None = 0x00,

        /// <summary>
        /// 보내기
        /// </summary>
        Send = 0x01,

        /// <summary>
        /// 받기
        /// </summary>
        Receive = 0x02,

        /// <summary>
        /// 모두
        /// </summary>
        All = 0x03,
        /// <summary>
        /// All is Send | Receive (3), so HasFlag(Send) and HasFlag(Receive) are true for All.
        /// </summary>
        ALL = All,
        all = All,
        Full = All,
        SEND = Send,
        send = Send,
        RECV = Receive,
        recieve = Receive,
        /// <summary>
        /// Reseve is 4, a bit outside All; NomalMessage aliases Receive (2).
        /// </summary>
        Reseve = 4,
        NomalMessage = Receive,
    }
}
