/*
 * Draws an ellipse inscribed in the shape's Rect, using the shared colour and thickness from
 * frmImageCaptureEditAble.
 */
using System.Drawing;

namespace Dorverix.CafeMessenger
{
    class ShapeOval : BaseShape
    {
        public override void Draw(Graphics g)
        {
            using (Pen pen = new Pen(frmImageCaptureEditAble.ShapeColor, frmImageCaptureEditAble.ShapeThick))
            {
                g.DrawEllipse(pen, Rect);
            }
        }

        /// <summary>
        /// Moving is delegated unchanged to the base class.
        /// </summary>
        public override void Move(Graphics g, int wGap, int hGap)
        {
            base.Move(g, wGap, hGap);
        }
    }
}
