/*
 * User presence states as short values: Logout to Dispatch take implicit values 0 to 10,
 * MobileOnline is 11, Invisible is 12 and Unknown is 99.
 */
namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 사용자의 방해금지, 부재 등 상태 정보
    /// </summary>
    public enum StatusType : short
    {
        Logout,
        OnLine,
        Leave,
        Eat,
        Busy,
        Trip,
        Meeting,
        OffLine,
        Vacation,
        DND,
        Dispatch,

        /// <summary>
        /// 모바일에서 보낸 상황코드
        /// </summary>
        MobileOnline = 11,

        Unknown = 99,
        Invisible = 12,
        /// <summary>
        /// The upper-case run from 20 to 32 is separate from the first run: OFFLINE is 27 while
        /// OffLine is 7, and MEETING is 31 while Meeting is 6.
        /// </summary>
        NONE = 20,
        FREE = 21,
        RESERVE = 22,
        CHART_IN = 23,
        SLEEP = 24,
        OTHER_WORK = 25,
        OTHER_MEETING = 26,
        OFFLINE = 27,
        NOSAPCHAT = 28,
        REST = 29,
        WORK = 30,
        MEETING = 31,
        WHEREAVER = 32,
        RemovedCafeUser = 97,
        OutGroup = 98,
    }
}
