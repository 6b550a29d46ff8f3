/*
 * Shows a remote screen image that is built from compressed blocks, scaled to fit the control with
 * its aspect ratio kept, and centered. SetDisplayBlock may run on a worker thread. It decodes each
 * block into a shared backing bitmap under _dispImgLocker, then has an invalidate posted to the UI
 * thread. OnPaint clones that bitmap under the same lock. It then draws the clone through a matrix
 * built from LargestDrawRatio and the offsets that CaculateDarwBound computes. Arrow keys are
 * raised as KeyDown events instead of moving focus.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CafeRemote.Core.Data;

namespace CafeRemote.Core.Controls
{
    public partial class ViewControl : CommandUserControlBase
    {
        /// <summary>
        /// Tracks whether this control has hidden the cursor, so Cursor.Hide and Cursor.Show stay
        /// paired.
        /// </summary>
        private bool _isCursorHided;

        public double LargestDrawRatio
        {
            get;
            private set;
        }
        public float ExtraDrawWidth
        {
            get;
            private set;
        }
        public float ExtraDrawHeight
        {
            get;
            private set;
        }
        /// <summary>
        /// Guards DisplayImage and the bounds derived from it between the thread that writes blocks
        /// and painting or resizing.
        /// </summary>
        private object _dispImgLocker = new Object();
        public Bitmap DisplayImage
        {
            get;
            private set;
        }
        public bool IsWidthResized
        {
            get;
            private set;
        }
        public bool IsHeightResized
        {
            get;
            private set;
        }
        public bool HideCursor
        {
            get
            {
                return _isCursorHided;
            }
            set
            {
                // Cursor.Hide and Cursor.Show keep a count, so a repeated value must not call them
                // again.
                if (_isCursorHided != value)
                {
                    _isCursorHided = value;
                    if (_isCursorHided)
                    {
                        Cursor.Hide();
                    }
                    else
                    {
                        Cursor.Show();
                    }
                }
            }
        }

        public ViewControl()
        {
            this.InitializeComponent();
            // Double buffering stops flicker, and ResizeRedraw repaints the whole scaled image
            // after each resize.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            this.LargestDrawRatio = 1.0;
            this.ExtraDrawWidth = 0.0f;
            this.ExtraDrawHeight = 0.0f;
        }

        ~ViewControl()
        {
            this.HideCursor = false;
            if (DisplayImage != null) DisplayImage.Dispose();
        }

        private void CaculateDarwBound()
        {
            if (DisplayImage == null)
            {
                return;
            }
            // Example: a 1920x1080 image in a 960x720 client gives ratios 2.0 and 1.5. The larger
            // one, 2.0, wins, so ExtraDrawWidth is 960*2/2-960=0 and ExtraDrawHeight is
            // 720*2/2-540=180 image pixels. Both offsets are in image pixels.
            LargestDrawRatio = Math.Max((double)DisplayImage.Width / ClientSize.Width, (double)DisplayImage.Height / ClientSize.Height);
            ExtraDrawWidth = (float)((double)ClientSize.Width * LargestDrawRatio / 2.0 - DisplayImage.Width / 2);
            ExtraDrawHeight = (float)((double)ClientSize.Height * LargestDrawRatio / 2.0 - DisplayImage.Height / 2);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                    // Arrow keys are normally used for focus navigation, so they are raised as
                    // KeyDown here and reported as handled.
                    OnKeyDown(new KeyEventArgs(keyData));
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            lock (_dispImgLocker)
            {
                this.CaculateDarwBound();
            }
        }

        public void SetDisplayBlock(Data.DisplayInfo[] dispInfos)
        {
            lock (_dispImgLocker)
            {
                // The frame size comes from the first element, so an empty array throws. The
                // bitmap is only recreated when the size changes. Otherwise new blocks are drawn
                // over the earlier image.
                if (DisplayImage == null || (DisplayImage.Width != dispInfos[0].ScreenWidth ||
                    DisplayImage.Height != dispInfos[0].ScreenHeight))
                {
                    if (DisplayImage != null)
                    {
                        DisplayImage.Dispose();
                    }
                    DisplayImage = new Bitmap(dispInfos[0].ScreenWidth, dispInfos[0].ScreenHeight);
                    this.CaculateDarwBound();
                }

                using (Graphics _graphics = Graphics.FromImage(DisplayImage))
                {
                    foreach (Data.DisplayData dataBlock in dispInfos)
                    {
                        byte[] bitmapData = DataUtils.DynamicDecompress(dataBlock.Data);
                        Bitmap blockBitmap = DataUtils.ByteArrayToBitmap(bitmapData);
                        using (blockBitmap)
                        {
                            _graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                            _graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                            _graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                            Rectangle drawRect = new Rectangle(dataBlock.PositionX, dataBlock.PositionY,
                                dataBlock.BlockWidth, dataBlock.BlockHeight);
                            // Each decoded block is stretched into its target rectangle. The
                            // high-quality modes matter when the decoded size differs from
                            // BlockWidth and BlockHeight.
                            _graphics.DrawImage(blockBitmap, drawRect, 0, 0, blockBitmap.Width, blockBitmap.Height, GraphicsUnit.Pixel);
                        }
                    }
                }
            }
            // Runs after the lock is released, so the UI thread can take it again in OnPaint.
            this.InvalidateInvoke();
        }

        private void InvalidateInvoke()
        {
            // Before the handle exists, this falls through to a plain Invalidate, because
            // BeginInvoke needs a handle.
            if (IsHandleCreated && !IsDisposed && this.InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(InvalidateInvoke));
                return;
            }
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics gr = e.Graphics;

            if (DisplayImage == null)
            {
                gr.Clear(Color.Black);
                return;
            }

            Bitmap showImage = null;
            lock (_dispImgLocker)
            {
                // Drawing the clone keeps the lock held only for the copy, not for the whole
                // paint.
                showImage = (Bitmap)DisplayImage.Clone();
            }

            Matrix mtx = new Matrix(1f / (float)LargestDrawRatio, 0, 0, 1f / (float)LargestDrawRatio, 0, 0);
            // Translate prepends by default, so the offset is applied in image pixels before
            // scaling. In the example, 180 image pixels become 90 screen pixels of top margin.
            mtx.Translate(ExtraDrawWidth, ExtraDrawHeight);
            e.Graphics.Transform = mtx;
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            e.Graphics.DrawImageUnscaled(showImage, 0, 0);
            showImage.Dispose();
        }
    }
}
