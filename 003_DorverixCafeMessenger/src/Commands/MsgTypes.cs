namespace Dorverix.CafeMessenger.Commands
{
    /// <summary>
    /// The "msgType" byte of a SendMessage request; Sync marks a read receipt sent back to the
    /// sender of a message.
    /// </summary>
    public enum MsgTypes : byte
    {
        Sync = 9,
    }
}
