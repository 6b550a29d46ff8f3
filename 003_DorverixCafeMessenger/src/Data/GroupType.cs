namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 그룹 유형
    /// </summary>
    public enum GroupType : byte
    {
        Common = 0x00,
        MyGroup = 0x01,
        Company = 0x02,
        Personal = 0x03,
        Favorite = 0x04,
        Search = 0x05,
        OpenUC = 0x06,

        MyChat = 0x07,
    }
}
