/*
 * Group kinds stored in a byte. Many names are aliases, so the only distinct numbers are 0 to 7,
 * 9, 10, 11, 14, 16, 19, 254 and 255.
 */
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
        Organization = Company,
        Org = Company,
        OrgGroup = Company,
        Private = 16,
        PersonalContacts = Personal,
        PersonalContact = Personal,
        PrivateBuddy = MyGroup,
        MyChatGroup = MyChat,
        /// <summary>
        /// RecentFile, PersonalContact, PersonalContacts and UserGroup all equal Personal (3), so a
        /// switch cannot tell them apart.
        /// </summary>
        RecentFile = Personal,
        PersonalAddress = 9,
        Project = 10,
        Jobscope = 11,
        Administration = Search,
        DeptMember = Search,
        FilterGroup = 14,
        FindUser = Search,
        PrivateChat = MyChat,
        User = Search,
        UserGroup = Personal,
        Department = 19,
        Unknown = 254,
        NULL = 255,
    }
}
