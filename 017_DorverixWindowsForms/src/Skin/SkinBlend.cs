using System;
using System.ComponentModel;

namespace Dorverix.Windows.Forms.Skin
{
    /// <summary>
    /// One point of a gradient blend: the blend factor at a relative position (0 to 1).
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SkinBlend
    {
        public SkinBlend()
        {
        }

        public SkinBlend(float factor, float position)
        {
            Factor = factor;
            Position = position;
        }

        public float Factor { get; set; }

        public float Position { get; set; }
    }
}
