/*
 * A fixed-size 46x9 slider whose integer Value is set by pressing the left mouse button and
 * dragging. A pointer x position maps to a number on a 0–100 scale across the travel width, which
 * is the control width minus the knob bitmap width. When painting, Value maps back to the knob's
 * left edge. Each change to Minimum, Maximum or Value raises its event, and a Value change also
 * invalidates the control so the knob is redrawn.
 */
using System;  
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms; 
using Dorverix.Properties;
namespace Dorverix.Windows.Forms {
	public sealed class OpacityBar : SkinControl {
		public event EventHandler MaximumChanged;
		public event EventHandler MinimumChanged;
		public event EventHandler ValueChanged;

		private int _min = 0;
		private int _max = 100;
		private int _value = 100;
		internal Bitmap _backImg;
		private bool _isDown;

		[DefaultValue(0)]
		public int Minimum {
			get { return _min; }
			set {
				if(_min != value) {
					_min = value;
					OnMinimumChanged();
					// Raising Minimum above the current value tries to pull Value up to the new
					// minimum through the Value setter.
					if(_value < _min)
						Value = _min;
				}
			}
		}

		[DefaultValue(100)]
		public int Maximum {
			get { return _max; }
			set {
				// A maximum below Minimum is ignored outright, not clamped.
				if(value < _min)
					return;
				if(_max != value) {
					_max = value;
					OnMaximumChanged();
					// Lowering Maximum below the current value pulls Value down to the new
					// maximum.
					if(_value > _max)
						Value = _max;
				}
			}
		}

		[DefaultValue(100)]
		public int Value {
			get { return _value; }
			set {
				// Out-of-range values are dropped, not clamped; mouse input is already clamped in
				// GetPointToValue before it gets here.
				if(value > _max)
					return;
				if(value < _min)
					return;
				if(_value != value) {
					_value = value;
					OnValueChanged();
				}
			}
		}

		public OpacityBar() { }

		protected override void SetClientSizeCore(int x, int y) {
			// Whatever size is requested, the client area is forced to 46x9, the size the track
			// and knob bitmaps are drawn at.
			base.SetClientSizeCore(46, 9);
		}

		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			if(e.Button != MouseButtons.Left)
				return;
			// _isDown lets OnMouseMove follow a drag only after a left press, until OnMouseUp
			// clears it.
			_isDown = true;
			Value = GetPointToValue(e.X);
		}

		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			_isDown = false;
		}

		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			if(!_isDown)
				return;
			Value = GetPointToValue(e.X);
		}

		/// <summary>
		/// Scales x over the travel width w to 0–100, truncates it, then clamps it to
		/// Minimum..Maximum. Example: if the knob bitmap is 18 wide and Width is 46, w is 28, so x
		/// = 14 gives 1400/28 = 50.
		/// </summary>
		private int GetPointToValue(int x) {
			int v = 0;
			int w = this.Width - Resources.OpacityBar_btn.Width;
			v = (int)((float)(x * 100) / (float)w);
			v = v > this.Maximum ? this.Maximum : v;
			v = v < this.Minimum ? this.Minimum : v;
			return v;
		}

		/// <summary>
		/// Inverse of GetPointToValue in integer math: with w = 28, value 50 gives 50*28/100 = 14
		/// pixels for the knob's left edge, and the division truncates.
		/// </summary>
		private int GetValueToPoint(int n) {
			int v = 0;
			int w = this.Width - Resources.OpacityBar_btn.Width;
			v = (int)(n * w / 100);
			return v;
		}

		private void OnMaximumChanged() {
			if(MaximumChanged != null)
				MaximumChanged(this, EventArgs.Empty);
		}

		private void OnMinimumChanged() {
			if(MinimumChanged != null)
				MinimumChanged(this, EventArgs.Empty);
		}

		private void OnValueChanged() {
			if(ValueChanged != null)
				ValueChanged(this, EventArgs.Empty);
			Invalidate();
		}

		protected override void OnPaintCanvas(PaintEventArgs e) {
			Graphics gr = e.Graphics;
			// When set, _backImg is copied pixel for pixel as the backdrop, under the track and
			// knob.
			if(_backImg != null) {
				Rectangle _bound = new Rectangle(0, 0, Width, Height);
				gr.DrawImage(_backImg, _bound, _bound, GraphicsUnit.Pixel);
			}
			int onepoint = GetValueToPoint(Value);
			// The track strip is drawn 3 pixels tall at y = 2, then the 18x9 knob is drawn on top
			// at the computed x.
			gr.DrawImage(Resources.OpacityBar_bg, new Rectangle(0, 2, 46, 3), new Rectangle(0, 0, 46, 3), GraphicsUnit.Pixel);
			gr.DrawImage(Resources.OpacityBar_btn, new Rectangle(onepoint, 0, 18, 9), new Rectangle(0, 0, 18, 9), GraphicsUnit.Pixel);
		}

		/// <summary>
		/// No border is painted for this control.
		/// </summary>
		protected override void OnPaintBorder(BorderPaintEventArgs e) { }
	}
}
