namespace Dorverix.CafeMessenger.Core.Commands
{
    /// <summary>
    /// First header byte: the layout of the header that follows.
    /// </summary>
    public enum CommandProtocolVersion : byte
    {
        Version_1 = 1,
        Version_6 = 6,
    }
}
