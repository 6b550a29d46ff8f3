/*
 * Tray request codes, with Mask at 0xFF, which covers the whole byte.
 */
namespace Dorverix.CafeMessenger.Data
{
    public enum DaldeliaTrayRequestCode : byte
    {
        MonitorRegister = 0x01,
        MonitorSuccess = 0x02,
        MonitorFailure = 0x03,

        ErrorNotify = 0x10,

        Mask = 0xFF
    }
}
