using System;

namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// SMS 발송 Type
    /// </summary>
    public enum SmsSendType : int
    {
        /// <summary>
        /// SMS 일반
        /// </summary>
        SMS = 0,

        /// <summary>
        /// SMS 확장
        /// </summary>
        MMS = 1,

        /// <summary>
        /// 딸깍불 에이전트
        /// </summary>
        IPT_MSG = 2,
        /// <summary>
        /// Reserved aliases IPT_MSG (2), so converting 2 to text may give either name.
        /// </summary>
        Reserved = IPT_MSG,
    }
}
