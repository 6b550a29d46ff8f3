namespace Dorverix.CafeMessenger.Core.Commands
{
    /// <summary>
    /// Type digit of a WM command header; written as one character, so every value is 0-9.
    /// </summary>
    public enum WMCommandType : byte
    {
        Request = 1,
        Response = 2,
        Notify = 3,
    }

    /// <summary>
    /// Data type digit of a WM command header, one character like the type.
    /// </summary>
    public enum WMCommandDataType : byte
    {
    }
}
