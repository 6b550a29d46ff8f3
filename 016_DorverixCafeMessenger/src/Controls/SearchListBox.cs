/*
 * A composite list control: a search row (text box, spacer and button) docked on top, a spacer, a
 * result list filling the middle and a count label docked at the bottom. Most public properties
 * pass straight through to these child controls. SizeMode and the control's Font both feed
 * ResetControlLayout, which rebuilds the child fonts, the button and row heights and the search
 * icon. The constructor, a SizeMode change and a font change each call ResetControlLayout. A
 * SizeMode change raises SizeModeChanged only after the layout has been rebuilt.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Dorverix.Windows.Forms;
using Dorverix.Windows.Forms.Skin;
using Gallatia.Windows.Forms;

using Dorverix.CafeMessenger.Data.Enums;

namespace Dorverix.CafeMessenger.Controls
{
    /// <summary>
    /// 검색 텍스트 상자와 검색 버튼, 그리고 결과값을 리스팅할 수 있는 목록 컨트롤이 결합된 ListBox 형태의 사용자 컨트롤이다.  
    /// </summary>
    [ToolboxBitmap(typeof(ListBox))]
    internal sealed class SearchListBox : UserControl, ISilverMode
    {
        #region Private Canvas

        /// <summary>
        /// A composite format string whose {0} receives the count when CountFormat is assigned.
        /// </summary>
        private string _countFormat = "Count: {0}";
        /// <summary>
        /// Starts at Normal, matching the DefaultValue on SizeMode, so the constructor's first
        /// layout uses normal sizing.
        /// </summary>
        private SizeMode _sizeMode = SizeMode.Normal;

        #endregion

        #region Designer Fields

        private IContainer components;
        private SearchTextToolBar textbox;
        private SmartListBox lstResult;
        private Label lblSpacer2;
        private SkinButton btnSearch;
        private Panel pnlSearch;
        private Label lblSpacer1;
        private Label lblCount;

        #endregion

        /// <summary>
        /// 새 SearchListBox 인스턴스를 초기화합니다.
        /// </summary>
        public SearchListBox()
        {
            InitializeComponent();

            // This must follow InitializeComponent, because ResetControlLayout dereferences the
            // child controls that InitializeComponent creates.
            ResetControlLayout();
        }

        /// <summary>
        /// SizeMode 속성이 변경되었을 때 발생하는 이벤트입니다.
        /// </summary>
        public event EventHandler SizeModeChanged; 

        #region Interface

        /// <summary>
        /// 현재 크기 모드를 가져오거나 설정합니다.
        /// </summary>
        [DefaultValue(typeof(SizeMode), "Normal")]
        [Description("현재 크기 모드를 가져오거나 설정합니다.")]
        public SizeMode SizeMode
        {
            get { return _sizeMode; }
            set
            {
                // Assigning the current value does nothing, so there is no relayout and no
                // SizeModeChanged.
                if (_sizeMode != value)
                {
                    _sizeMode = value;
                    OnSizeModeChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// True only for Silver, which selects the Normal icon size and the Silver button
        /// dimensions in ResetControlLayout.
        /// </summary>
        internal Boolean IsSilver
        {
            get { return (this.SizeMode == SizeMode.Silver); }
        }

        /// <summary>
        /// Count의 Format을 가져오거나 설정합니다.
        /// </summary>
        [DefaultValue("Count: {0}")]
        [Description("Count의 Format을 가져오거나 설정합니다.")]
        public string CountFormat
        {
            get { return _countFormat; }
            set
            {
                // The label is rewritten at once with a zero count, so "Items: {0}" shows "Items:
                // 0". string.Format throws on a null format or one with a placeholder such as {1}.
                _countFormat = value;

                int count = 0;

                lblCount.Text = string.Format(_countFormat, count);
            }
        }

        /// <summary>
        /// 검색 영역을 화면에 표시할지 여부를 가져오거나 설정합니다.
        /// </summary>
        [Description("검색 영역을 화면에 표시할지 여부를 가져오거나 설정합니다.")]
        [DefaultValue(true)]
        public bool SearchBoxVisible
        {
            get { return pnlSearch.Visible; }
            set
            {
                // The spacer under the search row is hidden with it, so the list moves up without
                // leaving a 5-pixel gap.
                pnlSearch.Visible = value;
                lblSpacer2.Visible = value;
            }
        }

        /// <summary>
        /// 검색 유형을 가져오거나 설정합니다.
        /// </summary>
        [Description("검색 유형을 가져오거나 설정합니다.")]
        [DefaultValue("all")]
        public UserSearchType SearchType
        {
            get { return textbox.SearchType; }
            set { textbox.SearchType = value; }
        }

        /// <summary>
        /// 검색 문자열을 가져오거나 설정합니다.
        /// </summary>
        [Description("검색 문자열을 가져오거나 설정합니다.")]
        [DefaultValue("")]
        public string SearchText
        {
            get { return textbox.Text; }
            set { textbox.Text = value; }
        }

        /// <summary>
        /// 검색 버튼의 활성 여부를 가져오거나 설정합니다.
        /// </summary>
        [DefaultValue(true)]
        [Description("검색 버튼의 활성 여부를 가져오거나 설정합니다.")]
        public bool SearchButtonEnable
        {
            get { return btnSearch.Enabled; }
            set { btnSearch.Enabled = value; }
        }

        /// <summary>
        /// 검색 버튼을 화면에 표시할지 여부를 가져오거나 설정합니다.
        /// </summary>
        [DefaultValue(true)]
        [Description("검색 버튼을 화면에 표시할지 여부를 가져오거나 설정합니다.")]
        public bool SearchButtonVisible
        {
            get { return btnSearch.Visible; }
            set
            {
                btnSearch.Visible = value;
                // The 5-pixel spacer beside the button goes with it, so the text box fills the row
                // to its right edge.
                lblSpacer1.Visible = value;
            }
        }
        /// <summary>
        /// 목록의 항목 수를 표시할지 여부를 가져오거나 설정합니다.
        /// </summary>
        [Description("목록의 항목 수를 표시할지 여부를 가져오거나 설정합니다.")]
        [DefaultValue(true)]
        public bool CountVisible
        {
            get { return lblCount.Visible;}
            set{ lblCount.Visible = value;}
        }

        #endregion

        #region Private Methods

        private void OnSizeModeChanged(EventArgs e)
        {
            // Layout is rebuilt before the event fires, so handlers see the new sizes.
            ResetControlLayout();

            if (SizeModeChanged != null)
                SizeModeChanged(this, e);
        }

        #endregion

        #region Overrides

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            // Re-running the layout applies the new font family and style to the list and count
            // label at the current size-mode pixel size.
            ResetControlLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion

        #region Layout

        private void ResetControlLayout()
        {
            // Layout is suspended so that the font, height and size changes below cause a single
            // layout pass at ResumeLayout.
            this.SuspendLayout();

            float fontSize;
            // In the designer the font size always comes from Normal, whatever SizeMode is set to.
            if (this.DesignMode)
                fontSize = UIUtils.GetFontSize(SizeMode.Normal);
            else
                fontSize = UIUtils.GetFontSize(this.SizeMode);

            // The list takes this control's style, but the count label keeps its own. Sizes are
            // given in pixels, not points.
            lstResult.Font = new Font(this.Font.Name, fontSize, this.Font.Style, GraphicsUnit.Pixel);

            lblCount.Font = new Font(this.Font.Name, fontSize, lblCount.Font.Style, GraphicsUnit.Pixel);

            IconSize iconSize = IconSize.Large;

            if (IsSilver)
                iconSize = IconSize.Normal;

            int width = UIUtils.GetFlatButtonWidth(IsSilver);
            int height = UIUtils.GetFlatButtonHeight(IsSilver);

            // The search row, button and count label all share the button height, so both rows
            // follow the size mode.
            pnlSearch.Height = height;

            btnSearch.Size = new Size(width, height);
            btnSearch.Image = ResManager.GetIconImage("search", iconSize);

            lblCount.Height = height;

            this.ResumeLayout();
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// WinForms docks children from the last one added to the first. lblCount docks to the
        /// bottom first, then pnlSearch at the top, then lblSpacer2 below it at y 21, and lstResult
        /// fills the rest from y 26. Inside the panel, btnSearch docks right at x 179, then
        /// lblSpacer1 at x 174, and textbox fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.lstResult = new SmartListBox();
            this.lblSpacer2 = new Label();
            this.btnSearch = new SkinButton();
            this.pnlSearch = new Panel();
            this.textbox = new SearchTextToolBar();
            this.lblSpacer1 = new Label();
            this.lblCount = new Label();
            this.pnlSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstResult
            // 
            this.lstResult.BackColor = Color.White;
            this.lstResult.ColumnEndColor = Color.FromArgb(125, 165, 224);
            this.lstResult.ColumnStartColor = Color.FromArgb(203, 225, 252);
            this.lstResult.ColumnWidth = 60;
            this.lstResult.Dock = DockStyle.Fill;
            this.lstResult.FullRowSelect = true;
            this.lstResult.GridLinesColor = Color.FromArgb(203, 225, 252);
            this.lstResult.ItemPadding = new Padding(0);
            this.lstResult.Location = new Point(0, 26);
            this.lstResult.Name = "lstResult";
            this.lstResult.Size = new Size(200, 152);
            this.lstResult.TabIndex = 2;
            // 
            // lblSpacer2
            // 
            this.lblSpacer2.Dock = DockStyle.Top;
            this.lblSpacer2.Location = new Point(0, 21);
            this.lblSpacer2.Name = "lblSpacer2";
            this.lblSpacer2.Size = new Size(200, 5);
            this.lblSpacer2.TabIndex = 1;
            // 
            // btnSearch
            // 
            this.btnSearch.Border = new SkinBorder(new BorderLine("#FF474747", "#FFF4F7FC", 1));
            this.btnSearch.BorderRound = new SkinBorderRound(new BorderRound(0, 0.4f, 1f), new BorderRound(0, 0.4f, 1f));
            this.btnSearch.ButtonStyle = SkinButtonStyle.Flat;
            this.btnSearch.CustomBackgroundImage = null;
            this.btnSearch.DialogResult = DialogResult.None;
            this.btnSearch.Dock = DockStyle.Right;
            this.btnSearch.FaceImage = null;
            this.btnSearch.Image = null;
            this.btnSearch.Location = new Point(179, 0);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new Size(21, 21);
            this.btnSearch.TabIndex = 0;
            // 
            // pnlSearch
            // 
            this.pnlSearch.Controls.Add(this.textbox);
            this.pnlSearch.Controls.Add(this.lblSpacer1);
            this.pnlSearch.Controls.Add(this.btnSearch);
            this.pnlSearch.Dock = DockStyle.Top;
            this.pnlSearch.Location = new Point(0, 0);
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Size = new Size(200, 21);
            this.pnlSearch.TabIndex = 0;
            // 
            // textbox
            // 
            this.textbox.Dock = DockStyle.Fill;
            this.textbox.ImeMode = ImeMode.Hangul;
            this.textbox.Location = new Point(0, 0);
            this.textbox.Name = "textbox";
            this.textbox.Size = new Size(174, 21);
            this.textbox.TabIndex = 0;
            // 
            // lblSpacer1
            // 
            this.lblSpacer1.Dock = DockStyle.Right;
            this.lblSpacer1.Location = new Point(174, 0);
            this.lblSpacer1.Name = "lblSpacer1";
            this.lblSpacer1.Size = new Size(5, 21);
            this.lblSpacer1.TabIndex = 1;
            // 
            // lblCount
            // 
            this.lblCount.Dock = DockStyle.Bottom;
            this.lblCount.Location = new Point(0, 178);
            this.lblCount.Margin = new Padding(3, 0, 3, 3);
            this.lblCount.Name = "lblCount";
            this.lblCount.Padding = new Padding(3, 3, 0, 0);
            this.lblCount.Size = new Size(200, 22);
            this.lblCount.TabIndex = 0;
            this.lblCount.Text = "Count: 0";
            // 
            // SearchListBox
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.lstResult);
            this.Controls.Add(this.lblSpacer2);
            this.Controls.Add(this.pnlSearch);
            this.Controls.Add(this.lblCount);
            this.Name = "SearchListBox";
            this.Size = new Size(200, 200);
            this.pnlSearch.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
