using System;
using System.Collections;

namespace Dorverix.Windows.Forms.Skin
{
    /// <summary>
    /// The blend points of a gradient, in order.
    /// </summary>
    [Serializable]
    public class SkinBlendCollection : CollectionBase
    {
        public SkinBlend this[int index]
        {
            get { return (SkinBlend)List[index]; }
            set { List[index] = value; }
        }

        public int Add(SkinBlend blend)
        {
            return List.Add(blend);
        }

        public void AddRange(SkinBlend[] blends)
        {
            InnerList.AddRange(blends);
        }

        public SkinBlend[] GetValues()
        {
            SkinBlend[] values = new SkinBlend[InnerList.Count];
            InnerList.CopyTo(values);
            return values;
        }
    }
}
