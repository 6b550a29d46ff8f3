/*
 * Byte-sized log severities whose nonzero values are separate bits, 0x01 through 0x08.
 */
namespace Dorverix.CafeMessenger.Log
{
    public enum LogType : byte
    {
        UnKnown = 0x00,
        Info = 0x01,
        Warning = 0x02,
        Error = 0x04,
        Message = 0x08
    }
}
