namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// The fax notification byte: a received fax carries its folder flag (0x10 personal, 0x20
    /// group) with the EFaxSubType in the low four bits; SendResultNoti (Failure there) reports a failed send.
    /// </summary>
    internal enum EFaxNotificationType : byte
    {
        PersonalFolder = 0x10,
        GroupFolder = 0x20,
        SendResultNoti = 0x42
    }
}
