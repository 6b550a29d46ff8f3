/*
 * Defines a panel that adds nothing to the base Panel and exists only as its own type.
 */
using System.Windows.Forms;

namespace Dorverix.CafeMessenger.Controls
{
    public class BackgroundPanel : Panel
    {
        public BackgroundPanel() : base() { }
    }
}
