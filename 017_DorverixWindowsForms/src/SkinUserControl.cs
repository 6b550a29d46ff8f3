using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.ComponentModel;

namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// Provides support for creating controls that adhere to the current skin.
    /// </summary>
    [
    ToolboxItem(false)
    ]
    public class SkinUserControl : UserControl
    {
        private BufferedGraphicsContext _gcContext;
        private BufferedGraphics _gc;
        private Size _displaySize;
        private bool _isSkinLoading;

        /// <summary>
        /// Initializes a new instance of the <see cref="SkinUserControl"/> class.
        /// </summary>
        public SkinUserControl()
        {
            SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer,
                true
                );
            
            // Does nothing while the client area has zero width or height. The buffer is then
            // first built in OnSizeChanged.
            CreateCanvas();
            // InitializeDesign is virtual and runs before a derived constructor body. Painting is
            // held back until it returns.
            SuspendSkinLayout();
            InitializeDesign();
            ResumeSkinLayout();
        }

        /// <summary>
        /// Disposes the SkinUserControl instance that canvas resources have been released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            //super dispose to all derived classes and init. free resources
            if(disposing)
            {
                // The buffer was allocated from the context, so it is released first.
                if(_gc!=null)
                {
                    _gc.Dispose();
                }
                if(_gcContext!=null)
                {
                    _gcContext.Dispose();
                }
            }
            base.Dispose(disposing);
        }     

        /// <summary>
        /// Initialize child controls for design
        /// </summary>
        protected virtual void InitializeDesign()
        {
        }

        /// <summary>
        /// Creates graphic contexts for canvas
        /// </summary>
        protected void CreateCanvas()
        {
            //create graphis buffered context
            Size clientSize = ClientSize;
            Size displaySize = _displaySize;
            if(!clientSize.IsEmpty)
            {
                if(clientSize.Width>0)
                {
                    if(clientSize.Height>0)
                    {
                        // Rebuilds only when the client size differs from the last buffer size.
                        // The first call always rebuilds, because _displaySize starts empty.
                        if(displaySize.IsEmpty || !displaySize.Equals(clientSize))
                        {
                            if(_gcContext==null)
                            {
                                _gcContext = new BufferedGraphicsContext();
                            }
                            else
                            {
                                if(_gc!=null)
                                {
                                    _gc.Dispose();
                                }
                                // Invalidate makes the context drop its current buffer, so the
                                // Allocate below builds a buffer at the new size.
                                _gcContext.Invalidate();
                            }

                            using(Graphics target = CreateGraphics())
                            {
                                _gc = _gcContext.Allocate(target,ClientRectangle);
                            }
                            // Keeps the size of the new buffer so that later calls at the same
                            // size reuse it.
                            _displaySize = ClientSize;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// On paint event
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if(Visible && _gcContext!=null)
            {
                if(SkinUtil.IsRectangleEmpty(ClientRectangle))
                {
                    InternalOnPaintCanvas(e);
                }
            }
            base.OnPaint(e);
        }

        private void InternalOnPaintCanvas(PaintEventArgs e)
        {
            if(_gcContext!=null && _gc!=null && _gc.Graphics!=null)
            {
                // While the skin is loading, nothing is painted. ResumeSkinLayout invalidates so
                // the skipped paint happens later.
                if(!_isSkinLoading)
                {
                    Graphics g = _gc.Graphics;
                    Rectangle r = ClientRectangle;
                    PaintEventArgs pea = new PaintEventArgs(g,r);
                    OnPaintCanvas(pea);
                    // Everything is drawn into the buffer first and then copied in one step, which
                    // avoids flicker.
                    _gc.Render(e.Graphics);
                }
            }
        }

        /// <summary>
        /// Paints entire graphic canvas content
        /// </summary>
        protected virtual void OnPaintCanvas(PaintEventArgs e)
        {
            // Clearing the whole buffer stops earlier frames from showing through. Overrides
            // should cover the full client area.
            e.Graphics.Clear(BackColor);
        }

        /// <summary>
        /// On resize
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            //will recrate graphic context for canvas
            base.OnSizeChanged (e);
            CreateCanvas();
            // Repaints straight away after the buffer is rebuilt, instead of waiting for the next
            // paint message.
            using(Graphics g = CreateGraphics())
            {
                InternalOnPaintCanvas(
                    new PaintEventArgs(
                        g,
                        ClientRectangle
                    ));
            }
        }

        /// <summary>
        /// Skin layout rule
        /// </summary>
        protected void SuspendSkinLayout()
        {
            _isSkinLoading = true;
        }
        
        /// <summary>
        /// Skin layout rule
        /// </summary>
        protected void ResumeSkinLayout()
        {
            _isSkinLoading = false;
            // Requests the repaint that was skipped while loading.
            Invalidate();
        }            
    }
}
