/*
 * Shows a shared-screen bitmap scaled to fit the control with its aspect ratio kept and centered,
 * and clears to black when there is no image. A producer sets DisplayImage under a lock and posts
 * a Refresh to the UI thread. OnPaint clones the current image, recalculates the ratio and offsets
 * when the image size changes, and draws through a scale-and-translate transform.
 * CaculateDarwBound also reruns on every resize and shares the ratio and offsets with OnPaint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using static Dorverix.CafeMessenger.LogUtil;
using System.ComponentModel;

namespace Dorverix.CafeMessenger.Controls.Remote
{
    public class ScreenShareControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Image pixels per control pixel on the tighter axis. Dividing by it makes the whole image
        /// fit.
        /// </summary>
        public double LargestDrawRatio
        {
            get;
            private set;
        }

        /// <summary>
        /// Horizontal centering offset, measured in image pixels and applied before scaling.
        /// </summary>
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

        /// <summary>
        /// Guards reads and writes of the image field between the producer and the UI thread.
        /// </summary>
        private object _dispImgLocker = new object();
        private Bitmap _dispImage; 
        public Bitmap DisplayImage
        {
            get
            {
                Bitmap retImg;

                lock (_dispImgLocker)
                {
                    retImg = this._dispImage;
                }

                return retImg;
            }
            // The setter returns without waiting, because BeginInvoke queues the redraw on the UI
            // thread.
            set
            {
                lock(_dispImgLocker)
                {
                    this._dispImage = value;
                }

                // 해당 컨트롤에 다시 그리기 하라는 요청을 넣는다.
                this.BeginInvoke((MethodInvoker)(() => this.Refresh()));
            }
        }

        /// <summary>
        /// Size of the last painted image. A change of resolution triggers a recalculation inside
        /// OnPaint.
        /// </summary>
        private Size _orgScrSize = new Size();
        
        /// <summary>
        /// 화면공유 Viewer에 대한 컨트롤
        /// </summary>
        public ScreenShareControl()
        {
            InitializeComponent();

            // 다시 그리기를 위한 스타일 설정
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            // A ratio of 1 with zero offsets draws the image 1:1 at the top-left until the first
            // calculation.
            this.LargestDrawRatio = 1;
            this.ExtraDrawWidth = 0;
            this.ExtraDrawHeight = 0;
        }

        ~ScreenShareControl()
        {
            if (this._dispImage != null)
            {
                this.DisplayImage.Dispose();
                this._dispImage = null;
            }
        }

        private void CaculateDarwBound()
        {
            if (this._dispImage == null)
                return;

            // For example, a 1920x1080 image in a 960x720 client gives ratios of 2 and 1.5. The
            // maximum, 2, shrinks the image to 960x540.
            this.LargestDrawRatio = Math.Max((double)this._dispImage.Width / (double)this.ClientSize.Width, (double)this._dispImage.Height / (double)this.ClientSize.Height);
            // Continuing the example, the width offset is 960*2/2-960 = 0 and the height offset is
            // 720*2/2-540 = 180 image pixels, or 90 control pixels above and below. The image size
            // is halved with integer division, so an odd size drops half a pixel.
            this.ExtraDrawWidth = (float)((((double)this.ClientSize.Width * this.LargestDrawRatio) / 2.0d) - (this._dispImage.Width / 2));
            this.ExtraDrawHeight = (float)((((double)this.ClientSize.Height * this.LargestDrawRatio) / 2.0d) - (this._dispImage.Height / 2));
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The bounds are recalculated before the base raises SizeChanged, and ResizeRedraw
            // then repaints with the new values.
            this.CaculateDarwBound();

            // 다시 그리기 요청
            base.OnSizeChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // 다시 그리기
            Graphics g = e.Graphics;

            if (this._dispImage == null)
            {
                g.Clear(System.Drawing.Color.Black);
                return;
            }

            Bitmap dispImage = null;

            try
            {
                // Drawing from a clone lets the producer replace the bitmap during the paint. A
                // failed clone is logged and the frame is skipped.
                dispImage = (Bitmap)this.DisplayImage.Clone();
            }
            catch (Exception ex)
            {
                DLog.ERROR("[ScreenShareControl.OnPaint] DisplayImage Clone Fail : {0}", ex);
                return;
            }

            if (dispImage.Width != _orgScrSize.Width || dispImage.Height != _orgScrSize.Height)
            {
                _orgScrSize.Width = dispImage.Width;
                _orgScrSize.Height = dispImage.Height;

                CaculateDarwBound();
            }            

            // 변환 Matrix
            Matrix trMatrix = new Matrix(1 / (float)LargestDrawRatio, 0, 0, 1 / (float)LargestDrawRatio, 0, 0);

            trMatrix.Translate((float)ExtraDrawWidth, (float)ExtraDrawHeight);

            e.Graphics.Transform = trMatrix;

            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            // DrawImageUnscaled draws at the image's own size, so all scaling comes from the
            // transform and is smoothed by the bicubic mode.
            e.Graphics.DrawImageUnscaled(dispImage, 0, 0);

            // 리소스 제거
            dispImage.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ScreenShareControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Name = "ScreenShareControl";
            this.Size = new System.Drawing.Size(331, 246);
            this.ResumeLayout(false);
        }
    }
}
