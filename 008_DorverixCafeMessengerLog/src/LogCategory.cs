/*
 * Log categories, each a distinct value set in the top byte.
 */
namespace Dorverix.CafeMessenger.Log
{
    public enum LogCategory
    {
        Common = 0x71000000,
        System = 0x72000000,
        File = 0x73000000,
        Data = 0x74000000,
        Network = 0x78000000
    }
}
