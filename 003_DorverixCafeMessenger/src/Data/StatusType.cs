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

        Unknown = 99
    }
}
