/*
 * A DevExpress tab page whose header background can blink between a FlashStartColor/FlashEndColor
 * gradient and a fixed grey gradient for a requested number of cycles. FlashEx starts a lazily
 * created WinForms timer that toggles the header on each tick. The page listens to its tab
 * control's SelectedPageChanged, so selecting the page stops the timer, restores the normal header
 * and raises SelectedFlashStop. _count, _maxCount and _isFlashOn are the state shared by FlashEx,
 * the tick handler and the selection handler.
 */
using DevExpress.XtraTab;
using System;

using System.Timers;
using System.Windows.Forms;

using System.Drawing;

namespace Dorverix.CafeMessenger.Controls
{
    /// <summary>
    /// 대화방 상단 X표시 버튼까지 점멸하여 DevExpress의 버그가 있음을 알아냈고, 버그를 수정한 클래스이다.
    /// TabPage 헤더의 배경을 점멸되게 하는 기능을 추가하였다.
    /// </summary>
    class FlashXtraTabPage : XtraTabPage, ISupportFlash
    {
        /// <summary>
        /// Raised when this page becomes the selected page, after any flashing has been stopped.
        /// </summary>
        public event EventHandler SelectedFlashStop;

        private System.Windows.Forms.Timer _timer;

        private int _maxCount;
        private int _count;
        private bool _isFlashOn;

        public int FlashInterval { get; set; }
        public Color FlashStartColor { get; set; }
        public Color FlashEndColor { get; set; }

        /// <summary>
        /// By default the header blinks every 400 ms; the normal header is a vertical grey gradient
        /// and the active header is plain white.
        /// </summary>
        public FlashXtraTabPage()
            : base()
        {
            this.FlashInterval = 400;
            this.FlashStartColor = Color.FromArgb(255, 243, 142);
            this.FlashEndColor = Color.FromArgb(255, 160, 42);

            this.Appearance.Header.BeginUpdate();
			this.Appearance.Header.Options.UseBackColor = true;
			this.Appearance.Header.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.Appearance.Header.BackColor = Color.FromArgb(220, 221, 225);
			this.Appearance.Header.BackColor2 = Color.FromArgb(236, 236, 239);
            this.Appearance.Header.EndUpdate();

			this.Appearance.HeaderActive.Options.UseBackColor = true;
			this.Appearance.HeaderActive.BackColor = Color.White;
        }

        private void Header_PaintChanged(object sender, EventArgs e)
        {
        }

		/// <summary>
		/// The timer is stopped and released before base disposal so that no later tick touches the
		/// disposed header.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (_timer != null)
			{
				_timer.Stop();
				_timer.Dispose();
				_timer = null;
			}

			base.Dispose(disposing);
		}

        /// <summary>
        /// The handler is hooked only once the page has a tab control; before that, TabControl is
        /// null and nothing is subscribed.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            
            if (this.TabControl == null) return;

            this.TabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.SelectedPageChanged);          
        }

        /// <summary>
        /// 사용자가 상단의 TabPage영역을 클릭하여 선택된 경우 깜빡임을 멈춘다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // 유효한 상태에서 현재 Page로 바뀐 경우
            if (e.Page == this)
            {

                if (_timer != null && _timer.Enabled == true)
                {
                    _timer.Stop();
                }

                // The grey header is restored only if the last change left it in the flash
                // colours.
                if (_isFlashOn == true)
                {
                    FlashOffMode();                    
                }

                if (this.SelectedFlashStop != null)
                {
                    this.SelectedFlashStop(this, EventArgs.Empty);
                }
            }

        }

        /// <summary>
        /// 깜빡이는 동작 횟수를 넣어 주는 것.
        /// </summary>
        /// <param name="count"></param>
        public void FlashEx(int count)
        {
            // selectedPage의 Page가 호출한 객체라면 동작하지 않게 한다. (왜냐하면 이미 화면에 보이고 있다는 것)
            if (this.TabControl.SelectedTabPage == this) return;

            // lazy create
            if (_timer == null)
            {
                // The timer is created on first use and then reused; FlashInterval is read only
                // here, so changing it later does not retime an existing timer.
                _timer = new System.Windows.Forms.Timer();
                _timer.Interval = this.FlashInterval;                
                _timer.Tick += new EventHandler(FlashTimer_Elapsed);
            }

            // 1회 횟수가 늘이고
            count = count * 2;

            // 값을 바꾸고
            this._maxCount = count;
            // Resetting _count restarts the sequence even when an earlier flash is still running.
            this._count = 0;

            // 타이머를 바로 시작하고
            _timer.Start();

            // The flash colours appear at once instead of waiting for the first tick.
            FlashOnMode();
        }

        private void FlashTimer_Elapsed(object sender, EventArgs e)
        {
            // Example: FlashEx(3) sets _maxCount to 6. Ticks 1, 3 and 5 switch the header off,
            // ticks 2, 4 and 6 switch it back on, and tick 7 stops the timer, so the header stays
            // in flash colours until the page is selected.
            if (this._count++ == this._maxCount)
            {
                _timer.Stop();
                return;
            }

            if (this._count % 2 == 1)
            {
                FlashOffMode();
            }
            else
            {
                FlashOnMode();
            }
        }

        private void FlashOnMode()
        {
			this.Appearance.Header.BeginUpdate();
            this.Appearance.Header.Options.UseBackColor = true;
            this.Appearance.Header.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.Appearance.Header.BackColor = this.FlashStartColor;
            this.Appearance.Header.BackColor2 = this.FlashEndColor;
            this.Appearance.Header.EndUpdate();

            _isFlashOn = true;

        }

        /// <summary>
        /// Restores the same grey gradient that the constructor sets as the normal header.
        /// </summary>
        private void FlashOffMode()
        {
            this.Appearance.Header.BeginUpdate();
            this.Appearance.Header.Options.UseBackColor = true;
            this.Appearance.Header.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.Appearance.Header.BackColor = Color.FromArgb(220, 221, 225);
			this.Appearance.Header.BackColor2 = Color.FromArgb(236, 236, 239);
            this.Appearance.Header.EndUpdate();

            _isFlashOn = false;            
        }


    }
}
