/*
 * Chat notification codes, numbered implicitly from Unknown = 0 to WinActive = 4.
 */
namespace Dorverix.CafeMessenger.Data
{
    public enum ChatNotifyCode : byte
    {
        Unknown,
        Enter,
        Exit,
        InviteFailure,
        WinActive
    }
}
