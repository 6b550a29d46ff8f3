/*
 * Shows a name card over a light 10-pixel grid and turns it into a PNG image or an XML fragment.
 * Painting draws the grid first. It then draws the background image centred at CardLocation, and
 * over that a filled card rectangle in CardColor with the optional CardOverImage, both shifted by
 * the padding. CreateNameCardImage renders the whole canvas through PaintCanvasForImageSave and
 * crops the card area out of it, and both save methods use it. CardLocation is recomputed on every
 * resize so that the paint and crop rectangles stay aligned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Xml;
using Dorverix.Windows.Forms.VisualShape;

namespace Dorverix.CafeMessenger.Controls
{
    internal class NameCardEditor : ShapeContainer
    {
        #region properties ====================================
        /// <summary>
        /// Top-left of the centred background image; it stays Point.Empty until a recalculation
        /// runs with a loaded image.
        /// </summary>
        Point _cardLocation = Point.Empty;
        public Point CardLocation
        {
            get { return _cardLocation; }
        }

        Bitmap _cardBackImage;
        /// <summary>
        /// Defaults to 255x142. Setting it recomputes CardLocation and repaints, but that location
        /// depends only on the background image and the control size, not on this value.
        /// </summary>
        Size _cardSize = new Size(255, 142);
        public Size CardSize
        {
            get { return _cardSize; }
            set
            {
                if (!_cardSize.Equals(value))
                {
                    _cardSize = value;
                    CalculateCardLocation();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// The card rectangle is drawn one pixel right and down from CardLocation.
        /// CreateNameCardImage hard-codes the same (1, 1) offset when cropping, so the two must
        /// change together.
        /// </summary>
        readonly Padding _cardPadding = new Padding(1, 1, 0, 0);

        Color _cardColor = Color.White;
        public Color CardColor
        {
            get { return _cardColor; }
            set
            {
                if (!_cardColor.Equals(value))
                {
                    _cardColor = value;
                    this.Invalidate();
                }
            }
        }

        public Bitmap CardOverImage
        {
            get;
            set;
        }
        #endregion

        #region initial =====================================
        public NameCardEditor()
        {
            // Loaded once here; CalculateCardLocation does nothing while this is null.
            this._cardBackImage = ResManager.GetBackgroundImage("namecard_basic_01");
        } 

        /// <summary>
        /// Releases the background and overlay bitmaps after base disposal; setting each to null
        /// makes a repeated Dispose skip them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (_cardBackImage != null)
            {
                _cardBackImage.Dispose();
                _cardBackImage = null;
            }

            if (this.CardOverImage != null)
            {
                this.CardOverImage.Dispose();
                this.CardOverImage = null;
            }
        }

        /// <summary>
        /// Centres the background image using integer division. A 400x300 control and a 257x144
        /// image give ((400-257)/2, (300-144)/2) = (71, 78). A control smaller than the image
        /// yields negative coordinates, and without an image the previous location is kept.
        /// </summary>
        private void CalculateCardLocation()
        {
            if (_cardBackImage != null)
            {
                int x = (this.Width - _cardBackImage.Width) / 2;
                int y = (this.Height - _cardBackImage.Height) / 2;

                _cardLocation = new Point(x, y);
            }
        }
        #endregion

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            CalculateCardLocation();
        }

        protected override void OnPaintBackCanvas(PaintEventArgs e)
        {
            //cell 만들기
            Color lineColor = Color.FromArgb(240, 240, 240);
            Pen linePen = new Pen(lineColor, 1);
            // Line counts at a fixed 10-pixel spacing. A width of 95 gives 9 vertical lines at x =
            // 0 to 80, so the last partial cell has no closing line.
            int cellHorizon = this.Width / 10;
            int cellVertical = this.Height / 10;

            int x1 = 0;
            int y1 = 0;

            int x2 = 0;
            int y2 = 0;

            for (int index1 = 0; index1 < cellHorizon; index1++)
            {
                x1 = index1 * 10;

                x2 = this.Height;
                y2 = 0;

                // Vertical line from the top down to y = this.Height, which is held in x2.
                e.Graphics.DrawLine(linePen, x1, y1, x1, x2);
            }

            for (int index2 = 0; index2 < cellVertical; index2++)
            {
                y1 = index2 * 10;

                x2 = 0;
                y2 = this.Width;

                // Horizontal line from x = 0 to this.Width, which is held in y2.
                e.Graphics.DrawLine(linePen, x2, y1, y2, y1);
            }

            if (linePen != null)
            {
                linePen.Dispose();
                linePen = null;
            }

            //background image            
            if (_cardBackImage != null)
            {
                Size imgSize = _cardBackImage.Size;
                // Drawn at its own pixel size without scaling.
                e.Graphics.DrawImage(_cardBackImage, new Rectangle(_cardLocation, imgSize), new Rectangle(Point.Empty, imgSize), GraphicsUnit.Pixel);
            }

            //card interface
            Point rectDraw = _cardLocation;
            Size cardSize;
            rectDraw.Offset(_cardPadding.Left, _cardPadding.Top);
            e.Graphics.FillRectangle(new SolidBrush(_cardColor), new Rectangle(rectDraw, _cardSize));

            if (this.CardOverImage != null)
            {
                cardSize = this.CardOverImage.Size;
                // The overlay is scaled from its full size into the card rectangle, so an image of
                // any size exactly fills _cardSize.
                e.Graphics.DrawImage(this.CardOverImage, new Rectangle(rectDraw, _cardSize), new Rectangle(Point.Empty, cardSize), GraphicsUnit.Pixel);
            }

            base.OnPaintBackCanvas(e);
        }

        /// <summary>
        /// Renders the full control into an off-screen bitmap, then copies the CardSize region
        /// starting one pixel past CardLocation into a new bitmap. The caller owns the returned
        /// bitmap and must dispose it; the temporary full-size bitmap and both Graphics objects are
        /// disposed here.
        /// </summary>
        private Bitmap CreateNameCardImage()
        {
            Bitmap mainBitmap = new Bitmap(this.Width, this.Height);
            Bitmap cardBitmap = new Bitmap(CardSize.Width, CardSize.Height);

            Graphics g = Graphics.FromImage(mainBitmap);
            PaintEventArgs pe = new PaintEventArgs(g, this.ClientRectangle);
            PaintCanvasForImageSave(pe);
            g.Dispose();

            g = Graphics.FromImage(cardBitmap);
            Point pt = this.CardLocation;
            pt.Offset(1, 1);
            g.DrawImage(mainBitmap, new Rectangle(Point.Empty, this.CardSize),
                new Rectangle(pt, this.CardSize), GraphicsUnit.Pixel);
            g.Dispose();

            mainBitmap.Dispose();
            mainBitmap = null;

            return cardBitmap;
        }

        public void NameCardSaveToImage(string fileName)
        {
            Bitmap cardBitmap = CreateNameCardImage();
            if (cardBitmap != null)
            {
                ImageFormat format = ImageFormat.Png;
                // Always written as PNG, whatever extension fileName has; the bitmap is released
                // right after saving.
                cardBitmap.Save(fileName, format);
                cardBitmap.Dispose();
            }
        }

        public string NameCardSaveToBase64String()
        {
            using (Bitmap cardBitmap = CreateNameCardImage())
            {
                ImageFormat format = ImageFormat.Png;
                if (cardBitmap == null)
                {
                    return string.Empty;
                }
                // Encoded without line breaks, unlike WriteXmlValue, which inserts them for the
                // CDATA block.
                string result = ShapeBase.ImageToBase64String(cardBitmap, format, Base64FormattingOptions.None);
                return result;
            }
        }

        protected override void ReadXmlValue(XmlReader reader)
        {
            string bkColor = reader.GetAttribute("background-color");

            // Assigns the field directly, so no repaint is requested here.
            _cardColor = ShapeBase.ColorFromHexString(bkColor);
            Bitmap image = ShapeBase.Base64StringToBitmap(reader);
            // A missing image leaves any existing CardOverImage in place instead of clearing it.
            if (image != null)
            {
                this.CardOverImage = image;
            }
        }

        protected override void WriteXmlValue(XmlWriter writer)
        {
            // Writes what ReadXmlValue reads back: a background-color attribute and, only when an
            // overlay exists, its PNG as Base64 text in a CDATA section.
            writer.WriteStartElement("base");
            writer.WriteAttributeString("background-color", ShapeBase.ColorToHexString(_cardColor));
            if (this.CardOverImage != null)
            {
                ImageFormat format = ImageFormat.Png;
                string data = ShapeBase.ImageToBase64String(this.CardOverImage, format,
                    Base64FormattingOptions.InsertLineBreaks);
                writer.WriteCData(data);
            }
            writer.WriteEndElement();
        }
    }
}
