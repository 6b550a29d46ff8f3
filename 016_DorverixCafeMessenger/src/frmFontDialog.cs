/*
 * A font-picking dialog: the caller hands in a font and colour with SetFont, which stores them as
 * the result and mirrors them into the effect control, font editor, size list and colour button.
 * Each edit updates the working FontInfo and rebuilds the preview label's font. OK builds a new
 * Font from the working values plus the effect control's style and stores it, with the button
 * colour, as the result. GetFont returns that stored result, so it only reflects choices after OK.
 * The constructor lays the controls out on a four-column, three-row Grid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger
{
    internal partial class frmFontDialog : UxForm
    {
        /// <summary>
        /// Result font and colour: set by SetFont, replaced by OK, read by GetFont and by the reset
        /// button. Cancel leaves them untouched.
        /// </summary>
        private Font _memFont;
        private Color _memColor;

        /// <summary>
        /// Working copy edited by the handlers. It is a struct field, not a property, so the member
        /// assignments below change it in place.
        /// </summary>
        private FontInfo _fontInfo;

        public frmFontDialog()
        {
            InitializeComponent();
            
            // Hooks are attached only after InitializeComponent, so the designer's initial values
            // raise no preview rebuilds.
            SuspendLayout();
            
            this.Icon = ResManager.GetIcon("font");
            
            // Localize
            this.btnOK.Text = Localizer.Active.GetString(StringID.Frm_Button_Ok);
            this.btnCancel.Text = Localizer.Active.GetString(StringID.Frm_Button_Cancel);

            btnColor.Click += new EventHandler(ShowColorDialogBox);
            btnOK.Click += new EventHandler(OnDialogOk);
            btnCancel.Click += new EventHandler(OnDialogCancel);
            btnInit.Click += new EventHandler(FontInit);
            fontEdit.SelectedIndexChanged += new EventHandler(FontNameChanged);
            cboSize.SelectedIndexChanged += new EventHandler(FontSizeChanged);

            fontEffect.FontStyleChanged += new EventHandler(FontStyleChanged);

            ResumeLayout(false);

            // Must run after InitializeComponent, since it reads the designer-sized widths and
            // heights of the controls.
            ResetControlLayout();
        }

        /// <summary>
        /// 루트폼에 표시할 폰트 정보를 설저
        /// </summary>
        /// <param name="font">폰트</param>
        /// <param name="color">글꼴색</param>
        public void SetFont(Font font, Color color)
        {
            this._memFont = font;
            this._memColor = color;
            // SetFont must be called before the dialog is shown: the reset button and GetFont both
            // depend on the stored font, and a null font throws when its Name is read.
            InternalSetFont(font, color);
        }

        /// <summary>
        /// 폰트다이얼로그에서 선택한 폰트 정보를 얻어옴
        /// </summary>
        /// <param name="color">글꼴색</param>
        public Font GetFont(ref Color color)
        {
            color = _memColor;
            return _memFont;
        }
        
        /// <summary>
        /// 서브폼(고속 폰트 설정)에 폰트 정보를 설정한다.
        /// </summary>
        /// <param name="font">폰트</param>
        /// <param name="color">글꼴색</param>
        private void InternalSetFont(Font font, Color color)
        {
            _fontInfo.name = font.Name;
            // The cast truncates fractional sizes, so a 10.5pt font is edited as 10.
            _fontInfo.size = (int)font.Size;
            _fontInfo.color = color;

            fontEffect.CheckFontSupportEffect(font.Name);
            fontEffect.BoldChecked = font.Bold;
            fontEffect.ItalicChecked = font.Italic;
            fontEffect.UnderlineChecked = font.Underline;
            fontEffect.StrikeoutChecked = font.Strikeout;

            this.fontEdit.Text = font.Name;
            this.btnColor.Appearance.BackColor = color;
            // Setting Text to a matching size item selects it, which can raise FontSizeChanged and
            // rebuild the preview.
            this.cboSize.Text = ((int)font.Size).ToString();
        }

        /// <summary>
        /// 컬러 설정 다이얼로그 표시
        /// </summary>
        private void ShowColorDialogBox(object sender, EventArgs e)
        {
            using (frmColorDialogBox colorDialogBox = new frmColorDialogBox())
            {
                colorDialogBox.SetColor(_fontInfo.color);

                if (colorDialogBox.ShowDialog(this) == DialogResult.OK)
                {
                    // The colour is only taken when the colour dialog returns OK; otherwise the
                    // working colour stays as it was.
                    _fontInfo.color = colorDialogBox.GetColor();
                    this.btnColor.Appearance.BackColor = _fontInfo.color;
                    FontPreview();
                }
            }
        }

        /// <summary>
        /// 글꼴 변경 핸들러
        /// </summary>
        private void FontNameChanged(object sender, EventArgs e)
        {
            _fontInfo.name = this.fontEdit.Text;
            // The effect control is told which font is now chosen, so it can update which effects
            // it offers for it.
            fontEffect.CheckFontSupportEffect((string)this.fontEdit.SelectedItem);
            FontPreview();
        }

        /// <summary>
        /// 효과 변경 핸들러
        /// </summary>
        private void FontStyleChanged(object sender, EventArgs e)
        {
            FontPreview();
        }

        /// <summary>
        /// 크기 변경 핸들러
        /// </summary>
        private void FontSizeChanged(object sender, EventArgs e)
        {
            // Safe to parse only because the drop-down list holds numeric strings alone.
            _fontInfo.size = int.Parse(this.cboSize.Text);
            FontPreview();
        }

        /// <summary>
        /// 초기화버튼 핸들러
        /// </summary>
        private void FontInit(object sender, EventArgs e)
        {
            // Restores the values from the last SetFont or OK, not from the designer defaults.
            InternalSetFont(_memFont, _memColor);
        }

        /// <summary>
        /// 확인버튼 핸들러
        /// </summary>
        private void OnDialogOk(object sender, EventArgs e)
        {
            try
            {
                // If the font cannot be created, the error is logged and _memFont keeps its
                // previous value; the colour is still taken and the dialog still closes with OK.
                _memFont = new Font(_fontInfo.name, _fontInfo.size, fontEffect.FontStyle, GraphicsUnit.Point);
            }
            catch (Exception ex)
            {
                
                LogUtil.DLog.ERROR(String.Format("frmFontDialog.OnDialogOk Exception: {0}", ex));
            }
            _memColor = this.btnColor.Appearance.BackColor;
            // Setting DialogResult closes a modal dialog and hands OK back to ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 취소버튼 핸들러
        /// </summary>
        private void OnDialogCancel(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 체크박스, 폰트지정, 폰트색 등의 설정을 수집하여 폰트프리뷰에 보여줌
        /// </summary>
        private void FontPreview()
        {
            try
            {
                var style = fontEffect.FontStyle;

                // A new Font is made on every change, from the working name, size and colour plus
                // the style currently reported by the effect control.
                Font font = new Font(_fontInfo.name, _fontInfo.size, style, GraphicsUnit.Point);

                lblPreview.Font = font;
                lblPreview.ForeColor = _fontInfo.color;
            }
            catch (Exception ex)
            {
                
                // A failed font creation leaves the preview showing its last good font.
                LogUtil.DLog.ERROR(String.Format("frmFontDialog.FontPreview Exception: {0}", ex));
            }
        }

        /// <summary>
        /// 컨트롤 크기에 따른 화면 배치
        /// </summary>
        private void ResetControlLayout()
        {
            int btnHeight = UIUtils.GetFlatButtonHeight();

            // The font editor is given the effect control's width so that column two has one width
            // for both rows.
            this.fontEdit.Width = fontEffect.Width;

            this.btnColor.Height = btnHeight;
            this.btnInit.Height = btnHeight;
            this.btnOK.Height = btnHeight;
            this.btnCancel.Height = btnHeight;

            // Left edge 10, top 15, 10 pixels between columns and 15 between rows.
            Grid line = new Grid(10, 15, 10, 15);

            line.Col1 = Math.Max(lblEffect.Width, lblFont.Width);
            line.Col2 = fontEffect.Width;
            line.Col3 = Math.Max(lblColor.Width, lblSize.Width);
            line.Col4 = btnColor.Width;

            line.Row1 = fontEffect.Height;
            line.Row2 = Math.Max(fontEdit.Height, cboSize.Height);
            line.Row3 = lblPreview.Height;

            #region 화면 배치
            // Labels are centred vertically in their row: with a row of 22 and a label of 14, the
            // label sits 4 pixels below the row top.
            this.lblEffect.Location = new Point(line.Left1, line.Top1 + (line.Row1 - lblEffect.Height) / 2);
            this.fontEffect.Location = new Point(line.Left2, line.Top1);
            this.lblColor.Location = new Point(line.Left3, line.Top1 + (line.Row1 - lblEffect.Height) / 2);
            this.btnColor.Location = new Point(line.Left4, line.Top1);

            this.lblFont.Location = new Point(line.Left1, line.Top2 + (line.Row2 - lblFont.Height) / 2);
            this.fontEdit.Location = new Point(line.Left2, line.Top2);
            this.lblSize.Location = new Point(line.Left3, line.Top2 + (line.Row2 - lblSize.Height) / 2);
            this.cboSize.Location = new Point(line.Left4, line.Top2);

            this.lblPreview.Location = new Point(line.Left1, line.Top3);
            // The preview spans all four columns, from Left1 to Right.
            this.lblPreview.Width = line.Horizontal;
            
            int btnTop = line.Bottom + 15;
            // Cancel is right-aligned to the grid, OK sits 10 pixels to its left, and reset is
            // aligned to the left edge.
            this.btnCancel.Location = new Point(line.Right - btnCancel.Width, btnTop);
            this.btnOK.Location = new Point(btnCancel.Left - (btnOK.Width + 10), btnTop);
            this.btnInit.Location = new Point(line.Left1, btnTop);
            #endregion

            // Applies the layout changes made above.
            this.ResumeLayout();
        }

        private struct FontInfo
        {
            public string name;
            public Color color;
            public int size;
        }

        /// <summary>
        /// Derives column lefts and row tops from each column's width and each row's height plus
        /// the fixed margins. With widths 35, 118, 35 and 58, the lefts are 10, 55, 183 and 228,
        /// Right is 286 and Horizontal is 276. With heights 22, 22 and 60, the tops are 15, 52 and
        /// 89, and Bottom is 149.
        /// </summary>
        private class Grid
        {
            public readonly int _left;
            public readonly int _top;
            public readonly int _colMargin;
            public readonly int _rowMargin;

            public int Col1 { get; set; }
            public int Col2 { get; set; }
            public int Col3 { get; set; }
            public int Col4 { get; set; }

            public int Row1 { get; set; }
            public int Row2 { get; set; }
            public int Row3 { get; set; }

            /// <summary>
            /// Every edge is computed from the current sizes on each read, so all sizes must be set
            /// before any edge is used.
            /// </summary>
            public int Left1 { get { return _left; } }
            public int Left2 { get { return _left + Col1 + _colMargin; } }
            public int Left3 { get { return this.Left2 + Col2 + _colMargin; } }
            public int Left4 { get { return this.Left3 + Col3 + _colMargin; } }
            public int Right { get { return this.Left4 + Col4; } }
            public int Horizontal { get { return this.Right - _left; } }

            public int Top1 { get { return _top; } }
            public int Top2 { get { return this.Top1 + Row1 + _rowMargin; } }
            public int Top3 { get { return this.Top2 + Row2 + _rowMargin; } }
            public int Bottom { get { return this.Top3 + Row3; } }
            public int Vertical { get { return this.Bottom - _top; } }
            
            public Grid(int x, int y, int colMargin, int rowMargin)
            {
                _left = x;
                _top = y;
                _colMargin = colMargin;
                _rowMargin = rowMargin;
            }
        }
    }
}
