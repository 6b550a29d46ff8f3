/*
 * Implements a notification window that draws its own border and a 25-pixel caption bar, with
 * minimize and close skin buttons in the top-right corner. Each caption paint first renders an
 * offscreen bitmap whose colors depend on McidType, then copies the slices under each button into
 * that button's background so the buttons blend into the bar. Setting McidType to a new value
 * invalidates the form, so the next paint uses the new palette. A left press inside the caption is
 * passed to Windows as a title-bar press, which lets the user drag the window. DisplayRectangle
 * leaves out the caption and the border, so child controls are laid out below the bar.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Dorverix.Windows;
using Dorverix.Windows.Forms;
using Dorverix.CafeMessenger.Data;


namespace Dorverix.CafeMessenger.Notification
{
    public class DORRODORMcidForm : McidFormBase
    {
        /// <summary>
        /// DisplayRectangle, the drag hit test, the caption bitmap height and the final caption
        /// blit all use this value, so changing it moves all of them together.
        /// </summary>
        private const int CaptionHeight = 25;

        private McidType _mcidType;
        private SkinButton btnClose;
        private SkinButton btnMinimize;
        public McidType McidType
        {
            get { return _mcidType; }
            set
            {
                // Invalidates only on a real change, so assigning the same type does not trigger a
                // repaint.
                if (_mcidType != value)
                {
                    _mcidType = value;
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        public override Rectangle DisplayRectangle
        {
            get
            {
                Size csize = this.ClientSize;
                Padding padding = this.Padding;

                int x = padding.Left + 1;
                int y = padding.Top + CaptionHeight + 1;
                // Insets the client area by one border pixel on each side and by the caption
                // height on top, with minimums of 150 by 10; e.g. ClientSize 280x200 with no
                // padding gives (1, 26, 278, 173).
                int width = Math.Max((csize.Width - (padding.Horizontal + 2)), 150);
                int height = Math.Max((csize.Height - (padding.Vertical + CaptionHeight + 2)), 10);

                Rectangle dispRect = new Rectangle(x, y, width, height);
                return dispRect;
            }
        }

        public DORRODORMcidForm()
        {
            Location = new Point(100, 100);
            SuspendLayout();

            btnMinimize = new SkinButton();
            // These starting positions are recalculated by OnSizeChanged whenever the form is
            // resized.
            btnMinimize.Location = new Point(213, 0);
            btnMinimize.Size = new Size(27, 19);
            // The top-right anchor keeps both buttons against the right edge when the width
            // changes.
            btnMinimize.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnMinimize.FaceImage = ResManager.GetMcidImage("control_minimize");
            btnMinimize.FaceImageRegion = "0,0,0,0";
            btnMinimize.ButtonStyle = SkinButtonStyle.SmartSkin;
            btnMinimize.Click += new EventHandler(MinimizeButton_Click);

            btnClose = new SkinButton();
            btnClose.Location = new Point(244, 0);
            btnClose.Size = new Size(31, 19);
            btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnClose.FaceImage = ResManager.GetMcidImage("control_close");
            btnClose.FaceImageRegion = "0,0,0,0";
            btnClose.ButtonStyle = SkinButtonStyle.SmartSkin;
            btnClose.Click += new EventHandler(CloseButton_Click);

            Controls.Add(btnMinimize);
            Controls.Add(btnClose);
            ResumeLayout();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Rectangle captionRect = new Rectangle(0, 0, this.Width, CaptionHeight);

            // Only left presses in the top CaptionHeight rows count; the buttons are child
            // controls, so clicks on them do not reach this handler.
            if (captionRect.Contains(e.Location) && e.Button == MouseButtons.Left)
            {
                // Packs screen coordinates into lParam with Y in the high word and X in the low
                // word, e.g. X=300, Y=120 gives 7864620. Sending WM_NCLBUTTONDOWN with HTCAPTION
                // makes Windows start a window move as though the title bar had been pressed.
                uint pos = (uint)(Control.MousePosition.Y << 16);
                pos += (uint)Control.MousePosition.X;
                Win32.SendMessage(this.Handle, Win32.WM_NCLBUTTONDOWN, (uint)Win32.HTCAPTION, pos);
            }

            base.OnMouseDown(e);
        }

        protected override void OnPaintBorder(PaintEventArgs e)
        {
            // Fills the whole surface white, then outlines it in dark gray; width and height
            // shrink by one because DrawRectangle also covers the right and bottom edge pixels.
            e.Graphics.Clear(Color.White);
            using (Pen pen = new Pen(Color.FromArgb(75, 75, 75)))
            {
                Rectangle rect = ClientRectangle;
                rect.Height -= 1;
                rect.Width -= 1;
                e.Graphics.DrawRectangle(pen, rect);
            }
        }

        protected Bitmap GetCaptionImage()
        {
            // Two pixels narrower than the form so that, when OnPaintCaption draws it at x=1, it
            // fits inside the one-pixel border.
            Bitmap bitmap = new Bitmap(this.Width - 2, CaptionHeight);
            Graphics g = Graphics.FromImage(bitmap);

            Color cLeftTop, cLeftBottom, cCenterTop, cCenterBottom;
            Bitmap bgImage = null;
            // Surf, Comp and Ad share an orange palette; Notify and any other value use blue plus
            // the caption_bg image overlay.
            switch (McidType)
            {
                case McidType.Surf:
                case McidType.Comp:
                case McidType.Ad:
                    cLeftTop = Color.FromArgb(249, 202, 128);
                    cLeftBottom = Color.FromArgb(137, 54, 2);
                    cCenterTop = Color.FromArgb(243, 149, 0);
                    cCenterBottom = Color.FromArgb(234, 90, 5);
                    break;

                case McidType.Notify:
                default:
                    cLeftTop = Color.FromArgb(169, 227, 255);
                    cLeftBottom = Color.FromArgb(0, 95, 173);
                    cCenterTop = Color.FromArgb(3, 174, 238);
                    cCenterBottom = Color.FromArgb(0, 151, 219);
                    bgImage = ResManager.GetMcidImage("caption_bg");
                    break;
            }

            //------------------------------------------
            //Drawing caption area rounded rectangle
            int left = 0;
            int right = bitmap.Width - 1;
            int top = 0;
            int bottom = CaptionHeight;

            // The top and side edges use cLeftTop and the bottom edge uses cLeftBottom, which
            // frames the gradient interior.
            g.DrawLine(new Pen(cLeftTop), left, top, right, top);
            g.DrawLine(new Pen(cLeftBottom), left, bottom - 1, right, bottom - 1);
            g.DrawLine(new Pen(cLeftTop), left, top, left, bottom - 1);
            g.DrawLine(new Pen(cLeftTop), right, top, right, bottom - 1);

            //-----------------------------
            // Background fill
            LinearGradientBrush fillBrush = new LinearGradientBrush(new Rectangle(left, top, 10, bottom - top), cCenterTop, cCenterBottom, LinearGradientMode.Vertical);
            // Fills the area inside the edge lines with a vertical gradient from cCenterTop to
            // cCenterBottom; the brush spans the full caption height, so only its vertical extent
            // matters.
            g.FillRectangle(fillBrush, new Rectangle(left + 1, top + 1, right - left - 1, bottom - top - 2));
            fillBrush.Dispose();

            //-----------------------------
            // Background image overlay
            if (bgImage != null)
            {
                // Draws the overlay at its natural size from the top-left, without stretching, and
                // then disposes it.
                g.DrawImage(bgImage,
                    new Rectangle(0, 0, bgImage.Width, bgImage.Height),
                    0, 0, bgImage.Width, bgImage.Height,
                    GraphicsUnit.Pixel);
                bgImage.Dispose();
            }

            g.Dispose();

            // The caller owns the returned bitmap and must dispose it, as OnPaintCaption does once
            // it has drawn it.
            return bitmap;
        }

        protected override void OnPaintCaption(PaintEventArgs e)
        {
            // The button backgrounds are cut from this image before the icon and text are drawn,
            // so the buttons show only the plain caption background.
            Bitmap captionImage = GetCaptionImage();
            Graphics g = Graphics.FromImage(captionImage);
            Rectangle rect = base.ClientRectangle;

            // btnClose button image Setting
            if (btnClose.CustomBackgroundImage != null)
            {
                // Disposes the previous background before a new one is made, because this runs on
                // every caption paint.
                btnClose.CustomBackgroundImage.Dispose();
            }
            Bitmap bmp = new Bitmap(btnClose.Width, btnClose.Height);
            Graphics buttonGraphics = Graphics.FromImage(bmp);
            buttonGraphics.DrawImage(captionImage,
                    new Rectangle(0, 0, btnClose.Width, btnClose.Height),
                    btnClose.Left, btnClose.Top, btnClose.Width, btnClose.Height,
                    GraphicsUnit.Pixel);
            buttonGraphics.Dispose();
            btnClose.CustomBackgroundImage = bmp;

            // btnMinimize button image Setting
            if (btnMinimize.CustomBackgroundImage != null)
            {
                btnMinimize.CustomBackgroundImage.Dispose();
            }
            bmp = new Bitmap(btnMinimize.Width, btnMinimize.Height);
            buttonGraphics = Graphics.FromImage(bmp);
            buttonGraphics.DrawImage(captionImage,
                    new Rectangle(0, 0, btnMinimize.Width, btnMinimize.Height),
                    btnMinimize.Left, btnMinimize.Top, btnMinimize.Width, btnMinimize.Height,
                    GraphicsUnit.Pixel);
            buttonGraphics.Dispose();
            btnMinimize.CustomBackgroundImage = bmp;

            //--------------------------------------------------
            //Notify Time 아이콘 그리기
            Bitmap bmpTime = (this.McidType == McidType.Notify) ? ResManager.GetMcidImage("time_blue") : ResManager.GetMcidImage("time_orange");
            // Draws the time icon at (5,2); the title text starts 4 pixels to its right, so a
            // 16-pixel icon gives xStart 25.
            g.DrawImage(bmpTime, new Rectangle(5, 2, bmpTime.Width, bmpTime.Height),
                0, 0, bmpTime.Width, bmpTime.Height, GraphicsUnit.Pixel);
            int xStart = bmpTime.Width + 9;
            bmpTime.Dispose();

            //Draw CaptionBar Text
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags = StringFormatFlags.NoWrap;

                using (Font font = new Font(SystemFonts.CaptionFont.FontFamily, 13, FontStyle.Bold, GraphicsUnit.Pixel))
                {
                    // Leaves 40 pixels on the right for the buttons; e.g. width 280 with xStart 25
                    // gives a 215-pixel box. The text stays on one line, is centered vertically in
                    // 22 pixels and ends in an ellipsis if it is too long.
                    g.DrawString(this.Text, font, new SolidBrush(Color.White),
                        new RectangleF(xStart, 1, rect.Width - (xStart + 40), 22), format);
                }
            }

            g.Dispose();
            
            //--------------------------------------------------
            // Screen Drawing
            e.Graphics.DrawImage(captionImage,
                new Rectangle(1, 1, rect.Width - 2, CaptionHeight),
                0, 0, captionImage.Width, captionImage.Height,
                GraphicsUnit.Pixel);

            // Disposed only after the blit to the screen, since that blit reads from this bitmap.
            captionImage.Dispose();
        }

        protected override void OnPaintCustom(PaintEventArgs e)
        {
            base.OnPaintCustom(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Repaints the whole form after any click on it.
            Invalidate();
        }

        private void MinimizeButton_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
            // Shows the window in the taskbar so it can be restored from there once minimized.
            ShowInTaskbar = true;
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // The null checks let this run safely on a size change that happens before the
            // constructor has created the buttons.
            if (btnClose != null)
            {
                // Keeps the close button 5 pixels from the right edge and the minimize button 2
                // pixels left of it; e.g. Width 280 puts close at 244 and minimize at 215.
                btnClose.Left = this.Width - btnClose.Width - 5;
            }

            if (btnMinimize != null)
            {
                btnMinimize.Left = btnClose.Left - (btnMinimize.Width + 2);
            }
        }

    }
}
