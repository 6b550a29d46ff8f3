namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 사용자 유형
    /// </summary>
    public enum UserType : byte
    {
        UcUser = 0x01,
        Personal = 0x02,
        MyChat = 0x03,
        OpenUcUser = 0x08,
        UnKnown = 0xFF
    }
}
