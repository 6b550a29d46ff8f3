namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 메시지 구분.
    /// </summary>
    public enum MessageClass : byte
    {
        UnKnown = 0,

        /// <summary>
        /// 일반 메시지
        /// </summary>
        Message = 1,

        /// <summary>
        /// 자동 발송되는 공지 메시지 ==> 시스템
        /// ***사라짐***
        /// </summary>
        Notice,

        /// <summary>
        /// 시스템 <-> 모바일
        /// </summary>
        Receipt,

        /// <summary>
        /// 딸깍불 메시지
        /// </summary>
        IPTMessage,
        /// <summary>
        /// Msg, normal, Normal and User are Message (1); Ntc, SendNotice and Notify are Notice (2).
        /// </summary>
        Msg = Message,
        normal = Message,
        Normal = Message,
        Ntc = Notice,
        SendNotice = Notice,
        Sync = Receipt,
        /// <summary>
        /// Chatting is 6; no member takes 5, 7 or 10.
        /// </summary>
        Chatting = 6,
        Notify = Notice,
        Group = 8,
        Phone = 9,
        User = Message,
        SMS = 11,
        UNIFIED = 12,
        BasicInfo = 13,
    }
}
