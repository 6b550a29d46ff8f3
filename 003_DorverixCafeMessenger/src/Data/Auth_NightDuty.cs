namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 야간 당직 제어 권한 정보
    /// </summary>
    public enum Auth_NightDuty
    {
        /// <summary>
        /// Unknown is -1, so None is 0, Active 1, InActive 2.
        /// </summary>
        Unknown = -1,
        None,
        Active,
        InActive,
        NotSet = None,
        On = Active,
        NightDuty = Active,
        Off = InActive,
        Release = InActive,
        NotUsed = 3,
        NoPermission = 4,
    }
}
