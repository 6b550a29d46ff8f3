/*
 * Outlines the shape by drawing a closed polygon through the Edge points, with the shared pen
 * settings.
 */
using System.Drawing;

namespace Dorverix.CafeMessenger
{   
    class ShapeRectangle : BaseShape
    {
        public override void Draw(Graphics g)
        {
            using (Pen pen = new Pen(frmImageCaptureEditAble.ShapeColor, frmImageCaptureEditAble.ShapeThick))
            {
                g.DrawPolygon(pen, Edge);
            }
        }
    }
}
