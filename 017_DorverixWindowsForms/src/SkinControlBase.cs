/*
 * A base for controls that draw into an off-screen BufferedGraphics buffer matching the client
 * size. CreateCanvas reallocates that buffer and a spare Graphics from CreateGraphics whenever the
 * client size changes. Painting, resizing and focus changes go through CallPaintCanvas to
 * InternalOnPaintCanvas, which lets a subclass draw in OnPaintCanvas and then renders the buffer
 * onto the target. Static SkinUtil theme and font events are forwarded to virtual hooks between
 * SuspendSkinLayout and ResumeSkinLayout; while suspended nothing is painted, and resuming
 * invalidates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorverix;

namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// 그려지는 컨트롤입니다.
    /// </summary>
    [ToolboxItem(false)]
    public class SkinControlBase : Control
    {
        /// <summary>
        /// Created once in the constructor; BeginInvoke targets it so queued paints reach
        /// InternalOnPaintCanvas.
        /// </summary>
        private PaintEventHandler OnPaintCanvasCallback	    = null;

        /// <summary>
        /// 버퍼드 그래픽 컨텍스트입니다.
        /// </summary>
        private BufferedGraphicsContext _gcContext            = null;

        /// <summary>
        /// 버퍼드 그래픽 인스턴스입니다.
        /// </summary>
        private BufferedGraphics _gc                            = null;

        /// <summary>
        /// 임시 그래픽 인스턴스입니다.
        /// </summary>
        private Graphics _tmpGc                                 = null;

        /// <summary>
        /// 표시되는 크기입니다.
        /// </summary>
        private Size _displaySize                               = Size.Empty;

        /// <summary>
        /// 스킨이 로드됨을 나타냅니다.
        /// </summary>
        private Boolean _isSkinLoading                       = false;

        /// <summary>
        /// 비동기 메서드를 사용해서 캔버스를 그릴지 여부를 가져오거나 설정합니다.
        /// 초기값은 거짓입니다.
        /// </summary>
        protected bool UseAsyncPaintCanvas { get; set; }

       /// <summary>
        /// 스킨 컨트롤 베이스의 인스턴스를 초기화합니다.
        /// </summary>
        public SkinControlBase()
        {
            // With UserPaint and AllPaintingInWmPaint, all drawing happens in OnPaint, which the
            // buffer then serves.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.UseAsyncPaintCanvas = false;

            // These are static events, so the subscriptions keep the control reachable until
            // Dispose removes them.
            SkinUtil.MainThemeChanged += new EventHandler(InternalMainThemeChanged);
            SkinUtil.ColorThemeChanged += new EventHandler(InternalColorThemeChanged);
            SkinUtil.DefaultFontChanged += new EventHandler(InternalDefaultFontChanged);
            OnPaintCanvasCallback = new PaintEventHandler(InternalPaintCanvasCallback);

            // If the client size is already non-zero here, the buffer is allocated now; otherwise
            // this waits for OnSizeChanged.
            this.CreateCanvas();
            // InitializeDesign runs with painting blocked; ResumeSkinLayout then clears the flag
            // and invalidates.
            SuspendSkinLayout();
            this.InitializeDesign();
            ResumeSkinLayout();
        }

        /// <summary>
        /// 컨트롤러 버퍼에 사용된 모든 그래픽 인스턴스를 해제하고 버퍼를 닫습니다.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // A new delegate for the same instance method compares equal, so these lines remove
            // the handlers added in the constructor.
            SkinUtil.MainThemeChanged -= new EventHandler(InternalMainThemeChanged);
            SkinUtil.ColorThemeChanged -= new EventHandler(InternalColorThemeChanged);
            SkinUtil.DefaultFontChanged -= new EventHandler(InternalDefaultFontChanged);

            // Graphics objects are released only on explicit disposal; the static handlers are
            // removed in both cases.
            if (disposing)
            {
                if (_gc != null)
                {
                    _gc.Dispose();
                    _gc = null;
                }

                if (_gcContext !=null)
                {
                    _gcContext.Dispose();
                    _gcContext = null;
                }

                if(_tmpGc != null)
                {
                    _tmpGc.Dispose();
                    _tmpGc = null;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// UserPaint을 활성화 상태에서 Designer상에서 렌더링이 가능하도록 하기 위해 DesignMode(Designer - Runtime 모드)인 경우 Invalidate를 호출합니다.
        /// </summary>
        protected virtual void InitializeDesign()
        {

        }

        /// <summary>
        /// 캔버스를 생성합니다.
        /// </summary>
        protected void CreateCanvas()
        {
            Size clientSize = this.ClientSize;
            Size displaySize = this._displaySize;

            // A zero-width or zero-height client area allocates nothing and keeps any existing
            // buffer.
            if (clientSize.IsEmpty == false && clientSize.Width > 0 && clientSize.Height > 0)
            {
                // It reallocates only when the size differs from the one last recorded in
                // _displaySize.
                if (displaySize.IsEmpty || !displaySize.Equals(clientSize))
                {
                    if (_gcContext == null)
                    {
                        _gcContext = new BufferedGraphicsContext();
                    }
                    else
                    {
                        if (_gc != null)
                        {
                            _gc.Dispose();
                            _gc = null;
                        }
                        // The context is kept and only its current buffer is invalidated before
                        // Allocate runs again.
                        _gcContext.Invalidate();
                    }

                    // Allocate sizes the buffer to ClientRectangle; the temporary Graphics is
                    // disposed right after.
                    using (Graphics target = CreateGraphics())
                    {
                        _gc = _gcContext.Allocate(target, this.ClientRectangle);
                    }

                    if (_tmpGc != null)
                    {
                        _tmpGc.Dispose();
                        _tmpGc = null;
                    }
                    // This Graphics stays open as the render target for repaints that have no
                    // PaintEventArgs.
                    _tmpGc = this.CreateGraphics();
                    _displaySize = this.ClientSize;
                }
            }
        }

        /// <summary>
        /// 그려지는 버퍼 Graphic에 메서드에서 생성된 Graphic의 버퍼를 그립니다.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The canvas is painted only while visible, with a context present, and when
            // SkinUtil.IsRectangleEmpty returns true for the client rectangle.
            if (Visible && _gcContext != null && SkinUtil.IsRectangleEmpty(this.ClientRectangle))
            {
                CallPaintCanvas(e);
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// 버퍼 Graphic에 OnPaintCanvas 메서드에서 생성된 Graphic의 버퍼를 그리는 메서드입니다.
        /// </summary>
        protected void BeginOnPaintCanvas()
        {
            if (this.IsHandleCreated)
            {
                // BeginInvoke needs a window handle; the paint runs later on the UI thread and
                // renders onto _tmpGc.
                BeginInvoke(OnPaintCanvasCallback, new object[] { this, new PaintEventArgs(_tmpGc, this.ClientRectangle) });
            }
        }

        /// <summary>
        /// 버퍼 Graphic에 OnPaintCanvas 메서드에서 생성된 Graphic의 버퍼를 그리는 메서드입니다.
        /// </summary>
        protected void BeginOnPaintCanvas(PaintEventArgs e)
        {
            if (this.IsHandleCreated)
            {
                BeginInvoke(OnPaintCanvasCallback, new object[] { this, e });
            }
        }

        private delegate void PaintCanvasCallback();

        private void InternalPaintCanvasCallback(object sender, PaintEventArgs e)
        {
            InternalOnPaintCanvas(e);
        }

        /// <summary>
        /// OnPaint 때 호출되는 메서드
        /// </summary>
        private void CallPaintCanvas()
        {
            // In the designer the paint is always synchronous.
            if (this.DesignMode)
            {
                this.InternalOnPaintCanvas(new PaintEventArgs(_tmpGc, this.ClientRectangle));
                return;
            }

            if (this.UseAsyncPaintCanvas)
            {
                BeginOnPaintCanvas();
            }
            else
            {
                this.InternalOnPaintCanvas(new PaintEventArgs(_tmpGc, this.ClientRectangle));
            }
        }

        /// <summary>
        /// OnPaint 때 호출되는 메서드
        /// </summary>
        private void CallPaintCanvas(PaintEventArgs e)
        {
            if (this.DesignMode)
            {
                this.InternalOnPaintCanvas(e);
                return;
            }

            if (this.UseAsyncPaintCanvas)
            {
                BeginOnPaintCanvas();
            }
            else
            {
                this.InternalOnPaintCanvas(e);
            }
        }

        /// <summary>
        /// OnPaintCanvas 메서드를 호출하고 렌더링 합니다.
        /// </summary>
        /// <param name="e"></param>
        private void InternalOnPaintCanvas(PaintEventArgs e)
        {
            // No drawing happens while a skin load is suspended or before a buffer exists.
            if (Visible && _gcContext != null && _gc != null && _gc.Graphics != null && !_isSkinLoading)
            {
                // The subclass always draws into the buffer, never into the caller's Graphics.
                var newArgs = new PaintEventArgs(_gc.Graphics, this.ClientRectangle);
                this.OnPaintCanvas(newArgs);

                try
                {
                    // The whole buffer is copied in one step; a failure here is written to the
                    // console and not rethrown.
                    _gc.Render(e.Graphics);
                }
                catch (Exception exp)
                {
                    Console.WriteLine("SkinControlBase.InternalOnPaintCanvas: {0}", exp);
                }
            }
        }

        /// <summary>
        /// 버퍼된 Graphic에 이벤트 핸들러를 등록
        /// </summary>
        protected virtual void OnPaintCanvas(PaintEventArgs e)
        {

        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The buffer is resized first so the repaint below draws at the new size.
            this.CreateCanvas();
            // This repaints at once through _tmpGc rather than waiting for a WM_PAINT.
            this.CallPaintCanvas();
        }

        #region SkinUtil Internal event method
        private void InternalMainThemeChanged(object sender, EventArgs e)
        {
            // While the hook applies theme changes, painting is blocked and the control is redrawn
            // once at the end.
            SuspendSkinLayout();
            this.MainThemeChanged(sender, e);
            ResumeSkinLayout();
        }

        protected virtual void MainThemeChanged(object sender, EventArgs e)
        {

        }

        private void InternalColorThemeChanged(object sender, EventArgs e)
        {
            SuspendSkinLayout();
            this.ColorThemeChanged(sender, e);
            ResumeSkinLayout();
        }

        protected virtual void ColorThemeChanged(object sender, EventArgs e)
        {

        }

        private void InternalDefaultFontChanged(object sender, EventArgs e)
        {
            SuspendSkinLayout();
            this.DefaultFontChanged(sender, e);
            ResumeSkinLayout();
        }

        protected virtual void DefaultFontChanged(object sender, EventArgs e)
        {

        }
        #endregion

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Repaints on focus changes so subclasses can draw focus state.
            this.CallPaintCanvas();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            this.CallPaintCanvas();
        }

        protected void SuspendSkinLayout()
        {
            // A single flag rather than a counter: one ResumeSkinLayout ends any number of
            // suspends.
            this._isSkinLoading = true;
        }

        protected void ResumeSkinLayout()
        {
            // Invalidate queues a normal paint so the changes made while suspended become visible.
            this._isSkinLoading = false;
            Invalidate();
        }
    }
}
