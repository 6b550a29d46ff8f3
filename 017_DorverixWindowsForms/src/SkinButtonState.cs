using System;

namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// Drawing state of a skin button. Normal, MouseOver, MouseDown and Disable select the frame of
    /// the button image; Default and Focused are overlays added to one of them.
    /// </summary>
    [Flags]
    public enum SkinButtonState
    {
        Normal = 0,
        MouseOver = 1,
        MouseDown = 2,
        Disable = 4,
        Default = 8,
        Focused = 16
    }
}
