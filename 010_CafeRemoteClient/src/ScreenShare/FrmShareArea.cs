/*
 * Captures the screen region behind a see-through panel as a bitmap. The designer paints the panel
 * magenta and sets the form's TransparencyKey to magenta, so the panel shows whatever lies behind
 * the form. GetShareBitmap copies those screen pixels and then draws the mouse cursor over them
 * when it is showing.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using CafeRemote.Core;
using Dorverix.Windows;

namespace CafeRemote.Client.ScreenShare
{
    /// <summary>
    /// 화면 공유 화면을 설정/관리하기 위한 폼입니다.
    /// </summary>
    public partial class FrmShareArea : Form
    {
        private const int CURSOR_SHOWING = 1;

        /// <summary>
        /// 인스턴스를 초기화합니다.
        /// </summary>
        public FrmShareArea()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 공유 영역의 화면 이미지를 반환합니다.
        /// </summary>
        public Bitmap GetShareBitmap()
        {
            Bitmap bmp = null;
            // Invoke needs a live panel handle, so without one a 1x1 bitmap is returned instead of
            // null.
            if (!this.pnlTrnspArea.IsHandleCreated || this.pnlTrnspArea.IsDisposed)
            {
                return new Bitmap(1, 1);
            }
            try
            {
                // Invoke runs the capture on the panel's UI thread and blocks until it finishes,
                // so bmp is set before the caller reads it.
                this.pnlTrnspArea.Invoke((MethodInvoker)(() =>
                {
                    // For example, with the panel at client (10,10) in a client area that starts
                    // at screen (200,100), the origin is (210,110).
                    Point ptAbs = this.pnlTrnspArea.PointToScreen(Point.Empty);
                    bmp = new Bitmap(this.pnlTrnspArea.Width, this.pnlTrnspArea.Height);
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.CopyFromScreen(ptAbs.X, ptAbs.Y, 0, 0, bmp.Size);
                        Application.DoEvents();
                        Win32.CURSORINFO ci = new Win32.CURSORINFO();
                        ci.cbSize = Marshal.SizeOf(typeof(Win32.CURSORINFO));

                        // The cursor's screen position is converted to panel coordinates so that
                        // it lands on the matching pixel of the bitmap.
                        if (Win32.GetCursorInfo(out ci) && ci.flags == CURSOR_SHOWING)
                        {
                            Point ptCurs = this.pnlTrnspArea.PointToClient(new Point(ci.ptScreenPos.x, ci.ptScreenPos.y));
                            Win32.DrawIcon(g.GetHdc(), ptCurs.X, ptCurs.Y, ci.hCursor);
                            g.ReleaseHdc();
                        }
                    }
                }));
            }
            catch
            {
                // ignore...
            }
            // If the capture threw before bmp was assigned, the method falls back to a 1x1 bitmap,
            // so callers always get a non-null image.
            if (bmp != null)
            {
                return bmp;
            }
            return new Bitmap(1, 1);
        }
    }
}
