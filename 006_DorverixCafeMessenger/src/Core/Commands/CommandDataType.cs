namespace Dorverix.CafeMessenger.Core.Commands
{
    /// <summary>
    /// Header bytes 18-19 of a command. A body is read as text only when the Xml bit (0x02) is
    /// set and as bytes only when the Binary bit (0x01) is set, so every text type carries the Xml
    /// bit. ByXml and ByJson are compared exactly by the handlers and so differ.
    /// </summary>
    public enum CommandDataType : ushort
    {
        None = 0x0000,
        Binary = 0x0001,
        Xml = 0x0002,
        ByXml = 0x0042,
        Json = 0x0082,
        ByJson = Json,
        TerminateNotifyType = 0x0102,
    }
}
