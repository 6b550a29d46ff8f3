using System;

namespace Dorverix.CafeMessenger.Core.Commands
{
    /// <summary>
    /// Header byte 9 of a command, tested as bit flags. The low nibble is the direction and the
    /// high nibble the sender; the log forms write the two nibbles as separate names. Organization
    /// and ClientManager requests carry the Request bit, so their replies are matched to them.
    /// A server reply is Server | Response (0x12), a server push Server | Notify (0x14).
    /// </summary>
    [Flags]
    public enum CommandType : byte
    {
        Request = 0x01,
        Response = 0x02,
        Notify = 0x04,
        ExpectResponse = 0x08,
        Server = 0x10,
        Client = 0x20,
        Organization = 0x40 | Request,
        ClientManager = 0x80 | Request,
    }
}
