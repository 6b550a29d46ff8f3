/*
 * Subclasses ProfessionalColorTable without overriding any color, so every color comes from the
 * base table.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Gallatia.Windows.Forms
{
    public class SmartColorTable : ProfessionalColorTable
    {
        public SmartColorTable() : base(){}
    }
}
