/*
 * Byte-sized destinations for log output; zero means unknown.
 */
namespace Dorverix.CafeMessenger.Log
{
    public enum LogTarget : byte
    {
        UnKnown = 0x00,
        File = 0x01,
        Event = 0x02
    }
}
