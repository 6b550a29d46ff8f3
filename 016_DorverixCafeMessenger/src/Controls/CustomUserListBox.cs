/*
 * A titled list panel with a title label and a 5-pixel spacer docked at the top, a count label
 * docked at the bottom, and a list filling the space between. Whenever the size mode or the font
 * changes, ResetControlLayout rebuilds one pixel font size from UIUtils for the list and both
 * labels and sets both labels to the flat button height. The constructor, OnFontChanged and the
 * SizeMode setter all route through that one method. SizeModeChanged is raised only after the
 * relayout has run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Controls;
using Dorverix.Windows.Forms;
using Dorverix.Windows.Forms.Skin;
using Gallatia.Windows.Forms;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger;

namespace Dorverix.CafeMessenger.Controls
{
	/// <summary>
	/// CustomUserListBox에 대한 요약 설명입니다.
	/// </summary>
	[ToolboxBitmap(typeof(System.Windows.Forms.ListBox))]
	sealed internal class CustomUserListBox : System.Windows.Forms.UserControl, ISilverMode
	{
		#region >>> Components & Controls <<<
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblSpacer1;
		private Gallatia.Windows.Forms.SmartListBox lstResult;
		private System.Windows.Forms.Label lblCount;
		#endregion

		/// <summary>
		/// Composite format with one slot, index 0, which CountFormat's setter fills.
		/// </summary>
		private string _countFormat = "Count: {0}";

		/// <summary>
		/// Title을 가져오거나 설정합니다.
		/// </summary>
		[Description("Title을 가져오거나 설정합니다.")]
		[DefaultValue("Title")]
		public string Title
		{
			get { return this.lblTitle.Text; }
			set { this.lblTitle.Text = value; }
		}

		/// <summary>
		/// Count의 Format을 가져오거나 설정합니다.
		/// </summary>
		[DefaultValue("Count: {0}")]
		[Description("Count의 Format을 가져오거나 설정합니다.")]
		public string CountFormat
		{
			get
			{
				return this._countFormat;
			}
			set
			{
				this._countFormat = value;
				// Setting the format redraws the count label right away with zero in the slot, so
				// "Items: {0}" shows "Items: 0". A format that uses an index above 0 makes
				// string.Format throw.
				int count = 0;

				this.lblCount.Text = string.Format(this._countFormat, count);
			}
		}

        /// <summary>
        /// 제목을 화면에 표시할지 여부를 가져오거나 설정합니다.
        /// </summary>
        [DefaultValue(true)]
        [Description("제목을 화면에 표시할지 여부를 가져오거나 설정합니다.")]
        public bool TitleVisible
        {
            get
            {
                return lblTitle.Visible;
            }
            set
            {
                // The spacer is hidden together with the title so that no 5-pixel gap is left
                // above the list.
                this.lblTitle.Visible = value;
                this.lblSpacer1.Visible = value;
            }
        }

        /// <summary>
        /// 목록의 항목 수를 표시할지 여부를 가져오거나 설정합니다.
        /// </summary>
        [DefaultValue(true)]
        [Description("목록의 항목 수를 표시할지 여부를 가져오거나 설정합니다.")]
        public bool CountVisible
        {
            get
            {
                return lblCount.Visible;
            }
            set
            {
                this.lblCount.Visible = value;
            }
        }

		public CustomUserListBox()
		{
			// 이 호출은 Windows.Forms 폼 디자이너에 필요합니다.
			InitializeComponent();

			this.ResetControlLayout();
		}

		private SizeMode _sizeMode = SizeMode.Normal;
		/// <summary>
		/// 크기 모드가 변경되면 발생합니다.
		/// </summary>
		public event EventHandler SizeModeChanged;


		/// <summary>
		/// 현재 크기 모드를 가져오거나 설정합니다.
		/// </summary>
		[Description("현재 크기 모드를 가져오거나 설정합니다.")]
		[DefaultValue(typeof(SizeMode), "Normal")]
		public SizeMode SizeMode
		{
			get
			{
				return this._sizeMode;
			}
			set
			{
				// Assigning the current mode again does nothing: there is no relayout and no
				// event.
				if (this._sizeMode != value)
				{
					this._sizeMode = value;
					this.OnSizeModeChanged(EventArgs.Empty);
				}
			}
		}

		internal bool IsSilver
		{
			// Only Silver counts here, and this flag is what ResetControlLayout passes to
			// UIUtils.GetFlatButtonHeight.
			get { return this.SizeMode == SizeMode.Silver; }
		}

		/// <summary>
		/// SizeModeChanged 이벤트를 발생시킵니다.
		/// </summary>
		/// <param name="e"></param>
		private void OnSizeModeChanged(EventArgs e)
		{
			// Layout is reset before subscribers run, so handlers already see the new fonts and
			// heights.
			this.ResetControlLayout();

			if (this.SizeModeChanged != null)
				this.SizeModeChanged(this, e);
		}

		/// <summary>
		/// 글꼴이 변경되면 발생합니다.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnFontChanged(EventArgs e)
		{
			// The base call comes first so that this.Font already holds the new font when sizes
			// are rebuilt.
			base.OnFontChanged(e);
			this.ResetControlLayout();
		}

		private void ResetControlLayout()
		{
			// Suspending layout batches the three font changes and two height changes into one
			// layout pass at ResumeLayout.
			this.SuspendLayout();
			
			float fontSize;

			// On the design surface the size is pinned to Normal, whatever SizeMode holds.
			if (this.DesignMode)
			{
				fontSize = UIUtils.GetFontSize(SizeMode.Normal);
			}
			else
			{
				fontSize = UIUtils.GetFontSize(this.SizeMode);
			}

			// Only the size comes from the mode, and the family comes from this control's font.
			// The list takes this control's style, while the two labels keep their own current
			// style, so a bold title stays bold. Sizes are in pixels rather than points.
			this.lstResult.Font = new Font(this.Font.Name, fontSize, this.Font.Style, System.Drawing.GraphicsUnit.Pixel);
			this.lblTitle.Font = new Font(this.Font.Name, fontSize, this.lblTitle.Font.Style, System.Drawing.GraphicsUnit.Pixel);
			this.lblCount.Font = new Font(this.Font.Name, fontSize, this.lblCount.Font.Style, System.Drawing.GraphicsUnit.Pixel);

			// Both labels get the same height, and the list, docked Fill, takes whatever height
			// remains.
			int height = UIUtils.GetFlatButtonHeight(this.IsSilver);

			this.lblTitle.Height = height;
			this.lblCount.Height = height;

			this.ResumeLayout();
		}

		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// 디자이너 지원에 필요한 메소드입니다.
		/// 이 메소드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblSpacer1 = new System.Windows.Forms.Label();
			this.lstResult = new Gallatia.Windows.Forms.SmartListBox();
			this.lblCount = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblTitle.Location = new System.Drawing.Point(0, 0);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.lblTitle.Size = new System.Drawing.Size(200, 22);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "Title";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblSpacer1
			// 
			this.lblSpacer1.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblSpacer1.Location = new System.Drawing.Point(0, 22);
			this.lblSpacer1.Name = "lblSpacer1";
			this.lblSpacer1.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.lblSpacer1.Size = new System.Drawing.Size(200, 5);
			this.lblSpacer1.TabIndex = 1;
			this.lblSpacer1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lstResult
			// 
			this.lstResult.BackColor = System.Drawing.Color.White;
			this.lstResult.ColumnEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(165)))), ((int)(((byte)(224)))));
			this.lstResult.ColumnStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(225)))), ((int)(((byte)(252)))));
			this.lstResult.ColumnWidth = 60;
			this.lstResult.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstResult.FullRowSelect = true;
			this.lstResult.GridLinesColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(225)))), ((int)(((byte)(252)))));
			this.lstResult.ItemPadding = new System.Windows.Forms.Padding(0);
			this.lstResult.Location = new System.Drawing.Point(0, 27);
			this.lstResult.Name = "lstResult";
			this.lstResult.Size = new System.Drawing.Size(200, 151);
			this.lstResult.TabIndex = 4;
			// 
			// lblCount
			// 
			this.lblCount.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lblCount.Location = new System.Drawing.Point(0, 178);
			this.lblCount.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.lblCount.Name = "lblCount";
			this.lblCount.Padding = new System.Windows.Forms.Padding(3, 3, 0, 0);
			this.lblCount.Size = new System.Drawing.Size(200, 22);
			this.lblCount.TabIndex = 3;
			this.lblCount.Text = "Count: 0";
			// 
			// CustomUserListBox
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.lstResult);
			this.Controls.Add(this.lblCount);
			this.Controls.Add(this.lblSpacer1);
			this.Controls.Add(this.lblTitle);
			this.Name = "CustomUserListBox";
			this.Size = new System.Drawing.Size(200, 200);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
