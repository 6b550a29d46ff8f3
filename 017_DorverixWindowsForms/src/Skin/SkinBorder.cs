using System;
using System.ComponentModel;

namespace Dorverix.Windows.Forms.Skin
{
    /// <summary>
    /// The four sides of a skin control's border.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SkinBorder
    {
        public SkinBorder()
            : this(new BorderLine())
        {
        }

        public SkinBorder(BorderLine all)
        {
            All = all;
        }

        public SkinBorder(BorderLine top, BorderLine right, BorderLine bottom, BorderLine left)
        {
            Top = top;
            Right = right;
            Bottom = bottom;
            Left = left;
        }

        public BorderLine Top { get; set; }

        public BorderLine Right { get; set; }

        public BorderLine Bottom { get; set; }

        public BorderLine Left { get; set; }

        /// <summary>
        /// Setting gives every side its own copy of the line, so a side can later be changed alone.
        /// Reading gives the top line when all sides are alike, otherwise null.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BorderLine All
        {
            get
            {
                if (Alike(Top, Right) && Alike(Top, Bottom) && Alike(Top, Left)) return Top;
                return null;
            }
            set
            {
                BorderLine line = value ?? new BorderLine();
                Top = line.Clone();
                Right = line.Clone();
                Bottom = line.Clone();
                Left = line.Clone();
            }
        }

        private static bool Alike(BorderLine a, BorderLine b)
        {
            if (a == null || b == null) return a == b;
            return a.Width == b.Width && a.ActiveColor == b.ActiveColor && a.InactiveColor == b.InactiveColor;
        }
    }
}
