namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// SMS 발신번호 구분
    /// </summary>
    public enum SmsSendNumberType : byte
    {
        /// <summary>
        /// 핸드폰번호
        /// </summary>
        Mobile = 0x01,
        /// <summary>
        /// CTI번호
        /// </summary>
        Extension = 0x02,
        /// <summary>
        /// UcPhone is 3; Telephone only aliases Extension (2).
        /// </summary>
        UcPhone = 3,
        Telephone = Extension,
    }
}
