using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// The message box of the chat and note windows. Emoticons stand in the text as their tagged
    /// names ("/smile/", see <see cref="ControlPaint.Emoticon"/>); a control put in with
    /// InsertControl holds one character of the text.
    /// </summary>
    /// <remarks>
    /// <para>The emoticon text form (WriteEmoticonText/ReadEmoticonText) is the plain text. The HTML
    /// form (WriteHTML/ReadHTML) keeps each run's font and colour in a span, line breaks as br, an
    /// inserted control as the HTML text of its Tag, and, unless UseTinyTag is set, each emoticon
    /// that GetEmoticonInfo resolves as an img element carrying its id and its tagged name.</para>
    /// </remarks>
    public class EmoticonRichTextBox : RichTextBox
    {
        private const char ControlChar = '\uFFFC';
        private readonly List<Control> _inserted = new List<Control>();

        /// <summary>
        /// Whether WriteHTML writes emoticons as their tagged names instead of img elements.
        /// </summary>
        public static bool UseTinyTag { get; set; } = true;

        /// <summary>
        /// Asks for the data of an emoticon (by name or by id) when HTML is written or read.
        /// </summary>
        public event EventHandler<EmoticonEventArgs> GetEmoticonInfo;

        private static string Tag(string name)
        {
            EmoticonData tags = ControlPaint.Emoticon;
            if (name.StartsWith(tags.startTag) && name.EndsWith(tags.endTag) && name.Length > tags.startTag.Length) return name;
            return tags.startTag + name + tags.endTag;
        }

        /// <summary>
        /// Puts the emoticon's tagged name in place of the selection.
        /// </summary>
        public void InsertEmoticon(EmoticonEventArgs e)
        {
            if (e == null || string.IsNullOrEmpty(e.Name)) return;
            SelectedText = Tag(e.Name);
        }

        /// <summary>
        /// The text with its emoticon tags, without inserted controls.
        /// </summary>
        public string WriteEmoticonText()
        {
            return Text.Replace(ControlChar.ToString(), string.Empty);
        }

        public void ReadEmoticonText(string text)
        {
            ClearControls();
            Text = text ?? string.Empty;
        }

        /// <summary>
        /// Shows the control at the caret, where it takes the place of the selection.
        /// </summary>
        public void InsertControl(Control control)
        {
            int index = SelectionStart;
            SelectedText = ControlChar.ToString();
            control.Location = GetPositionFromCharIndex(index);
            Controls.Add(control);
            _inserted.Add(control);
        }

        /// <summary>
        /// The inserted controls still in the text, in text order.
        /// </summary>
        public List<Control> GetControls()
        {
            int count = 0;
            foreach (char c in Text) if (c == ControlChar) count++;
            while (_inserted.Count > count)
            {
                Control last = _inserted[_inserted.Count - 1];
                _inserted.RemoveAt(_inserted.Count - 1);
                Controls.Remove(last);
            }
            return new List<Control>(_inserted);
        }

        private void ClearControls()
        {
            foreach (Control control in _inserted) Controls.Remove(control);
            _inserted.Clear();
        }

        #region HTML

        /// <summary>
        /// The text as HTML. With <paramref name="space"/> every space is written as &amp;nbsp; so
        /// that runs of spaces survive.
        /// </summary>
        public string WriteHTML(bool space)
        {
            List<Control> controls = GetControls();
            string text = Text;
            int selStart = SelectionStart, selLength = SelectionLength;
            StringBuilder html = new StringBuilder("<html><body>");
            int control = 0, i = 0;
            while (i < text.Length)
            {
                Select(i, 1);
                Font font = SelectionFont ?? Font;
                Color color = SelectionColor;
                int end = i + 1;
                while (end < text.Length && text[end] != '\n' && text[end] != ControlChar && text[i] != '\n' && text[i] != ControlChar)
                {
                    Select(end, 1);
                    if (!Equals(SelectionFont ?? Font, font) || SelectionColor != color) break;
                    end++;
                }

                string run = text.Substring(i, end - i);
                if (run == "\n") html.Append("<br>");
                else if (run == ControlChar.ToString())
                {
                    if (control < controls.Count) html.Append(controls[control].Tag as string);
                    control++;
                }
                else
                {
                    html.AppendFormat("<span style=\"{0}\">", Style(font, color));
                    html.Append(EmoticonsToHtml(WebUtility.HtmlEncode(run), space));
                    html.Append("</span>");
                }
                i = end;
            }
            Select(selStart, selLength);
            return html.Append("</body></html>").ToString();
        }

        private static string Style(Font font, Color color)
        {
            StringBuilder style = new StringBuilder();
            style.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "font-family:'{0}';font-size:{1}pt;color:#{2:X2}{3:X2}{4:X2}",
                font.Name, Math.Round(font.SizeInPoints, 1), color.R, color.G, color.B);
            if (font.Bold) style.Append(";font-weight:bold");
            if (font.Italic) style.Append(";font-style:italic");
            if (font.Underline) style.Append(";text-decoration:underline");
            return style.ToString();
        }

        private string EmoticonsToHtml(string encoded, bool space)
        {
            if (space) encoded = encoded.Replace(" ", "&nbsp;");
            if (UseTinyTag) return encoded;
            return Regex.Replace(encoded, EmoticonPattern(), m =>
            {
                EmoticonEventArgs e = new EmoticonEventArgs(m.Value);
                GetEmoticonInfo?.Invoke(this, e);
                if (!e.HasData) return m.Value;
                return string.Format("<img src=\"{0}\" alt=\"{1}\" emoticon=\"{2}\">", WebUtility.HtmlEncode(e.ImageName), m.Value, e.Id);
            });
        }

        private static string EmoticonPattern()
        {
            EmoticonData tags = ControlPaint.Emoticon;
            return Regex.Escape(tags.startTag) + "[^" + Regex.Escape(tags.startTag + tags.endTag) + "\\s<>&]+" + Regex.Escape(tags.endTag);
        }

        private static readonly Regex HtmlToken = new Regex(@"<(/?)([a-zA-Z0-9]+)([^>]*)>|([^<]+)", RegexOptions.Compiled);
        private static readonly Regex HtmlAttribute = new Regex(@"([a-zA-Z\-]+)\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.Compiled);

        private static Dictionary<string, string> Attributes(string text)
        {
            Dictionary<string, string> attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (Match m in HtmlAttribute.Matches(text))
                attributes[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value);
            return attributes;
        }

        /// <summary>
        /// Appends the HTML's text with its fonts, colours and line breaks (callers clear the box
        /// first when it is to hold only the HTML). An emoticon img becomes its tagged name: its alt
        /// text, or the name GetEmoticonInfo gives for its id.
        /// </summary>
        public void ReadHTML(string html)
        {
            Stack<KeyValuePair<Font, Color>> styles = new Stack<KeyValuePair<Font, Color>>();
            Font font = Font;
            Color color = ForeColor;
            int skip = 0;
            foreach (Match m in HtmlToken.Matches(html ?? string.Empty))
            {
                if (m.Groups[4].Success)
                {
                    if (skip == 0) Append(WebUtility.HtmlDecode(m.Groups[4].Value).Replace('\u00A0', ' ').Replace("\r", "").Replace("\n", ""), font, color);
                    continue;
                }
                string tag = m.Groups[2].Value.ToLowerInvariant();
                bool close = m.Groups[1].Length > 0;
                if (tag == "head" || tag == "style" || tag == "script")
                {
                    skip += close ? -1 : 1;
                    continue;
                }
                if (skip > 0) continue;
                switch (tag)
                {
                    case "br":
                        Append("\n", font, color);
                        break;
                    case "p":
                    case "div":
                        if (close && TextLength > 0) Append("\n", font, color);
                        break;
                    case "img":
                        Append(ImageText(Attributes(m.Groups[3].Value)), font, color);
                        break;
                    case "span":
                    case "font":
                    case "b":
                    case "strong":
                    case "i":
                    case "em":
                    case "u":
                        if (close)
                        {
                            if (styles.Count > 0)
                            {
                                font = styles.Peek().Key;
                                color = styles.Pop().Value;
                            }
                        }
                        else
                        {
                            styles.Push(new KeyValuePair<Font, Color>(font, color));
                            ApplyStyle(tag, Attributes(m.Groups[3].Value), ref font, ref color);
                        }
                        break;
                }
            }
            Select(0, 0);
        }

        private string ImageText(Dictionary<string, string> attributes)
        {
            string alt;
            if (attributes.TryGetValue("alt", out alt) && !string.IsNullOrEmpty(alt)) return alt;
            string id;
            uint value;
            if (attributes.TryGetValue("emoticon", out id) && uint.TryParse(id, out value))
            {
                EmoticonEventArgs e = new EmoticonEventArgs(value, null, null);
                GetEmoticonInfo?.Invoke(this, e);
                if (!string.IsNullOrEmpty(e.Name)) return Tag(e.Name);
            }
            return string.Empty;
        }

        private static void ApplyStyle(string tag, Dictionary<string, string> attributes, ref Font font, ref Color color)
        {
            string family = font.Name;
            float size = font.SizeInPoints;
            FontStyle fontStyle = font.Style;
            if (tag == "b" || tag == "strong") fontStyle |= FontStyle.Bold;
            if (tag == "i" || tag == "em") fontStyle |= FontStyle.Italic;
            if (tag == "u") fontStyle |= FontStyle.Underline;

            string value;
            if (attributes.TryGetValue("face", out value)) family = value;
            if (attributes.TryGetValue("color", out value)) color = ParseColor(value, color);
            if (attributes.TryGetValue("style", out value))
            {
                foreach (string declaration in value.Split(';'))
                {
                    int colon = declaration.IndexOf(':');
                    if (colon < 0) continue;
                    string name = declaration.Substring(0, colon).Trim().ToLowerInvariant();
                    string v = declaration.Substring(colon + 1).Trim();
                    float points;
                    switch (name)
                    {
                        case "font-family": family = v.Trim('\'', '"'); break;
                        case "font-size":
                            if (float.TryParse(v.Replace("pt", ""), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out points) && points > 0) size = points;
                            break;
                        case "color": color = ParseColor(v, color); break;
                        case "font-weight": if (v == "bold") fontStyle |= FontStyle.Bold; break;
                        case "font-style": if (v == "italic") fontStyle |= FontStyle.Italic; break;
                        case "text-decoration": if (v.Contains("underline")) fontStyle |= FontStyle.Underline; break;
                    }
                }
            }
            font = new Font(family, size, fontStyle, GraphicsUnit.Point);
        }

        private static Color ParseColor(string value, Color fallback)
        {
            try
            {
                return ColorTranslator.FromHtml(value.Trim());
            }
            catch (Exception)
            {
                return fallback;
            }
        }

        private void Append(string text, Font font, Color color)
        {
            if (text.Length == 0) return;
            int start = TextLength;
            Select(start, 0);
            SelectedText = text;
            Select(start, text.Length);
            SelectionFont = font;
            SelectionColor = color;
        }

        /// <summary>
        /// The text of HTML: line breaks as new lines (as spaces when <paramref name="singleLine"/>),
        /// emoticon images as their tagged names, without tags.
        /// </summary>
        public static string ConvertHtmlToText(string html, bool singleLine)
        {
            if (string.IsNullOrEmpty(html)) return string.Empty;
            string newLine = singleLine ? " " : Environment.NewLine;
            StringBuilder text = new StringBuilder();
            int skip = 0;
            foreach (Match m in HtmlToken.Matches(html))
            {
                if (m.Groups[4].Success)
                {
                    if (skip == 0) text.Append(WebUtility.HtmlDecode(m.Groups[4].Value).Replace('\u00A0', ' ').Replace("\r", "").Replace("\n", ""));
                    continue;
                }
                string tag = m.Groups[2].Value.ToLowerInvariant();
                bool close = m.Groups[1].Length > 0;
                if (tag == "head" || tag == "style" || tag == "script") skip += close ? -1 : 1;
                else if (skip > 0) continue;
                else if (tag == "br" || (close && (tag == "p" || tag == "div"))) text.Append(newLine);
                else if (tag == "img")
                {
                    string alt;
                    if (Attributes(m.Groups[3].Value).TryGetValue("alt", out alt)) text.Append(alt);
                }
            }
            return text.ToString().Trim();
        }

        #endregion

        /// <summary>
        /// Prints the text from charFrom, as much as fits the page's margins, and returns the index
        /// of the first character left for the next page (charTo when all is printed).
        /// </summary>
        public int Print(int charFrom, int charTo, PrintPageEventArgs e)
        {
            string text = Text;
            charTo = Math.Min(charTo, text.Length);
            if (charFrom >= charTo) return charTo;

            string rest = text.Substring(charFrom, charTo - charFrom);
            Rectangle bounds = e.MarginBounds;
            using (StringFormat format = new StringFormat(StringFormat.GenericTypographic) { Trimming = StringTrimming.Word })
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                int chars, lines;
                e.Graphics.MeasureString(rest, Font, bounds.Size, format, out chars, out lines);
                chars = Math.Max(chars, 1);
                e.Graphics.DrawString(rest.Substring(0, chars), Font, brush, bounds, format);
                return charFrom + chars;
            }
        }
    }
}
