/*
 * Grabs the whole desktop across every monitor into a bitmap when built, shows it on a borderless
 * form under a whitened copy, and lets the user drag out a rectangle with the left mouse button. A
 * press records the start point, each move resizes the nested area helper and repaints, and the
 * release records the end point and sets DialogResult to OK. While the drag lasts, OnPaint redraws
 * the selected part from the unwhitened copy with a red frame. After OK, GetCaptureImage cuts the
 * selection out of that copy. Escape sets DialogResult to Cancel instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Dorverix.Windows.Forms
{
	#region ClippingForm

	/// <summary>
	/// 마우스로 클리핑을 지원하는 폼입니다.
	/// </summary>
	public class ClippingForm : Form
	{
		#region Field

		/// <summary>
		/// Unwhitened screen copy that selection painting and GetCaptureImage read from; the form
		/// owns it and releases it in Dispose.
		/// </summary>
		private Bitmap _srcImage;

		/// <summary>
		/// True only between a left-button press and its release; it gates move handling and
		/// selection painting.
		/// </summary>
		private bool _isCapture;
		private Point _startPoint;
		private Point _endPoint;

		private AreaControl _areaCtrl = null;

		/// <summary>
		/// Top-left of the combined screen bounds, which is negative when a monitor sits left of or
		/// above the primary one; OnLoad moves the form there so client point (0,0) matches bitmap
		/// pixel (0,0).
		/// </summary>
		private Point _memPoint;
		#endregion


		#region Property
		/// <summary>
		/// Escape Key를 누를 때 창을 종료할지 여부를 가져오거나 설정합니다.
		/// </summary>
		[DefaultValue(true)]
		[Description("Escape Key를 누를 때 창을 종료할지 여부를 가져오거나 설정합니다.")]
		public Boolean UseEscapeKey
		{
			get;
			set;
		}
		

		#endregion

		#region Constructor

		/// <summary>
		/// <see cref="ClippingForm"/>의 새 인스턴스를 초기화 합니다.
		/// </summary>
		public ClippingForm()
		{
			this.SuspendLayout();

			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.UseEscapeKey = true;

			this.BackColor = Color.White;
			this.Cursor = Cursors.Cross;
			this.DoubleBuffered = true;

			if (!this.DesignMode)
			{
				Rectangle region = CaptureUtils.GetAllScreensBounds();
				_memPoint = region.Location;
				this.Size = region.Size;
				
				// The temporary bitmap is disposed when the using block ends, so a clone is handed
				// over and the form keeps its own copy.
				using (Bitmap bitmap = new Bitmap(region.Width, region.Height))
				{
					using (Graphics graphics = Graphics.FromImage(bitmap))
					{
						// Screen point (region.X, region.Y) lands on bitmap pixel (0,0), so bitmap
						// pixels line up with the form's client coordinates once OnLoad places the
						// form.
						graphics.CopyFromScreen(region.X, region.Y, 0, 0, region.Size);
						this.SetCaptureImage((Bitmap)bitmap.Clone());
					}
				}
			}
			_areaCtrl = new AreaControl(this);

			this.ResumeLayout();
		}

		#endregion


		#region Override Method

		protected override void Dispose(bool disposing)
		{
			// The source and the whitened background are separate bitmaps, so each one is
			// released.
			if (_srcImage != null)
			{
				_srcImage.Dispose();
				_srcImage = null;
			}

			if (this.BackgroundImage != null)
			{
				this.BackgroundImage.Dispose();
				this.BackgroundImage = null;
			}
			base.Dispose(disposing);
		}


		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.Location = this._memPoint;
			this.Activate();
			this.Focus();
		}

		#endregion

		#region Mthehod
		public void SetCaptureImage(Bitmap source)
		{
			_srcImage = source;

			// 시각적으로 마우스 드래그 전까지는 이미지를 넣어 놓고 투명도 부여
			Bitmap bitmap = new Bitmap(source);
			
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				// Overlays white at alpha 150 so the unselected area looks faded; only the
				// selection later shows the original pixels.
				g.FillRectangle(new SolidBrush(Color.FromArgb(150, Color.White)), this.ClientRectangle);
			}
			this.BackgroundImage = bitmap;
		}

		#endregion

		#region Event

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			// A second press during a drag, or any other button, is ignored.
			if (!_isCapture && e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				_isCapture = true;
				_startPoint = e.Location;

				_areaCtrl.Location = e.Location;
				_areaCtrl.Size = new Size(1, 1);
				_areaCtrl.Visible = true;

				this.Invalidate();
			}
		}



		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (!_isCapture)
			{
				return;
			}

			int left = 0;
			int right = 0;
			int top = 0;
			int bottom = 0;

			// Normalizes the rectangle so a drag in any direction gives a positive size, e.g.
			// start (100,50) and mouse (40,80) give location (40,50) and size 60x30; each side is
			// at least 1.
			left = Math.Min(_startPoint.X, e.X);
			right = Math.Max(_startPoint.X, e.X);

			top = Math.Min(_startPoint.Y, e.Y);
			bottom = Math.Max(_startPoint.Y, e.Y);

			_areaCtrl.Location = new Point(left, top);
			_areaCtrl.Size = new Size(Math.Max(right - left, 1), Math.Max(bottom - top, 1));

			this.Invalidate();
		}


		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			if (_isCapture && e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				_isCapture = false;
				_endPoint = e.Location;
				_areaCtrl.Visible = false;

				this.Invalidate();

				// Setting DialogResult ends a modal ShowDialog; the caller then reads
				// GetCaptureImage.
				this.DialogResult = DialogResult.OK;
			}
		}

		public Bitmap GetCaptureImage()
		{
			int left = 0;
			int right = 0;
			int top = 0;
			int bottom = 0;

			left = Math.Min(_startPoint.X, _endPoint.X);
			right = Math.Max(_startPoint.X, _endPoint.X);

			top = Math.Min(_startPoint.Y, _endPoint.Y);
			bottom = Math.Max(_startPoint.Y, _endPoint.Y);

			// Drops one pixel on each edge, e.g. start (10,20) and end (110,70) give left 11, top
			// 21, width 98, height 48; width and height are never below 1.
			left++;
			top++;
			right--;
			bottom--;

			int width = Math.Max(right - left, 1);
			int height = Math.Max(bottom - top, 1);


			Bitmap retValue = new Bitmap(width, height);
			using (Graphics g = Graphics.FromImage(retValue))
			{
				// Copies from the source at the same client coordinates; the caller owns the
				// returned bitmap.
				g.DrawImage(_srcImage, new Rectangle(0, 0, width, height), left, top, width, height, GraphicsUnit.Pixel);
			}

			return retValue;
		}


		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if (_isCapture)
			{
				_areaCtrl.PaintArea(e);
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Escape handling runs first, and the key still goes on to the base handler.
			this.InternalProcessEscapeKey(ref msg, keyData);
			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected virtual void InternalProcessEscapeKey(ref Message msg, Keys keyData)
		{
			if (this.UseEscapeKey && keyData == Keys.Escape)
			{
				this.DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// Not a real control: it only holds a rectangle and a visibility flag and is drawn by the
		/// owner's OnPaint; its 3x3 default is replaced with 1x1 on the first press.
		/// </summary>
		private class AreaControl
		{
			private readonly ClippingForm _owner;
			private int _x, _y;
			private int _width = DefaultWidth;
			private int _height = DefaultHeight;

			public AreaControl(ClippingForm owner)
			{
				this._owner = owner;
			}

			public Point Location
			{
				get { return new Point(_x, _y); }
				set { _x = value.X; _y = value.Y; }
			}

			public Size Size
			{
				get { return new Size(_width, _height); }
				set { _width = value.Width; _height = value.Height; }
			}

			public int Left
			{
				get { return _x; }
				set { _x = value; }
			}

			public int Top
			{
				get { return _y; }
				set { _y = value; }
			}

			public int Width
			{
				get { return _width; }
				set { _width = value; }
			}

			public int Height
			{
				get { return _height; }
				set { _height = value; }
			}

			public bool Visible
			{
				get;
				set;
			}


			private const int DefaultWidth = 3;

			private const int DefaultHeight = 3;


			public void PaintArea(PaintEventArgs e)
			{
				if (!this.Visible)
				{
					return;
				}

				if (_owner == null)
				{
					return;
				}

				if (_owner._srcImage == null)
				{
					return;
				}

				// Draws the same rectangle from the source at the same place, so the unfaded
				// screen shows inside the selection; the frame uses Width-1 and Height-1 so it
				// stays inside that area.
				e.Graphics.DrawImage(_owner._srcImage, new Rectangle(this.Left, this.Top, this.Width, this.Height), this.Left, this.Top, this.Width, this.Height, GraphicsUnit.Pixel);
				e.Graphics.DrawRectangle(new Pen(Color.Red), new Rectangle(Left, Top, Width - 1, Height - 1));

			}
		}
		#endregion
	}

	#endregion
}
