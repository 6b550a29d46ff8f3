/*
 * Records a freehand curve as an ordered list of points, adding one point per pointer position and
 * drawing a polyline through them once there are at least two. SetStartEndPoint turns the points
 * into a bounding box so the curve gets the same start and end fields as the other shapes.
 * DrawImageShape maps each stored preview point into source-image coordinates. It swaps the mapped
 * list in only for the span of one Draw call, so one drawing routine serves both the preview and
 * the output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace Dorverix.CafeMessenger
{
    class ShapeFreeCurve : BaseShape
    {
        /// <summary>
        /// Points are kept in the order they were added, and DrawLines joins them in that order.
        /// </summary>
        List<Point> PointLine = new List<Point>();

        public void FreeCurvePointAdd(Point p)
        {
            PointLine.Add(p);
        }

        /// <summary>
        /// Scans every point for the smallest and largest X and Y, giving the box's top-left and
        /// bottom-right corners. For points (5,40), (30,12) and (18,25) the start is (5,12) and the
        /// end is (30,40). An empty list leaves the start at (10000,10000) and the end at (0,0).
        /// </summary>
        public override void SetStartEndPoint()
        {
            int sx = 10000;
            int sy = 10000;
            int ex = 0;
            int ey = 0;
            foreach (Point point in PointLine)
            {
                if (sx > point.X)
                {
                    sx = point.X;
                }
                if (sy > point.Y)
                {
                    sy = point.Y;
                }
                if (ex < point.X)
                {
                    ex = point.X;
                }
                if (ey < point.Y)
                {
                    ey = point.Y;
                }
            }
            StartPointX = sx;
            StartPointY = sy;
            EndPointX = ex;
            EndPointY = ey;
        }

        /// <summary>
        /// Each call during a drag both extends the curve and redraws it, so the curve keeps
        /// growing for as long as this is called.
        /// </summary>
        public override void Drawing(Graphics g, Point p)
        {
            FreeCurvePointAdd(p);
            if (PointLine.Count < 2)
            {
                return;
            }
            Draw(g);
        }

        public override void Draw(Graphics g)
        {
            using (Pen pen = new Pen(frmImageCaptureEditAble.ShapeColor, frmImageCaptureEditAble.ShapeThick))
            {
                // DrawLines needs at least two points, so a curve with one point draws nothing.
                if (PointLine.Count < 2)
                {
                    return;
                }
                g.DrawLines(pen, PointLine.ToArray());
            }
        }

        public override void Selected(Graphics g, Point p)
        {
        }

        public override void Move(Graphics g, int wGap, int hGap)
        {
            
        }

        public override void Transfer(Graphics g, int wGap, int hGap, CursorLocations cursorLocation)
        {
            
        }

        /// <summary>
        /// With zoomFactor 2, percent is 0.5. A point at (110,60) with imgRect at (10,20) and
        /// source (100,0) maps to ((110-10)*0.5+100, (60-20)*0.5+0) = (150,20).
        /// </summary>
        public override void DrawImageShape(Graphics g, Rectangle imgRect, int sourceX, int sourceY, float zoomFactor)
        {
            //预览1:1倍率缩放
            float percent = 1 / zoomFactor;
            List<Point> points = new List<Point>();
            int originX, originY;
            foreach (Point item in PointLine)
            {
                originX = ((int)((item.X - imgRect.X) * percent)) + sourceX;
                originY = ((int)((item.Y - imgRect.Y) * percent)) + sourceY;
                points.Add(new Point(originX, originY));
            }
            // The mapped points are drawn while the stored curve keeps its preview coordinates.
            List<Point> previewPoints = PointLine;
            PointLine = points;
            // The finally block puts the preview list back even if Draw throws, so later preview
            // drawing still uses screen coordinates.
            try
            {
                Draw(g);
            }
            finally
            {
                PointLine = previewPoints;
            }
        }
    }
}
