namespace Dorverix.CafeMessenger.Core.Commands
{
    /// <summary>
    /// A text header of a WM command (WMCommandHeaderVer1).
    /// </summary>
    public interface IWMCommandHeader
    {
        WMCommandType CommandType { get; }
        string UniqueId { get; }
        string GetData();
    }
}
