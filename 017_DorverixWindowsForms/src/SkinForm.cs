using System.ComponentModel;
using System.Windows.Forms;

namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// Base form of the skin library's forms.
    /// </summary>
    [ToolboxItem(false)]
    public class SkinForm : Form
    {
    }
}
