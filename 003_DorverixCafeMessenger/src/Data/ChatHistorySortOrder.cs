/*
 * The sort key sits in bit 0x10 and the direction in bit 0x01, so NAME | ASC is 0x11.
 */
using System;

namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 채팅기록 정렬조건
    /// </summary>
    [Flags]
    public enum ChatHistorySortOrder : byte
    {
        DATE = 0x00,
        NAME = 0x10,

        DESC = 0x00,
        ASC = 0x01,
        Newest = DATE | DESC,
    }
}
