/*
 * Draws an isosceles triangle inside the shape's Rect, using the shared pen settings.
 */
using System.Drawing;

namespace Dorverix.CafeMessenger
{
    class ShapeTriangle : BaseShape
    {
        public override void Draw(Graphics g)
        {
            using (Pen pen = new Pen(frmImageCaptureEditAble.ShapeColor, frmImageCaptureEditAble.ShapeThick))
            {
                Point[] point = new Point[3];
                point[0] = new Point(Rect.X, Rect.Y + Rect.Height);
                point[1] = new Point(Rect.X + Rect.Width, Rect.Y + Rect.Height);
                // The apex sits at the top middle and the base runs along the bottom edge. For
                // Rect (0,0,10,20) the points are (0,20), (10,20) and (5,0). Width/2 uses integer
                // division, so an odd width rounds down.
                point[2] = new Point(Rect.X + Rect.Width / 2, Rect.Y);
                g.DrawPolygon(pen, point);
            }
        }

        /// <summary>
        /// Moving is left to the base class.
        /// </summary>
        public override void Move(Graphics g, int wGap, int hGap)
        {
            base.Move(g,wGap,hGap);
        }
    }
}
