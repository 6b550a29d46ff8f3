using System;
using System.ComponentModel;

namespace Dorverix.Windows.Forms.Skin
{
    /// <summary>
    /// Rounding of the top and the bottom corners of a skin control.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SkinBorderRound
    {
        public SkinBorderRound()
            : this(new BorderRound(), new BorderRound())
        {
        }

        public SkinBorderRound(BorderRound top, BorderRound bottom)
        {
            Top = top;
            Bottom = bottom;
        }

        public BorderRound Top { get; set; }

        public BorderRound Bottom { get; set; }
    }
}
