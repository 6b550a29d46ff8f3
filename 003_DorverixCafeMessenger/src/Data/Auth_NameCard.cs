using System;

namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 약식 전자서명(SMS/MMS) 권한 정보
    /// </summary>
    [Flags]
    public enum Auth_NameCard : byte
    {
        /// <summary>
        /// Flags value: SMS | MMS is 3, meaning both.
        /// </summary>
        None = 0,
        SMS = 1,
        MMS = 2,
    }
}
