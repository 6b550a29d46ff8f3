/*
 * Phone states as byte values 0 through 8, with Unknown at 4 and NA at 5.
 */
namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 전화기 상태
    /// </summary>
    public enum PhoneStatusType : byte
    {
        Idle = 0x00,
        Active = 0x01,
        Ring = 0x02,
        Held = 0x03,
        Unknown = 0x04,
		NA = 0x05,
        UnREGISTERED = 6,
        Other = 7,
        OutHour = 8,
    }
}
