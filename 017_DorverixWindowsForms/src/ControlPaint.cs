/*
 * Skinned drawing helpers for Windows Forms controls: a themed progress bar, buttons built from a
 * bitmap strip, button image and text layout, conversions between ContentAlignment and
 * StringAlignment, and text with inline emoticon images. Button drawing runs in three steps: the
 * theme overload picks a resource strip, the main overload composes the chosen frames off-screen,
 * and InternalDrawButton stretches one frame into the target size. Emoticon drawing scans text for
 * tag pairs and asks the static GetEmoticonInfo event to resolve each tag to an image file. The
 * Emoticon tag settings are static, so every caller in the process shares them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

using Dorverix.Properties;

namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// Draw tools class
    /// </summary>
    /// <DateTime>2008-01-15 17-30</DateTime>
    /// <Version>v1.0</Version>
    public class ControlPaint
    {
        /// <summary>
        /// Minimum remaining width, in pixels, needed to place an emoticon. Only the Graphics
        /// overload of DrawEmoticonText checks it, and it stops drawing when the space left is this
        /// small or smaller.
        /// </summary>
        const int EmoticonWidth = 18;
        /// <summary>
        /// Draw process bar
        /// </summary>
        /// <param name="gc">Drawing graphics</param>
        /// <param name="bounds">rectangle area</param>
        /// <param name="max">maximum value</param>
        /// <param name="value">current value</param>
        public static void DrawProgressBar(Graphics gc, Rectangle bounds, int max, int value)
        {
            // rect starts as a copy of bounds, so the border can be drawn on the outer edge and
            // rect can then be shrunk for the inner fill without changing bounds.
            Rectangle rect = bounds;
            Color back, left, top, right, bottom, PBColor;
            //progress bar border color
            switch (SkinUtil.MainTheme)
            {
                // DarkNight and every other theme read the same skin colors, so the chosen theme
                // does not change the output of this method.
                case MainTheme.DarkNight:                    
                    back = SkinUtil.SkinColors.ActiveProgressBarBack;
                    left = SkinUtil.SkinColors.ActiveProgressBarBorder;
                    top = SkinUtil.SkinColors.ActiveProgressBarBorder;
                    right = SkinUtil.SkinColors.ActiveProgressBarBorder;
                    bottom = SkinUtil.SkinColors.ActiveProgressBarBorder;
                    PBColor=SkinUtil.SkinColors.ActiveProgressBar;
                    break;
                case MainTheme.Default:
                case MainTheme.BlueSky:
                default:
                    back = SkinUtil.SkinColors.ActiveProgressBarBack;
                    left = SkinUtil.SkinColors.ActiveProgressBarBorder;
                    top = SkinUtil.SkinColors.ActiveProgressBarBorder;
                    right = SkinUtil.SkinColors.ActiveProgressBarBorder;
                    bottom = SkinUtil.SkinColors.ActiveProgressBarBorder;
                    PBColor = SkinUtil.SkinColors.ActiveProgressBar;
                    break;
            }
            // The background goes down first so that the border and fill are painted over it.
            Brush br = new SolidBrush(back);
            gc.FillRectangle(br, bounds);
            br.Dispose();

            // Border (three-dimensional)
            Pen bp = new Pen(left);
            // Right and Bottom are exclusive, so the border sits on Right - 1 and Bottom - 1 to
            // stay inside bounds.
            gc.DrawLine(bp, rect.X, rect.Y, rect.Right - 1, rect.Y);
            bp.Dispose();

            bp = new Pen(right);
            gc.DrawLine(bp, rect.Right - 1, rect.Y, rect.Right - 1, rect.Bottom - 1);
            bp.Dispose();

            bp = new Pen(bottom);
            gc.DrawLine(bp, rect.X, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
            bp.Dispose();

            bp = new Pen(top);
            gc.DrawLine(bp, rect.X, rect.Y, rect.X, rect.Bottom - 1);
            bp.Dispose();

            // Progress content
            int width = (value == 0 ? 0 : (int)((long)value * (rect.Width - 2) / max));
            // The fill width is based on the inner width (Width - 2). The product is computed as a
            // long so value * width cannot overflow int. Example: bounds 102 wide, max 100, value
            // 50 gives 50 * 100 / 100 = 50 pixels, drawn from X + 1. A value of 0 gives no fill.
            rect.X += 1;
            rect.Y += 1;
            rect.Width -= 2;
            rect.Height -= 2;
            br = new SolidBrush(PBColor);
            gc.FillRectangle(br, rect.X, rect.Y, width, rect.Height);
            br.Dispose();
        }

        /// <summary>
        /// Draw buttons
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="rectangle"></param>
        /// <param name="backColor">The back color for the mask part</param>
        /// <param name="state">The button state</param>
        /// <param name="buttonStyle">The button style</param>
        public static void DrawButton(Graphics graphics, Rectangle rectangle, Color backColor, SkinButtonState state, SkinButtonStyle buttonStyle)
        {
            // Uses the skin's current MainTheme, so the result follows whatever theme is active
            // when the call is made.
            DrawButton(graphics, rectangle, backColor, state, buttonStyle, SkinUtil.MainTheme);
        }

        public static void DrawButton(Graphics graphics, Rectangle rectangle, Color backColor, SkinButtonState state, SkinButtonStyle buttonStyle, MainTheme theme)
        {
            // With "0,0,0,0" all four margins are zero, so the whole frame is stretched as one
            // middle piece.
            Bitmap srcImg = null;
            string region = "0,0,0,0";
            // Only the Normal and Flat styles pick a resource strip. Any other style leaves srcImg
            // null, and the main overload then returns without drawing.
            if (buttonStyle == SkinButtonStyle.Normal)
            {
                switch (theme)
                {
                    case MainTheme.Default:
                    case MainTheme.BlueSky:
                        srcImg = Resources.Default_Button;
                        region = Resources.Default_ButtonInfo;
                        break;
                    case MainTheme.DarkNight:
                        srcImg = Resources.Default_Button;
                        region = Resources.Default_ButtonInfo;
                        break;
                }
            }
            else if (buttonStyle == SkinButtonStyle.Flat)
            {
                switch (theme)
                {
                    case MainTheme.Default:
                    case MainTheme.BlueSky:
                        srcImg = Resources.Default_FlatButton;
                        region = Resources.Default_FlatButtonInfo;
                        break;
                    case MainTheme.DarkNight:
                        srcImg = Resources.Default_FlatButton;
                        region = Resources.Default_FlatButtonInfo;
                        break;
                }
            }

            // Passes no background image, so the off-screen buffer is cleared with backColor.
            DrawButton(graphics, rectangle, backColor, state, buttonStyle, srcImg, region, null);
            srcImg.Dispose();
        }

        /// <summary>
        /// Draw buttons
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="rectangle"></param>
        /// <param name="backColor">The back color for the mask part</param>
        /// <param name="state">The button state</param>
        /// <param name="buttonStyle">The button style</param>
        /// <param name="srcImg">The drawing image</param>
        /// <param name="backImg">The background image</param>
        /// <param name="region">The drawing image's region info, MiddleTop,MiddleRight,MiddleBottom,MiddleLeft</param>
        public static void DrawButton(Graphics graphics, Rectangle rectangle, Color backColor, SkinButtonState state, SkinButtonStyle buttonStyle, Bitmap srcImg, string region, Bitmap backImg)
        {
            // Nothing is drawn when there is no Graphics, when the target area is empty or not
            // visible, or when there is no source strip or it has no pixels.
            if (graphics == null || (!graphics.IsVisible(rectangle)) || rectangle.IsEmpty || srcImg == null) return;

            if (srcImg.Width == 0 || srcImg.Height == 0) return;

            // The source is treated as a horizontal strip of six equal frames. Frames 0 to 3 are
            // Normal, MouseOver, MouseDown and Disable; frame 4 is the focus overlay; frame 5 is
            // the default-button overlay.
            int iw = srcImg.Width / 6;
            int ih = srcImg.Height;
            int mt = 0, mr = 0, mb = 0, ml = 0;

            int xx = 0; //The source left position
            int stat = 0;   //The state value
            // Only the four base-state flags are kept, so Focused and Default do not affect which
            // frame is chosen. If the masked value matches none of the cases, stat stays 0 and the
            // first frame is used.
            SkinButtonState buttonState = state & (SkinButtonState.Normal | SkinButtonState.MouseOver | SkinButtonState.MouseDown | SkinButtonState.Disable);
            switch (buttonState)
            {
                case SkinButtonState.Normal:
                    stat = 0;
                    break;
                case SkinButtonState.MouseOver:
                    stat = 1;
                    break;
                case SkinButtonState.MouseDown:
                    stat = 2;
                    break;
                case SkinButtonState.Disable:
                    stat = 3;
                    break;
            }
            // Example: a 360-pixel-wide strip gives iw = 60, and MouseDown (stat 2) starts reading
            // at x = 120.
            xx = iw * stat;
            
            // The region string holds the fixed margins as top, right, bottom, left. Each field is
            // parsed on its own, and a field that is missing or not a number leaves its margin at
            // 0.
            string[] infos = region.Split(',');
            int infoCount = infos.Length;
            try
            {
                mt = infoCount > 0 ? int.Parse(infos[0]) : 0;
            }
            catch
            { }
            try
            {
                mr = infoCount > 1 ? int.Parse(infos[1]) : 0;
            }
            catch
            { }
            try
            {
                mb = infoCount > 2 ? int.Parse(infos[2]) : 0;
            }
            catch
            { }
            try
            {
                // The left margin is read only when there are exactly four fields. With five or
                // more fields it stays 0.
                ml = infoCount == 4 ? int.Parse(infos[3]) : 0;
            }
            catch
            { }

            // The frames are first composed into a buffer the size of the target. This buffer has
            // its own origin, so drawing in it is done at (0,0) and not at rectangle.X and
            // rectangle.Y.
            Bitmap bmp = new Bitmap(rectangle.Width, rectangle.Height);
            Graphics bg = Graphics.FromImage(bmp);
            ImageAttributes ia = new ImageAttributes();
            // Magenta is treated as transparent, both when frames are copied into the buffer and
            // when the buffer is copied to the target.
            ia.SetColorKey(Color.Magenta, Color.Magenta);
            if (backImg != null)
                bg.DrawImageUnscaled(backImg, 0, 0);
            else
                bg.Clear(backColor);

            // The base state frame is drawn first, then the focus and default frames are laid over
            // it in that order, so their non-magenta pixels cover the base.
            InternalDrawButton(bg, srcImg, rectangle, iw, ih, xx, mt, mr, mb, ml, ia);
            if ((state & SkinButtonState.Focused) == SkinButtonState.Focused)
            {
                xx = iw * 4;
                InternalDrawButton(bg, srcImg, rectangle, iw, ih, xx, mt, mr, mb, ml, ia);
            }
            if ((state & SkinButtonState.Default) == SkinButtonState.Default)
            {
                xx = iw * 5;
                InternalDrawButton(bg, srcImg, rectangle, iw, ih, xx, mt, mr, mb, ml, ia);
            }
            // The buffer is stretched one to one onto rectangle. It is drawn with the same color
            // key, so magenta pixels in the background colour or background image also show
            // through.
            graphics.DrawImage(bmp, rectangle, 0, 0, rectangle.Width, rectangle.Height, GraphicsUnit.Pixel, ia);

            //Release resource
            bmp.Dispose();
            bg.Dispose();
            ia.Dispose();
        }

        /// <summary>
        /// Stretches one frame (source x from sl, width iw, height ih) into a rectangle.Width by
        /// rectangle.Height area using nine slices. The corners are copied at their margin size,
        /// the edges stretch along one axis, and the centre stretches along both. Example: a 100x30
        /// target, iw 60, ih 24 and all margins 4 give a middle-top piece that is 92 pixels wide,
        /// taken from a 52-pixel source span.
        /// </summary>
        private static void InternalDrawButton(Graphics gc, Image srcImg, Rectangle rectangle, int iw, int ih, int sl, int mt, int mr, int mb, int ml, ImageAttributes imgAttr)
        {
            //draw left top
            gc.DrawImage(srcImg, new Rectangle(0, 0, ml, mt), sl, 0, ml, mt, GraphicsUnit.Pixel, imgAttr);
            //draw middle top
            gc.DrawImage(srcImg, new Rectangle(ml, 0, rectangle.Width - (ml + mr), mt), sl + ml, 0, iw - (ml + mr), mt, GraphicsUnit.Pixel, imgAttr);
            //draw right top
            gc.DrawImage(srcImg, new Rectangle(rectangle.Width - mr, 0, mr, mt), sl + iw - mr, 0, mr, mt, GraphicsUnit.Pixel, imgAttr);
            //draw left middle
            gc.DrawImage(srcImg, new Rectangle(0, mt, ml, rectangle.Height - (mt + mb)), sl, mt, ml, ih - (mt + mb), GraphicsUnit.Pixel, imgAttr);
            //draw middle middle
            gc.DrawImage(srcImg, new Rectangle(ml, mt, rectangle.Width - (ml + mr), rectangle.Height - (mt + mb)), sl + ml, mt, iw - (ml + mr), ih - (mt + mb), GraphicsUnit.Pixel, imgAttr);
            //draw right middle
            gc.DrawImage(srcImg, new Rectangle(rectangle.Width - mr, mt, mr, rectangle.Height - (mt + mb)), sl + iw - mr, mt, mr, ih - (mt + mb), GraphicsUnit.Pixel, imgAttr);
            //draw left bottom
            gc.DrawImage(srcImg, new Rectangle(0, rectangle.Height - mb, ml, mb), sl, ih - mb, ml, mb, GraphicsUnit.Pixel, imgAttr);
            //draw middle bottom
            gc.DrawImage(srcImg, new Rectangle(ml, rectangle.Height - mb, rectangle.Width - (ml + mr), mb), sl + ml, ih - mb, iw - (ml + mr), mb, GraphicsUnit.Pixel, imgAttr);
            //draw right bottom
            gc.DrawImage(srcImg, new Rectangle(rectangle.Width - mr, rectangle.Height - mb, mr, mb), sl + iw - mr, ih - mb, mr, mb, GraphicsUnit.Pixel, imgAttr);
        }

        /// <summary>
        /// Draw the button's image and text
        /// </summary>
        /// <param name="img"></param>
        /// <param name="relation"></param>
        /// <param name="txtAlign"></param>
        /// <param name="text"></param>
        /// <param name="bounds"></param>
        public static void DrawButtonImageAndText(Graphics graphics,
                                                    Rectangle bounds,
                                                    Padding padding,
                                                    Padding imgPaddnig,
                                                    TextImageRelation relation,
                                                    Image img,
                                                    ContentAlignment imgAlign,
                                                    string text,
                                                    ContentAlignment txtAlign,
                                                    Font font,
                                                    Color foreColor,
                                                    Color backColor,
                                                    StringFormat strFormat,
                                                    bool enable)
        {
            // Lays out the image and the text inside bounds. Each has its own padded area, and the
            // image is placed by imgAlign; the relation then moves it to one side and takes its
            // space out of the text area. The image is drawn first and the text is drawn over it.
            Graphics gc = graphics;
            int x = 0;              // Image's X
            int y = 0;              // Image's Y
            int w = img == null ? 0 : img.Width;
            int h = img == null ? 0 : img.Height;
            Rectangle imgRect = bounds;
            Rectangle txtRect = bounds;

            StringAlignment imgAlignY = StringAlignment.Near, imgAlignX = StringAlignment.Near;
            StringAlignment txtAlignY = StringAlignment.Near, txtAlignX = StringAlignment.Near;
            int textHeight = 0, textWidth = 0;

            #region The padding info for the image and text
            // imgPaddnig shrinks the image area and padding shrinks the text area. Both start from
            // the same bounds.
            imgRect.X += imgPaddnig.Left;
            imgRect.Y += imgPaddnig.Top;
            imgRect.Width -= imgPaddnig.Horizontal;
            imgRect.Height -= imgPaddnig.Vertical;
            txtRect.X += padding.Left;
            txtRect.Y += padding.Top;
            txtRect.Width -= padding.Horizontal;
            txtRect.Height -= padding.Vertical;
            #endregion

            #region Image's align info
            // ContentAlignment uses one nibble per row: top values are 1/2/4, middle values
            // 0x10/0x20/0x40, bottom values 0x100/0x200/0x400. The row sets the vertical
            // alignment. The shift then brings the column down to 1, 2 or 4. Example: MiddleRight
            // is 0x40, which gives Center, and shifted by 4 it gives 4, which is Far.
            int cnt = (int)imgAlign;
            if ((cnt & 0x000f) != 0)
                imgAlignY = StringAlignment.Near;
            else if ((cnt & 0x00f0) != 0)
            {
                imgAlignY = StringAlignment.Center;
                cnt >>= 4;
            }
            else if ((cnt & 0x0f00) != 0)
            {
                imgAlignY = StringAlignment.Far;
                cnt >>= 8;
            }
            // A value that is not 1, 2 or 4 after the shift leaves the horizontal alignment at
            // Near.
            switch (cnt)
            {
                case 1:
                    imgAlignX = StringAlignment.Near;
                    break;
                case 2:
                    imgAlignX = StringAlignment.Center;
                    break;
                case 4:
                    imgAlignX = StringAlignment.Far;
                    break;
            }
            #endregion

            #region Text's align info
            cnt = (int)txtAlign;
            if ((cnt & 0x000f) != 0)
                txtAlignY = StringAlignment.Near;
            else if ((cnt & 0x00f0) != 0)
            {
                txtAlignY = StringAlignment.Center;
                cnt >>= 4;
            }
            else if ((cnt & 0x0f00) != 0)
            {
                txtAlignY = StringAlignment.Far;
                cnt >>= 8;
            }

            switch (cnt)
            {
                case 1:
                    txtAlignX = StringAlignment.Near;
                    break;
                case 2:
                    txtAlignX = StringAlignment.Center;
                    break;
                case 4:
                    txtAlignX = StringAlignment.Far;
                    break;
            }
            #endregion

            // Without an image, the text is drawn in the whole padded text area, and the relation
            // has no effect.
            if (img != null)
            {
                if (relation == TextImageRelation.ImageAboveText) //Image above the text            
                {
                    #region Text
                    // The text area starts below the image's height plus the image's top padding,
                    // and shrinks by the same amount.
                    txtRect.Y += h + imgPaddnig.Top;
                    txtRect.Height -= h + imgPaddnig.Top;
                    gc.MeasureString(text, font, txtRect.Size, strFormat, out textWidth, out textHeight);
                    // A top-aligned image also forces the text to the top of its area. Other
                    // vertical image alignments keep the text alignment taken from txtAlign.
                    if (imgAlignY == StringAlignment.Near)
                    {
                        y = imgRect.Y;
                        txtAlignY = StringAlignment.Near;
                    }
                    else if (imgAlignY == StringAlignment.Center)
                        y = imgRect.Height - h == 0 ? imgRect.Y : imgRect.Y + (imgRect.Height - h) / 2;
                    else if (imgAlignY == StringAlignment.Far)
                        y = imgRect.Y + (imgRect.Height - h);

                    if (imgAlignX == StringAlignment.Near)
                        x = imgRect.X;
                    else if (imgAlignX == StringAlignment.Center)
                        x = imgRect.Width - w == 0 ? imgRect.X : imgRect.X + (imgRect.Width - w) / 2;
                    else if (imgAlignX == StringAlignment.Far)
                        x = imgRect.X + (imgRect.Width - w);
                    #endregion
                }
                else  //Overlay, or the image before, after or below the text
                {
                    #region Image
                    // The image is placed by its alignment first. For Overlay that position is
                    // final and the text area keeps its full size.
                    if (imgAlignY == StringAlignment.Near)
                        y = imgRect.Y;
                    else if (imgAlignY == StringAlignment.Center)
                        y = imgRect.Height - h == 0 ? imgRect.Y : imgRect.Y + (imgRect.Height - h) / 2;
                    else if (imgAlignY == StringAlignment.Far)
                        y = imgRect.Y + (imgRect.Height - h);

                    if (imgAlignX == StringAlignment.Near)
                        x = imgRect.X;
                    else if (imgAlignX == StringAlignment.Center)
                        x = imgRect.Width - w == 0 ? imgRect.X : imgRect.X + (imgRect.Width - w) / 2;
                    else if (imgAlignX == StringAlignment.Far)
                        x = imgRect.X + (imgRect.Width - w);

                    // Beside or below the text, the image takes the side the relation names and
                    // the text area is moved past it, as with the image above the text.
                    if (relation == TextImageRelation.ImageBeforeText)
                    {
                        x = imgRect.X;
                        txtRect.X += w + imgPaddnig.Left;
                        txtRect.Width -= w + imgPaddnig.Left;
                    }
                    else if (relation == TextImageRelation.TextBeforeImage)
                    {
                        x = imgRect.X + (imgRect.Width - w);
                        txtRect.Width -= w + imgPaddnig.Right;
                    }
                    else if (relation == TextImageRelation.TextAboveImage)
                    {
                        y = imgRect.Y + (imgRect.Height - h);
                        txtRect.Height -= h + imgPaddnig.Bottom;
                    }
                    #endregion
                }

                //Draw image
                if (enable)
                {
                    // Advances an animated image to its current frame before it is drawn, so
                    // repeated repaints show the animation.
                    if (ImageAnimator.CanAnimate(img))
                        ImageAnimator.UpdateFrames(img);
                    // Enabled images are drawn at their natural size. When disabled, the
                    // framework's own ControlPaint is called by its full name because this class
                    // has the same name.
                    gc.DrawImage(img, new Rectangle(x, y, w, h), 0, 0, w, h, GraphicsUnit.Pixel);
                }
                else
                    System.Windows.Forms.ControlPaint.DrawImageDisabled(gc, img, x, y, backColor);
            }

            #region Draw text
            // The text alignment is written into the caller's StringFormat, which replaces any
            // alignment the caller had set.
            strFormat.Alignment = txtAlignX;
            strFormat.LineAlignment = txtAlignY;

            using (SolidBrush fBrush = new SolidBrush(foreColor))
            {
                gc.DrawString(text, font, fBrush, txtRect, strFormat);
            }
            #endregion
            // The caller's StringFormat is disposed here, so it must not be used after this call.
            strFormat.Dispose();
        }

        /// <summary>
        /// Decodes a ContentAlignment into its vertical and horizontal StringAlignment in the same
        /// nibble-by-nibble way as DrawButtonImageAndText.
        /// </summary>
        public static void ContentsAlignToStringAlign(ContentAlignment align, ref StringAlignment verAlign, ref StringAlignment hozAlign)
        {
            int cnt = (int)align;
            if ((cnt & 0x000f) != 0)
                verAlign = StringAlignment.Near;
            else if ((cnt & 0x00f0) != 0)
            {
                verAlign = StringAlignment.Center;
                cnt >>= 4;
            }
            else if ((cnt & 0x0f00) != 0)
            {
                verAlign = StringAlignment.Far;
                cnt >>= 8;
            }
            // If the value does not resolve to 1, 2 or 4, hozAlign keeps whatever the caller
            // passed in. A value with no row nibble set also leaves verAlign unchanged.
            switch (cnt)
            {
                case 1:
                    hozAlign = StringAlignment.Near;
                    break;
                case 2:
                    hozAlign = StringAlignment.Center;
                    break;
                case 4:
                    hozAlign = StringAlignment.Far;
                    break;
            }
        }

        /// <summary>
        /// Inverse of ContentsAlignToStringAlign: the column gives 1, 2 or 4, and the row shifts it
        /// into the middle or bottom nibble.
        /// </summary>
        public static ContentAlignment StringAlignToContentAlign(StringAlignment verAlign, StringAlignment hozAlign)
        {
            int align = 0;
            switch (hozAlign)
            {
                case StringAlignment.Near:
                    align = 1;
                    break;
                case StringAlignment.Center:
                    align = 2;
                    break;
                case StringAlignment.Far:
                    align = 4;
                    break;
            }
            // Near vertical alignment keeps the top-row value unshifted. Example: Far, Center
            // becomes 2 << 8 = 0x200, which is BottomCenter.
            switch (verAlign)
            {
                case StringAlignment.Center:
                    align <<= 4;
                    break;
                case StringAlignment.Far:
                    align <<= 8;
                    break;
            }
            return (ContentAlignment)align;
        }


        #region Drawing emoticon text

        /// <summary>
        /// Static tag settings shared by every call and every thread. The scans read startTag,
        /// endTag and maxLen from it.
        /// </summary>
        private static EmoticonData emoticon = new EmoticonData();
        /// <summary>
        /// Get or set the current display emoticon style
        /// </summary>
        public static EmoticonData Emoticon
        {
            get { return emoticon; }
            // Replacing the value affects every later call of both DrawEmoticonText overloads.
            set { emoticon = value; }
        }

        /// <summary>
        /// Get the emoticon information
        /// </summary>
        public static event EventHandler<EmoticonEventArgs> GetEmoticonInfo;
        /// <summary>
        /// Draw emoticon text
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="gc"></param>
        /// <param name="bounds"></param>
        /// <param name="font"></param>
        /// <param name="color"></param>
        /// <param name="colorKey"></param>
        /// <param name="text"></param>
        public static void DrawEmoticonText(object sender, Graphics gc, Rectangle bounds, Font font, Color color,
                                            Color colorKey, string text)
        {
            // With no handler attached, the method returns at once and draws no text at all.
            if (GetEmoticonInfo == null) return;
            int index = 0, endIndex = -1;
            int startIndex = 0, len = text.Length;
            bool findEmocticon = false; //Have found one emoticon string
            string tInfo = string.Empty;
            int tCount = 0;
            string s = string.Empty;
            EmoticonEventArgs eea;

            Rectangle fillRect = bounds;
            // Each segment is drawn on a single line, centred vertically. Text that runs out of
            // space is cut with an ellipsis.
            StringFormat sf = new StringFormat() { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap };
            SolidBrush br = new SolidBrush(color);

            // startIndex marks the start of plain text not yet drawn, and index is where the next
            // search for a start tag begins. Plain text is drawn only when a tag is resolved, when
            // the scan reaches the end, or when a candidate tag is rejected.
            while (index != -1 && index < len)
            {
                findEmocticon = false;
                index = text.IndexOf(emoticon.startTag, index);
                if (index == -1) //No match 
                {
                    s = text.Substring(startIndex, len - startIndex);
                    InternalDrawEmoticonText(gc, s, font, br, ref fillRect, sf);
                    break;
                }
                else
                {
                    // The end tag is searched from one past the start tag, so the start tag itself
                    // cannot be taken as the end tag.
                    endIndex = index + 1 < len ? (index + 1) : len;
                    endIndex = text.IndexOf(emoticon.endTag, endIndex);
                    if (endIndex == -1) //No match
                    {
                        s = text.Substring(startIndex, len - startIndex);
                        InternalDrawEmoticonText(gc, s, font, br, ref fillRect, sf);
                        break;
                    }
                    else
                    {
                        // An end tag right after the start tag is an empty tag. The text up to the
                        // end tag is drawn as plain text and the scan resumes at the end tag's
                        // position.
                        if ((endIndex - index) == 1)
                        {
                            s = text.Substring(startIndex, endIndex - startIndex);
                            InternalDrawEmoticonText(gc, s, font, br, ref fillRect, sf);
                            index++;
                            startIndex = index;
                            tCount++;
                            continue;
                        }
                        else
                            tInfo = text.Substring(index, endIndex + 1 - index);
                        // The candidate runs from the start tag through the end tag character.
                        // Only candidates no longer than maxLen are offered to the event handlers.
                        if (tInfo.Length <= emoticon.maxLen)
                        {
                            eea = new EmoticonEventArgs(tInfo);
                            OnGetEmoticonInfo(sender, eea);
                            if (eea.HasData)
                            {
                                findEmocticon = true;

                                s = text.Substring(startIndex, index - startIndex);
                                InternalDrawEmoticonText(gc, s, font, br, ref fillRect, sf);

                                // Once the remaining width is EmoticonWidth or less, drawing stops
                                // for the rest of the text, including the emoticon.
                                if (fillRect.Width <= EmoticonWidth)
                                    break;

                                ImageAttributes ia = new ImageAttributes();
                                ia.SetColorKey(colorKey, colorKey);

                                // ImageName is used as a path, and the bitmap is loaded from it
                                // for each emoticon drawn.
                                Bitmap bmp = new Bitmap(eea.ImageName);
                                // The image keeps its natural size and is centred vertically in
                                // bounds. Example: bounds.Y 10, height 30, image 18 high gives y =
                                // 10 + 6 = 16. Pixels matching colorKey are left transparent.
                                gc.DrawImage(bmp, new Rectangle(fillRect.X, bounds.Y + (bounds.Height - bmp.Height) / 2, bmp.Width, bmp.Height),
                                    0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel, ia);
                                ia.Dispose();

                                fillRect.X += bmp.Width;
                                fillRect.Width -= bmp.Width;
                                bmp.Dispose();
                            }
                            else //Not find the emoticon mapped information
                            {
                                // An unresolved tag is drawn as plain text up to, but not
                                // including, the end tag character. That character then starts the
                                // next segment.
                                s = text.Substring(startIndex, endIndex - startIndex);
                                InternalDrawEmoticonText(gc, s, font, br, ref fillRect, sf);
                            }
                        }
                        else //Too many words don't have emoticon data
                        {
                            s = text.Substring(startIndex, endIndex - startIndex);
                            InternalDrawEmoticonText(gc, s, font, br, ref fillRect, sf);
                        }
                        

                        // After an emoticon, the scan and the plain text both resume just past the
                        // end tag. Otherwise both resume at the end tag itself. Example: with a
                        // start tag at 2 and an end tag at 4 in six characters, a resolved tag
                        // draws characters 0 to 1, then the image, then character 5.
                        index = endIndex + (findEmocticon ? 1 : 0);
                        startIndex = findEmocticon ? index : endIndex;
                        tCount++;
                    }
                }
            }

            sf.Dispose();
            br.Dispose();
        }
        /// <summary>
        /// Draws one segment at the current layout position and then moves the layout right by the
        /// segment's measured width. This is how consecutive segments and images line up on one
        /// line.
        /// </summary>
        private static void InternalDrawEmoticonText(Graphics gc, string text, Font font, Brush brush, ref Rectangle layout, StringFormat strFormat)
        {
            try
            {
                gc.DrawString(text, font, brush, layout, strFormat);
                SizeF sizeF = gc.MeasureString(text, font, layout.Width, strFormat);
                // The measured width is truncated to whole pixels. If drawing or measuring throws,
                // the exception is ignored and the layout may not advance.
                layout.X += (int)sizeF.Width;
                layout.Width -= (int)sizeF.Width;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Draw emoticon text
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="bmp"></param>
        /// <param name="font"></param>
        /// <param name="color"></param>
        /// <param name="text"></param>
        public static void DrawEmoticonText(object sender, ref Bitmap bmp, Font font, Color color, string text)
        {
            // Same tag scan as the Graphics overload, but it draws into bmp starting at x = 0,
            // across the bitmap's full height. This overload does not check the EmoticonWidth
            // limit and does not use a colour key.
            if (GetEmoticonInfo == null) return;
            int index = 0, endIndex = -1;
            int startIndex = 0, len = text.Length;
            bool findEmocticon = false; //Have found one emoticon string
            string tInfo = string.Empty;
            int tCount = 0;
            string s = string.Empty;
            EmoticonEventArgs eea;

            Graphics g = Graphics.FromImage(bmp);
            // ClearType grid fitting is set on the Graphics created for this bitmap only.
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            int x = 0, width = bmp.Width;
            SizeF sizeF;
            StringFormat sf = new StringFormat() { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap };
            SolidBrush br = new SolidBrush(color);

            while (index != -1 && index < len)
            {
                findEmocticon = false;
                index = text.IndexOf(emoticon.startTag, index);
                if (index == -1) //No match 
                {
                    s = text.Substring(startIndex, len - startIndex);
                    g.DrawString(s, font, br, new Rectangle(x, 0, width, bmp.Height), sf);
                    sizeF = g.MeasureString(s, font, width, sf);
                    x += (int)sizeF.Width;
                    width -= (int)sizeF.Width;
                    break;
                }
                else
                {
                    endIndex = index + 1 < len ? (index + 1) : len;
                    endIndex = text.IndexOf(emoticon.endTag, endIndex);
                    if (endIndex == -1) //No match
                    {
                        s = text.Substring(startIndex, len - startIndex);
                        g.DrawString(s, font, br, new Rectangle(x, 0, width, bmp.Height), sf);
                        sizeF = g.MeasureString(s, font, width, sf);
                        x += (int)sizeF.Width;
                        width -= (int)sizeF.Width;
                        break;
                    }
                    else
                    {
                        if ((endIndex - index) == 1)
                        {
                            s = text.Substring(startIndex, endIndex - startIndex);
                            g.DrawString(s, font, br, new Rectangle(x, 0, width, bmp.Height), sf);
                            sizeF = g.MeasureString(s, font, width, sf);
                            x += (int)sizeF.Width;
                            width -= (int)sizeF.Width;

                            index++;
                            startIndex = index;
                            tCount++;
                            continue;
                        }
                        else
                            tInfo = text.Substring(index, endIndex + 1 - index);
                        if (tInfo.Length <= emoticon.maxLen)
                        {
                            eea = new EmoticonEventArgs(tInfo);
                            OnGetEmoticonInfo(sender, eea);
                            if (eea.HasData)
                            {
                                findEmocticon = true;

                                s = text.Substring(startIndex, index - startIndex);
                                g.DrawString(s, font, br, new Rectangle(x, 0, width, bmp.Height), sf);
                                sizeF = g.MeasureString(s, font, width, sf);
                                x += (int)sizeF.Width;
                                width -= (int)sizeF.Width;

                                Bitmap tbmp = new Bitmap(eea.ImageName);
                                // Emoticons here are drawn at the top edge of the bitmap at their
                                // natural size, not centred vertically.
                                g.DrawImage(tbmp, new Rectangle(x, 0, tbmp.Width, tbmp.Height), new Rectangle(0, 0, tbmp.Width, tbmp.Height), GraphicsUnit.Pixel);
                                x += tbmp.Width;
                                width -= tbmp.Width;
                                tbmp.Dispose();
                            }
                            else //Not find the emoticon mapped information
                            {
                                s = text.Substring(startIndex, endIndex - startIndex);
                                g.DrawString(s, font, br, new Rectangle(x, 0, width, bmp.Height), sf);
                                sizeF = g.MeasureString(s, font, width, sf);
                                x += (int)sizeF.Width;
                                width -= (int)sizeF.Width;
                            }
                        }
                        else //Too many words don't have emoticon data
                        {
                            s = text.Substring(startIndex, endIndex - startIndex);
                            g.DrawString(s, font, br, new Rectangle(x, 0, width, bmp.Height), sf);
                            sizeF = g.MeasureString(s, font, width, sf);
                            x += (int)sizeF.Width;
                            width -= (int)sizeF.Width;
                        }

                        // The scan advances the same way as in the Graphics overload: past the end
                        // tag after an emoticon, and onto the end tag otherwise.
                        index = endIndex + (findEmocticon ? 1 : 0);
                        startIndex = findEmocticon ? index : endIndex;
                        tCount++;
                    }
                }
            }
            
            sf.Dispose();
            br.Dispose();
            g.Dispose();
        }

        #endregion

        /// <summary>
        /// Raises GetEmoticonInfo only when handlers are attached. Handlers resolve the tag by
        /// filling in the shared event args, which the caller then reads through HasData and
        /// ImageName.
        /// </summary>
        private static void OnGetEmoticonInfo(object sender, EmoticonEventArgs e)
        {
            if (GetEmoticonInfo != null) GetEmoticonInfo(sender, e);
        }
    }
}
