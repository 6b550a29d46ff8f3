/*
 * Shows a text shape as a box on the canvas. The user edits its text in a multiline TextBox that
 * is placed on the parent form. Setting CursorLocation to Contain lays the box out inside the
 * shape and shows it. Dragging, moving or resizing hides the box and draws a selection border
 * instead. Draw paints the box's text onto the graphics. DrawImageShape scales the text position
 * and font size into source-image coordinates, and Delete takes the box off the parent form.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Dorverix.CafeMessenger
{
    class ShapeText : BaseShape
    {
        /// <summary>
        /// Marks whether _textBox has already been added to _parent.Controls, so it is added only
        /// once.
        /// </summary>
        private bool hasTextBox;
        public TextBox _textBox;

        private CursorLocations _cursorLocation;
        public override CursorLocations CursorLocation
        {
            get { return _cursorLocation; }
            set
            {
                _cursorLocation = value;
                // The box sits 2 pixels inside each edge of the shape, so a 100x40 shape at
                // (50,60) gets a 96x36 box at (52,62).
                if (value == CursorLocations.Contain)
                {
                    _textBox.Location = new Point(StartPointX + 2, StartPointY + 2);
                    _textBox.Size = new Size(ShapeSize.Width - 4, ShapeSize.Height - 4);
                    _textBox.Font = frmImageCaptureEditAble.ShapeFont;
                    _textBox.ForeColor = frmImageCaptureEditAble.ShapeColor;
                    _textBox.Visible = true;
                }
                else
                {
                    _textBox.Visible = false;
                }
            }
        }

        /// <summary>
        /// The box starts hidden and is only added to the parent later, by Drawing or Selected.
        /// </summary>
        public override void Init()
        {
            _textBox = new TextBox();
            _textBox.Visible = false;
            _textBox.Multiline = true;
            _textBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            _textBox.Font = frmImageCaptureEditAble.ShapeFont;
            _textBox.ForeColor = frmImageCaptureEditAble.ShapeColor;
            _textBox.HideSelection = false;
            _textBox.VisibleChanged += new EventHandler(textBox_VisibleChanged);
        }

        /// <summary>
        /// Each show or hide of the box asks the parent to repaint, which brings the painted text
        /// back or clears it.
        /// </summary>
        private void textBox_VisibleChanged(Object sender, EventArgs e)
        {
            _parent.RePainting();
        }

        public override void Drawing(Graphics g, Point p)
        {
            base.Drawing(g, p);
            if (!hasTextBox)
            {
                _parent.Controls.Add(_textBox);
                hasTextBox = true;
            }

            // The box is hidden while the shape is being dragged out, so only the border and
            // resize handles are visible.
            _textBox.Visible = false;

            DrawBorder(g);
        }

        public override void Draw(Graphics g)
        {
            // The box's colour and font are refreshed only while it is shown, so the editor
            // follows the current shared settings.
            if (_textBox.Visible)
            {
                _textBox.ForeColor = frmImageCaptureEditAble.ShapeColor;
                _textBox.Font = frmImageCaptureEditAble.ShapeFont;
            }

            if (!string.IsNullOrEmpty(_textBox.Text))
            {
                using (Brush textTexture = new SolidBrush(frmImageCaptureEditAble.ShapeColor))
                {
                    StringFormat format = new StringFormat();
                    float strLength = g.MeasureString(_textBox.Text, frmImageCaptureEditAble.ShapeFont,
                                                            _textBox.Width, format).Height;

                    // The text is painted 5 pixels in from the shape's start point and clipped to
                    // the box's current width and height.
                    RectangleF drawRect = new RectangleF(StartPointX + 5, StartPointY + 5, _textBox.Width, _textBox.Height);

                    g.DrawString(_textBox.Text, frmImageCaptureEditAble.ShapeFont, textTexture, drawRect, format);
                }
            }
        }

        public override void Selected(Graphics g, Point p)
        {
            // When the shape is selected before it was ever dragged, the box is laid out against
            // the shape's current bounds before it is added to the parent.
            if (!hasTextBox)
            {
                _textBox.Location = new Point(StartPointX + 2, StartPointY + 2);
                _textBox.Size = new Size(ShapeSize.Width - 4, ShapeSize.Height - 4);
                _parent.Controls.Add(_textBox);
                hasTextBox = true;
            }

            base.Selected(g, p);
        }

        public override void Move(Graphics g, int wGap, int hGap)
        {
            _textBox.Visible = false;
            DrawBorder(g);
            base.Move(g, wGap, hGap);
        }

        public override void Transfer(Graphics g, int wGap, int hGap, CursorLocations cursorLocation)
        {
            _textBox.Visible = false;
            DrawBorder(g);
            base.Transfer(g, wGap, hGap, cursorLocation);
        }

        private string textBoxText = string.Empty;

        /// <summary>
        /// Outlines Edge with _selPen and draws the "point" image centred on each edge point,
        /// offset by 3 pixels.
        /// </summary>
        private void DrawBorder(Graphics g)
        {
            g.DrawPolygon(_selPen, Edge);
            foreach (Point point in Edge)
            {
                g.DrawImage(ResManager.GetCapImage("point"), point.X - 3, point.Y - 3);
            }
        }

        /// <summary>
        /// The mapped values overwrite the stored start and end fields. With zoomFactor 2 and a
        /// StartPointX of 45, imgRect.X of 10 and sourceX of 0, the result is (45+5-10)*0.5 = 20.
        /// The font size is scaled by the same factor, so a size of 12 becomes 6.
        /// </summary>
        public override void DrawImageShape(Graphics g, Rectangle imgRect, int sourceX, int sourceY, float zoomFactor)
        {
            
            float percent = 1 / zoomFactor;//预览1:1倍率缩放
            StartPointX = ((int)((StartPointX + 5 - imgRect.X) * percent)) + sourceX;
            StartPointY = ((int)((StartPointY + 5 - imgRect.Y) * percent)) + sourceY;
            EndPointX = ((int)((EndPointX + 5 - imgRect.X) * percent)) + sourceX;
            EndPointY = ((int)((EndPointY + 5 - imgRect.Y) * percent)) + sourceY;
            float fontSize = frmImageCaptureEditAble.ShapeFontSize * percent;
            Font _font = new Font(frmImageCaptureEditAble.ShapeFontFamily, fontSize, 
                                                frmImageCaptureEditAble.ShapeFontStyle);
            using (Brush textTexture = new SolidBrush(frmImageCaptureEditAble.ShapeColor))
            {
                StringFormat format = new StringFormat();
               float height = g.MeasureString(_textBox.Text, frmImageCaptureEditAble.ShapeFont, 
                                                        _textBox.Width, format).Height;
               // The layout rectangle is measured with the on-screen font and width, then scaled
               // by the same factor as the coordinates.
               RectangleF drawRect = new RectangleF(StartPointX, StartPointY, _textBox.Width * percent, height * percent);
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.DrawString(_textBox.Text, _font, textTexture, drawRect, format);
            }
        }

        /// <summary>
        /// Removes the box from the parent form along with the shape, so no editor stays behind.
        /// </summary>
        public override void Delete()
        {
            base.Delete();
            if (_textBox != null)
            {
                _parent.Controls.Remove(_textBox);
            }
        }

    }
}
