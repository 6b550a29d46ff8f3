/*
 * Delivery target kinds, with UnKnown as the zero default.
 */
namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 대상
    /// </summary>
    public enum DestType
    {
        UnKnown = 0,
        Server = 1,
        Client = 2,
        OfflineMessage = 3,
    }
}
