/*
 * A WinForms page shows user search results in a checkbox, multi-select, multi-column list, and
 * lets the user drag selected rows out or act on a double-click. The constructor builds the
 * columns, a case-sensitive user table with an extra boolean column, and a sorted DataView bound
 * to the list. UserSearch subscribes to the command layer's user-list event and sends a request
 * with this page as owner. The handler keeps only its own reply, moves onto the UI thread,
 * unsubscribes, clears the table and merges the returned "User" table. The mouse handlers share a
 * drag index and a drag rectangle that decide when a drag starts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Manager;

namespace Dorverix.CafeMessenger.Controls
{
	/// <summary>
	/// Most IMainPage members read or write the wrapped MainPageInfo, so page metadata lives in
	/// that object rather than in this control.
	/// </summary>
	internal class MainSearchPage : UserControl, IMainPage
	{
		/// <summary>
		/// The extra boolean column added to the search table on top of the columns UserTable
		/// defines.
		/// </summary>
		private const string COL_IS_SELECTED = "isSelected";

		/// <summary>
		/// Holds the sort column and direction; its ToString result becomes the DataView sort
		/// expression.
		/// </summary>
		private SortInfo _searchSortInfo;
		private DataView _dvSearchUser;
		/// <summary>
		/// Receives the rows merged from each search reply and is emptied before every merge.
		/// </summary>
		private UserTable _dtSearchUser;

		private IContainer components;
		private UserListBox lstSearch;
		private Gallatia.Windows.Forms.SmartColumnHeader colh_uNM;

		/// <summary>
		/// Same result as calling the constructor directly.
		/// </summary>
		public static MainSearchPage FromMainPageInfo(MainPageInfo info)
		{
			return new MainSearchPage(info);
		}

		/// <summary>
		/// メインページ項目
		/// </summary>
		private MainPageInfo PageInfo { get; set; }
		/// <summary>
		/// ページ名称
		/// </summary>
		public string Name
		{
			get { return PageInfo.Name; }
			// Assignments, including the one in InitializeComponent, are discarded, so Name always
			// returns PageInfo.Name.
			set { }
		}
		/// <summary>
		/// 項目名称
		/// </summary>
		public string Caption
		{
			get { return PageInfo.Caption; }
			private set { PageInfo.Caption = value; }
		}
		/// <summary>
		/// 툴팁
		/// </summary>
		public string Hint
		{
			get { return PageInfo.Hint; }
			private set { PageInfo.Hint = value; }
		}
		/// <summary>
		/// 아이콘
		/// </summary>
		public string Icon
		{
			get { return PageInfo.Icon; }
			private set { PageInfo.Icon = value; }
		}
		/// <summary>
		/// 알림 아이콘 (회색계열)
		/// </summary>
		public string IconSilver
		{
			get { return PageInfo.IconSilver; }
			private set { PageInfo.IconSilver = value; }
		}
		/// <summary>
		/// 로컬 아이콘 경로
		/// </summary>
		public string IconPath
		{
			get { return PageInfo.IconPath; }
			private set { PageInfo.IconPath = value; }
		}
		/// <summary>
		/// 로컬 아이콘 사용 여부
		/// </summary>
		public bool IsIconLocal
		{
			// True only when IconPath is neither null nor empty.
			get { return !string.IsNullOrEmpty(IconPath); }
		}
		/// <summary>
		/// 설정된 테이블을 DataSource로 사용한다
		/// </summary>
		public string DataSource
		{
			// Always empty, so HasDataSource below is always false.
			get { return string.Empty; }
		}
		public string DataSourceType
		{
			get { return string.Empty; }
		}
		/// <summary>
		/// DataSource의 사용 여부를 리턴한다
		/// </summary>
		public bool HasDataSource
		{
			get { return !string.IsNullOrEmpty(DataSource); }
		}
		/// <summary>
		/// 페이지 유형
		/// </summary>
		public string PageType
		{
			get { return PageInfo.PageType; }
		}
		/// <summary>
		/// 툴팁 표시 여부
		/// </summary>
		public bool ShowToolTip
		{
			get { return PageInfo.ShowToolTip; }
			private set { PageInfo.ShowToolTip = value; }
		}
		/// <summary>
		/// 캡션 표시 여부
		/// </summary>
		public bool ShowCaption
		{
			get { return PageInfo.ShowCaption; }
			private set { PageInfo.ShowCaption = value; }
		}

		/// <summary>
		/// A shared command object from SystemLoader; subscriptions made through it outlive a
		/// single search.
		/// </summary>
		protected static CafeCommand Command { get { return SystemLoader.CafeCommand; } }

		/// <summary>
		/// -1 means no row is a drag candidate; MouseMove starts no drag while it holds -1.
		/// </summary>
		private int _dragIndex = -1;  // ドラッグ対象のインデックス

		public MainSearchPage(MainPageInfo pageInfo)
		{
			PageInfo = pageInfo;
			// Must run first, because it creates lstSearch and colh_uNM, which the following lines
			// configure.
			InitializeComponent();

			// 컨텍스트메뉴 설정
			lstSearch.ColumnContextMenuStrip = new ContextMenuStrip();

			// The designer leaves this empty; binding it to "uNM" ties the name column to the user
			// name field.
			colh_uNM.ColumnName = "uNM";
			colh_uNM.Text = GetStr("Sid.Frm_Txt_Name");

			// 직급, 부서, 대표직통, 연락처, 사업명
			Gallatia.Windows.Forms.SmartColumnHeader colh_poz = new Gallatia.Windows.Forms.SmartColumnHeader();
			// The order of these Add calls sets the column order to the right of the name column.
			colh_poz.Name = "colh_poz";
			colh_poz.Text = GetStr("Sid.Frm_Txt_Position");
			colh_poz.Width = 80;
			colh_poz.ColumnName = "poz";
			lstSearch.Columns.Add(colh_poz);


			Gallatia.Windows.Forms.SmartColumnHeader colh_dept = new Gallatia.Windows.Forms.SmartColumnHeader();
			colh_dept.Name = "colh_dept";
			colh_dept.Text = GetStr("Sid.Frm_Txt_Dept");
			colh_dept.Width = 120;
			colh_dept.ColumnName = "dept";
			lstSearch.Columns.Add(colh_dept);

			Gallatia.Windows.Forms.SmartColumnHeader colh_team = new Gallatia.Windows.Forms.SmartColumnHeader();
			colh_team.Name = "colh_team";
			colh_team.Text = GetStr("Sid.Frm_Txt_TeamNm");
			colh_team.Width = 120;
			colh_team.ColumnName = "teamNM";
			lstSearch.Columns.Add(colh_team);


			Gallatia.Windows.Forms.SmartColumnHeader colh_tel1 = new Gallatia.Windows.Forms.SmartColumnHeader();
			colh_tel1.Name = "colh_tel1";
			colh_tel1.Text = GetStr("Sid.Frm_Txt_FullTel");
			colh_tel1.Width = 90;
			colh_tel1.ColumnName = "tel1";
			lstSearch.Columns.Add(colh_tel1);

			Gallatia.Windows.Forms.SmartColumnHeader colh_mob1 = new Gallatia.Windows.Forms.SmartColumnHeader();
			colh_mob1.Name = "colh_mob1";
			colh_mob1.Text = GetStr("Sid.Frm_Txt_Mobile");
			colh_mob1.Width = 125;
			colh_mob1.ColumnName = "mob1";
			lstSearch.Columns.Add(colh_mob1);

			Gallatia.Windows.Forms.SmartColumnHeader colh_business = new Gallatia.Windows.Forms.SmartColumnHeader();
			colh_business.Name = "colh_business";
			colh_business.Text = GetStr("Sid.Frm_Txt_Biz");
			colh_business.Width = 130;
			colh_business.ColumnName = "biz";
			lstSearch.Columns.Add(colh_business);


			// Columns[0] is colh_uNM, added by the designer, so the initial sort is by name,
			// ascending.
			_searchSortInfo = new SortInfo
			{
				SortColumHeader = lstSearch.Columns[0],
				SortOrder = System.Windows.Forms.SortOrder.Ascending
			};

			//// Search DataTable 설정
			_dtSearchUser = new UserTable
			{
				CaseSensitive = true
			};
			_dtSearchUser.Columns.Add(COL_IS_SELECTED, typeof(bool)).DefaultValue = 0;

			_dvSearchUser = new DataView(_dtSearchUser);
			// Set after the table exists so the view sorts rows as they are merged in.
			_dvSearchUser.Sort = _searchSortInfo.ToString();

			// Search ListBox 설정
			lstSearch.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			// Press, move, release and leave together drive the drag state held in _dragIndex and
			// _dragBounds.
			lstSearch.MouseDown += new MouseEventHandler(ContentsMouseDown);
			lstSearch.MouseMove += new MouseEventHandler(ContentsMouseMove);
			lstSearch.MouseUp += new MouseEventHandler(ContentsMouseUp);
			lstSearch.MouseLeave += new EventHandler(ContentsMouseLeave);
			lstSearch.DoubleClick += new EventHandler(lstSearch_DoubleClick);
			lstSearch.DisplayMember = "uNM";
			lstSearch.ValueMember = "uID";
			lstSearch.SortColumnHeader = _searchSortInfo.SortColumHeader;
			lstSearch.SortOrder = _searchSortInfo.SortOrder;

			// The view, not the raw table, is the data source, so the list shows rows in sorted
			// order.
			lstSearch.DataSource = _dvSearchUser;
			lstSearch.ItemHeight = UIUtils.GetListItemHeight();
			lstSearch.ResetPainter();
			lstSearch.DataBinding();
		}

		public void UserSearch(object sender)
		{
			// sender must be an object[] whose first element is the query string and whose second
			// is a boxed int; that int is narrowed to byte before becoming a UserSearchType.
			object[] senderArgs = sender as object[];
			string query = senderArgs[0] as string;
			UserSearchType searchType = (UserSearchType)(byte)(int)senderArgs[1];

			// Each search adds one subscription. The handler removes it on the first reply for
			// this page.
			Command.UserListRecevied += new EventHandler<DataTableEventArgs>(UserListRecevied);
			// Passing this as owner is what lets UserListRecevied recognise its own reply.
			Command.GetUserList(this, GroupType.User, 0, false, searchType, query);
		}

		private void UserListRecevied(object sender, DataTableEventArgs e)
		{
			// 사용자 리스트 갱신 (GroupType이 User일 때만, 조직도에서 이벤트 올 때는 건너뜀)
			if (!Equals(e.Owner, this))
			{
				// Replies for another owner, such as the org chart, stop here, leaving the list
				// and the subscription for this page's own reply.
				return;
			}

			// 다른 쓰레드에서 호출될 경우 (Invoke를 사용하여 호출쓰레드를 UI화면 쓰레드로 변경)
			if (InvokeRequired)
			{
				// Invoke blocks the calling thread until the handler has run again on the UI
				// thread.
				Invoke(new EventHandler<DataTableEventArgs>(UserListRecevied), new object[] { sender, e });
				return;
			}

			// Removal works with a new delegate instance because delegates are matched by target
			// and method.
			Command.UserListRecevied -= new EventHandler<DataTableEventArgs>(UserListRecevied);

			// 검색 영역 초기화
			SearchClearItemClick(sender, EventArgs.Empty);

			foreach (DataTable table in e.Tables)
			{
				// Only a table named "User" in a User-group reply is used; if the reply has none,
				// the list simply stays empty with no message.
				if (table.TableName.Equals("User") && (e.GroupType == GroupType.User))
				{
					// 유저데이터를 검색창 데이터 테이블에 머지.
					if (table.Rows.Count > 0)
					{
						// DataTable.Merge copies the rows and, by default, adds any columns the
						// search table lacks.
						_dtSearchUser.Merge(table);
					}
					else
					{
						ClientUtils.ShowMessage(this, GetStr("Sid.Frm_Txt_SchResultEmpty"), GetStr("Sid.Frm_Txt_Search"));
					}
				}
			}

		}

		private void SearchClearItemClick(object sender, EventArgs e)
		{
			_dtSearchUser.Rows.Clear();
			// Rebinds so the list stops showing rows that were just removed.
			lstSearch.DataBinding();
		}

		#region 마우스 드래그 앤 드랍

		private string GetStr(string name)
		{
			return Localizer.GetString(name);
		}
		/// <summary>
		/// A DragSize rectangle centred on the last press over a row; it stays Rectangle.Empty
		/// until the first such press.
		/// </summary>
		protected Rectangle _dragBounds;        // ドラッグ時に移動機能を起動するサイズ

		/// <summary>
		/// ドラッグ&ドロップの情報を破棄します。
		/// </summary>
		private void DragDropInfoClear()
		{
			// Only the index is reset; the old rectangle remains, and MouseMove relies on the -1
			// index to block a drag.
			_dragIndex = -1;
		}

		private void ContentsMouseDown(object sender, MouseEventArgs e)
		{
			int index = lstSearch.GetIndexAtPoint(e.Location);
			if (index != -1)
			{
				_dragIndex = index;  // ドラッグ対象インデックスをセット
				Size dragSize = SystemInformation.DragSize;
				// With DragSize 4x4 and a press at (100, 50), the rectangle spans (98, 48) with
				// size 4x4.
				Point p = new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2));
				_dragBounds = new Rectangle(p, dragSize);
			}
			else
			{
				// ドラッグ情報があったら、クリア
				DragDropInfoClear();
			}
		}

		private void ContentsMouseMove(object sender, MouseEventArgs e)
		{
			// マウスの左ボタンが押されているかどうか
			if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
			{
				return;
			}

			// 移動機能を起動するサイズ内のとき以外にドラッグが行われた
			if (_dragBounds == Rectangle.Empty || _dragBounds.Contains(e.Location))
			{
				return;
			}

			// ドラッグの処理
			if (_dragIndex != -1)
			{
				// リストからデータ行を取得
				DataRow[] dr = lstSearch.SelectedDataRows.ToArray();

				// ドロップ可能なデータが存在するか
				if (dr.Length > 0)
				{
					// ドラッグ開始
					if (dr.Length > 0)
					{
						// DoDragDrop does not return until the drop completes or is cancelled.
						lstSearch.DoDragDrop(dr,
							(DragDropEffects.Copy
							| DragDropEffects.Move
							| DragDropEffects.Link
							| DragDropEffects.Scroll));
					}
				}
			}
		}

		/// <summary>
		/// OnMouseUpイベント
		/// </summary>
		private void ContentsMouseUp(object sender, MouseEventArgs e)
		{
			DragDropInfoClear();
		}

		/// <summary>
		/// OnMouseLeaveイベント
		/// </summary>
		private void ContentsMouseLeave(object sender, EventArgs e)
		{
			DragDropInfoClear();
		}

		#endregion // 마우스 드래왼 앤 드롭



		private void lstSearch_DoubleClick(object sender, EventArgs e)
		{
			// ユーザーのダブルクリック時も処理する
			MouseEventArgs mouseEventArgs = e as MouseEventArgs;
			// Double-clicks not raised with mouse data, or made with another button, are ignored.
			if (mouseEventArgs == null || (mouseEventArgs != null && mouseEventArgs.Button != MouseButtons.Left))
			{
				return;
			}

			// Only the X coordinate is used; -1 means the click fell outside every column.
			int columnIndex = lstSearch.GetColumnIndexAtPoint(mouseEventArgs.X);
			if (columnIndex == -1)
			{
				return;
			}

			DataRow selectedRow = lstSearch.SelectedDataRow;
			if (selectedRow == null)
			{
				return;
			}
			UserInfo userInfo = new UserInfo(selectedRow);
			UxBarItem uxBarItem = null;
			String telnumber = "";
			// The user's configured action decides the outcome: chat and message build a bar item,
			// the phone options read tel1 or mob1, and every other value does nothing.
			switch (SystemLoader.Environment.Basic.DoubleClickAction)
			{
				case DoubleClickAction.Chatting:
					uxBarItem = new UxBarItem("control", "chatting", "chatting");
					break;
				case DoubleClickAction.WriteMessage:
					uxBarItem = new UxBarItem("control", "write_message", "write_message");
					break;
				case DoubleClickAction.PhoneCall:
					telnumber = selectedRow["tel1"].ToString();
					break;
				case DoubleClickAction.MobileCall:
					telnumber = selectedRow["mob1"].ToString();
					break;
				case DoubleClickAction.None:
					break;
				case DoubleClickAction.ShowContextMenu:
					break;
				default:
					break;
			}
			// A bar item takes precedence; the phone branch runs only when a non-empty number was
			// read.
			if (uxBarItem != null)
				ActionManager.ActionProc(this, new ActionEventArgs(this, "MainSearchPage", uxBarItem, userInfo));
			else if(telnumber!="") // 전화걸기 추가
			{
				// Dashes are stripped, so "02-123-4567" becomes "021234567".
				telnumber = telnumber.Replace("-", ""); 
				// 폰 상태가  정상인 경우
				if (Data.Info.MyInfo.Instance.PhoneStatus == PhoneStatusType.Idle)
				{
					// 전화걸기
					Manager.PhoneActionHandler.CallPhoneCall(this, this, telnumber);
				}
					//통화중이거나, 통화 벨 울리는 경우
				else if (Data.Info.MyInfo.Instance.PhoneStatus == PhoneStatusType.Active || Data.Info.MyInfo.Instance.PhoneStatus == PhoneStatusType.Ring)
				{
					// 전화 끊기
					Manager.PhoneActionHandler.CallHangUp(this, this);
				}
			}
			
		}

		#region MainPage 인터페이스 구현

		/// <summary>
		/// 페이지가 로드될 때 호출된다
		/// </summary>
		public void PageLoad()
		{
			// Do, Nothing
		}
		/// <summary>
		/// 페이지가 표시될 때 호출된다
		/// </summary>
		public void PageShow()
		{
			// Showing and closing only toggle visibility; the search results stay in the table
			// between visits.
			this.Visible = true;
		}
		/// <summary>
		/// 다른 페이지로 전환될 때 호출된다
		/// </summary>
		public void PageClosed()
		{
			this.Visible = false;
		}
		/// <summary>
		/// 페이지가 해제될 때 호출된다
		/// </summary>
		public void PageDispose()
		{
		}
		/// <summary>
		/// 내정보가 로드될 때 호출된다
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void Login(object sender, object e)
		{
			// Do, Nothing
		}
		/// <summary>
		/// 로그아웃될 시 호출된다
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void Logout(object sender, object e)
		{
			// Do, Nothing
		}
		/// <summary>
		/// DataSource를 바인딩할 때 호출된다
		/// </summary>
		/// <param name="source"></param>
		public void DataSourceBind(object source)
		{
			// Do, Nothing
		}
		/// <summary>
		/// 기초데이터를 서버에서 받아온 후 호출된다
		/// </summary>
		public void PageInitialize()
		{
			// Do, Nothing
		}

		#endregion //MainPage 인터페이스 구현

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container only during explicit disposal, never from a
			// finaliser.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout; the Text and ColumnName it gives colh_uNM are replaced in the
		/// constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lstSearch = new UserListBox();
			this.colh_uNM = new Gallatia.Windows.Forms.SmartColumnHeader();
			this.SuspendLayout();
			// 
			// lstSearch
			// 
			this.lstSearch.BackColor = System.Drawing.Color.White;
			this.lstSearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lstSearch.CheckBoxs = true;
			this.lstSearch.ColumnEndColor = System.Drawing.Color.FromArgb(125, 165, 224);
			this.lstSearch.Columns.AddRange(new Gallatia.Windows.Forms.SmartColumnHeader[] {
				this.colh_uNM});
			this.lstSearch.ColumnStartColor = System.Drawing.Color.FromArgb(203, 225, 252);
			this.lstSearch.ColumnWidth = 60;
			this.lstSearch.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstSearch.GridLinesColor = System.Drawing.Color.FromArgb(203, 225, 252);
			this.lstSearch.ItemHeight = 21;
			this.lstSearch.ItemPadding = new System.Windows.Forms.Padding(0);
			this.lstSearch.Location = new System.Drawing.Point(0, 0);
			this.lstSearch.MultiSelect = true;
			this.lstSearch.Name = "lstSearch";
			this.lstSearch.Size = new System.Drawing.Size(255, 307);
			this.lstSearch.TabIndex = 2;
			this.lstSearch.ViewMode = Gallatia.Windows.Forms.ViewMode.Details;
			this.lstSearch.ViewStatusImage = true;
			// 
			// colh_uNM
			// 
			this.colh_uNM.ColumnName = "";
			this.colh_uNM.DisplayIndex = 0;
			this.colh_uNM.Name = "colh_uNM";
			this.colh_uNM.Text = "이름";
			this.colh_uNM.Width = 110;
			// 
			// MainSearchPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.lstSearch);
			Name = "MainSearchPage";
			this.Size = new System.Drawing.Size(255, 307);
			this.ResumeLayout(false);
		}

	}
}
