/*
 * A fixed-size strip of four DevExpress check buttons for bold, italic, underline and strikeout
 * that combines their checked states into one FontStyle. Each button's CheckedChanged runs
 * InternalFontStyleChanged, which rebuilds the flags and assigns FontStyle; the private setter
 * raises FontStyleChanged only when the combined value differs. ResetControlLayout sizes and
 * places the buttons for UIUtils' current size mode, then pins the minimum, maximum and actual
 * size to the result through base. The public overrides of those sizes and AutoSize drop outside
 * assignments. CheckFontSupportEffect passes a font name to FontTest.TestAndSetting and uses the
 * results to enable, disable or uncheck bold and italic.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 글꼴 효과컨트롤
    /// </summary>
    internal class FontEffectControl : UserControl
    {
        /// <summary>
        /// 글꼴 효과값이 변경되었을 때 발생하는 이벤트
        /// </summary>
        public event EventHandler FontStyleChanged;

        /// <summary>
        /// 굵게 버튼의 활성화 여부를 가져오거나 설정합니다.
        /// </summary>
        [Description("굵게 버튼의 활성화 여부를 가져오거나 설정합니다."), DefaultValue(true)]
        public bool BoldEnabled
        {
            get
            {
                return btnBold.Enabled;
            }
            set
            {
                btnBold.Enabled = value;
            }
        }

        /// <summary>
        /// 기울림꼴 버튼의 활성화 여부를 가져오거나 설정합니다.
        /// </summary>
        [Description("기울림꼴 버튼의 활성화 여부를 가져오거나 설정합니다."), DefaultValue(true)]
        public bool ItalicEnabled
        {
            get
            {
                return btnItalic.Enabled;
            }
            set
            {
                btnItalic.Enabled = value;
            }
        }

        /// <summary>
        /// 밑줄 버튼의 활성화 여부를 가져오거나 설정합니다.
        /// </summary>
        [Description("밑줄 버튼의 활성화 여부를 가져오거나 설정합니다."), DefaultValue(true)]
        public bool UnderlineEnabled
        {
            get
            {
                return btnUnderline.Enabled;
            }
            set
            {
                btnUnderline.Enabled = value;
            }
        }

        /// <summary>
        /// 취소선 버튼의 활성화 여부를 가져오거나 설정합니다.
        /// </summary>
        [Description("취소선 버튼의 활성화 여부를 가져오거나 설정합니다."), DefaultValue(true)]
        public bool StrikeoutEnabled
        {
            get
            {
                return btnStrikeout.Enabled;
            }
            set
            {
                btnStrikeout.Enabled = value;
            }
        }

        /// <summary>
        /// 굵게 버튼의 Checked 값을 가져오거나 설정합니다.
        /// </summary>
        [Description("굵게 버튼의 Checked 값을 가져오거나 설정합니다."), DefaultValue(false)]
        public bool BoldChecked
        {
            get
            {
                return btnBold.Checked;
            }
            set
            {
                // The assignment is dropped while the button is disabled, so a disabled effect
                // keeps its old checked state. CheckFontSupportEffect writes btnBold.Checked
                // directly and is not limited by this check.
                if(BoldEnabled)
                    btnBold.Checked = value;
            }
        }

        /// <summary>
        /// 기울림꼴 버튼의 Checked 값을 가져오거나 설정합니다.
        /// </summary>
        [Description("기울림꼴 버튼의 Checked 값을 가져오거나 설정합니다."), DefaultValue(false)]
        public bool ItalicChecked
        {
            get
            {
                return btnItalic.Checked;
            }
            set
            {
                if( ItalicEnabled )
                    btnItalic.Checked = value;
            }
        }

        /// <summary>
        /// 밑줄 버튼의 Checked 값을 가져오거나 설정합니다.
        /// </summary>
        [Description("밑줄 버튼의 Checked 값을 가져오거나 설정합니다."), DefaultValue(false)]
        public bool UnderlineChecked
        {
            get
            {
                return btnUnderline.Checked;
            }
            set
            {
                if( UnderlineEnabled)
                    btnUnderline.Checked = value;
            }
        }

        /// <summary>
        /// 취소선 버튼의 Checked 값을 가져오거나 설정합니다.
        /// </summary>
        [Description("취소선 버튼의 Checked 값을 가져오거나 설정합니다."), DefaultValue(false)]
        public bool StrikeoutChecked
        {
            get
            {
                return btnStrikeout.Checked;
            }
            set
            {
                // Like the other Checked setters, this does nothing while the button is disabled.
                if(StrikeoutEnabled)
                    btnStrikeout.Checked = value;
            }
        }

        /// <summary>
        /// 글꼴 효과값을 가져옵니다.
        /// </summary>
        public FontStyle FontStyle
        {
            get
            {
                return _fontStyle;
            }

            private set
            {
                // Starts at Regular, the zero value. The comparison keeps FontStyleChanged from
                // firing when the rebuilt flags equal the stored ones.
                if (_fontStyle != value)
                {
                    _fontStyle = value;
                    OnFontStyleChanged();
                }
            }
        }

        public override bool AutoSize
        {
            get
            {
                // Always false, and assignments are discarded.
                return false;
            }
            set
            {
            }
        }

        public override Size MaximumSize
        {
            get
            {
                return base.MaximumSize;
            }
            // MaximumSize, MinimumSize and this hidden Size drop assignments made through this
            // type. Only ResetControlLayout sets the real values, through base.
            set
            {
            }
        }
        public override Size MinimumSize
        {
            get
            {
                return base.MinimumSize;
            }
            set
            {
            }
        }

        public new Size Size
        {
            get
            {
                return base.Size;
            }
            // Because Size is hidden with new, a caller holding a plain Control reference still
            // reaches base.Size, within the pinned minimum and maximum.
            set
            {
            }
        }

        /// <summary>
        /// 글꼴 효과컨트롤의 인스턴스를 생성합니다.
        /// </summary>
        public FontEffectControl()
        {
            InitializeComponent();

            // Handlers are attached after InitializeComponent has created the buttons, and before
            // ResetControlLayout reads their fonts and margins.
            btnBold.CheckedChanged += InternalFontStyleChanged;
            btnItalic.CheckedChanged += InternalFontStyleChanged;
            btnUnderline.CheckedChanged += InternalFontStyleChanged;
            btnStrikeout.CheckedChanged += InternalFontStyleChanged;

            // _sizeMode starts at the enum's default value. If UIUtils.SizeMode already equals it,
            // this first call returns early and the designer positions and sizes remain.
            ResetControlLayout();
        }

        /// <summary>
        /// 글꼴 효과를 체크하고 설정합니다.
        /// </summary>
        public void CheckFontSupportEffect(string fontName)
        {
            bool bold = false;
            bool bold_checked = BoldChecked;
            bool italic = false;
            bool italic_checked = ItalicChecked;

            // bold and italic start false and stay false unless TestAndSetting changes them. The
            // checked flags go in carrying the current button state.
            Dorverix.Drawing.FontTest.TestAndSetting( fontName, ref bold, ref bold_checked, ref italic, ref italic_checked);

            // ANDing with the current state can clear a check but never add one: checked plus a
            // true result stays checked, and a false result clears it. A change here raises
            // CheckedChanged, which updates FontStyle. Underline and strikeout are left alone.
            btnBold.Checked = bold_checked && BoldChecked;
            btnBold.Enabled = bold;
            btnItalic.Checked = italic_checked && ItalicChecked;
            btnItalic.Enabled = italic;
        }


        /// <summary>
        /// The size mode of the last completed layout, compared against UIUtils.SizeMode so a
        /// repeat call with the same mode does nothing.
        /// </summary>
        private SizeMode _sizeMode;
        /// <summary>
        /// 현재의 글꼴 효과값을 가져옵니다.
        /// </summary>
        private FontStyle _fontStyle;        
        /// <summary>
        /// FontStyleChanged 이벤트를 호출합니다.
        /// </summary>
        private void OnFontStyleChanged()
        {
            if (FontStyleChanged != null)
                FontStyleChanged(this, EventArgs.Empty);
        }

        private void InternalFontStyleChanged(object sender, EventArgs e)
        {
            // Regular is zero, so OR-ing builds the combination; for example bold plus underline
            // gives Bold|Underline, value 5.
            FontStyle fs = BoldChecked? FontStyle.Bold : FontStyle.Regular;
            if (ItalicChecked)
                fs |= FontStyle.Italic;
            if (UnderlineChecked)
                fs |= FontStyle.Underline;
            if (StrikeoutChecked)
                fs |= FontStyle.Strikeout;

            // Goes through the private setter, which raises FontStyleChanged only on an actual
            // change.
            FontStyle = fs;
        }

        /// <summary>
        /// 글꼴 효과컨트롤의 레이아웃을 재배치합니다.
        /// </summary>
        internal void ResetControlLayout()
        {
            if (_sizeMode == UIUtils.SizeMode)
                return;

            SuspendLayout();

            float fontSize;

            // In the designer the Medium size is used whatever UIUtils.SizeMode holds.
            if (DesignMode)
            {
                fontSize = UIUtils.GetFontSize(SizeMode.Medium);
            }
            else
            {
                fontSize = UIUtils.GetFontSize(UIUtils.SizeMode);
            }

            Font stdFont = Font;

            // Only the font name is kept. The size comes from the size mode in pixels, and each
            // button below keeps the style of its own current Font.
            stdFont = new Font(stdFont.Name, fontSize, stdFont.Style, GraphicsUnit.Pixel);

            // All four buttons are square, with this height as both width and height.
            int flatButtonSize = UIUtils.GetFlatButtonHeight();

            btnBold.Left = 0;
            btnBold.Font = new Font(stdFont.Name, fontSize, btnBold.Font.Style, GraphicsUnit.Pixel);
            btnBold.Size = new Size(flatButtonSize, flatButtonSize);

            btnItalic.Font = new Font(stdFont.Name, fontSize, btnItalic.Font.Style, GraphicsUnit.Pixel);
            btnItalic.Size = new Size(flatButtonSize, flatButtonSize);
            // Buttons are chained left to right: each Left is the previous button's Right plus
            // GetHorzMargin for that pair, so these blocks must run in this order. With 22-pixel
            // buttons and a margin of 10, the lefts are 0, 32, 64 and 96.
            btnItalic.Left = btnBold.Right + UIUtils.GetHorzMargin(btnBold, btnItalic);

            btnUnderline.Font = new Font(stdFont.Name, fontSize, btnUnderline.Font.Style, GraphicsUnit.Pixel);
            btnUnderline.Size = new Size(flatButtonSize, flatButtonSize);
            btnUnderline.Left = btnItalic.Right + UIUtils.GetHorzMargin(btnItalic, btnUnderline);

            btnStrikeout.Font = new Font(stdFont.Name, fontSize, btnStrikeout.Font.Style, GraphicsUnit.Pixel);
            btnStrikeout.Size = new Size(flatButtonSize, flatButtonSize);
            btnStrikeout.Left = btnUnderline.Right + UIUtils.GetHorzMargin(btnUnderline, btnStrikeout);

            // Width is strikeout's right edge plus its right margin, which the designer sets to 0.
            // Height is a button plus bold's vertical margins. With 22-pixel buttons and margin 10
            // this gives 118 by 22.
            base.MaximumSize = new Size(btnStrikeout.Right + btnStrikeout.Margin.Right, btnBold.Height + btnBold.Margin.Vertical);
            base.MinimumSize = MaximumSize;
            // Setting the minimum and then Size to the maximum fixes the control's size. These go
            // through base because the public overrides discard assignments.
            base.Size = MinimumSize;

            ResumeLayout();            

            // Recorded only after the layout finishes, so the next call with the same mode returns
            // early.
            _sizeMode = UIUtils.SizeMode;
        }

        private System.ComponentModel.IContainer components;
        private CheckButton btnBold;
        private CheckButton btnItalic;
        private CheckButton btnUnderline;
        private CheckButton btnStrikeout;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer places the buttons 32 pixels apart starting at x 5; ResetControlLayout
        /// replaces these positions once it runs. AutoScaleMode None leaves sizing to
        /// ResetControlLayout's pixel-based fonts.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnBold = new CheckButton();
            this.btnItalic = new CheckButton();
            this.btnUnderline = new CheckButton();
            this.btnStrikeout = new CheckButton();
            this.SuspendLayout();

            this.btnBold.Appearance.Font = new Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btnBold.Appearance.Options.UseFont = true;
            this.btnBold.Location = new Point(5, 0);
            this.btnBold.Margin = new Padding(0, 0, 5, 0);
            this.btnBold.Name = "btnBold";
            this.btnBold.Size = new Size(22, 22);
            this.btnBold.TabIndex = 0;
            this.btnBold.TabStop = false;
            this.btnBold.Text = "가";

            this.btnItalic.Appearance.Font = new Font("Tahoma", 9F, System.Drawing.FontStyle.Italic);
            this.btnItalic.Appearance.Options.UseFont = true;
            this.btnItalic.Location = new Point(37, 0);
            this.btnItalic.Margin = new Padding(5, 0, 5, 0);
            this.btnItalic.Name = "btnItalic";
            this.btnItalic.Size = new Size(22, 22);
            this.btnItalic.TabIndex = 1;
            this.btnItalic.TabStop = false;
            this.btnItalic.Text = "가";

            this.btnUnderline.Appearance.Font = new Font("Tahoma", 9F, System.Drawing.FontStyle.Underline);
            this.btnUnderline.Appearance.Options.UseFont = true;
            this.btnUnderline.Location = new Point(69, 0);
            this.btnUnderline.Margin = new Padding(5, 0, 5, 0);
            this.btnUnderline.Name = "btnUnderline";
            this.btnUnderline.Size = new Size(22, 22);
            this.btnUnderline.TabIndex = 2;
            this.btnUnderline.TabStop = false;
            this.btnUnderline.Text = "가";

            this.btnStrikeout.Appearance.Font = new Font("Tahoma", 9F, System.Drawing.FontStyle.Strikeout);
            this.btnStrikeout.Appearance.Options.UseFont = true;
            this.btnStrikeout.Location = new Point(101, 0);
            this.btnStrikeout.Margin = new Padding(5, 0, 0, 0);
            this.btnStrikeout.Name = "btnStrikeout";
            this.btnStrikeout.Size = new Size(22, 22);
            this.btnStrikeout.TabIndex = 3;
            this.btnStrikeout.TabStop = false;
            this.btnStrikeout.Text = "가";

            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.btnBold);
            this.Controls.Add(this.btnItalic);
            this.Controls.Add(this.btnUnderline);
            this.Controls.Add(this.btnStrikeout);
            this.Name = "FontEffectControl";
            this.ResumeLayout(false);
        }
    }
}
