/*
 * Audit-call permission states: NotSet, On/Use and Off/Block alias None, Active and Inactive, and
 * Unauthorize is 3.
 */
namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 감사호출 권한 정보
    /// </summary>
    public enum Auth_Audit : byte
    {
        None,
        Active,
        Inactive,
        NotSet = None,
        On = Active,
        Use = Active,
        Off = Inactive,
        Block = Inactive,
        Unauthorize = 3,
    }
}
