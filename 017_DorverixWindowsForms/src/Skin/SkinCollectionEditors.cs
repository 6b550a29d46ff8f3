using System;
using System.ComponentModel.Design;

namespace Dorverix.Windows.Forms.Skin
{
    /// <summary>
    /// Designer editor of a <see cref="SkinBlendCollection"/>.
    /// </summary>
    public class SkinBlendCollectionEditor : CollectionEditor
    {
        public SkinBlendCollectionEditor(Type type)
            : base(type)
        {
        }

        protected override Type CreateCollectionItemType()
        {
            return typeof(SkinBlend);
        }
    }

    /// <summary>
    /// Designer editor of a <see cref="SkinInCollection"/>: its items are skin buttons.
    /// </summary>
    public class SkinInCollectionEditor : CollectionEditor
    {
        public SkinInCollectionEditor(Type type)
            : base(type)
        {
        }

        protected override Type CreateCollectionItemType()
        {
            return typeof(SkinInButton);
        }
    }

    /// <summary>
    /// Shows a <see cref="CaptionDesign"/> as an expandable property in the designer.
    /// </summary>
    internal class CaptionDesignConverter : System.ComponentModel.ExpandableObjectConverter
    {
    }
}
