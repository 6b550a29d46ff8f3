using System;
using System.Text;

using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Gallatia.Windows.Forms
{
	/// <summary>
	/// 타이틀바를 나타냅니다.
	/// </summary>
	[ToolboxItem(true)]
	[DesignTimeVisible(true)]
	public class TitleBar : SmartPanelBase, IMenuButtonContainer
	{

		#region 상수

		/// <summary>
		/// 타이틀 바의 기본높이입니다.
		/// </summary>
		private const int DEFAULT_HEIGHT = 23;

		/// <summary>
		/// 타이틀 바의 좌우 패딩입니다.
		/// </summary>
		private const int DEFAULT_SIDE_PAD = 5;

		#endregion

		#region 개체선언

		private BufferedGraphicsContext m_BufferedContext;
		private BufferedGraphics m_BufferedGc;
		private Bitmap Canvas;
		private Graphics CanvasGraphics;
		private Bitmap Bmp_Active;
		private Bitmap Bmp_InActive;
		private Color Color_Active_Fore;
		private Color Color_Active_Begin;
		private Color Color_Active_End;

		private Color Color_InActive_Fore;
		private Color Color_InActive_Begin;
		private Color Color_InActive_End;
		private Blend GradientBlend;
		private Size Size_Past;
		private ContentAlignment m_TextAlign;	// 텍스트 정렬방법
		private string m_PrefixText;			// 접두사
		private string m_PostfixText;			// 접미사
		private string m_PrefixSeparator;		// 접두사 구분자
		private string m_PostfixSeparator;		// 접미사 구분자

		/// <summary>
		/// 활성상태 고정 사용유무
		/// </summary>
		private bool m_ActiveFixed;

		/// <summary>
		/// 활성상태 사용유무
		/// </summary>
		private bool m_IsActive;

		private bool m_DesignStyleChange;

		#endregion

		#region 컨트롤버튼 개체선언

		/// <summary>
		/// 컨텍스트 버튼 개체입니다.
		/// </summary>
		private MenuButton ContextButton;

		/// <summary>
		/// 핀 버튼 개체입니다.
		/// </summary>
		private MenuButton PinButton;

		/// <summary>
		/// 종료 버튼 개체입니다.
		/// </summary>
		private MenuButton ExitButton;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip tooltip;

		#endregion

		#region 이벤트 처리기(속성)

		/// <summary>
		/// 텍스트 정렬방식이 변경되었을시 발생되는 이벤트
		/// </summary>
		[Description("텍스트 정렬방식 변경 이벤트")]
		public event EventHandler TextAlignChanged;

		/// <summary>
		/// 접두사가 변경되었을시 발생되는 이벤트
		/// </summary>
		[Description("접두사 변경 이벤트")]
		public event EventHandler PrefixTextChanged;

		/// <summary>
		/// 접미사가 변경되었을시 발생되는 이벤트
		/// </summary>
		[Description("접미사 변경 이벤트")]
		public event EventHandler PostfixTextChanged;

		/// <summary>
		/// 접두사 구분자가 변경되었을시 발생되는 이벤트
		/// </summary>
		[Description("접두사 구분자 변경 이벤트")]
		public event EventHandler PrefixSeparatorChanged;

		/// <summary>
		/// 접미사 구분자가 변경되었을시 발생되는 이벤트
		/// </summary>
		[Description("접미사 구분자 변경 이벤트")]
		public event EventHandler PostfixSeparatorChanged;

		/// <summary>
		/// 활성상태 고정사용유무가 변경되었을시 발생되는 이벤트
		/// </summary>
		[Description("활성상태 고정상태 변경 이벤트")]
		public event EventHandler ActiveFixedChanged;

		/// <summary>
		/// 활성화상태가 변경되었을시 발생되는 이벤트
		/// </summary>
		[Description("활성상태 변경 이벤트")]
		public event EventHandler ActiveChanged;

		#endregion

		#region 이벤트 처리기(버튼)

		/// <summary>
		/// 컨텍스트박스가 클릭되었을시 발생되는 이벤트
		/// </summary>
		[Description("컨텍스트박스 Clicked 이벤트")]
		public event EventHandler ContextClicked;

		/// <summary>
		/// 핀박스가 클릭되었을시 발생되는 이벤트
		/// </summary>
		[Description("핀박스 Clicked 이벤트")]
		public event EventHandler PinClicked;

		/// <summary>
		/// 종료박스가 클릭되었을시 발생되는 이벤트
		/// </summary>
		[Description("종료박스 Clicked 이벤트")]
		public event EventHandler ExitClicked;

		/// <summary>
		/// 핀박스 체크속성이 변경되었을시 발생되는 이벤트
		/// </summary>
		[Description("핀박스 체크상태 변경 이벤트")]
		public event EventHandler PinCheckChanged;

		#endregion

		#region 고급 속성

		/// <summary>
		/// 컨트롤의 기본 견본 크기를 가져옵니다.
		/// </summary>
		protected override Size DefaultSize {
			get {
				// The default height of 23 fits the 15-high buttons with 4 pixels above and below.
				return new Size(200, DEFAULT_HEIGHT);
			}
		}

		/// <summary>
		/// 컨트롤의 기본 외부 여백을 가져옵니다.
		/// </summary>
		protected override System.Windows.Forms.Padding DefaultMargin {
			get {
				return new Padding(0);
			}
		}

		#endregion

		#region 숨겨진 보편 속성

		/// <summary>
		/// 컨트롤의 너비와 높이를 가져오거나 설정합니다.
		/// </summary>
		[Category("모양")]
		[Description("컨트롤의 너비와 높이를 가져오거나 설정합니다.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		public new Size Size {
			get { return base.Size; }
			set { base.Size = value; }
		}

		/// <summary>
		/// 컨트롤의 텍스트를 가져오거나 설정합니다.
		/// </summary>
		[Browsable(true)]
		[Category("모양")]
		[Description("컨트롤의 텍스트를 가져오거나 설정합니다.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue("")]
		public override string Text {
			get { return base.Text; }
			set { base.Text = value; }
		}

		/// <summary>
		/// 겹쳐진 클래스에서 정적(Shared) 등록해야 하므로 사용하지 않습니다.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Image BackgroundImage {
			get { return base.BackgroundImage; }
			// Assignments are ignored. The getter still returns the base value.
			set { }
		}

		/// <summary>
		/// 겹쳐진 클래스에서 정적(Shared) 등록해야 하므로 사용하지 않습니다.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ImageLayout BackgroundImageLayout {
			get { return base.BackgroundImageLayout; }
			set { }
		}

		/// <summary>
		/// 겹쳐진 클래스에서 정적(Shared) 등록해야 하므로 사용하지 않습니다.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ContextMenu ContextMenu {
			get { return base.ContextMenu; }
			set { }
		}

		/// <summary>
		/// 겹쳐진 클래스에서 정적(Shared) 등록해야 하므로 사용하지 않습니다.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color ForeColor {
			get { return base.ForeColor; }
			set { }
		}

		/// <summary>
		/// 겹쳐진 클래스에서 정적(Shared) 등록해야 하므로 사용하지 않습니다.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color BackColor {
			get { return base.BackColor; }
			set { }
		}

		/// <summary>
		/// 겹쳐진 클래스에서 정적(Shared) 등록해야 하므로 사용하지 않습니다.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ImeMode ImeMode {
			get { return base.ImeMode; }
			set { }
		}

		/// <summary>
		/// 겹쳐진 클래스에서 정적(Shared) 등록해야 하므로 사용하지 않습니다.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new bool TabStop {
			get { return base.TabStop; }
			set { }
		}

		/// <summary>
		/// 겹쳐진 클래스에서 정적(Shared) 등록해야 하므로 사용하지 않습니다.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new int TabIndex {
			get { return base.TabIndex; }
			set { }
		}

		/// <summary>
		/// 겹쳐진 클래스에서 정적(Shared) 등록해야 하므로 사용하지 않습니다.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public override Size MaximumSize {
			get { return base.MaximumSize; }
			set { }
		}

		/// <summary>
		/// 겹쳐진 클래스에서 정적(Shared) 등록해야 하므로 사용하지 않습니다.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public override Size MinimumSize {
			get { return base.MinimumSize; }
			set { }
		}

		#endregion

		#region 타이틀바 속성

		/// <summary>
		/// 컨트롤의 텍스트 정렬방법을 가져오거나 설정합니다.
		/// </summary>
		[DefaultValue(typeof(ContentAlignment), "MiddleLeft")]
		[Browsable(true)]
		[Description("컨트롤의 텍스트 정렬방법을 가져오거나 설정합니다.")]
		[Category("타이틀바")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ContentAlignment TextAlign {
			get { return m_TextAlign; }
			set {
				m_TextAlign = value;
				OnTextAlignChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// 접두사를 가져오거나 설정합니다.
		/// </summary>
		[Description("접두사를 가져오거나 설정합니다.")]
		[Browsable(true)]
		[Category("타이틀바")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue("")]
		public string PrefixText {
			get { return this.m_PrefixText; }
			set {
				m_PrefixText = value;
				OnPrefixTextChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// 접미사를 가져오거나 설정합니다.
		/// </summary>
		[Browsable(true)]
		[DefaultValue("")]
		[Description("접미사를 가져오거나 설정합니다.")]
		[Category("타이틀바")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string PostfixText {
			get { return this.m_PostfixText; }
			set {
				m_PostfixText = value;
				OnPostfixTextChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// 접두사 구분자를 가져오거나 설정합니다.
		/// </summary>
		[Category("타이틀바")]
		[Description("접두사 구분자를 가져오거나 설정합니다.")]
		[Browsable(true)]
		[DefaultValue(" - ")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string PrefixSeparator {
			get { return this.m_PrefixSeparator; }
			set {
				m_PrefixSeparator = value;
				OnPrefixSeparatorChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// 접미사 구분자를 가져오거나 설정합니다.
		/// </summary>
		[Browsable(true)]
		[Description("접미사 구분자를 가져오거나 설정합니다.")]
		[Category("타이틀바")]
		[DefaultValue(" - ")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string PostfixSeparator {
			get { return this.m_PostfixSeparator; }
			set {
				m_PostfixSeparator = value;
				OnPostfixSeparatorChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// 활성상태 고정사용 유무를 가져오거나 설정합니다.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("활성상태 고정사용 유무를 가져오거나 설정합니다.")]
		[Category("타이틀바")]
		public bool ActiveFixed {
			get { return m_ActiveFixed; }
			set {
				m_ActiveFixed = value;

				// The buttons mirror the fixed state so their faces match the bar. The event
				// raiser repaints.
				ContextButton.ActiveFixed = m_ActiveFixed;
				PinButton.ActiveFixed = m_ActiveFixed;
				ExitButton.ActiveFixed = m_ActiveFixed;

				OnActiveFixedChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// 컨트롤의 활성상태를 가져오거나 설정합니다.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(false)]
		[Description("컨트롤의 활성상태를 가져오거나 설정합니다.")]
		[Category("타이틀바")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool IsActive {
			get { return m_IsActive; }
			set {
				m_IsActive = value;

				// The buttons always follow the new state, even while ActiveFixed is set.
				ContextButton.IsActive = m_IsActive;
				PinButton.IsActive = m_IsActive;
				ExitButton.IsActive = m_IsActive;

				// 활성상태를 고정유무에 상관없이 활성상태를 변경합니다.
				// 단 이벤트는 변경되지 않습니다.

				if (!m_ActiveFixed) {
					OnActiveChanged(EventArgs.Empty);
				}
			}
		}

		#endregion

		#region 컨트롤 버튼 속성

		/// <summary>
		/// 타이틀바에 컨텍스트 박스를 포함할지 여부를 가져오거나 설정합니다.
		/// </summary>
		[DefaultValue(true)]
		[Description("타이틀바에 컨텍스트 박스를 포함할지 여부를 가져오거나 설정합니다.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Category("컨트롤 버튼")]
		public bool ContextBox {
			set {
				ContextButton.Visible = value;
				// Showing or hiding a button shifts the buttons to its left, so the layout is
				// redone.
				SetMenuButtonLocation();
			}
			get {
				return ContextButton.Visible;
			}
		}

		/// <summary>
		/// 타이틀바에 핀박스를 포함할지 여부를 가져오거나 설정합니다.
		/// </summary>
		[DefaultValue(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Category("컨트롤 버튼")]
		[Description("타이틀바에 핀박스를 포함할지 여부를 가져오거나 설정합니다.")]
		public bool PinBox {
			get { return PinButton.Visible; }
			set {
				PinButton.Visible = value;
				SetMenuButtonLocation();
			}
		}

		/// <summary>
		/// 타이틀바에 핀박스를 화살표로 표시할지 여부를 가져오거나 설정합니다.
		/// </summary>
		[Description("타이틀바에 핀박스를 화살표로 표시할지 여부를 가져오거나 설정합니다.")]
		[Category("컨트롤 버튼")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[DefaultValue(true)]
		public bool PinBoxArrow {
			// Only the button's face changes, so no relayout is needed.
			set { PinButton.IsArrow = value; }
			get { return PinButton.IsArrow; }
		}

		/// <summary>
		/// 타이틀바에 핀박스 체크유무를 가져오거나 설정합니다.
		/// </summary>
		[Description("타이틀바에 핀박스 체크유무를 가져오거나 설정합니다.")]
		[Category("컨트롤 버튼")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[DefaultValue(true)]
		public bool PinBoxChecked {
			set { PinButton.Checked = value; }
			get { return PinButton.Checked; }
		}

		/// <summary>
		/// 타이틀바에 종료박스를 포함할지 여부를 가져오거나 설정합니다.
		/// </summary>
		[DefaultValue(true)]
		[Browsable(true)]
		[Category("컨트롤 버튼")]
		[Description("타이틀바에 종료박스를 포함할지 여부를 가져오거나 설정합니다.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool ExitBox {
			get { return ExitButton.Visible; }
			set {
				ExitButton.Visible = value;
				SetMenuButtonLocation();
			}
		}

		/// <summary>
		/// 타이틀바에 특성버튼을 포함할지 여부를 가져오거나 설정합니다.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Category("컨트롤 버튼")]
		[Description("타이틀바에 특성버튼을 포함할지 여부를 가져오거나 설정합니다.")]
		[DefaultValue(true)]
		public bool ControlBox {
			// True when any one of the three buttons is visible. The setter shows or hides all
			// three in a single layout pass.
			get { return (ContextButton.Visible || PinButton.Visible || ExitButton.Visible); }
			set {
				// Layout is suspended so the three visibility changes and the repositioning cause
				// one layout.
				SuspendLayout();
				ContextButton.Visible = value;
				PinButton.Visible = value;
				ExitButton.Visible = value;
				this.SetMenuButtonLocation();
				ResumeLayout();
			}
		}

		/// <summary>
		/// 컨텍스트 박스의 Tooltip을 가져오거나 설정합니다.
		/// </summary>
		[DefaultValue("")]
		[Browsable(true)]
		[Description("컨텍스트 박스의 Tooltip을 가져오거나 설정합니다.")]
		[Category("컨트롤 버튼")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string ContextBoxTooltip {
			// The text is kept by the ToolTip component, not in a field of this class.
			get { return this.tooltip.GetToolTip(ContextButton); }
			set { this.tooltip.SetToolTip(ContextButton, value); }
		}

		/// <summary>
		/// 핀박스의 Tooltip을 가져오거나 설정합니다.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("컨트롤 버튼")]
		[Description("핀박스의 Tooltip을 가져오거나 설정합니다.")]
		[Browsable(true)]
		[DefaultValue("")]
		public string PinBoxTooltip {
			get { return this.tooltip.GetToolTip(PinButton); }
			set { this.tooltip.SetToolTip(PinButton, value); }
		}

		/// <summary>
		/// 종료박스의 Tooltip을 가져오거나 설정합니다.
		/// </summary>
		[Description("종료박스의 Tooltip을 가져오거나 설정합니다.")]
		[Browsable(true)]
		[DefaultValue("닫기")]
		[Category("컨트롤 버튼")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string ExitBoxTooltip {
			get { return this.tooltip.GetToolTip(ExitButton); }
			set { this.tooltip.SetToolTip(ExitButton, value); }
		}

		#endregion

		/// <summary>
		/// TitleBar의 생성자입니다.
		/// </summary>
		public TitleBar()
		{
			SetStyle(
				ControlStyles.Selectable |
				ControlStyles.SupportsTransparentBackColor |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer
				, true);

			this.components = new System.ComponentModel.Container();
			this.ContextButton = new MenuButton();
			this.PinButton = new MenuButton();
			this.ExitButton = new MenuButton();
			this.tooltip = new System.Windows.Forms.ToolTip(this.components);

			this.SuspendLayout();

			// ContextButton
			this.ContextButton.Name = "ContextBox";
			this.ContextButton.ButtonName = MenuButton.MenuButtonName.Context;
			this.ContextButton.Enabled = true;
			this.ContextButton.Visible = true;
			// ActiveFixed and IsActive still hold their false defaults here, so the buttons start
			// inactive and unfixed.
			this.ContextButton.ActiveFixed = this.ActiveFixed;
			this.ContextButton.IsActive = this.IsActive;
			this.ContextButton.Click += new EventHandler(OnContextClicked);

			// PinButton
			this.PinButton.Name = "PinBox";
			this.PinButton.ButtonName = MenuButton.MenuButtonName.Pin;
			this.PinButton.Enabled = true;
			this.PinButton.Visible = true;
			this.PinButton.ActiveFixed = this.ActiveFixed;
			this.PinButton.IsActive = this.IsActive;
			this.PinButton.CheckMode = true;
			this.PinButton.Click += new EventHandler(OnPinClicked);
			this.PinButton.CheckedChanged += new EventHandler(OnPinCheckedChanged);

			// ExitButton
			this.ExitButton.Name = "ExitBox";
			this.ExitButton.ButtonName = MenuButton.MenuButtonName.Close;
			this.ExitButton.Enabled = true;
			this.ExitButton.Visible = true;
			this.ExitButton.ActiveFixed = this.ActiveFixed;
			this.ExitButton.IsActive = this.IsActive;
			this.ExitButton.Click += new EventHandler(OnExitClicked);
			// This initial text matches the DefaultValue of ExitBoxTooltip. Keep both in step so
			// the designer serializes the property correctly. The same applies to the alignment,
			// prefix and separator values below.
			this.tooltip.SetToolTip(this.ExitButton, "닫기");

			this.Controls.Add(this.ContextButton);
			this.Controls.Add(this.PinButton);
			this.Controls.Add(this.ExitButton);

			this.m_TextAlign = ContentAlignment.MiddleLeft;
			this.m_PrefixText = string.Empty;
			this.m_PostfixText = string.Empty;
			this.m_PrefixSeparator = " - ";
			this.m_PostfixSeparator = " - ";
			this.Size_Past = new Size(0, 0);

			// The fields above must be set before this call and CreateCanvas. OnPaintCanvas reads
			// the alignment, prefix and separators.
			SetMenuButtonLocation();

			this.ResumeLayout(false);

			// 캔버스 생성
			this.CreateCanvas();
		}

		#region 이벤트 처리기(드로잉화면)

		/// <summary>
		/// 관리되지 않는 리소스를 해제하고 관리되는 리소스를 선택적으로 해제합니다.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				// The buffer is released before the context that allocated it.
				if (m_BufferedGc != null) {
					m_BufferedGc.Dispose();
				}

				if (m_BufferedContext != null) {
					m_BufferedContext.Invalidate();
					m_BufferedContext.Dispose();
				}

				if (Canvas != null) {
					Canvas.Dispose();
				}

				if (CanvasGraphics != null) {
					CanvasGraphics.Dispose();
				}

				if (Bmp_Active != null) {
					Bmp_Active.Dispose();
				}

				if (Bmp_InActive != null) {
					Bmp_InActive.Dispose();
				}

				if (disposing && components != null) {
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		/// <summary>
		/// 캔버스를 생성합니다.
		/// </summary>
		private void CreateCanvas()
		{
			if (!this.ClientSize.IsEmpty
				&& this.ClientSize.Width > 0
				&& this.ClientSize.Height > 0) {
				// The canvas and both background bitmaps are rebuilt only when the client size
				// really changes. A zero width or height is skipped, because a Bitmap cannot be
				// created with it.
				if (Canvas == null
					|| (Canvas.Width != this.ClientSize.Width
					|| Canvas.Height != this.ClientSize.Height)) {

					if (m_BufferedContext == null) {
						m_BufferedContext = new BufferedGraphicsContext();
					}
					else {
						// The previous buffer is released before the context is invalidated and a
						// new buffer is allocated at the new size. On the first pass the context
						// is null, so this branch never sees a null buffer.
						m_BufferedGc.Dispose();
						m_BufferedContext.Invalidate();
					}

					using (Graphics g = this.CreateGraphics()) {
						m_BufferedGc = m_BufferedContext.Allocate(g, this.ClientRectangle);
					}

					if (CanvasGraphics != null) CanvasGraphics.Dispose();
					if (Canvas != null) Canvas.Dispose();
					if (Bmp_Active != null) Bmp_Active.Dispose();
					if (Bmp_InActive != null) Bmp_InActive.Dispose();

					Canvas = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
					Bmp_Active = new Bitmap(Canvas);
					Bmp_InActive = new Bitmap(Canvas);
					CanvasGraphics = Graphics.FromImage(Canvas);

					// Order matters here. Colours and blend must be set before the gradients are
					// painted, and both backgrounds must exist before the canvas is composed from
					// them.
					InitializeDesignColor();
					CreateBackgroundImage();
					OnPaintCanvas();
				}
			}
		}

		/// <summary>
		/// 컨트롤 색상들을 초기화합니다.
		/// </summary>
		private void InitializeDesignColor()
		{
			// Only the Default and Black styles set colours and a blend here.
			switch (this.DesignStyle) {
				case Gallatia.Windows.Forms.DesignStyle.Default:
					Color_Active_Fore = Color.White;
					Color_Active_Begin = Color.FromArgb(87, 141, 225);
					Color_Active_End = Color.FromArgb(48, 110, 207);

					Color_InActive_Fore = Color.Black;
					Color_InActive_Begin = Color.FromArgb(210, 210, 210);
					Color_InActive_End = Color.FromArgb(180, 180, 180);

					GradientBlend = new Blend();
					// A two-point linear blend keeps the plain two-colour vertical gradient.
					GradientBlend.Factors = new float[] { 0.0f, 1.0f };
					GradientBlend.Positions = new float[] { 0.0f, 1.0f };
					break;
				case Gallatia.Windows.Forms.DesignStyle.Black:
					Color_Active_Fore = Color.White;
					Color_Active_Begin = Color.FromArgb(140, 140, 140);
					Color_Active_End = Color.FromArgb(0, 0, 0);

					Color_InActive_Fore = Color.FromArgb(80, 80, 80);
					Color_InActive_Begin = Color.FromArgb(219, 219, 219);
					Color_InActive_End = Color.FromArgb(178, 178, 178);

					GradientBlend = new Blend();
					GradientBlend.Factors = new float[] { 0.75f, 0.0f, 0.3f, 1.0f, 0.5f };
					// Factors and Positions are parallel arrays of equal length, with positions
					// running from 0.0 to 1.0. A factor gives the share of the end colour. The
					// jump from 0.3 at 0.42 to 1.0 at 0.43 makes a hard edge near mid-height, at
					// about row 10 of a 23-high bar.
					GradientBlend.Positions = new float[] { 0.0f, 0.03f, 0.420f, 0.430f, 1.0f };
					break;
			}
		}

		/// <summary>
		/// 컨트롤 배경화면을 생성합니다.
		/// </summary>
		private void CreateBackgroundImage()
		{
			Graphics gc;
			LinearGradientBrush lgb;
			Rectangle rc = this.ClientRectangle;

			if (Bmp_Active != null) {
				gc = Graphics.FromImage(Bmp_Active);
				lgb = new LinearGradientBrush(rc, Color_Active_Begin, Color_Active_End, LinearGradientMode.Vertical);
				lgb.Blend = GradientBlend;
				gc.FillRectangle(lgb, rc);
				gc.Dispose();
				lgb.Dispose();
			}

			if (Bmp_InActive != null) {
				gc = Graphics.FromImage(Bmp_InActive);
				lgb = new LinearGradientBrush(rc, Color_InActive_Begin, Color_InActive_End, LinearGradientMode.Vertical);
				lgb.Blend = GradientBlend;
				gc.FillRectangle(lgb, rc);
				gc.Dispose();
				lgb.Dispose();
			}

			CreateMenuButtonFace();
		}

		/// <summary>
		/// 메뉴버튼을 생성합니다.
		/// </summary>
		private void CreateMenuButtonFace()
		{
			// Button faces only depend on the height, because the gradient is vertical and
			// constant across the width. So they are rebuilt only when the height changes or a
			// design style change has set the flag. Size_Past starts at 0 x 0, so the first call
			// with a real height always runs.
			if (this.ClientSize.Height != Size_Past.Height || m_DesignStyleChange) {
				Bitmap active = new Bitmap(16, 15);
				Bitmap inactive = new Bitmap(16, 15);

				Rectangle rc = this.ClientRectangle;
				// Takes a 16 x 15 slice from the vertical middle of each background. For a height
				// of 23 that is rows 4 through 18. The button faces then blend into the bar behind
				// them.
				Rectangle src = new Rectangle(rc.Left, rc.Top + ((rc.Height - 15) / 2), 16, 15);

				Graphics gc;

				gc = Graphics.FromImage(active);
				gc.DrawImage(Bmp_Active, 0, 0, src, GraphicsUnit.Pixel);
				gc.Dispose();

				gc = Graphics.FromImage(inactive);
				gc.DrawImage(Bmp_InActive, 0, 0, src, GraphicsUnit.Pixel);
				gc.Dispose();

				// Handlers receive clones, so the local bitmaps can be disposed below without
				// affecting what the receivers keep.
				MenuButtonPaintBackgroundEventArgs e = new MenuButtonPaintBackgroundEventArgs((Bitmap)active.Clone(), (Bitmap)inactive.Clone(), this.Color_Active_Fore, this.Color_InActive_Fore);
				OnMenuButtonPaintBackground(e);

				this.Size_Past = this.ClientSize;
				this.m_DesignStyleChange = false;
				active.Dispose();
				active = null;
				inactive.Dispose();
				inactive = null;
			}
		}

		/// <summary>
		/// 컨트롤 화면을 그립니다.
		/// </summary>
		private void OnPaintCanvas()
		{
			if (Canvas != null) {
				// 배경색과 글자색
				Bitmap Active;
				Color BkgndColor;

				// ActiveFixed forces the active look whatever IsActive holds. BkgndColor is the
				// colour used for the text.
				if (!m_ActiveFixed && !m_IsActive) {
					Active = Bmp_InActive;
					BkgndColor = Color_InActive_Fore;
				}
				else {
					Active = Bmp_Active;
					BkgndColor = Color_Active_Fore;
				}

				// 문자열 표시방식을 설정합니다.
				StringFormat strFt = new StringFormat();
				strFt.Trimming = StringTrimming.EllipsisCharacter;
				strFt.FormatFlags = StringFormatFlags.NoWrap;

				// 문자열 정렬방식
				switch (this.m_TextAlign) {
					case ContentAlignment.TopLeft:
						strFt.Alignment = StringAlignment.Near;
						strFt.LineAlignment = StringAlignment.Near;
						break;
					case ContentAlignment.TopCenter:
						strFt.Alignment = StringAlignment.Center;
						strFt.LineAlignment = StringAlignment.Near;
						break;
					case ContentAlignment.TopRight:
						strFt.Alignment = StringAlignment.Far;
						strFt.LineAlignment = StringAlignment.Near;
						break;
					case ContentAlignment.MiddleLeft:
						strFt.Alignment = StringAlignment.Near;
						strFt.LineAlignment = StringAlignment.Center;
						break;
					case ContentAlignment.MiddleCenter:
						strFt.Alignment = StringAlignment.Center;
						strFt.LineAlignment = StringAlignment.Center;
						break;
					case ContentAlignment.MiddleRight:
						strFt.Alignment = StringAlignment.Far;
						strFt.LineAlignment = StringAlignment.Center;
						break;
					case ContentAlignment.BottomLeft:
						strFt.Alignment = StringAlignment.Near;
						strFt.LineAlignment = StringAlignment.Far;
						break;
					case ContentAlignment.BottomCenter:
						strFt.Alignment = StringAlignment.Center;
						strFt.LineAlignment = StringAlignment.Far;
						break;
					case ContentAlignment.BottomRight:
						strFt.Alignment = StringAlignment.Far;
						strFt.LineAlignment = StringAlignment.Far;
						break;
				}

				// 표시할 문자열을 생성합니다.
				StringBuilder strBld = new StringBuilder();
				// A prefix or postfix that is null, empty or only whitespace is left out along
				// with its separator. Prefix "A", Text "B" and no postfix give "A - B".
				if (m_PrefixText != null && m_PrefixText.Trim().Length > 0) {
					strBld.Append(m_PrefixText);
					strBld.Append(m_PrefixSeparator);
				}
				strBld.Append(this.Text);
				if (m_PostfixText != null && m_PostfixText.Trim().Length > 0) {
					strBld.Append(m_PostfixSeparator);
					strBld.Append(m_PostfixText);
				}

				Rectangle rc = this.ClientRectangle;
				Padding pd = this.Padding;
				int d = 0;
				if (ExitBox) d = 18;
				if (PinBox) d += 17;
				if (ContextBox) d += 17;

				// 배경 이미지 그리기
				CanvasGraphics.DrawImage(Active, 0, 0);

				// 문자열표시 영역설정
				int x = rc.Left + pd.Left + ((strFt.Alignment != StringAlignment.Far) ? DEFAULT_SIDE_PAD : 0);
				int y = rc.Top + pd.Top;
				// Reserved width for the buttons matches the steps in SetMenuButtonLocation: 18
				// for the close button and 17 each for pin and context. With all three shown that
				// is 52. For a 200-wide bar with no padding the text box is x = 5, w = 200 - 5 -
				// 52 = 143. Far alignment drops the left pad, so x = 0 and the text ends at 143,
				// just before the context button at 144. Math.Max keeps a narrow bar from giving a
				// negative width.
				int w = Math.Max(rc.Width - pd.Horizontal - DEFAULT_SIDE_PAD - d, 0);
				int h = Math.Max(rc.Height - pd.Vertical, 0);

				RectangleF rt = new RectangleF(x, y, w, h);

				// 문자열 그리기
				if (rt.Width > 0 && rt.Height > 0) {
					CanvasGraphics.DrawString(strBld.ToString(), this.Font, new SolidBrush(BkgndColor), rt, strFt);
				}

				// Composes through the buffered graphics and renders straight to the window. A
				// change therefore shows at once without waiting for a paint message.
				this.m_BufferedGc.Graphics.DrawImage(Canvas, 0, 0);
				using (Graphics g = this.CreateGraphics()) {
					this.m_BufferedGc.Render(g);
				}

				strFt.Dispose();
			}
		}

		/// <summary>
		/// 컨트롤의 디자인의 형식이 변경되었을시 발생되는 이벤트
		/// </summary>
		protected override void OnDesignStyleChanged(EventArgs e)
		{
			// The flag must be set before CreateBackgroundImage, so the button faces are rebuilt
			// even when the height has not changed.
			m_DesignStyleChange = true;
			this.InitializeDesignColor();
			this.CreateBackgroundImage();
			this.OnPaintCanvas();
			base.OnDesignStyleChanged(e);
		}

		#endregion

		#region 이벤트 처리기(표시)

		/// <summary>
		/// 컨트롤의 그리기 작업을 실행합니다.
		/// </summary>
		/// <param name="e">System.Windows.Forms.PaintEventArgs은 이벤트 데이터를 포함합니다. </param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Only copies the finished canvas. All drawing happens in OnPaintCanvas.
			if (Canvas != null) {
				e.Graphics.DrawImage(Canvas, 0, 0);
			}
		}

		/// <summary>
		/// 컨트롤의 배경을 다시 그리는 작업을 실행합니다.
		/// </summary>
		/// <param name="e">System.Windows.Forms.PaintEventArgs은 이벤트 데이터를 포함합니다. </param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		/// <summary>
		/// 컨트롤의 크기가 변경되었을 때 발생합니다.
		/// </summary>
		/// <param name="e">System.EventArgs에 이벤트 데이터가 들어 있습니다.</param>
		protected override void OnSizeChanged(EventArgs e)
		{
			// The canvas is rebuilt before the buttons are repositioned, and the base event is
			// raised last so subscribers see the new layout.
			this.CreateCanvas();
			this.SetMenuButtonLocation();
			base.OnSizeChanged(e);
		}

		/// <summary>
		/// Control.Text 가 변경되었을때 발생하는 이벤트
		/// </summary>
		/// <param name="e"></param>
		protected override void OnTextChanged(EventArgs e)
		{
			OnPaintCanvas();
			base.OnTextChanged(e);
		}

		/// <summary>
		/// 컨트롤의 표시상태가 변경되었을 때 발생합니다.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			this.SetMenuButtonLocation();
		}

		/// <summary>
		/// Control.Padding 가 변경되었을때 발생하는 이벤트
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaddingChanged(EventArgs e)
		{
			OnPaintCanvas();
			base.OnPaddingChanged(e);
		}

		/// <summary>
		/// 컨트롤 버튼을 조절합니다.
		/// </summary>
		private void SetMenuButtonLocation()
		{
			// Buttons are laid out right to left from the right pad, each 16 wide and 15 high. For
			// a 200 x 23 bar, x starts at 195, so the close button sits at 179, pin at 161 and
			// context at 144. Top is (23 - 15) / 2 = 4. A hidden button still gets a position, but
			// it does not move the ones to its left, so the next visible button takes its slot.
			int x = this.ClientRectangle.Right - DEFAULT_SIDE_PAD;
			int y = (this.ClientSize.Height - 15) / 2;

			if (x > 0) {
				SuspendLayout();

				ExitButton.Left = x - 16;
				ExitButton.Top = y;
				if (ExitButton.Visible) {
					x -= 18;
				}
				PinButton.Left = x - 16;
				PinButton.Top = y;
				if (PinButton.Visible) {
					x -= 17;
				}
				ContextButton.Left = x - 16;
				ContextButton.Top = y;

				ResumeLayout();
			}
		}

		#endregion

		#region 이벤트 생성기(속성)

		/// <summary>
		/// 텍스트 정렬방식이 변경되었을시 호출됩니다.
		/// </summary>
		/// <param name="e">System.EventArgs에 이벤트 데이터가 들어 있습니다.</param>
		protected virtual void OnTextAlignChanged(EventArgs e)
		{
			// Repaints before raising, so handlers see the updated look. The other property
			// raisers follow the same order.
			OnPaintCanvas();
			if (TextAlignChanged != null) {
				TextAlignChanged(this, e);
			}
		}

		/// <summary>
		/// 접두사가 변경되었을시 호출됩니다.
		/// </summary>
		/// <param name="e">System.EventArgs에 이벤트 데이터가 들어 있습니다.</param>
		protected virtual void OnPrefixTextChanged(EventArgs e)
		{
			OnPaintCanvas();
			if (PrefixTextChanged != null) {
				PrefixTextChanged(this, e);
			}
		}

		/// <summary>
		/// 접미사가 변경되었을시 호출됩니다.
		/// </summary>
		/// <param name="e">System.EventArgs에 이벤트 데이터가 들어 있습니다.</param>
		protected virtual void OnPostfixTextChanged(EventArgs e)
		{
			OnPaintCanvas();
			if (PostfixTextChanged != null) {
				PostfixTextChanged(this, e);
			}
		}

		/// <summary>
		/// 접두사 구분자가 변경되었을시 호출됩니다.
		/// </summary>
		/// <param name="e">System.EventArgs에 이벤트 데이터가 들어 있습니다.</param>
		protected virtual void OnPrefixSeparatorChanged(EventArgs e)
		{
			OnPaintCanvas();
			if (PrefixSeparatorChanged != null) {
				PrefixSeparatorChanged(this, e);
			}
		}

		/// <summary>
		/// 접미사 구분자가 변경되었을시 호출됩니다.
		/// </summary>
		/// <param name="e">System.EventArgs에 이벤트 데이터가 들어 있습니다.</param>
		protected virtual void OnPostfixSeparatorChanged(EventArgs e)
		{
			OnPaintCanvas();
			if (PostfixSeparatorChanged != null) {
				PostfixSeparatorChanged(this, e);
			}
		}

		/// <summary>
		/// 활성상태 고정사용유무가 변경되었을시 호출됩니다.
		/// </summary>
		/// <param name="e">System.EventArgs에 이벤트 데이터가 들어 있습니다.</param>
		protected virtual void OnActiveFixedChanged(EventArgs e)
		{
			OnPaintCanvas();
			if (ActiveFixedChanged != null) {
				ActiveFixedChanged(this, e);
			}
		}

		/// <summary>
		/// 활성상태가 변경되었을시 호출됩니다.
		/// </summary>
		/// <param name="e">System.EventArgs에 이벤트 데이터가 들어 있습니다.</param>
		protected virtual void OnActiveChanged(EventArgs e)
		{
			OnPaintCanvas();
			if (ActiveChanged != null) {
				ActiveChanged(this, e);
			}
		}

		#endregion

		#region 이벤트 생성기(버튼)

		/// <summary>
		/// 컨텍스트 박스가 클릭되었을시 호출됩니다.
		/// </summary>
		/// <param name="sender">이벤트가 발생한 개체</param>
		/// <param name="e">이벤트 데이터</param>
		private void OnContextClicked(object sender, EventArgs e)
		{
			// Re-raised with the title bar as sender, not the button that was clicked.
			if (ContextClicked != null) {
				ContextClicked (this, e);
			}
		}

		/// <summary>
		/// 핀 박스가 클릭되었을시 호출됩니다.
		/// </summary>
		/// <param name="sender">이벤트가 발생한 개체</param>
		/// <param name="e">이벤트 데이터</param>
		private void OnPinClicked(object sender, EventArgs e)
		{
			if (PinClicked != null) {
				PinClicked (this, e);
			}
		}

		/// <summary>
		/// 핀 박스 체크상태가 변경되었을시 호출됩니다.
		/// </summary>
		/// <param name="sender">이벤트가 발생한 개체</param>
		/// <param name="e">이벤트 데이터</param>
		private void OnPinCheckedChanged(object sender, EventArgs e)
		{
			if (PinCheckChanged != null) {
				PinCheckChanged(this, e);
			}
		}

		/// <summary>
		/// 종료 박스가 클릭되었을시 호출됩니다.
		/// </summary>
		/// <param name="sender">이벤트가 발생한 개체</param>
		/// <param name="e">이벤트 데이터</param>
		private void OnExitClicked(object sender, EventArgs e)
		{
			if (ExitClicked != null) {
				ExitClicked (this, e);
			}
		}

		#endregion

		#region 이벤트 처리기(IMenuButtonContainer)

		/// <summary>
		/// 메뉴버튼의 그리기를 수행할시 발생되는 이벤트
		/// </summary>
		public event MenuButtonPaintEventHandler MenuButtonPaint;

		/// <summary>
		/// 메뉴버튼의 그리기를 수행할시 발생되는 이벤트
		/// </summary>
		public void OnMenuButtonPaint(MenuButtonPaintEventArgs e)
		{
			// Public as part of IMenuButtonContainer, so buttons can raise it on their container.
			if (MenuButtonPaint != null) {
				MenuButtonPaint(this, e);
			}
		}

		/// <summary>
		/// 메뉴버튼의 배경그리기를 수행할시 발생되는 이벤트
		/// </summary>
		public event MenuButtonPaintBackgroundEventHandler MenuButtonPaintBackground;

		/// <summary>
		/// 메뉴버튼의 배경그리기를 수행할시 발생되는 이벤트
		/// </summary>
		public void OnMenuButtonPaintBackground(MenuButtonPaintBackgroundEventArgs e)
		{
			if (MenuButtonPaintBackground != null) {
				MenuButtonPaintBackground(this, e);
			}
		}

		#endregion


	}
}
