namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 야간 당직 제어 권한 정보
    /// </summary>
    public enum Auth_NightDuty
    {
        Unknown = -1,
        None,
        Active,
        InActive,
    }
}
