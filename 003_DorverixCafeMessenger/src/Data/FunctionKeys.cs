using System;

namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// Shift, Ctrl, Alt 키
    /// </summary>
    [Flags]
    public enum FunctionKeys
    {
        UnKnown = 0x00,
        /// <summary>
        /// Flags: Ctrl | Shift is 3, and all three keys together give 7.
        /// </summary>
        Ctrl = 0x01,
        Shift = 0x02,
        Alt = 0x04,
    }
}
