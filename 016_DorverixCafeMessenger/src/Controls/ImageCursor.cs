/*
 * A control that blinks by toggling its own visibility on a WinForms timer: Start shows it and
 * starts the timer, each tick flips Visible, and Stop halts the timer and hides it. It starts
 * hidden and blinks every 800 ms by default.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger.Controls
{
	class ImageCursor : System.Windows.Forms.Control
	{
		private Timer _timer;

		[DefaultValue(800)]
		public int Interval
		{
			get
			{
				return _timer.Interval;
			}

			set
			{
				if (_timer == null) return;

				// Values below 300 ms are raised to 300, e.g. 100 becomes 300.
				int val = Math.Max(300, value);

				if (_timer.Interval != val)
				{
					_timer.Interval = val;
				}
			}
		}

		public ImageCursor()
		{
			// 이미지의 투명한 부분을 백색으로 처리할 수 있는 기능 
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			_timer = new Timer();
			_timer.Interval = 800;
			_timer.Tick += new EventHandler(TimerTick);

			this.Visible = false;
		}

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

		public void Start()
		{
			this.Visible = true;

			if (!_timer.Enabled)
			{
				_timer.Start();
			}
		}

		public void Stop()
		{
			if (_timer == null) return;

			if (_timer.Enabled)
			{
				_timer.Stop();

				// The control is hidden only when the timer was running, so calling Stop on a
				// control that is not blinking leaves its visibility as it is.
				this.Visible = false;
			}
		}

		private void TimerTick(object sender, EventArgs e)
		{
			this.Visible = !this.Visible;
		}
	}
}
