using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger.UnifiedBox
{
	/// <summary>
	/// 통합보관함 페이지 위의 검색 줄: 조회 기간(시작일~종료일), 검색 종류, 검색어, [검색], [선택 삭제],
	/// [전체 삭제]. 달력 두 개와 검색 종류 목록은 목록 위에 떠야 하므로 페이지가 자기 Controls에 넣고
	/// 맨 앞으로 가져온다. 검색은 SearchRequest로, 삭제는 누른 단추를 sender로 DeleteRequest로 알리며
	/// 단추의 Tag가 DeleteType(Selected/All)이다.
	/// </summary>
	public class UnifiedBoxSearchBar : UserControl
	{
		private readonly List<ComboBoxValue<UnifiedBoxSearchType>> _searchTypes;
		private ComboBoxValue<UnifiedBoxSearchType> _searchType;

		private DateTime _startDate;
		private DateTime _endDate;
		private Color _skinColor;

		private Panel _mainSearchBar;
		private Button _btnStartDate;
		private Label _lblTilde;
		private Button _btnEndDate;
		private Button _btnSearchType;
		private TextBox _txtSearch;
		private ImageTextButton _btnSearch;
		private ImageTextButton _btnSelDel;
		private ImageTextButton _btnAllDel;

		private MonthCalendar _calStartDate;
		private MonthCalendar _calEndDate;
		private ListBox _lstSearchTypes;

		/// <summary>
		/// 검색 단추를 누르거나 검색어에서 Enter를 누를 때 발생한다.
		/// </summary>
		public event EventHandler SearchRequest;

		/// <summary>
		/// 삭제 단추를 누를 때 발생한다. sender는 누른 단추이고 그 Tag가 DeleteType이다.
		/// </summary>
		public event EventHandler DeleteRequest;

		public UnifiedBoxSearchBar(List<ComboBoxValue<UnifiedBoxSearchType>> searchTypes)
		{
			_searchTypes = searchTypes ?? new List<ComboBoxValue<UnifiedBoxSearchType>>();
			_searchType = _searchTypes.Count > 0 ? _searchTypes[0] : null;

			// The default range is the last month up to today.
			AddMonth = -1;
			_endDate = DateTime.Today;
			_startDate = _endDate.AddMonths(AddMonth);

			InitializeComponent();
			ShowDates();
			_btnSearchType.Text = _searchType == null ? string.Empty : _searchType.Caption + " ▼";
		}

		#region Properties

		/// <summary>
		/// 검색 줄 본체. 페이지는 이 크기로 검색 줄의 크기를 정한다.
		/// </summary>
		public Panel MainSearchBar { get { return _mainSearchBar; } }

		/// <summary>
		/// 시작일 달력. 페이지의 Controls에 넣어 목록 위에 띄운다.
		/// </summary>
		public MonthCalendar MonthCalendarSDate { get { return _calStartDate; } }

		/// <summary>
		/// 종료일 달력. 페이지의 Controls에 넣어 목록 위에 띄운다.
		/// </summary>
		public MonthCalendar MonthCalendarEDate { get { return _calEndDate; } }

		/// <summary>
		/// 검색 종류 목록. 페이지의 Controls에 넣어 목록 위에 띄운다.
		/// </summary>
		public ListBox SubSearchTypes { get { return _lstSearchTypes; } }

		public ImageTextButton BtnSelDel { get { return _btnSelDel; } }

		public ImageTextButton BtnAllDel { get { return _btnAllDel; } }

		/// <summary>
		/// 기본 조회 기간의 달 수 (오늘부터 거꾸로, 음수)
		/// </summary>
		public int AddMonth { get; private set; }

		/// <summary>
		/// 조회 시작 시각 (시작일 0시)
		/// </summary>
		public DateTime SearchStartDate { get { return _startDate.Date; } }

		/// <summary>
		/// 조회 끝 시각 (종료일의 마지막 초)
		/// </summary>
		public DateTime SearchEndDate { get { return _endDate.Date.AddDays(1).AddSeconds(-1); } }

		public UnifiedBoxSearchType SearchType
		{
			get { return _searchType == null ? UnifiedBoxSearchType.SenderName : _searchType.Value; }
		}

		public string SearchText
		{
			get { return _txtSearch.Text; }
			set { _txtSearch.Text = value ?? string.Empty; }
		}

		public Color SkinColor
		{
			get { return _skinColor; }
			set
			{
				_skinColor = value;
				if (!value.IsEmpty)
					_btnSearch.BackColor = value;
			}
		}

		#endregion

		/// <summary>
		/// 검색을 요청한다.
		/// </summary>
		public void Search_Click(object sender, EventArgs e)
		{
			HidePopups();

			if (SearchRequest != null)
				SearchRequest(this, EventArgs.Empty);
		}

		private void Delete_Click(object sender, EventArgs e)
		{
			HidePopups();

			if (DeleteRequest != null)
				DeleteRequest(sender, EventArgs.Empty);
		}

		private void ShowDates()
		{
			_btnStartDate.Text = _startDate.ToString("yyyy-MM-dd");
			_btnEndDate.Text = _endDate.ToString("yyyy-MM-dd");
		}

		private void HidePopups()
		{
			_calStartDate.Visible = false;
			_calEndDate.Visible = false;
			_lstSearchTypes.Visible = false;
		}

		/// <summary>
		/// Shows a pop-up part just under the button it belongs to, in the coordinates of the page
		/// that hosts it.
		/// </summary>
		private void ShowPopup(Control popup, Control button)
		{
			bool show = !popup.Visible;
			HidePopups();
			if (!show || popup.Parent == null)
				return;

			popup.Location = popup.Parent.PointToClient(button.PointToScreen(new Point(0, button.Height)));
			popup.Visible = true;
			popup.BringToFront();
			popup.Focus();
		}

		private void StartDateSelected(object sender, DateRangeEventArgs e)
		{
			_startDate = e.Start.Date;
			_calStartDate.Visible = false;
			ShowDates();
		}

		private void EndDateSelected(object sender, DateRangeEventArgs e)
		{
			_endDate = e.Start.Date;
			_calEndDate.Visible = false;
			ShowDates();
		}

		private void SearchTypeClick(object sender, EventArgs e)
		{
			ComboBoxValue<UnifiedBoxSearchType> item = _lstSearchTypes.SelectedItem as ComboBoxValue<UnifiedBoxSearchType>;
			if (item != null)
			{
				_searchType = item;
				_btnSearchType.Text = item.Caption + " ▼";
			}
			_lstSearchTypes.Visible = false;
		}

		private void SearchKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				e.SuppressKeyPress = true;
				Search_Click(sender, EventArgs.Empty);
			}
		}

		private static ImageTextButton CreateButton(string name, string text, Image image, int x, int width)
		{
			return new ImageTextButton
			{
				AutoSize = false,
				BackColor = Color.White,
				DefaultImage = image,
				Location = new Point(x, 5),
				Name = name,
				Size = new Size(width, 24),
				Text = text,
				TextAlign = ContentAlignment.MiddleCenter,
			};
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();

			_btnStartDate = new Button { FlatStyle = FlatStyle.Flat, BackColor = Color.White, Location = new Point(8, 5), Name = "btnStartDate", Size = new Size(92, 24) };
			_lblTilde = new Label { Location = new Point(100, 5), Name = "lblTilde", Size = new Size(16, 24), Text = "~", TextAlign = ContentAlignment.MiddleCenter };
			_btnEndDate = new Button { FlatStyle = FlatStyle.Flat, BackColor = Color.White, Location = new Point(116, 5), Name = "btnEndDate", Size = new Size(92, 24) };
			_btnSearchType = new Button { FlatStyle = FlatStyle.Flat, BackColor = Color.White, Location = new Point(220, 5), Name = "btnSearchType", Size = new Size(90, 24), TextAlign = ContentAlignment.MiddleLeft };
			_txtSearch = new TextBox { Location = new Point(314, 7), Name = "txtSearch", Size = new Size(200, 21) };
			_btnSearch = CreateButton("btnSearch", "검색", global::Dorverix.CafeMessenger.Properties.Resources.ctrl_unibox_search, 518, 64);
			_btnSelDel = CreateButton("btnSelDel", "선택 삭제", global::Dorverix.CafeMessenger.Properties.Resources.ctrl_unibox_sel_del, 0, 84);
			_btnAllDel = CreateButton("btnAllDel", "전체 삭제", global::Dorverix.CafeMessenger.Properties.Resources.ctrl_unibox_all_del, 0, 84);

			// Both delete buttons stay disabled until the page has rows to delete.
			_btnSelDel.Tag = DeleteType.Selected;
			_btnSelDel.Enabled = false;
			_btnSelDel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_btnAllDel.Tag = DeleteType.All;
			_btnAllDel.Enabled = false;
			_btnAllDel.Anchor = AnchorStyles.Top | AnchorStyles.Right;

			_mainSearchBar = new Panel { BackColor = Color.FromArgb(240, 240, 240), Dock = DockStyle.Fill, Name = "mainSearchBar", Size = new Size(951, 34) };
			_btnAllDel.Location = new Point(_mainSearchBar.Width - 92, 5);
			_btnSelDel.Location = new Point(_mainSearchBar.Width - 180, 5);
			_mainSearchBar.Controls.AddRange(new Control[] { _btnStartDate, _lblTilde, _btnEndDate, _btnSearchType, _txtSearch, _btnSearch, _btnSelDel, _btnAllDel });

			_calStartDate = new MonthCalendar { MaxSelectionCount = 1, Name = "monthCalendarSDate", Visible = false };
			_calEndDate = new MonthCalendar { MaxSelectionCount = 1, Name = "monthCalendarEDate", Visible = false };
			_lstSearchTypes = new ListBox { IntegralHeight = true, Name = "subSearchTypes", Size = new Size(90, 16 * Math.Max(1, _searchTypes.Count) + 4), Visible = false };
			_lstSearchTypes.Items.AddRange(_searchTypes.ToArray());

			_btnStartDate.Click += (sender, e) => { _calStartDate.SetDate(_startDate); ShowPopup(_calStartDate, _btnStartDate); };
			_btnEndDate.Click += (sender, e) => { _calEndDate.SetDate(_endDate); ShowPopup(_calEndDate, _btnEndDate); };
			_btnSearchType.Click += (sender, e) => ShowPopup(_lstSearchTypes, _btnSearchType);
			_calStartDate.DateSelected += StartDateSelected;
			_calEndDate.DateSelected += EndDateSelected;
			_calStartDate.Leave += (sender, e) => _calStartDate.Visible = false;
			_calEndDate.Leave += (sender, e) => _calEndDate.Visible = false;
			_lstSearchTypes.Click += SearchTypeClick;
			_lstSearchTypes.Leave += (sender, e) => _lstSearchTypes.Visible = false;
			_txtSearch.KeyDown += SearchKeyDown;
			_btnSearch.Click += Search_Click;
			_btnSelDel.Click += Delete_Click;
			_btnAllDel.Click += Delete_Click;

			this.Controls.Add(_mainSearchBar);
			this.Name = "UnifiedBoxSearchBar";
			this.Size = _mainSearchBar.Size;
			this.ResumeLayout(false);
		}
	}
}
