using System;
using System.ComponentModel;
using System.Drawing;
using Dorverix.Drawing;

namespace Dorverix.Windows.Forms.Skin
{
    /// <summary>
    /// One side of a <see cref="SkinBorder"/>: its width and its colours while the control is
    /// enabled (active) and disabled (inactive).
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class BorderLine
    {
        public BorderLine()
            : this(SystemColors.ControlDark, SystemColors.ControlLight, 0)
        {
        }

        public BorderLine(Color activeColor, Color inactiveColor, int width)
        {
            ActiveColor = activeColor;
            InactiveColor = inactiveColor;
            Width = width;
        }

        /// <summary>
        /// Colours are given as "#AARRGGBB" (or "#RRGGBB") text, e.g. "#FF474747".
        /// </summary>
        public BorderLine(string activeColor, string inactiveColor, int width)
            : this(FromHex(activeColor), FromHex(inactiveColor), width)
        {
        }

        [Description("활성 상태의 선 색을 가져오거나 설정합니다.")]
        public Color ActiveColor { get; set; }

        [Description("비활성 상태의 선 색을 가져오거나 설정합니다.")]
        public Color InactiveColor { get; set; }

        [Description("선의 두께를 가져오거나 설정합니다.")]
        public int Width { get; set; }

        public BorderLine Clone()
        {
            return new BorderLine(ActiveColor, InactiveColor, Width);
        }

        private static Color FromHex(string value)
        {
            string hex = (value ?? string.Empty).TrimStart('#');
            if (hex.Length == 6) hex = "FF" + hex;
            return ColorUtil.ColorFromHexString(hex);
        }
    }
}
