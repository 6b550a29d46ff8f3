using System.ComponentModel;
using System.Windows.Forms;

namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// Horizontal scroll bar that a skin control places inside itself.
    /// </summary>
    [ToolboxItem(false)]
    public class SkinHScrollBar : HScrollBar
    {
    }

    /// <summary>
    /// Vertical scroll bar that a skin control places inside itself.
    /// </summary>
    [ToolboxItem(false)]
    public class SkinVScrollBar : VScrollBar
    {
    }
}
