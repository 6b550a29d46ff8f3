/*
 * Holds a color and its name, plus a location and row/column values that callers set after
 * construction.
 */
using System.Drawing;

namespace Dorverix.Windows.Forms
{
    public class ColorInfo
    {
        public Color Color { get; set; }
        public string Name { get; set; }
        public Point Location { get; set; }
        public int Row { get; set; }
        public int Column { get; set; }

        public ColorInfo(Color color, string name)
        {
            Color = color;
            Name = name;
        }
    }
}
