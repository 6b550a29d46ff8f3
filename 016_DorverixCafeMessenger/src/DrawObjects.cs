/*
 * Adds a shape-drawing layer on top of an image control: the user drags out a shape, can then move
 * it or drag its corners, and when it is finished the shape is painted into the control's image at
 * image-pixel scale. BaseShape keeps a start and an end coordinate pair and derives its corners,
 * handle hit boxes, bounding rectangle and size from them; concrete shapes must supply Draw.
 * DrawControl runs a state machine on DrawMode, driven by mouse down, move and up, which store
 * points and gaps in fields and call Invalidate. OnPaint then calls the shape method for the
 * current mode, which updates the shape's coordinates and draws it. Switching DrawMode to
 * ShapeCompleted bakes the shape into a new bitmap and raises ShapeCompleted, while switching to
 * ShapeCreate or changing ShapeMode replaces Shape with a fresh instance.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Dorverix.Windows.Forms;
using System.Xml.Serialization;
using Dorverix.Windows;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// Geometry lives only in four integer coordinates; corners, handle boxes, bounding rectangle
    /// and size are recomputed from them on each read, so changing these coordinates is the way to
    /// move or resize a shape.
    /// </summary>
    abstract class BaseShape
    {
        /// <summary>
        /// Dotted gray pen (style set in Init) that outlines the corners of a selected shape.
        /// </summary>
        protected Pen _selPen = new Pen(Color.Gray, 1.0f);
        protected Rectangle _rect = new Rectangle(0, 0, 0, 0);
        protected Point _startPoint = new Point(0, 0);
        private Point _endPoint = new Point(0, 0);
        /// <summary>
        /// Edge and EdgeRect reuse this array and _edgeRect: each read overwrites and returns the
        /// same array instance, so a caller holding an earlier result sees it change.
        /// </summary>
        protected Point[] _edge = new Point[4];
        private Rectangle[] _edgeRect = new Rectangle[4];

        private Boolean _shapeInImage;
        /// <summary>
        /// Set by DrawControl.CreateShape to the control that owns the shape.
        /// </summary>
        public DrawControl _parent;

        public BaseShape()
        {
            Init();
        }

        /// <summary>
        /// Called from the base constructor, so an override runs before a derived class's own
        /// constructor body.
        /// </summary>
        public virtual void Init()
        {
            _selPen.DashStyle = DashStyle.Dot;
        }

        /// <summary>
        /// Swaps values so the start point becomes the top-left and the end point the bottom-right
        /// corner, whichever way the drag went; each axis is checked separately. Example: start
        /// (80, 10), end (20, 50) becomes start (20, 10), end (80, 50).
        /// </summary>
        public virtual void SetStartEndPoint()
        {
            if (StartPointX > EndPointX)
            {
                var temp = StartPointX;
                StartPointX = EndPointX;
                EndPointX = temp;
            }
            if (StartPointY > EndPointY)
            {
                var temp = StartPointY;
                StartPointY = EndPointY;
                EndPointY = temp;
            }
        }
        
        /// <summary>
        /// Position is the smallest X and the smallest Y among the four corners, and size comes
        /// from ShapeSize. Example: start (50, 40), end (20, 10) gives X 20, Y 10, Width 30, Height
        /// 30. DrawControl uses it to test whether the cursor is inside the shape.
        /// </summary>
        public Rectangle Rect
        {
            get
            {
                // Starting minimum; any corner with a smaller coordinate replaces it.
                int x = 10000;
                int y = 10000;

                foreach (Point pp in Edge)
                {
                    if (x > pp.X)
                        x = pp.X;

                    if (y > pp.Y)
                        y = pp.Y;
                }
                _rect.X = x;
                _rect.Y = y;
                _rect.Width = ShapeSize.Width;
                _rect.Height = ShapeSize.Height;

                return _rect;
            }
        }

        public int StartPointX { get; set; }
        public int StartPointY { get; set; }
        public int EndPointX { get; set; }
        public int EndPointY { get; set; }

        public Point StartPoint { get { return new Point(StartPointX, StartPointY); } }
        public Point EndPoint { get { return new Point(EndPointX, EndPointY); } }

        /// <summary>
        /// Absolute differences keep the size positive even before SetStartEndPoint has ordered the
        /// points.
        /// </summary>
        public Size ShapeSize
        {
            get
            {
                int width = EndPointX - StartPointX;
                int height = EndPointY - StartPointY;

                return new Size(Math.Abs(width), Math.Abs(height));
            }
        }

        public abstract void Draw(Graphics g);

        /// <summary>
        /// Live preview while dragging: the current mouse point becomes the end point, then the
        /// shape draws itself from the fixed start point to it.
        /// </summary>
        public virtual void Drawing(Graphics g, Point p)
        {
            EndPointX = p.X;
            EndPointY = p.Y;
            Draw(g);
        }
       
        /// <summary>
        /// Converts the shape's control coordinates to pixel coordinates of the underlying image,
        /// then draws onto g. For each value it subtracts the image's on-screen origin, divides by
        /// the zoom and adds the source offset. Example: StartPointX 150, imgRect.X 50, zoomFactor
        /// 2, sourceX 10 gives (100 × 0.5) + 10 = 60. The shape's own coordinates are overwritten,
        /// so after this call they are in image space.
        /// </summary>
        public virtual void DrawImageShape(Graphics g, Rectangle imgRect, int sourceX, int sourceY, float zoomFactor)
        {
            float invZoomFactor = 1f / zoomFactor;

            // The int cast truncates toward zero after scaling, dropping fractional pixels.
            StartPointX = (int)((StartPointX - imgRect.X) * invZoomFactor) + sourceX;
            StartPointY = (int)((StartPointY - imgRect.Y) * invZoomFactor) + sourceY;
            EndPointX = (int)((EndPointX - imgRect.X) * invZoomFactor) + sourceX;
            EndPointY = (int)((EndPointY - imgRect.Y) * invZoomFactor) + sourceY;

            Draw(g); 
        }

        /// <summary>
        /// Corners in a fixed order: 0 is (start X, start Y), 1 is (start X, end Y), 2 is (end X,
        /// end Y), 3 is (end X, start Y). CheckOverlapShapeAndCursor and Transfer rely on this
        /// order, and DrawPolygon walks it to outline the box.
        /// </summary>
        public Point[] Edge
        {
            get
            {
                _edge[0] = new Point(StartPointX, StartPointY);
                _edge[1] = new Point(StartPointX, EndPointY);
                _edge[2] = new Point(EndPointX, EndPointY);
                _edge[3] = new Point(EndPointX, StartPointY);
               
                return _edge;
            }
        }
        
        /// <summary>
        /// Hit boxes for the resize handles, indexed like Edge: each is 6 by 6 with its top-left on
        /// the corner, so it reaches 6 pixels right and down from that corner.
        /// </summary>
        public Rectangle[] EdgeRect
        {
            get
            {
                Size s = new Size(6, 6);
                _edgeRect[0] = new Rectangle(Edge[0], s);
                _edgeRect[1] = new Rectangle(Edge[1], s);
                _edgeRect[2] = new Rectangle(Edge[2], s);
                _edgeRect[3] = new Rectangle(Edge[3], s);

                return _edgeRect;
            }
        }
        public virtual CursorLocations CursorLocation { get; set; }
        /// <summary>
        /// Draws the shape, then the dotted outline through the four corners, then a handle image
        /// at each corner shifted 3 pixels up and left. The point argument is not used here.
        /// </summary>
        public virtual void Selected(Graphics g, Point p)
        {          
            Draw(g);

            g.DrawPolygon(_selPen, Edge);
            
            foreach (Point pp in Edge)
            {
                g.DrawImage(ResManager.GetCapImage("point"), pp.X - 3, pp.Y - 3);                
            }
        }

        /// <summary>
        /// The gaps are previous mouse position minus current position, so subtracting them moves
        /// the shape with the mouse. Example: the mouse goes from X 100 to X 110, wGap is -10, and
        /// both X coordinates grow by 10.
        /// </summary>
        public virtual void Move(Graphics g, int wGap, int hGap)
        {
            StartPointX -= wGap;
            StartPointY -= hGap;
            EndPointX -= wGap;
            EndPointY -= hGap;
            Draw(g);
        }

        /// <summary>
        /// Resizes by moving only the two coordinates that make up the dragged corner in Edge:
        /// LeftTop changes Edge[0] (start X, start Y), RightTop Edge[1] (start X, end Y),
        /// RightBottom Edge[2] (end X, end Y), LeftBottom Edge[3] (end X, start Y). Any other
        /// location, such as Contain, changes nothing and only redraws. The gap sign works as in
        /// Move.
        /// </summary>
        public virtual void Transfer(Graphics g, int wGap, int hGap, CursorLocations cursorLocation)
        {
            switch (cursorLocation)
            {
                case CursorLocations.LeftTop:
                    StartPointX -= wGap;
                    StartPointY -= hGap;
                    break;
                case CursorLocations.RightTop:
                    StartPointX -= wGap;
                    EndPointY -= hGap;
                    break;
                case CursorLocations.RightBottom:
                    EndPointX -= wGap;
                    EndPointY -= hGap;
                    break;
                case CursorLocations.LeftBottom:
                    EndPointX -= wGap;
                    StartPointY -= hGap;
                    break;
            }

            Draw(g);
        }

        /// <summary>
        /// Empty in the base class; DrawControl.DeleteShape calls it only for text shapes.
        /// </summary>
        public virtual void Delete()
        {

        }

    }

    /// <summary>
    /// Mode flow: ShapeCreate, then on press ShapeDraw, then on release after moving either
    /// ShapeSelcted or, for free curves, ShapeCompleted. From ShapeSelcted, a press inside the box
    /// leads to ShapeMove, a press on a handle to ShapeTransfer and a press outside to
    /// ShapeCompleted. Releasing after a move or transfer returns to ShapeSelcted.
    /// </summary>
    class DrawControl : ImageControl
    {
        /// <summary>
        /// Latest mouse position while drawing; OnPaint passes it to Shape.Drawing as the end
        /// point.
        /// </summary>
        private Point _selPoint = new Point(0, 0);
        /// <summary>
        /// Mouse position at the previous move step, the base for computing _wGap and _hGap.
        /// </summary>
        private Point _movePoint = new Point(0, 0);
        private Bitmap bmp;

        internal BaseShape Shape { get; set; }

        private DrawModes _drawMode;
        /// <summary>
        /// The setter returns early when the mode is unchanged, so its side effects run once per
        /// real change. That guard also ends the nesting when CreateShape sets ShapeCreate from
        /// inside this setter. The cursor is set last from the stored field, which a nested
        /// assignment may already have changed.
        /// </summary>
        public DrawModes DrawMode
        {
            get
            {
                return _drawMode;
            }
            set
            {
                if (_drawMode == value)
                    return;

                _drawMode = value;

                switch (value)
                {
                    case DrawModes.ShapeCreate:
                        CreateShape();
                        break;
                    case DrawModes.ShapeCompleted:
                        CreateBackgroudImage();
                        break;
                    case DrawModes.ShapeDelete:     
                        DeleteShape();
                        break;
                }

                CursorChange(_drawMode);
            }
        }

        public event EventHandler<DrawControlEventArgs> ShapeCompleted;

        private Boolean _cursorInImage = true;
        private CursorLocations _cursorLocation;
        private Graphics g;
        /// <summary>
        /// Mouse deltas written by OnMouseMove and used by Move or Transfer when OnPaint runs.
        /// </summary>
        private int _wGap;
        private int _hGap;

        private ShapeModes _shapeMode;

        /// <summary>
        /// IsDrawing is true between mouse down and mouse up. IsMoving is cleared on down and set
        /// by any mouse move, so on mouse up it tells whether the mouse moved after the press.
        /// </summary>
        private bool IsDrawing { get; set; }
        private bool IsMoving { get; set; }

        /// <summary>
        /// For a text shape with the cursor inside it, a delete request returns the control to
        /// ShapeSelcted and nothing is deleted. Otherwise the text shape's Delete runs and a new
        /// empty shape replaces it. Other shape kinds are replaced without calling Delete. After a
        /// replacement the repaint drops the old shape from the view.
        /// </summary>
        private void DeleteShape()
        {
            if (ShapeMode == ShapeModes.Text)
            {
                if (Shape.CursorLocation == CursorLocations.Contain)
                    DrawMode = DrawModes.ShapeSelcted;
                else
                {
                    Shape.Delete();
                    CreateShape();
                    Invalidate();
                }
            }
            else
            {
                CreateShape();
                Invalidate();
            }
        }

        /// <summary>
        /// Maps the hit location to the matching move or resize cursor and copies it onto the
        /// shape. An unchanged value returns early.
        /// </summary>
        public CursorLocations CursorLocation
        {
            get
            {
                return _cursorLocation;

            }
            set
            {
                if (_cursorLocation == value)
                    return;

                _cursorLocation = value;

                switch (_cursorLocation)
                {
                    case CursorLocations.NotContain:
                        Cursor = Cursors.Default;
                        break;
                    case CursorLocations.Contain:
                        Cursor = Cursors.SizeAll;
                        break;                    
                    case CursorLocations.LeftTop:
                    case CursorLocations.RightBottom:
                        Cursor = Cursors.SizeNWSE;
                        break;
                    case CursorLocations.LeftBottom:
                    case CursorLocations.RightTop:
                        Cursor = Cursors.SizeNESW;
                        break;
                }

                if (Shape != null)
                    Shape.CursorLocation = value;
            }
        }

        /// <summary>
        /// Changing the shape kind at once discards the current shape and makes an empty one of the
        /// new kind through CreateShape.
        /// </summary>
        public ShapeModes ShapeMode
        {
            get
            {
                return _shapeMode;
            }
            set
            {
                if (_shapeMode == value)
                    return;

                _shapeMode = value;
                CreateShape();
            }
        }

        /// <summary>
        /// While this is false, CursorChange shows the default cursor whatever the mode.
        /// </summary>
        public Boolean CursorInImage 
        {
            get 
            {
                return _cursorInImage;
            }
            set
            {
                if (_cursorInImage == value)
                    return;

                _cursorInImage = value;
                CursorChange(DrawMode);
            }
        }

        public DrawControl()
        {
            DoubleBuffered = true;
            BackgroundImageLayout = ImageLayout.None;
            DrawMode = DrawModes.None;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.BackColor = System.Drawing.Color.Transparent;
            this.DoubleBuffered = true;
            this.Name = "DrawControl";
            this.Size = new System.Drawing.Size(179, 121);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// If a shape is selected, switching to ShapeCompleted first bakes it into the image so it
        /// is kept. Setting ShapeCreate can call this method once more through the DrawMode setter;
        /// in that inner call the mode is already ShapeCreate, so the setter returns at once, and
        /// the shape assigned by the outer call is the one kept.
        /// </summary>
        public void CreateShape()
        {
            if (DrawMode == DrawModes.ShapeSelcted)
                DrawMode = DrawModes.ShapeCompleted;

            DrawMode = DrawModes.ShapeCreate;

            BaseShape shape = null;

            switch (ShapeMode)
            {
                case ShapeModes.FreeCurve:
                    shape = new ShapeFreeCurve();
                    break;
                case ShapeModes.Rectangle:                    
                    shape = new ShapeRectangle();
                    break;
                case ShapeModes.Triangle:
                    shape = new ShapeTriangle();
                    break;
                case ShapeModes.Line:
                    shape = new ShapeLine();
                    break;
                case ShapeModes.Oval:                                        
                    shape = new ShapeOval();
                    break;
                case ShapeModes.Text:
                    shape = new ShapeText();
                    break;
            }

            // Gives the shape a link back to this control.
            Shape = shape;
            Shape._parent = this;
        }

        /// <summary>
        /// Picks a cursor per mode; modes not listed, such as ShapeCompleted, leave the cursor
        /// unchanged.
        /// </summary>
        private void CursorChange(DrawModes drawMode)
        {
            if (!CursorInImage)
            {
                Cursor = Cursors.Default;
                return;
            }

            switch (drawMode)
            {
                case DrawModes.ShapeCreate:
                    Cursor = Cursors.Cross;
                    break;
                case DrawModes.ShapeDraw:
                    Cursor = Cursors.Cross;
                    break;
                case DrawModes.ShapeSelcted:
                    Cursor = Cursors.SizeAll;
                    break;
                case DrawModes.ShapeTransfer:
                    Cursor = Cursors.Arrow;
                    break;
                case DrawModes.ShapeMove:
                    Cursor = Cursors.SizeAll;
                    break;
                case DrawModes.None:
                    Cursor = Cursors.Default;
                    break;

            }
        }

        /// <summary>
        /// In ShapeCreate the press point becomes the shape's start. In ShapeSelcted the cursor
        /// location found by the last hover decides between moving, resizing and finishing the
        /// shape.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            IsDrawing = true;   //마우스 왼쪽버튼 down 이면 그린다.
            IsMoving = false;   //마우스 이동 체크변수 초기화

            switch (DrawMode)
            {
                case DrawModes.ShapeCreate:
                    DrawMode = DrawModes.ShapeDraw;
                    Shape.StartPointX = e.X;
                    Shape.StartPointY = e.Y;
                    break;

                case DrawModes.ShapeSelcted:
                    switch (CursorLocation)
                    {
                        case CursorLocations.Contain:
                            DrawMode = DrawModes.ShapeMove;
                            // The press point is the base for the first move delta.
                            _movePoint = new Point(0, 0);
                            _movePoint.X = e.X;
                            _movePoint.Y = e.Y;
                            break;
                        case CursorLocations.NotContain:
                            DrawMode = DrawModes.ShapeCompleted;
                            break;
                        default:
                            DrawMode = DrawModes.ShapeTransfer;
                            _movePoint = new Point(0, 0);
                            _movePoint.X = e.X;
                            _movePoint.Y = e.Y;
                            break;
                    }

                    break;
                case DrawModes.ShapeDraw:
                    break;
            }
        }

        /// <summary>
        /// Only records state and requests a repaint; the shape itself is updated in OnPaint.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            IsMoving = true;    //마우스 이동 체크변수 초기화
            switch (DrawMode)
            {
                case DrawModes.ShapeDraw:
                    if (!IsDrawing) return;
                    _selPoint.X = e.X;
                    _selPoint.Y = e.Y;
                    Invalidate();
                    DrawMode = DrawModes.ShapeDraw;
                    break;

                case DrawModes.ShapeSelcted:
                    // Hovering only updates the hit location and cursor; nothing is repainted.
                    CheckOverlapShapeAndCursor(e);
                    break;

                case DrawModes.ShapeTransfer:
                case DrawModes.ShapeMove:
                    // Previous minus current position; Move and Transfer subtract these values, so
                    // the shape follows the mouse.
                    _wGap = _movePoint.X - e.X;
                    _hGap = _movePoint.Y - e.Y;

                    _movePoint.X = e.X;
                    _movePoint.Y = e.Y;
                    
                    Invalidate();
                    break;


                // Other modes hand the event to the base control.
                default: base.OnMouseMove(e);
                    break;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            IsDrawing = false;  //마우스 왼쪽버튼 up
            switch (DrawMode)
            {
                case DrawModes.ShapeDraw:
                    if (!IsMoving)      //마우스 MouseDown 상태에서 마우스 움직이지 않았을 경우 도형 그리지 않음.
                    {
                        DrawMode = DrawModes.ShapeCreate;
                        break;
                    }
                    _selPoint = new Point(e.X, e.Y);
                   
                    
                    if(ShapeMode != ShapeModes.Line)    //선은 시작점 끝점을 변경하지 않는다. 시작 지점에서 드레그 하는 지점으로 선을 form으로 그린다.
                        Shape.SetStartEndPoint();      //*  rectangle, ellipse 은 drag 되는 방향이 달라지기 때문에 드래그 처음에는 start X,Y 나중에는 end X,Y 로 그려지고 있었다.

                    Invalidate();
                    
                    if(ShapeMode == ShapeModes.FreeCurve)       //자유 곡선이면 단순하게 점만을 연결해서 곡선을 그린다.
                        DrawMode = DrawModes.ShapeCompleted;
                    else
                        DrawMode = DrawModes.ShapeSelcted;      //나머지는 곡선 위에 점으로 크기르 조절할 수 있다.
                    break;
                case DrawModes.ShapeTransfer:
                case DrawModes.ShapeMove:
                    _selPoint = new Point(e.X, e.Y);
                    // After a move or resize the coordinates are ordered again, so a corner
                    // dragged past the opposite corner turns back into a normal box.
                    Shape.SetStartEndPoint();
                    Invalidate();

                    DrawMode = DrawModes.ShapeSelcted;
                    break;

                case DrawModes.ShapeCompleted:
                    Invalidate();
                    break;
            }
        }

        /// <summary>
        /// Handles are tested before the box, in Edge order, so a press on a handle that also lies
        /// inside the box counts as a resize, not a move.
        /// </summary>
        private void CheckOverlapShapeAndCursor(MouseEventArgs e)
        {
            Point pp = new Point(e.X, e.Y);

            if (Shape.EdgeRect[0].Contains(pp))
                CursorLocation = CursorLocations.LeftTop;
            else if (Shape.EdgeRect[1].Contains(pp))
                CursorLocation = CursorLocations.RightTop;
            else if (Shape.EdgeRect[2].Contains(pp))
                CursorLocation = CursorLocations.RightBottom;
            else if (Shape.EdgeRect[3].Contains(pp))
                CursorLocation = CursorLocations.LeftBottom;
            else if (Shape.Rect.Contains(pp))
                CursorLocation = CursorLocations.Contain;
            else
                CursorLocation = CursorLocations.NotContain;
        }

        private void DrawControl_MouseLeave(object sender, EventArgs e)
        {
            CursorChange(DrawModes.None);
        }

        /// <summary>
        /// Restores the cursor for the current mode on entry; the leave handler shows the default
        /// cursor.
        /// </summary>
        private void DrawControl_MouseEnter(object sender, EventArgs e)
        {
            CursorChange(DrawMode);
        }

        /// <summary>
        /// 강제로 현재 그림을 다시한번 그린다.
        /// </summary>
        public void RePainting()
        {
            this.Invalidate();
        }

        /// <summary>
        /// Every change to the shape's coordinates happens here: the method chosen by DrawMode
        /// updates them from the stored mouse data and draws. Nothing is drawn when there is no
        /// shape or in modes not listed.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {            
            base.OnPaint(e);

            if (Shape == null)
                return;

            try
            {
                // Before each paint this forces a full garbage collection and calls
                // SetProcessWorkingSetSize with -1, -1; any exception is logged and painting
                // continues.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Win32.SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
            }
            catch (Exception ex)
            {
                LogUtil.ERROR("[DrawControl.OnPaint] {0}", ex);
            }


            g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            SuspendLayout();
            switch (DrawMode)
            {
                case DrawModes.ShapeDraw:
                    Shape.Drawing(g, _selPoint);
                    break;

                case DrawModes.ShapeSelcted:
                    Shape.Selected(g, _selPoint);
                    break;
                
                case DrawModes.ShapeMove:
                    Shape.Move(g, _wGap, _hGap);
                    break;

                case DrawModes.ShapeTransfer:
                    Shape.Transfer(g, _wGap, _hGap, CursorLocation);
                    break;
                case DrawModes.ShapeCompleted:
                    Shape.Draw(g);
                    break;
            }

            ResumeLayout();
        }

        /// <summary>
        /// Copies the current image pixel for pixel into a new bitmap of the same size, draws the
        /// shape onto it in image coordinates, makes that bitmap the control's image and passes it
        /// to ShapeCompleted subscribers.
        /// </summary>
        private void CreateBackgroudImage()
        {
            //도형 그림이 완전하게 끝난 상태
            System.Drawing.Size s = Image.Size;

            Bitmap b = new Bitmap(s.Width, s.Height);

            using (var g = Graphics.FromImage(b))
            {
                g.DrawImage(Image, new System.Drawing.Rectangle(0, 0, s.Width, s.Height), 0, 0, s.Width, s.Height, GraphicsUnit.Pixel);                                                
                
                // When ZoomFactor is exactly 1, DisplayZoomFactor is used for the coordinate
                // mapping instead.
                var z = ZoomFactor == 1 ? DisplayZoomFactor : ZoomFactor;

                // This call replaces the shape's control coordinates with image coordinates.
                Shape.DrawImageShape(g, this.ImgRect, sourceX, sourceY, z);
            }

            Image = b;

            DrawControlEventArgs e = new DrawControlEventArgs(b);

            // Raised only when at least one handler is attached.
            if (ShapeCompleted != null)
                ShapeCompleted(this, e);
        }
    }

    /// <summary>
    /// Carries the bitmap that now contains the finished shape.
    /// </summary>
    public class DrawControlEventArgs : EventArgs
    {
        public Image BackgroundImage { get; set; }

        public DrawControlEventArgs(Image backImg) : base()
        {
            BackgroundImage = backImg;
        }
    }
}
