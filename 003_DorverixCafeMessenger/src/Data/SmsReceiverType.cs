namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// SMS 수신자 구분
    /// </summary>
    public enum SmsReceiverType : byte
    {
        /// <summary>
        /// CTI 사용자
        /// </summary>
        Internal = 0x01,
        /// <summary>
        /// 외부
        /// </summary>
        External = 0x02,
    }
}
