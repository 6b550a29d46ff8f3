/*
 * A user control that pairs a print preview pane with a toolbar for moving between pages,
 * refreshing, printing, page setup and zoom. The constructor builds the controls and then wires
 * toolbar clicks and the preview's BeginPrint, EndPrint and StartPageChanged events. The preview's
 * zero-based StartPage holds the current page: toolbar handlers change it, and the preview's
 * StartPageChanged event runs SetNavigationButton, which enables buttons and shows the one-based
 * page number. The page count is read by casting the preview's Document to IPrintDocument, so the
 * document assigned through Document must implement that interface before paging or printing. The
 * zoom combo's selected index is turned into a zoom factor or auto zoom, and then ZoomChanged is
 * raised.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.ComponentModel;

using Gallatia.Drawing.Printing;

namespace Gallatia.Windows.Forms
{
	public class SmartReportViewer : SmartReportViewerBase
	{
		private IContainer components;
		private ToolStrip toolStrip;
		private ToolStripButton tsBtnFirst;
		private ToolStripButton tsBtnPrev;
		private ToolStripTextBox tsTxtPage;
		private ToolStripLabel tsLblPages;
		private ToolStripButton tsBtnNext;
		private ToolStripButton tsBtnLast;
		private ToolStripSeparator tsDiv1;
		private ToolStripButton tsBtnCancel;
		private ToolStripButton tsBtnRefresh;
		private ToolStripSeparator tsDiv2;
		private ToolStripButton tsBtnPrint;
		private ToolStripButton tsBtnPageSetup;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripComboBox tsCboZoom;
		private SmartPrintPreviewControl preview;
		private PrintDialog printDlg;

		/// <summary>
		/// Hides the base class event. It is raised at the end of OnZoomChanged, after the new zoom
		/// has been applied to the preview.
		/// </summary>
		public new event EventHandler ZoomChanged;

		[Description("미리 볼 문서를 나타내는 값을 가져오거나 설정합니다."), DefaultValue((string)null), Browsable(false)]
		public PrintDocument Document
		{
			get { return preview.Document; }
			set
			{
				preview.Document = value;
			}
		}

		#region "#### Show Controls ####"

		[Description("도구 모음의 표시 여부를 결정합니다."), DefaultValue(true)]
		public bool ShowToolBar
		{
			get { return this.toolStrip.Visible; }
			set
			{
				this.toolStrip.Visible = value;
			}
		}
		
        [Description("도구 모음에서 [중지] 단추의 표시 여부를 결정합니다."), DefaultValue(true)]
		public bool ShowStopButton
		{
			get { return this.tsBtnCancel.Visible; }
			set
			{
				// Writes Visible only when the item's Available state differs from the requested
				// value.
				if (tsBtnCancel.Available != value)
					tsBtnCancel.Visible = value;
			}
		}

		[Description("도구 모음에서 [새로 고침] 단추의 표시 여부를 결정합니다."), DefaultValue(true)]
		public bool ShowRefreshButton
		{
			get { return this.tsBtnRefresh.Visible; }
			set
			{
				if (tsBtnRefresh.Available != value)
					tsBtnRefresh.Visible = value;
			}
		}

		[Description("도구 모음에서 페이지 탐색 컨트롤의 표시 여부를 결정합니다."), DefaultValue(true)]
		public bool ShowPageNavigation
		{
			get { return tsBtnFirst.Visible; }
			set
			{
				if (tsBtnFirst.Available != value)
				{
					// Suspending layout lets all six navigation items change visibility with a
					// single layout pass.
					toolStrip.SuspendLayout();

					tsBtnFirst.Visible = value;
					tsBtnPrev.Visible = value;
					tsTxtPage.Visible = value;
					tsLblPages.Visible = value;
					tsBtnNext.Visible = value;
					tsBtnLast.Visible = value;

					toolStrip.ResumeLayout();
				}
			}
		}

		[Description("도구 모음에서 [인쇄], [인쇄 레이아웃] 및 [페이지 설정] 단추의 표시 여부를 결정합니다."), DefaultValue(true)]
		public bool ShowPrintButton
		{
			get { return tsBtnPrint.Visible; }
			set
			{
				if (tsBtnPrint.Available != value)
				{
					toolStrip.SuspendLayout();

					tsBtnPrint.Visible = value;
					tsBtnPageSetup.Visible = value;

					toolStrip.ResumeLayout(true);
				}
			}
		}

		[Description("도구 모음에서 [확대/축소] 단추의 표시 여부를 결정합니다."), DefaultValue(true)]
		public bool ShowZoomControl
		{
			get { return tsCboZoom.Visible; }
			set
			{
				if (tsCboZoom.Available != value)
					tsCboZoom.Visible = value;
			}
		}

		#endregion

		/// <summary>
		/// Zero-based page shown first in the preview. The setter writes to the preview only when
		/// the value actually changes.
		/// </summary>
		private int StartPage
		{
			get { return preview.StartPage; }
			set
			{
				if (preview.StartPage != value)
					preview.StartPage = value;
			}
		}

		/// <summary>
		/// Casting the document means a null document, or one that does not implement
		/// IPrintDocument, throws here.
		/// </summary>
		private int PageCount { get { return ((IPrintDocument)preview.Document).PageCount; } }

		[Description("보고서에 적용되는 확대/축소 유형을 결정합니다.")]
		[DefaultValue(typeof(ZoomMode), "ActualSize")]
		public ZoomMode ZoomMode
		{
			get
			{
				// Only indexes 0 and 1 map to named modes. Every percentage entry, such as index 3
				// ("200%"), reports ActualSize.
				ZoomMode zoomMode = ZoomMode.FullPage;
				if (tsCboZoom.SelectedIndex == 0) zoomMode = ZoomMode.PageWidth;
				else if (tsCboZoom.SelectedIndex == 1) zoomMode = ZoomMode.FullPage;
				else zoomMode = ZoomMode.ActualSize;

				return zoomMode;
			}
			set
			{
				// ActualSize selects index 5, the "100%" entry. Any other value keeps 0, which is
				// page width. Changing SelectedIndex runs OnZoomChanged.
				int index = 0;

				switch (value)
				{
					case ZoomMode.PageWidth :		index = 0;	break;
					case ZoomMode.FullPage :		index = 1;	break;
					case ZoomMode.ActualSize :		index = 5;	break;
				}

				if (tsCboZoom.SelectedIndex != index)
					tsCboZoom.SelectedIndex = index;
			}
		}

		public SmartReportViewer()
		{
			InitializeComponent();

			toolStrip.Renderer = new SmartToolStripRenderer();

			printDlg = new PrintDialog();
			preview.BeginPrint += new PrintEventHandler(OnBeginPrint);
			preview.EndPrint += new PrintEventHandler(OnEndPrint);
			preview.StartPageChanged += new EventHandler(OnStartPageChanged);
			printDlg.AllowCurrentPage = true;
			printDlg.AllowSelection = false;
			printDlg.ShowHelp = false;

			tsBtnFirst.Click += new EventHandler(OnGoFirstPage);
			tsBtnPrev.Click += new EventHandler(OnGoPrevPage);
			tsTxtPage.TextChanged += new EventHandler(OnSetPageTextChanged);
			tsTxtPage.KeyPress += new KeyPressEventHandler(OnGoSetPage);
			tsBtnNext.Click += new EventHandler(OnGoNextPage);
			tsBtnLast.Click += new EventHandler(OnGoLastPage);
			tsBtnPrint.Click += new EventHandler(OnPrint);
			tsBtnPageSetup.Click += new EventHandler(OnPageSetup);
			tsCboZoom.SelectedIndexChanged += new EventHandler(OnZoomChanged);
			tsBtnRefresh.Click += new EventHandler(OnRefreshReport);

			// The handler is already attached, so this selection runs OnZoomChanged, which sets
			// the zoom to 1.0 and raises ZoomChanged.
			tsCboZoom.SelectedIndex = 5;
		}

		private void OnBeginPrint(object sender, PrintEventArgs e)
		{
			// Navigation is locked while the preview generates pages, and only when the toolbar
			// and its navigation items are visible.
			if (ShowToolBar && ShowPageNavigation)
			{
				this.toolStrip.SuspendLayout();

				tsBtnFirst.Enabled = false;
				tsBtnPrev.Enabled = false;
				tsTxtPage.Enabled = false;
				tsBtnNext.Enabled = false;
				tsBtnLast.Enabled = false;

				this.toolStrip.ResumeLayout();
			}
		}

		private void OnEndPrint(object sender, PrintEventArgs e)
		{
			if (ShowToolBar && ShowPageNavigation)
			{
				this.toolStrip.SuspendLayout();

				// With one page, the buttons disabled in OnBeginPrint stay disabled and the page
				// label is not updated.
				int pages = ((IPrintDocument)preview.Document).PageCount;

				// 전체 페이지가 1페이지 이상일 때만 버튼을 활성화 한다.
				if (pages > 1)
				{
					SetNavigationButton();
					tsTxtPage.Enabled = true;
					// For example, 12 pages shows "/ 12" next to the page box.
					tsLblPages.Text = string.Format("/ {0}", pages);
				}

				this.toolStrip.ResumeLayout();
			}
		}

		#region "--- Event Handler ----------"

		private void OnGoFirstPage(object sender, EventArgs e)
		{
			// A bounds check is not needed here because SetNavigationButton enables First and Prev
			// only when StartPage is not 0.
			StartPage = 0;
		}

		private void OnGoPrevPage(object sender, EventArgs e)
		{
			StartPage -= 1;
		}

		private void OnGoNextPage(object sender, EventArgs e)
		{
			StartPage += 1;
		}

		private void OnGoLastPage(object sender, EventArgs e)
		{
			// Pages are zero-based: with 12 pages, the last StartPage is 11.
			int lastPage = ((IPrintDocument)preview.Document).PageCount - 1;
			StartPage = lastPage;
		}

		/// <summary>
		/// 이동할 페이지 번호의 공백과 0을 제거한다.
		/// </summary>
		private void OnSetPageTextChanged(object sender, EventArgs e)
		{
			// Example: " 007a" becomes "007", then 7, which is written back to the box. MaxLength
			// 5 keeps the digits within Int32 range.
			string val = string.Empty;
			// 숫자가 아닌 것들은 모두 제거시킨다.
			val = System.Text.RegularExpressions.Regex.Replace(tsTxtPage.Text.Trim(), @"[^\d]", "");

			if (val.Length > 0)
			{
				int intVal = Convert.ToInt32(val); // 앞에 0 들을 제거하기 위해 int 형으로 변환했다.
				tsTxtPage.Text = intVal.ToString();
			}
		}

		/// <summary>
		/// Enter 키가 눌려졌을 때 이동한다.
		/// </summary>
		private void OnGoSetPage(object sender, KeyPressEventArgs e)
		{
			int ascii = e.KeyChar;
			// enter key
			if (ascii == (int)Keys.Enter)
			{
				// Example with 12 pages: typing 30 clamps the value to 12 and sets StartPage to
				// 11. Typing 0 becomes 1 and sets StartPage to 0.
				string strVal = tsTxtPage.Text.Trim();
				// 입력했을 때 0 을 입력할 수 있으니 0을 제거해줌
				int val = strVal.Length > 0 ? Convert.ToInt32(tsTxtPage.Text) : 0;

				if (val > PageCount)
				{
					val = PageCount;
					tsTxtPage.Text = val.ToString();
				}

				if (val == 0 && PageCount != 0)
				{
					val = 1;
					tsTxtPage.Text = val.ToString();
				}

				StartPage = val - 1;

				return;
			}

			// 숫자만 입력받는다. but backspace와 shift 키는 눌릴 수 있도록 한다.
			if (ascii >= 48 && ascii <= 57)
				return;

			// Codes 48 to 57 are the characters '0' to '9'. Setting Handled suppresses every other
			// character.
			switch (ascii)
			{
				case 8 : return; // backSpace
				case 16 : return; // shift key
				default :
					e.Handled = true;   //숫자 이외의 키는 눌리지 않도록 한다.
					break;
			}
		}

		void OnStartPageChanged(object sender, EventArgs e)
		{
			SetNavigationButton();
		}

		private void SetNavigationButton()
		{
			// Example: with PageCount 5 and StartPage 0, First and Prev are disabled, Next and
			// Last are enabled, and the box shows "1".
			tsBtnFirst.Enabled = (PageCount > 1 && StartPage != 0);
			tsBtnPrev.Enabled = (PageCount > 1 && StartPage != 0);
			tsBtnNext.Enabled = (PageCount > 1 && StartPage < (PageCount - 1));
			tsBtnLast.Enabled = (PageCount > 1 && StartPage < (PageCount - 1));
			tsTxtPage.Text = (StartPage + 1).ToString();
		}

		public void RefreshReport()
		{
			// Regenerates the preview and then returns the view to the first page.
			this.preview.InvalidatePreview();
			preview.StartPage = 0;
		}

		private void OnRefreshReport(object sender, EventArgs e)
		{
			RefreshReport();
		}

		private void OnPrint(object sender, EventArgs e)
		{
			// Attaching the document lets the dialog edit its printer settings, and the later
			// Print uses those settings. A page range is offered only when there is more than one
			// page.
			printDlg.Document = preview.Document;
            printDlg.AllowSomePages = PageCount > 1;
			DialogResult result = printDlg.ShowDialog(this.FindForm());
			if (result == DialogResult.OK)
			{
				preview.Document.Print();
			}
		}

		private void OnPageSetup(object sender, EventArgs e)
		{
			PageSetupDialog dlg = new PageSetupDialog();
			dlg.Document = Document;
			dlg.ShowDialog(this);

			// The preview is rebuilt from page 0 only when the dialog reports that settings
			// changed.
			if (dlg.IsInfoChanged)
				RefreshReport();
		}

		private void OnZoomChanged(object sender, EventArgs e)
		{
			double m = 1.0;
			bool autoZoom = false;

			// Indexes follow the order of the combo items set in InitializeComponent. For example,
			// index 6 ("75%") gives a factor of 0.75. Index 1 switches the preview to auto zoom
			// instead of a fixed factor.
			switch (tsCboZoom.SelectedIndex)
			{
				case 0: m = 1.0; break;
				case 1: autoZoom = true; break;
				case 2: m = 5.0; break;
				case 3: m = 2.0; break;
				case 4: m = 1.5; break;
				case 5: m = 1.0; break;
				case 6: m = 0.75; break;
				case 7: m = 0.50; break;
				case 8: m = 0.25; break;
			}
			
			if (autoZoom)
				preview.AutoZoom = autoZoom;
			else
				preview.Zoom = m;

			// Raised for every selection change, including the one made in the constructor.
			if (ZoomChanged != null)
				ZoomChanged(this, EventArgs.Empty);
		}

#endregion

		/// <summary>
		/// Designer layout. The navigation and cancel buttons start disabled and are enabled later
		/// by OnEndPrint or SetNavigationButton. The zoom item order must match the index mappings
		/// in ZoomMode and OnZoomChanged.
		/// </summary>
		private void InitializeComponent()
		{
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.tsBtnFirst = new System.Windows.Forms.ToolStripButton();
			this.tsBtnPrev = new System.Windows.Forms.ToolStripButton();
			this.tsTxtPage = new System.Windows.Forms.ToolStripTextBox();
			this.tsLblPages = new System.Windows.Forms.ToolStripLabel();
			this.tsBtnNext = new System.Windows.Forms.ToolStripButton();
			this.tsBtnLast = new System.Windows.Forms.ToolStripButton();
			this.tsDiv1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsBtnCancel = new System.Windows.Forms.ToolStripButton();
			this.tsBtnRefresh = new System.Windows.Forms.ToolStripButton();
			this.tsDiv2 = new System.Windows.Forms.ToolStripSeparator();
			this.tsBtnPrint = new System.Windows.Forms.ToolStripButton();
			this.tsBtnPageSetup = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsCboZoom = new System.Windows.Forms.ToolStripComboBox();
			this.preview = new Gallatia.Windows.Forms.SmartPrintPreviewControl();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnFirst,
            this.tsBtnPrev,
            this.tsTxtPage,
            this.tsLblPages,
            this.tsBtnNext,
            this.tsBtnLast,
            this.tsDiv1,
            this.tsBtnCancel,
            this.tsBtnRefresh,
            this.tsDiv2,
            this.tsBtnPrint,
            this.tsBtnPageSetup,
            this.toolStripSeparator1,
            this.tsCboZoom});
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Padding = new System.Windows.Forms.Padding(5, 0, 1, 0);
			this.toolStrip.Size = new System.Drawing.Size(472, 25);
			this.toolStrip.TabIndex = 0;
			// 
			// tsBtnFirst
			// 
			this.tsBtnFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsBtnFirst.Enabled = false;
			this.tsBtnFirst.Image = global::Gallatia.Windows.Properties.Resources.DataContainer_MoveFirsHS;
			this.tsBtnFirst.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsBtnFirst.Name = "tsBtnFirst";
			this.tsBtnFirst.Size = new System.Drawing.Size(23, 22);
			this.tsBtnFirst.Text = "첫 페이지";
			// 
			// tsBtnPrev
			// 
			this.tsBtnPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsBtnPrev.Enabled = false;
			this.tsBtnPrev.Image = global::Gallatia.Windows.Properties.Resources.DataContainer_MovePreviousHS;
			this.tsBtnPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsBtnPrev.Name = "tsBtnPrev";
			this.tsBtnPrev.Size = new System.Drawing.Size(23, 22);
			this.tsBtnPrev.Text = "이전 페이지";
			// 
			// tsTxtPage
			// 
			this.tsTxtPage.Enabled = false;
			this.tsTxtPage.MaxLength = 5;
			this.tsTxtPage.Name = "tsTxtPage";
			this.tsTxtPage.Size = new System.Drawing.Size(40, 25);
			this.tsTxtPage.ToolTipText = "현재 페이지";
			// 
			// tsLblPages
			// 
			this.tsLblPages.Name = "tsLblPages";
			this.tsLblPages.Size = new System.Drawing.Size(11, 22);
			this.tsLblPages.Text = "/";
			this.tsLblPages.ToolTipText = "전체 페이지 수";
			// 
			// tsBtnNext
			// 
			this.tsBtnNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsBtnNext.Enabled = false;
			this.tsBtnNext.Image = global::Gallatia.Windows.Properties.Resources.DataContainer_MoveNextHS;
			this.tsBtnNext.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsBtnNext.Name = "tsBtnNext";
			this.tsBtnNext.Size = new System.Drawing.Size(23, 22);
			this.tsBtnNext.Text = "다음 페이지";
			// 
			// tsBtnLast
			// 
			this.tsBtnLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsBtnLast.Enabled = false;
			this.tsBtnLast.Image = global::Gallatia.Windows.Properties.Resources.DataContainer_MoveLastHS;
			this.tsBtnLast.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsBtnLast.Name = "tsBtnLast";
			this.tsBtnLast.Size = new System.Drawing.Size(23, 22);
			this.tsBtnLast.Text = "마지막 페이지";
			// 
			// tsDiv1
			// 
			this.tsDiv1.Name = "tsDiv1";
			this.tsDiv1.Size = new System.Drawing.Size(6, 25);
			// 
			// tsBtnCancel
			// 
			this.tsBtnCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsBtnCancel.Enabled = false;
			this.tsBtnCancel.Image = global::Gallatia.Windows.Properties.Resources.CriticalError;
			this.tsBtnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsBtnCancel.Name = "tsBtnCancel";
			this.tsBtnCancel.Size = new System.Drawing.Size(23, 22);
			this.tsBtnCancel.Text = "toolStripButton5";
			// 
			// tsBtnRefresh
			// 
			this.tsBtnRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsBtnRefresh.Image = global::Gallatia.Windows.Properties.Resources.RefreshDocView;
			this.tsBtnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsBtnRefresh.Name = "tsBtnRefresh";
			this.tsBtnRefresh.Size = new System.Drawing.Size(23, 22);
			this.tsBtnRefresh.Text = "toolStripButton6";
			// 
			// tsDiv2
			// 
			this.tsDiv2.Name = "tsDiv2";
			this.tsDiv2.Size = new System.Drawing.Size(6, 25);
			// 
			// tsBtnPrint
			// 
			this.tsBtnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsBtnPrint.Image = global::Gallatia.Windows.Properties.Resources.Print2TB;
			this.tsBtnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsBtnPrint.Name = "tsBtnPrint";
			this.tsBtnPrint.Size = new System.Drawing.Size(23, 22);
			this.tsBtnPrint.Text = "프린트";
			// 
			// tsBtnPageSetup
			// 
			this.tsBtnPageSetup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsBtnPageSetup.Image = global::Gallatia.Windows.Properties.Resources.PrintSetupHS;
			this.tsBtnPageSetup.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsBtnPageSetup.Name = "tsBtnPageSetup";
			this.tsBtnPageSetup.Size = new System.Drawing.Size(23, 22);
			this.tsBtnPageSetup.Text = "페이지 설정";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// tsCboZoom
			// 
			this.tsCboZoom.Items.AddRange(new object[] {
            "페이지 너비",
            "전체 페이지",
            "500%",
            "200%",
            "150%",
            "100%",
            "75%",
            "50%",
            "25%"});
			this.tsCboZoom.Margin = new System.Windows.Forms.Padding(5, 0, 1, 0);
			this.tsCboZoom.MaxDropDownItems = 9;
			this.tsCboZoom.Name = "tsCboZoom";
			this.tsCboZoom.Size = new System.Drawing.Size(95, 25);
			// 
			// preview
			// 
			this.preview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.preview.Location = new System.Drawing.Point(0, 25);
			this.preview.Name = "preview";
			this.preview.Size = new System.Drawing.Size(472, 192);
			this.preview.TabIndex = 1;
			// 
			// SmartReportViewer
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.preview);
			this.Controls.Add(this.toolStrip);
			this.Name = "SmartReportViewer";
			this.Size = new System.Drawing.Size(472, 217);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		protected override void Dispose(bool disposing)
		{
			// Releases the components container, if there is one, before the base control
			// disposes.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		} 
	}
}
