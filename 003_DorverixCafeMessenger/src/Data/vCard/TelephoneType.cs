using System;

namespace Dorverix.CafeMessenger.Data.vCard
{
    /// <summary>
    /// Flags: each type is one bit, so WORK | VOICE is 2 | 8 = 10; UnKnown is 0.
    /// </summary>
    [Flags]
    internal enum TelephoneType
    {
        UnKnown	//"기타"
            = 0,

        PREF	//"대표번호"
            = 1,

        WORK	//"회사 전화"
            = 2,

        HOME	//"집 전화"
            = 4,

        VOICE	//"전화"
            = 8,

            FAX	//"팩스"
            = 16,

        MSG	//"메시지 서비스"
            = 32,

        CELL	//"휴대폰"
            = 64,

        PAGER	//"호출기"
            = 128,

        BBS	//"BBS"
            = 256,

        MODEM	//"모뎀"
            = 512,

        CAR	//"자동차 전화"
            = 1024,

        ISDN	//"ISDN"
            = 2048,

        VIDEO	//"Video TeleConference"
            = 4096
    }
}
