using Dorverix.Log;

namespace Dorverix.CafeMessenger.Core.Commands
{
    /// <summary>
    /// A binary command header (CommandHeaderVer1, CommandHeaderVer6): written in front of the
    /// body by GetBytes, read back by SetData, and logged through ILogOutput.
    /// </summary>
    public interface ICommandHeader : ILogOutput
    {
        byte ProtocolVersion { get; }
        CommandType CommandType { get; }
        uint CommandCode { get; }
        CommandDataType CommandDataType { get; }
        long UniqueId { get; }
        bool ResponseSuccess { get; }

        void SetData(byte[] header);
        void SetUniqueId();
        byte[] GetBytes(long dataSize);
        string ToLogString(bool viewCode);
    }
}
