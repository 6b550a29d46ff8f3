using System;
using System.ComponentModel;

namespace Dorverix.Windows.Forms.Skin
{
    /// <summary>
    /// Rounding of two corners (top or bottom) of a skin control: the corner radius in pixels and
    /// the pull of the corner curve toward the corner (Tension: 0 gives a straight cut, about 0.55
    /// a circular arc, 1 a nearly square corner).
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class BorderRound
    {
        public BorderRound()
        {
        }

        public BorderRound(int radius, float tension, float controlPoint)
        {
            Radius = radius;
            Tension = tension;
            ControlPoint = controlPoint;
        }

        public int Radius { get; set; }

        public float Tension { get; set; }

        public float ControlPoint { get; set; }
    }
}
