/*
 * Draws a straight segment from the shape's start point to its end point, using the shared colour
 * and thickness from frmImageCaptureEditAble.
 */
using System.Drawing;

namespace Dorverix.CafeMessenger
{
    class ShapeLine : BaseShape
    {
        public override void Draw(Graphics g)
        {
            using (Pen pen = new Pen(frmImageCaptureEditAble.ShapeColor, frmImageCaptureEditAble.ShapeThick))
            {
                g.DrawLine(pen, StartPoint, EndPoint);
            }
        }

        /// <summary>
        /// Moving goes straight to the base class behaviour.
        /// </summary>
        public override void Move(Graphics g, int wGap, int hGap)
        {
            base.Move(g, wGap, hGap);
        }
    }
}
