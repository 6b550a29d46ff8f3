/*
 * Shared behavior for skinned buttons. Hover, press and default state live as bits in one integer
 * field, and mouse and keyboard input turns into those bits and into clicks. OnPaintCanvas reads
 * the bits, together with Checked, Enabled and focus, to choose the face that ControlPaint draws.
 * A left press sets both the pressed and down bits; while the button is held, moving out of and
 * back into the client area toggles the down bit, so the face pops up and down. An optional
 * animated Image runs only while the control is visible, enabled, parented and not in design mode,
 * and when AutoCheck is on each click flips Checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Dorverix.Windows.Forms.Skin; 

namespace Dorverix.Windows.Forms { 
	public abstract class SkinButtonBase : SkinControl { 
		#region Events 

		public event EventHandler CheckedChanged;

		#endregion

		#region Attribute

		/// <summary>
		/// If this stays empty, a non-Normal, non-Flat style paints nothing at all in
		/// OnPaintCanvas.
		/// </summary>
		private string _faceImageRegion = string.Empty;
		private ContentAlignment _imageAlign = ContentAlignment.MiddleCenter;
		private Padding _imgPadding = new Padding(0);
		private Padding _padding = new Padding(0);
		private ContentAlignment _textAlign = ContentAlignment.MiddleCenter;

		/// <summary>
		/// Bit masks for _state. Each is a distinct power of two, so GetFlag and SetFlag can test
		/// and change them independently. MouseDown means the face is drawn pressed, MousePressed
		/// means a left press began on this control, and MouseOver means the pointer is inside.
		/// </summary>
		private const int FlagMouseOver = 1;
		private const int FlagMouseDown = 2;
		private const int FlagMousePressed = 4;
		private const int FlagInButtonUp = 8;
		private const int FlagCurrentlyAnimating = 16;
		private const int FlagAutoEllipsis = 32;
		private const int FlagIsDefault = 64;
		private const int FlagUseMnemonic = 128;
		private const int FlagShowToolTip = 256;


		private Image _faceImage;
		private Image _image;
		private Font _font;
		/// <summary>
		/// Holds all the Flag* bits and is read and written only through GetFlag and SetFlag.
		/// </summary>
		private int _state;
		private TextImageRelation _textImageRelation;
		private SkinButtonStyle _buttonStyle;
		private ToolTip _textToolTip;

		private Image _customBackgroundImage;

		private bool _autoCheck;
		private bool _checked;

		#endregion

		#region Properties

		[Browsable(true)]
		[DefaultValue(false)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Description("컨트롤의 오른쪽 가장자리에 줄임표 문자(...)가 표시되는지 여부를 나타내는 값을 가져오거나 설정합니다. 줄임표 문자는 컨트롤 텍스트가 지정된 컨트롤의 길이를 초과하여 확장됨을 나타냅니다.")]
		public bool AutoEllipsis {
			get { return GetFlag(FlagAutoEllipsis); }
			set {
				if(AutoEllipsis != value) {
					SetFlag(FlagAutoEllipsis, value);
					if(value && _textToolTip == null)
						_textToolTip = new ToolTip();
					this.Invalidate();
				}
			}
		}

		[Description("버튼 이미지를 가져오거나 설정합니다. ButtonStyle이 Custom일 경우만 사용된다.")] 
		public Image FaceImage {
			get { return _faceImage; }
			set {
				if(_faceImage != value) {
					_faceImage = value; 
					this.Invalidate();
				}
			}
		}

		[DefaultValue("")]
		[Description("버튼 이미지의 Split 영역을 가져오거나 설정합니다. ButtonStyle이 Custom일 경우만 사용된다.")] 
		public string FaceImageRegion {
			get { return _faceImageRegion; }
			set {
				if(_faceImageRegion != value) {
					_faceImageRegion = value;
					this.Invalidate();
				}
			}
		}

		[Description("단추 컨트롤에 표시되는 이미지를 가져오거나 설정합니다.")]
		public Image Image {
			get { return _image; }
			set {
				if(_image != value) {
					// Animation stops on the old image before it is disposed. The replaced image
					// is disposed, so the control owns whatever it is given. Animate then restarts
					// animation for the new image if the control's state allows it.
					StopAnimate();
					if(_image != null)
						_image.Dispose();
					_image = value;
					Animate();
					this.Invalidate();
				}
			}
		}

		[DefaultValue(ContentAlignment.MiddleCenter)]
		[Description("단추 컨트롤의 이미지 맞춤을 가져오거나 설정합니다.")]
		public ContentAlignment ImageAlign {
			get { return _imageAlign; }
			set {
				if(_imageAlign != value) {
					_imageAlign = value;
					this.Invalidate();
				}
			}
		}

		[DefaultValue(typeof(Padding), "0,0,0,0")]
		[Description("이미지 Padding을 가져오거나 설정합니다.")]
		public Padding ImagePadding {
			get { return _imgPadding; }
			set {
				_imgPadding = value;
				this.Invalidate();
			}
		}

		[DefaultValue(TextImageRelation.Overlay)]
		[Description("텍스트와 이미지의 서로 상대적인 위치를 가져오거나 설정합니다.")]
		public TextImageRelation TextImageRelation {
			get { return this._textImageRelation; }
			set {
				if(_textImageRelation != value) {
					_textImageRelation = value;
					Invalidate();
				}
			}
		}

		[DefaultValue(true)]
		[Description("앰퍼샌드(&) 다음에 오는 첫 번째 문자가 컨트롤의 니모닉 키로 사용되는지 여부를 나타내는 값을 가져오거나 설정합니다.")]
		public bool UseMnemonic {
			get { return GetFlag(FlagUseMnemonic); }
			set {
				SetFlag(FlagUseMnemonic, value);
				this.Invalidate();
			}
		}

		[DefaultValue(ContentAlignment.MiddleCenter)]
		[Description("단추 컨트롤의 텍스트 맞춤을 가져오거나 설정합니다.")]
		public virtual ContentAlignment TextAlign {
			get { return _textAlign; }
			set {
				if(value != _textAlign) {
					_textAlign = value;
					this.Invalidate();
				}
			}
		}

		[Description("버튼 스타일을 가져오거나 설정합니다.")] 
		[DefaultValue(SkinButtonStyle.Normal)]
		public SkinButtonStyle ButtonStyle {
			get { return _buttonStyle; }
			set {
				if(_buttonStyle != value) {
					_buttonStyle = value;
					// Any style other than Normal squares the corners, and Normal restores radius
					// 4. This replaces any radius a constructor set, including a derived class's.
					if(_buttonStyle != SkinButtonStyle.Normal) {
						base.BorderRound.Top.Radius = 0;
						base.BorderRound.Bottom.Radius = 0;
					} else {
						base.BorderRound.Top.Radius = 4;
						base.BorderRound.Bottom.Radius = 4;
					}
					Invalidate();
				}
			}
		}

		[Description("컨트롤의 안쪽 여백을 가져오거나 설정합니다.")] 
		[DefaultValue(typeof(Padding), "0,0,0,0")]
		public Padding Padding {
			get { return _padding; }
			set {
				if(_padding != value) {
					_padding = value;
					Invalidate();
				}
			}
		}

		[Description("컨트롤의 Font를 가져오거나 설정합니다.")]
		public Font Font {
			get { return _font; }
			set {
				if(_font != value) {
					_font = value;
					this.Invalidate();
				}
			}
		}

		[Description("컨트롤이 사용자 상호 작용에 응답할 수 있는지 여부를 나타내는 값을 가져오거나 설정합니다.")]
		[DefaultValue(true)]
		public new bool Enabled {
			get { return base.Enabled; }
			set {
				if(base.Enabled != value) {
					base.Enabled = value;
					Invalidate();
				}
			}
		}

		[Description("Custom Background Image를 가져오거나 설정합니다.")]
		[DefaultValue(true)]
		public Image CustomBackgroundImage {
			get { return _customBackgroundImage; }
			set {
				// The previously held image is disposed before the new one is stored, and no
				// repaint follows.
				if(_customBackgroundImage != null)
					_customBackgroundImage.Dispose();
				_customBackgroundImage = value;
			}
		}

		protected internal bool IsDefault {
			get { return GetFlag(FlagIsDefault); }
			set {
				if(GetFlag(FlagIsDefault) != value) {
					SetFlag(FlagIsDefault, value);
					// Styles are refreshed only once the window handle exists.
					if(IsHandleCreated)
						this.UpdateStyles();
				}
			}
		}

		protected override ImeMode DefaultImeMode {
			get { return ImeMode.Disable; }
		}

		protected override Size DefaultSize {
			get { return new Size(75, 27); }
		}

		internal bool MouseIsDown {
			get { return GetFlag(FlagMouseDown); }
		}

		internal bool MouseIsOver {
			get { return GetFlag(FlagMouseOver); }
		}

		internal bool MouseIsPressed {
			get { return GetFlag(FlagMousePressed); }
		}

		internal bool ShowToolTip {
			get { return GetFlag(FlagShowToolTip); }
			set { SetFlag(FlagShowToolTip, value); }
		}

		/// <summary>
		/// The area repainted when the pressed state changes; derived classes may narrow it.
		/// </summary>
		internal virtual Rectangle DownChangeRectangle {
			get { return ClientRectangle; }
		}

		#endregion

		#region AutoCheck

		[Browsable(true)]
		[DefaultValue(false)]
		[Description("클릭하면 확인란의 상태가 자동으로 바뀝니다. SkinButton에서 Toggle의 개념을 사용하고자 할 때 사용합니다. ")]
		public bool AutoCheck {
			get { return _autoCheck; }
			set { _autoCheck = value; }
		}

		[Browsable(true)]
		[DefaultValue(false)]
		[Description("구성요소가 선택된 상태인지의 여부를 가져옵니다.")]
		public bool Checked {
			get { return _checked; }
			set {
				if(this._checked != value) {
					_checked = value;
					this.Invalidate();
					if(CheckedChanged != null)
						CheckedChanged(this, EventArgs.Empty);
				}
			}
		}

		#endregion

		#region ctor, Dispose

		public SkinButtonBase() {
			base.BorderRound.Top.Radius = 4;
			base.BorderRound.Top.Tension = 0.4f;
			base.BorderRound.Top.ControlPoint = 0.4f;
			base.BorderRound.Bottom.Radius = 4;
			base.BorderRound.Bottom.Tension = 0.4f;
			base.BorderRound.Bottom.ControlPoint = 0.4f;
			// The font is rebuilt with the skin's default family but keeps the inherited size,
			// style and unit.
			_font = new Font(SkinUtil.DefaultFontName, base.Font.Size, base.Font.Style, base.Font.Unit);
			// Mnemonics start on, matching the DefaultValue(true) on UseMnemonic.
			SetFlag(FlagUseMnemonic, true);
		}

		protected override void Dispose(bool disposing) {
			// The IsDisposed check stops a second call from disposing the images again. Images are
			// disposed only when disposing is true, but their references are cleared either way.
			if(!IsDisposed) {
				if(disposing) {
					StopAnimate();
					if(_faceImage != null)
						_faceImage.Dispose();
					if(_image != null)
						_image.Dispose();
					if(_customBackgroundImage != null)
						_customBackgroundImage.Dispose();
				}
				_faceImage = null;
				_image = null;
				_customBackgroundImage = null;
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Animate, GetState...

		private void Animate(bool animate) {
			// ImageAnimator is called only when the requested state differs from the current flag,
			// so repeated calls do not register OnFrameChanged twice. A start request with no
			// image leaves the flag clear.
			if(animate != GetFlag(FlagCurrentlyAnimating)) {
				if(animate) {
					if(_image == null)
						return;
					ImageAnimator.Animate(_image, new EventHandler(OnFrameChanged));
					this.SetFlag(FlagCurrentlyAnimating, animate);
				} else {
					if(_image != null) {
						ImageAnimator.StopAnimate(_image, new EventHandler(OnFrameChanged));
						this.SetFlag(FlagCurrentlyAnimating, animate);
					}
				}
			}
		}

		private void Animate() {
			// Called when Image, Visible or Enabled changes, and it animates only when every one
			// of these conditions holds.
			Animate(!DesignMode && Visible && Enabled && (Parent != null));
		}

		private void StopAnimate() {
			Animate(false);
		}

		private void OnFrameChanged(object sender, EventArgs e) {
			// Frame events that arrive during or after disposal are dropped.
			if(Disposing || IsDisposed)
				return;
			if(this.IsHandleCreated && InvokeRequired) {
				object[] objArray = new object[] { sender, e };
				// ImageAnimator raises frame events off the UI thread, so this handler is posted
				// back to the control's thread, where Invalidate repaints the next frame.
				BeginInvoke(new EventHandler(OnFrameChanged), objArray);
			} else
				this.Invalidate();
		}

		protected void ResetFlagsandPaint() {
			SetFlag(FlagMousePressed, false);
			SetFlag(FlagMouseDown, false);
			Invalidate(DownChangeRectangle);
			// Update repaints at once, so the released face shows before OnKeyUp goes on to raise
			// the click.
			Update();
		}
		#endregion

		#region Flags

		private bool GetFlag(int flag) {
			// True only when every bit in flag is set.
			return ((_state & flag) == flag);
		}

		private void SetFlag(int flag, bool value) {
			if(value)
				_state |= flag;
			else
				_state &= ~flag;
		}

		#endregion

		#region Event

		protected override void OnEnabledChanged(EventArgs e) {
			base.OnEnabledChanged(e);
			Animate();
			// Disabling also drops the hover and down bits, so a re-enabled button does not come
			// back drawn as hovered or pressed.
			if(!Enabled) {
				SetFlag(FlagMouseDown, false);
				SetFlag(FlagMouseOver, false);
				Invalidate();
			}

		}

		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus(e);
			this.Invalidate();
		}

		protected override void OnLostFocus(EventArgs e) {
			base.OnLostFocus(e);
			// Losing focus in the middle of a press cancels the pressed look, and because of that
			// a later key-up will not click.
			SetFlag(FlagMouseDown, false);
			this.Invalidate();
		}

		protected override void OnKeyDown(KeyEventArgs e) {
			// Space marks the button pressed and is marked handled. Auto-repeated key-downs skip
			// the repaint because the bit is already set.
			if(e.KeyData == Keys.Space) {
				if(!GetFlag(FlagMouseDown)) {
					SetFlag(FlagMouseDown, true);
					Invalidate(DownChangeRectangle);
				}
				e.Handled = true;
			}
			base.OnKeyDown(e);
		}

		protected override void OnKeyUp(KeyEventArgs e) {
			// Only a key-up that follows a pressed state, from a Space key-down or a mouse press,
			// clicks. An Enter key-down sets nothing here, so Enter alone does not click through
			// this path.
			if(GetFlag(FlagMouseDown)) {
				this.ResetFlagsandPaint();
				if(e.KeyCode == Keys.Return || e.KeyCode == Keys.Space)
					OnClick(EventArgs.Empty);
				e.Handled = true;
			}
			base.OnKeyUp(e);
		}

		protected override void OnMouseDown(MouseEventArgs e) {
			if(e.Button == MouseButtons.Left) {
				SetFlag(FlagMouseDown, true);
				SetFlag(FlagMousePressed, true);
				Invalidate(DownChangeRectangle);
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseEnter(EventArgs e) {
			SetFlag(FlagMouseOver, true);
			Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e) {
			SetFlag(FlagMouseOver, false);
			Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnMouseMove(MouseEventArgs e) {
			// This applies only while a button is held after a left press on this control. Leaving
			// the client area un-presses the face and coming back presses it again, so the face
			// shows up while the pointer is outside.
			if((e.Button != MouseButtons.None) && GetFlag(FlagMousePressed)) {
				Rectangle _ClientRC = ClientRectangle;
				if(!_ClientRC.Contains(e.X, e.Y) && GetFlag(FlagMouseDown)) {
					SetFlag(FlagMouseDown, false);
					Invalidate(DownChangeRectangle);
				} else if(_ClientRC.Contains(e.X, e.Y) && !GetFlag(FlagMouseDown)) {
					SetFlag(FlagMouseDown, true);
					Invalidate(DownChangeRectangle);
				}
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e) {
			// Release clears only the down bit; the MousePressed bit is left as it was.
			if(GetFlag(FlagMouseDown)) {
				SetFlag(FlagMouseDown, false);
				this.Invalidate();
			}
			base.OnMouseUp(e);
		}

		protected override void OnVisibleChanged(EventArgs e) {
			base.OnVisibleChanged(e);
			Animate();
		}

		protected override void OnTextChanged(EventArgs e) {
			this.Invalidate();
			base.OnTextChanged(e);
		}

		#endregion

		#region Custom Control Event

		protected override void OnMainThemeChanged(object sender, EventArgs e) {
			this.Invalidate();
		}

		#endregion

		#region Paint Method

		protected override void OnPaintCanvas(PaintEventArgs e) {
			// Disabled overrides everything. Checked draws as MouseDown whatever the mouse is
			// doing; otherwise MouseDown beats MouseOver. Default and Focused are OR-ed in as
			// extra bits, with Focused added only for a non-default button. Example: an enabled,
			// unchecked default button that is hovered and pressed gets MouseDown | Default.
			SkinButtonState elementstate = SkinButtonState.Normal;
			if(Enabled) {
				if(Checked) {
					elementstate = SkinButtonState.MouseDown;
				} else {
					if(MouseIsOver)
						elementstate = SkinButtonState.MouseOver;
					if(MouseIsDown)
						elementstate = SkinButtonState.MouseDown;
				}
				if(this.IsDefault)
					elementstate |= SkinButtonState.Default;
				if(!this.IsDefault && Focused)
					elementstate |= SkinButtonState.Focused;
			} else
				elementstate = SkinButtonState.Disable;
			// Normal and Flat are drawn directly. Other styles need both FaceImage and
			// FaceImageRegion, or nothing, not even the text, is painted. FaceImage and
			// CustomBackgroundImage are cast to Bitmap, so other Image kinds throw here.
			if(ButtonStyle == SkinButtonStyle.Normal || ButtonStyle == SkinButtonStyle.Flat)
				ControlPaint.DrawButton(e.Graphics, ClientRectangle, BackColor, elementstate, ButtonStyle);
			else if(FaceImage != null && !String.IsNullOrEmpty(FaceImageRegion))
				ControlPaint.DrawButton(e.Graphics, ClientRectangle, BackColor, elementstate, SkinButtonStyle.Custom, (Bitmap)FaceImage, FaceImageRegion, (Bitmap)CustomBackgroundImage);
			else
				return;

			// Text stays on one line. AutoEllipsis trims it with an ellipsis, and UseMnemonic
			// underlines the ampersand key instead of drawing the ampersand.
			StringFormat strformat = new StringFormat();
			if(AutoEllipsis)
				strformat.Trimming = StringTrimming.EllipsisCharacter;
			if(UseMnemonic)
				strformat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			strformat.FormatFlags = StringFormatFlags.NoWrap;

			// Disabled text is drawn in a fixed gray instead of ForeColor.
			Color _textColor = Enabled ? ForeColor : Color.FromArgb(120, 120, 120);
			ControlPaint.DrawButtonImageAndText(e.Graphics, ClientRectangle,
				Padding, ImagePadding,
				TextImageRelation,
				Image, ImageAlign,
				this.Text, TextAlign,
				Font, _textColor, BackColor, strformat, Enabled);
			strformat.Dispose();
		}

		protected override void OnPaintBorder(BorderPaintEventArgs e) {
		}

		#endregion

		#region Base Control Method

		protected override void OnClick(EventArgs e) {
			// Click is raised before AutoCheck flips Checked, so Click handlers still see the old
			// Checked value.
			base.OnClick(e);
			if(AutoCheck)
				Checked = !Checked;
		}

		#endregion
	}
}
