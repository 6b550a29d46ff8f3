/*
 * UCTI requests are Login 1 and Logout 2, with Mask 0xFF covering the whole byte.
 */
namespace Dorverix.CafeMessenger.Data
{
    public enum UCTIRequestCode : byte
    {
        Login = 0x00000001,
        Logout = 0x00000002,
        Mask = 0x000000FF
    }
}
