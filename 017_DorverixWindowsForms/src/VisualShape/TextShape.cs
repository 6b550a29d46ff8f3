/*
 * A rectangle shape that shows a dimmed hint in place of its text while the text is empty. The
 * hint is saved to and loaded from an XML attribute alongside the base shape's attributes.
 */
using System.Drawing;
using System.Xml;

namespace Dorverix.Windows.Forms.VisualShape
{
    /// <summary>
    /// Text shape.
    /// </summary>
    public class TextShape : RectangleShape
    {

        #region Document attribute

        /// <summary>
        /// 提示文本属性。
        /// </summary>
        public const string ATTR_HINT_TEXT = "hint";

        #endregion

        private string _hintText;

        /// <summary>
        /// 获取或设置文本默认显示。
        /// </summary>
        public string HintText
        {
            get
            {
                // Never returns null: a null or empty stored hint reads as an empty string.
                return string.IsNullOrEmpty(_hintText) ? string.Empty : _hintText;
            }
            set
            {
                _hintText = value;
            }
        }

        /// <summary>
        /// 获取或设置文本显示值。
        /// </summary>
        public override string Text
        {
            get
            {
                // With an empty base text and hint "Name", this returns "Name"; the setter stores
                // only the real text, so a read can differ from what was set.
                return (!HasText) ? HintText : base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// 获取或设置文本前景色。
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                // Alpha 150 of 255 dims the hint, replacing any alpha the base color had.
                return (!HasText) ? Color.FromArgb(150, base.ForeColor) : base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        private bool HasText
        {
            get
            {
                return !string.IsNullOrEmpty(base.Text);
            }
        }

        /// <summary>
        /// Text shape constructor.
        /// </summary>
        public TextShape()
        {
            TagName = "txt";
        }

        /// <summary>
        /// 从指定的 Xml 读取器中读取自定义属性。
        /// </summary>
        /// <param name="reader"></param>
        protected override void CustomReadAttribute(XmlReader reader)
        {
            string attValue = reader.GetAttribute(ATTR_HINT_TEXT);
            // An absent or empty attribute keeps the current hint.
            if (!string.IsNullOrEmpty(attValue))
            {
                this.HintText = attValue;
            }
        }

        /// <summary>
        /// 将自定义属性写入指定的 Xml 写入器。
        /// </summary>
        /// <param name="writer"></param>
        protected override void CustomWriteAttribute(XmlWriter writer)
        {
            // Written even when there is no hint, as an empty string, which reading then ignores.
            writer.WriteAttributeString(ATTR_HINT_TEXT, this.HintText);
        }

    }

}
