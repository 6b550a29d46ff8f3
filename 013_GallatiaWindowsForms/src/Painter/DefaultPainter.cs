/*
 * Passes the owning SmartListBox to ListBoxPainterBase and adds no drawing behaviour of its own.
 */
namespace Gallatia.Windows.Forms.Painter
{
    public class DefaultPainter : ListBoxPainterBase
    {
        public DefaultPainter(SmartListBox owner)
            : base(owner)
        { }
    }
}
