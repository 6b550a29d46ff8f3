/*
 * Defines two event-argument classes that carry painting inputs for a menu button. One holds a
 * single background bitmap and color, and the other holds separate bitmaps and colors for the
 * active and inactive states. Both take their values only in the constructor and expose them
 * through read-only properties.
 */
using System;
using System.Drawing;

namespace Gallatia.Windows.Forms
{
    public class MenuButtonPaintEventArgs : EventArgs
    {
        private Bitmap m_Image;
        private Color m_Color;

        public Bitmap BackgroundImage
        {
            get{return m_Image;}
        }

        public Color Color
        {
            get{return m_Color;}
        }

        public MenuButtonPaintEventArgs(Bitmap image, Color color)
        {
            this.m_Image = image;
            this.m_Color = color;
        }
    }

    public class MenuButtonPaintBackgroundEventArgs : EventArgs
    {
        private Bitmap Bmp_Active;
        private Bitmap Bmp_InActive;

        private Color Color_Active;
        private Color Color_InActive;

        public Bitmap ActiveImage
        {
            get { return Bmp_Active; }
        }

        public Bitmap InActiveImage
        {
            get { return Bmp_InActive; }
        }

        public Color ActiveColor
        {
            get { return Color_Active; }
        }

        public Color InActiveColor
        {
            get { return Color_InActive; }
        }

        /// <summary>
        /// No argument is checked, so either bitmap may be null and handlers must allow for that.
        /// </summary>
        public MenuButtonPaintBackgroundEventArgs(Bitmap activeImage, Bitmap inActiveImage, 
                                Color activeColor, Color inActiveColor)
        {
            this.Bmp_Active = activeImage;
            this.Bmp_InActive = inActiveImage;
            this.Color_Active = activeColor;
            this.Color_InActive = inActiveColor;
        }
    }
}
