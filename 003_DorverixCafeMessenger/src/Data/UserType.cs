/*
 * User kinds in a byte. Nine names, such as User, Employee, Me and Internal, equal UcUser (1), and
 * Unknown equals UnKnown (0xFF).
 */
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
        UnKnown = 0xFF,
        User = UcUser,
        USER = UcUser,
        Normal = UcUser,
        General = UcUser,
        Employee = UcUser,
        Organization = UcUser,
        ACTIVE = UcUser,
        Unknown = UnKnown,
        Me = UcUser,
        /// <summary>
        /// Explicit values 6, 7 and 9 to 19 follow, leaving 4 and 5 unassigned.
        /// </summary>
        System = 6,
        Department = 7,
        Guest = 9,
        OtherDomain = 10,
        CafeExUser = 11,
        Bot = 12,
        Customer = 13,
        Elmera = 14,
        Ixvavel = 15,
        RegendaAccount = 16,
        Room = 17,
        OuterMember = 18,
        Webhard = 19,
        Internal = UcUser,
    }
}
