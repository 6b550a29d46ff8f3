/*
 * Log file kinds numbered 0 to 4, with zero meaning none.
 */
namespace Dorverix.CafeMessenger.Log
{
    public enum LogFileType
    {
        NONE = 0,
        CMD = 1,
        ERR = 2,
        LOG = 3,
        NET = 4
    }
}
