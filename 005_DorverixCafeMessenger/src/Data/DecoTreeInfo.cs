/*
 * Describes how a tree node of a given type and state is drawn: its font, colours and padding,
 * stored as attributes of one XML element. ReadXml and WriteXml both walk the same static
 * attribute list. Each attribute's text form comes from a matching helper pair. Node type and
 * state are packed into one integer ID for the file. The font object is rebuilt after reading and
 * is otherwise created on first use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using Dorverix.Windows.Forms;

namespace Dorverix.CafeMessenger.Data
{
    public sealed class DecoTreeInfo
    {
        public const string TAG_NAME = "deco-info";
        public const string ATTR_ID = "id";
        public const string ATTR_FONT = "font";
        public const string ATTR_FORE_COLOR = "fore-color";
        public const string ATTR_BACK_COLOR = "back-color";
        public const string ATTR_PADDING = "padding";

        private Font _font;
        /// <summary>
        /// This order is the order in which attributes are written. Reading looks each one up by
        /// name, so order does not matter there.
        /// </summary>
        private static List<string> attributeList;

        static DecoTreeInfo()
        {
            XmlAttributeInit();
        }

        private static void XmlAttributeInit()
        {
            attributeList = new List<string>();
            attributeList.Add(ATTR_ID);
            attributeList.Add(ATTR_FONT);
            attributeList.Add(ATTR_FORE_COLOR);
            attributeList.Add(ATTR_BACK_COLOR);
            attributeList.Add(ATTR_PADDING);
        }

        public DecoTreeInfo()
        {

        }

        public int ID
        {
            get
            {
                return ConvertID(NodeType, State);
            }
        }
        public TreeNodeType NodeType { get; set; }
        public TreeNodeStates State { get; set; }

        public Font Font
        {
            get
            {
                // The font is built once from the font fields; later changes to those fields need
                // CreateFont to take effect.
                if (_font == null)
                {
                    CreateFont();
                }
                return _font;
            }
        }

        public string FontName { get; set; }
        public float FontSize { get; set; }
        public FontStyle FontStyle { get; set; }
        public GraphicsUnit FontUnit { get; set; }

        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Padding Padding { get; set; }

        public bool Bold
        {
            get { return ((FontStyle & FontStyle.Bold) == FontStyle.Bold); }
        }

        public bool Italic
        {
            get { return ((FontStyle & FontStyle.Italic) == FontStyle.Italic); }
        }

        public bool Strikeout
        {
            get { return ((FontStyle & FontStyle.Strikeout) == FontStyle.Strikeout); }
        }

        public bool Underline
        {
            get { return ((FontStyle & FontStyle.Underline) == FontStyle.Underline); }
        }

        public void CreateFont()
        {
            _font = new Font(FontName, FontSize, FontStyle, FontUnit);
        }

        public static int ConvertID(TreeNodeType type, TreeNodeStates state)
        {
            // Type goes into the upper 16 bits and state into the lower bits. Type 2 with state 3
            // gives 0x20003, which is 131075.
            int id = (int)type;
            id <<= 16;
            id += (int)state;
            return id;
        }

        public static DecoTreeInfo ReadXml(XmlReader reader)
        {
            DecoTreeInfo item = new DecoTreeInfo();
            string attr;
            foreach (string key in attributeList)
            {
                attr = reader.GetAttribute(key);
                // A missing or empty attribute leaves its property at its default value.
                if (string.IsNullOrEmpty(attr))
                    continue;

                switch (key)
                {
                    case ATTR_ID:

                        // An ID attribute first resets type and state to Content and Default, and
                        // these stay if the text is not a number.
                        item.NodeType = TreeNodeType.Content;
                        item.State = TreeNodeStates.Default;

                        int id;
                        if (int.TryParse(attr, out id))
                        {
                            // Unpacks ConvertID's layout: 131075 gives state 131075 & 0xFF = 3 and
                            // type 131075 >> 16 = 2.
                            item.State = (TreeNodeStates)(id & 0xFF);
                            item.NodeType = (TreeNodeType)(id >> 16);
                        }
                        break;

                    case ATTR_FONT:
                        ReadFontInfo(attr, item);
                        break;

                    case ATTR_FORE_COLOR:
                        item.ForeColor = Dorverix.Drawing.ColorUtil.ColorFromHexString(attr);
                        break;

                    case ATTR_BACK_COLOR:
                        item.BackColor = Dorverix.Drawing.ColorUtil.ColorFromHexString(attr);
                        break;

                    case ATTR_PADDING:
                        item.Padding = ReadPadding(attr);
                        break;
                }
            } // foreach
            // Advances the reader to the node after this element's start tag once its attributes
            // are read.
            reader.Read();
            item.CreateFont();
            return item;
        }

        public static void WriteXml(XmlWriter writer, DecoTreeInfo item)
        {
            writer.WriteStartElement(TAG_NAME);
            foreach (string key in attributeList)
            {
                switch (key)
                {
                    case ATTR_ID:
                        // The ID is derived from NodeType and State rather than stored.
                        writer.WriteAttributeString(key, item.ID.ToString());
                        break;

                    case ATTR_FONT:
                        writer.WriteAttributeString(key, WriteFontInfo(item));
                        break;

                    case ATTR_FORE_COLOR:
                        writer.WriteAttributeString(key, Dorverix.Drawing.ColorUtil.ColorToHexString(item.ForeColor));
                        break;

                    case ATTR_BACK_COLOR:
                        writer.WriteAttributeString(key, Dorverix.Drawing.ColorUtil.ColorToHexString(item.BackColor));
                        break;

                    case ATTR_PADDING:
                        writer.WriteAttributeString(key, WritePadding(item.Padding));
                        break;
                }
            } // foreach
            writer.WriteEndElement();
        }

        private static string WriteFontInfo(DecoTreeInfo item)
        {
            // The format is name;style;size;unit; with a trailing separator. Bold 9-point pixel
            // text in a font called Name is written as Name;1;9;2;.
            return string.Format("{0};{1};{2};{3};",
                item.FontName,
                (int)item.FontStyle,
                item.FontSize,
                (int)item.FontUnit);
        }

        private static void ReadFontInfo(string info, DecoTreeInfo item)
        {
            // Empty entries are dropped, so the trailing separator does not count. Anything other
            // than four parts leaves the font fields unchanged, and a part that fails to parse
            // leaves its own field unchanged.
            string[] array = info.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (array.Length != 4)
                return;

            int intValue = 0;
            float floatValue = 12.0f;
            int unitValue = 2; // 2 is pixel, default

            item.FontName = array[0];
            if (int.TryParse(array[1], out intValue))
            {
                item.FontStyle = (FontStyle)intValue;
            }
            if (float.TryParse(array[2], out floatValue))
            {
                item.FontSize = floatValue;
            }
            if (int.TryParse(array[3], out unitValue))
            {
                item.FontUnit = (GraphicsUnit)unitValue;
            }
        }

        private static string WritePadding(Padding padding)
        {
            // Written in top, right, bottom, left order, which is the order ReadPadding expects.
            return string.Format("{0},{1},{2},{3}", padding.Top, padding.Right, padding.Bottom, padding.Left);
        }

        private static Padding ReadPadding(string value)
        {
            Padding padding = Padding.Empty;

            string[] array = value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // One value gives equal padding on all sides, and int.Parse throws on a non-numeric
            // value here. Any count other than 1 or 4 yields Padding.Empty.
            if (array.Length == 1)
            {
                padding = new Padding(int.Parse(array[0]));
            }
            else if (array.Length == 4)
            {
                // Top, Right, Bottom, Left
                int left = 0;
                int top = 0;
                int right = 0;
                int bottom = 0;

                int.TryParse(array[0], out top);
                int.TryParse(array[1], out right);
                int.TryParse(array[2], out bottom);
                int.TryParse(array[3], out left);

                // The values are reordered for the constructor, which takes left, top, right,
                // bottom. "1,2,3,4" gives top 1, right 2, bottom 3, left 4. A part that fails to
                // parse becomes 0.
                padding = new Padding(left, top, right, bottom);
            }

            return padding;
        }
    }
}
