/*
 * Paints a string as images for a skinned display. NumericImage and the CharImage map of
 * characters to their own images go to ImagePaint.DrawNumber, which draws from NumericPoint.
 * Setting Value paints at once through a Graphics made for the control, while changing the image
 * or position only invalidates. Each paint with an image also records CursorPoint, the point just
 * past the last character and below the image. On disposal the control disposes these images and
 * drops the map.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Dorverix.CafeMessenger.Drawing;

namespace Dorverix.CafeMessenger.Controls {
	/// <summary>
	/// 스킨의 색깔을 가진 숫자를 표현합니다.
	/// </summary>
	[ToolboxItem(true)]							// 툴 바에 노출 여부
	[ToolboxBitmap(typeof(Label))]				// 툴 바에 노출될 이미지
	class SkinNumberLabel : Control {
		Image _numericImage;
		string _value;								//	출력되는 문자열

		#region 품성

		[DefaultValue(null)]
		[Description("숫자 이미지를 가져오거나 설정합니다.")]
		public Image NumericImage {
			get { return _numericImage; }
			set {
				if (_numericImage != value) {
					_numericImage = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Default start of the number drawing; it matches the DefaultValue attribute, so the
		/// designer does not serialize (20,10).
		/// </summary>
		Point _numericPoint = new Point(20, 10);
		[Description("숫자의 위치를 가져오거나 설정합니다.")]
		[DefaultValue(typeof(Point), "(20,10)")]
		public Point NumericPoint {
			get { return _numericPoint; }
			set {
				if (_numericPoint != value) {
					_numericPoint = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Map from a character to its own image, passed to ImagePaint.DrawNumber with the value;
		/// it is hidden from designer serialization, so it must be filled in code.
		/// </summary>
		Dictionary<char, Image> _charImage = new Dictionary<char, Image>();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.Browsable(false)]
		public Dictionary<char, Image> CharImage {
			get { return _charImage; }
			set { _charImage = value; }
		}

		/// <summary>
		/// 출력되는 문자열을 가져오거나 설정합니다.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.Browsable(false)]
		public string Value {
			// Null is reported as empty, so OnPaint can take Length without a null check.
			get { return _value ?? string.Empty; }
			set	{
				if (_value != value) {
					_value = value;
					// Skipped once disposed, since a Graphics cannot be created for a disposed
					// control.
					if (!IsDisposed) {
						// Paints at once rather than invalidating as the other setters do.
						using (Graphics g = this.CreateGraphics()) {
							PaintEventArgs e = new PaintEventArgs(g, this.Bounds);
							this.OnPaint(e);
						}
					}
				}
			}
		}

		public Point CursorPoint { get; private set; }

		#endregion

		/// <summary>
		/// 컨트롤을 초기화합니다.
		/// </summary>
		public SkinNumberLabel() {
			// UserPaint with AllPaintingInWmPaint leaves all drawing, background included, to
			// OnPaint, and double buffering keeps redraws from flickering.
			this.SetStyle(ControlStyles.UserPaint | 
                          ControlStyles.AllPaintingInWmPaint |
						  ControlStyles.OptimizedDoubleBuffer, true);
		}

        /// <summary>
        /// Disposes the number image and every image in the character map, then drops the map,
        /// before the base disposal, whatever the disposing flag is.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (_numericImage != null) {
                _numericImage.Dispose();
                _numericImage = null;
            }

            if (_charImage != null) {
                foreach (var key in _charImage.Keys) {
                    var temp = _charImage[key];
                    if (temp != null) {
                        temp.Dispose();
                        temp = null;
                    }
                }
                _charImage.Clear();
                _charImage = null;
            }

            base.Dispose(disposing);
        }
		
        /// <summary>
		/// 컨트롤을 그립니다.
		/// </summary>
		/// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e) {
			//	Background
			if (this.BackgroundImage != null) {
				// Draws the background at its own pixel size from the top-left corner, with no
				// stretching or tiling.
				e.Graphics.DrawImage(
					this.BackgroundImage,
					new Rectangle(0, 0, this.BackgroundImage.Width, this.BackgroundImage.Height),
					new Rectangle(0, 0, this.BackgroundImage.Width, this.BackgroundImage.Height),
					GraphicsUnit.Pixel
					);
			} else {
				e.Graphics.Clear(this.BackColor);
			}

            // paint design border
            if (this.DesignMode) {
                var rect = e.ClipRectangle;
                // Shrinks by one pixel so the right and bottom edges of the outline fall inside
                // the painted area.
                rect.Width -= 1;
                rect.Height -= 1;

                e.Graphics.DrawRectangle(
                    new Pen(Color.FromArgb(160, 160, 160)),
                    rect);
            }

            #region NumricImage

                // Without NumericImage nothing is drawn and CursorPoint keeps its last value.
                if (_numericImage != null) {
                    // Each character is taken as a tenth of the image width: with a
                    // 100-pixel-wide, 16-pixel-high image and Value "123", the point is (20 +
                    // 10*3, 10 + 16) = (50, 26) at the default position.
                    CursorPoint = new Point(
                        this._numericPoint.X + (_numericImage.Width / 10) * (this.Value.Length),
                        this._numericPoint.Y + (_numericImage.Height)
                        );

                    //  Value
                    if(string.IsNullOrEmpty(this.Value) != true)
                        ImagePaint.DrawNumber(
                            e.Graphics,
                            this._numericPoint,
                            this._numericImage,
                            this._charImage,
                            this.Value);
                }

            #endregion
		}
	}
}
