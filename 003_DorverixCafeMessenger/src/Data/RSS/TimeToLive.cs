/*
 * Refresh intervals in minutes: HalfHour is 30, Hour is 60 and Day is 60 * 24 = 1440.
 */
namespace Dorverix.CafeMessenger.Data.RSS
{
    /// <summary>
    /// TimeToLive
    /// </summary>
    public enum TimeToLive
    {
        RssTTL = 0,
        HalfHour = 30,
        Hour = 60,
        Day = 60 * 24,
    }
}
