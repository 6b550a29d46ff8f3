/*
 * A search box control that shows gray hint text while it is empty and unfocused, and raises
 * Search when the button is clicked or Enter is pressed over non-empty text. The _hasSearchText
 * flag tells user text apart from the hint. Key presses and the Text setter set it, and showing
 * the hint clears it, so Text reads as empty while the hint is displayed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Gallatia.Windows.Forms;
using Dorverix.Windows.Forms;

namespace Dorverix.CafeMessenger.Controls
{
	[ToolboxBitmap(typeof(TextBox))]
	internal sealed class SearchTextBox : UserControl
	{
		public SearchTextBox()
		{
			this.InitializeComponent();
			base.SuspendLayout();
			// The hint is assigned before the closing SetWaterMarkVisible(false) call, which
			// writes it into the still-empty box in gray.
			this.WaterMarkText = "이름/직급/부서 등으로 검색할 수 있습니다.";
			base.ImeMode = ClientUtils.GetDefaultImeMode();
			base.ResumeLayout(false);
			base.PerformLayout();
			this.btnSearch.Click += this.Search_Click;
			this.txtSearch.KeyPress += this.OnSearch_KeyPress;
			this.txtSearch.GotFocus += delegate(object snd, EventArgs ev)
			{
				this.SetWaterMarkVisible(true);
			};
			this.txtSearch.LostFocus += delegate(object snd, EventArgs ev)
			{
				this.SetWaterMarkVisible(false);
			};
			this.SetWaterMarkVisible(false);
			// Five pixels of top padding outside silver mode and none in silver mode.
			this.pnl_Search.Padding = new Padding(0, (UIUtils.IsSilverMode ? 0 : 5), 0, 0);
		}

		[Description("검색을 요청하면 이벤트가 발생한다.")]
		public event EventHandler Search;

		[Description("검색 문자열을 가져오거나 설정합니다.")]
		public new string Text
		{
			get
			{
				// While the hint is shown the flag is false, so callers get an empty string
				// instead of the hint text.
				if (this._hasSearchText)
				{
					return this.txtSearch.Text.Trim();
				}
				return string.Empty;
			}
			set
			{
				this.txtSearch.Text = value;
				// Any assigned value, even an empty one, counts as user text, so the next focus
				// gain leaves it in place.
				this._hasSearchText = true;
			}
		}

		[Browsable(false)]
		public int TextLength
		{
			get
			{
				return this.txtSearch.TextLength;
			}
		}

		public string WaterMarkText { get; set; }

		private void Search_Click(object sender, EventArgs e)
		{
			this.OnSearch();
		}

		/// <summary>
		/// On focus gain the box is cleared and given the control's fore color only when it holds
		/// no user text. On focus loss an empty box receives the gray hint and the flag is cleared.
		/// </summary>
		private void SetWaterMarkVisible(bool hasFocus)
		{
			if (hasFocus)
			{
				if (!this._hasSearchText)
				{
					this.txtSearch.Clear();
					this.txtSearch.ForeColor = this.ForeColor;
					return;
				}
			}
			else if (this.txtSearch.TextLength == 0)
			{
				this.txtSearch.Text = this.WaterMarkText;
				this.txtSearch.ForeColor = Color.Gray;
				this._hasSearchText = false;
			}
		}

		internal void SetTextboxFocus()
		{
			this.txtSearch.Focus();
		}

		private void OnSearch_KeyPress(object sender, KeyPressEventArgs e)
		{
			// This is recomputed before the key is applied, so a printable key counts as text
			// along with the length before this key press.
			this._hasSearchText = (this.txtSearch.TextLength > 0 || !char.IsControl(e.KeyChar));
			if (e.KeyChar == '\r' && !string.IsNullOrEmpty(this.Text))
			{
				// Marking the key handled keeps the text box from processing the carriage return
				// itself.
				e.Handled = true;
				this.OnSearch();
			}
		}

		private void OnSearch()
		{
			if (this.Search != null)
			{
				this.Search(this, EventArgs.Empty);
			}
		}

		public void TextFullSelect()
		{
			this.txtSearch.SelectionStart = 0;
			this.txtSearch.SelectionLength = this.txtSearch.TextLength;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// On each resize a temporary Graphics backs the paint args passed as the event args of
			// the parent-background notification, and it is disposed right after.
			using (Graphics graphics = base.CreateGraphics())
			{
				base.OnParentBackgroundImageChanged(new PaintEventArgs(graphics, base.DisplayRectangle));
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SearchTextBox));
			this.btnSearch = new ImageButton();
			this.pnl_Search = new Panel();
			this.txtSearch = new TextBoxEx();
			this.pnl_Search.SuspendLayout();
			base.SuspendLayout();
			this.btnSearch.BackColor = Color.Transparent;
			this.btnSearch.BackgroundImageLayout = ImageLayout.Center;
			this.btnSearch.CancelUncheck = false;
			this.btnSearch.Checked = false;
			this.btnSearch.CheckedBackColor = Color.Empty;
			this.btnSearch.Dock = DockStyle.Right;
			this.btnSearch.FaceDivideCount = 4;
			this.btnSearch.FaceImage = (Image)resources.GetObject("btnSearch.FaceImage");
			this.btnSearch.FaceImageOrientation = Orientation.Horizontal;
			this.btnSearch.Image = (Image)resources.GetObject("btnSearch.Image");
			this.btnSearch.IsCheckAble = false;
			this.btnSearch.Location = new Point(139, 0);
			this.btnSearch.Margin = new Padding(0);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.NewImageVisible = false;
			this.btnSearch.Size = new Size(25, 22);
			this.btnSearch.TabIndex = 1;
			this.btnSearch.TextAlign = ContentAlignment.MiddleCenter;
			this.btnSearch.TooltipHoldingTime = 2000;
			this.btnSearch.TooltipText = null;
			this.pnl_Search.Controls.Add(this.txtSearch);
			this.pnl_Search.Dock = DockStyle.Fill;
			this.pnl_Search.Location = new Point(0, 0);
			this.pnl_Search.Name = "pnl_Search";
			this.pnl_Search.Size = new Size(139, 22);
			this.pnl_Search.TabIndex = 2;
			this.txtSearch.BackColor = Color.White;
			this.txtSearch.BorderStyle = BorderStyle.None;
			this.txtSearch.Dock = DockStyle.Fill;
			this.txtSearch.Location = new Point(0, 0);
			this.txtSearch.Margin = new Padding(0);
			this.txtSearch.MaxLength = 100;
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.Size = new Size(139, 14);
			this.txtSearch.TabIndex = 1;
			this.txtSearch.WordWrap = false;
			base.AutoScaleMode = AutoScaleMode.None;
			this.BackColor = Color.White;
			base.Controls.Add(this.pnl_Search);
			base.Controls.Add(this.btnSearch);
			this.Cursor = Cursors.IBeam;
			this.DoubleBuffered = true;
			base.Margin = new Padding(0);
			base.Name = "SearchTextBox";
			base.Size = new Size(164, 22);
			this.pnl_Search.ResumeLayout(false);
			this.pnl_Search.PerformLayout();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// True when txtSearch holds user text rather than the hint.
		/// </summary>
		private bool _hasSearchText;

		private IContainer components;

		private ImageButton btnSearch;

		private Panel pnl_Search;

		private TextBoxEx txtSearch;
	}
}
