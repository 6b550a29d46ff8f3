/*
 * Call record kinds: InBound, Missed and All follow OutBound as 2, 3 and 4.
 */
namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 통화정보 유형(종류)
    /// </summary>
    public enum CallType : byte
    {
        OutBound = 1,
        InBound,
        Missed,
        All,
        Odering = 5,
        RecvSend = 6,
    }
}
