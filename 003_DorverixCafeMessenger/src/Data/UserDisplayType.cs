/*
 * Name layout bits 0x01 to 0x08 sit in the low byte and view bits 0x100 to 0x400 sit above it,
 * e.g. Name | ViewTeamName = 0x201.
 */
using System;

namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 사용자 표시 방식
    /// </summary>
    [Flags]
    public enum UserDisplayType
    {
        Unknown = 0x00,
        Name = 0x01,
        NameAndPoz = 0x02,
        PozAndName = 0x04,
        NameAndBiz = 0x08,

        ViewNickName = 0x100,
        ViewTeamName = 0x200,
        ViewCompanyName = 0x400,
    }
}
