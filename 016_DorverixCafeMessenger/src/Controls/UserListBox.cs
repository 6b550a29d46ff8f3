using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Timers;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.Core;
using Gallatia.Windows.Forms;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Drawing;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Handler;
using Dorverix.Data;
using Dorverix.CafeMessenger;
using static Dorverix.CafeMessenger.LogUtil;

namespace Dorverix.CafeMessenger.Controls
{
	/// <summary>
	/// A user list that draws its own items for each UserListViewMode. It polls the presence of
	/// visible users, loads photos on demand, supports click to dial and deletion, and answers
	/// context menu conditions.
	/// </summary>
	internal class UserListBox : SmartListBox, ISupportPicture, ISupportContextMenu
	{
		// 리스트 화면 타입
		private Dorverix.CafeMessenger.Handler.ContextMenuHandler _contextMenu;
		private UserListBox.UserListBoxPainter _painter;
		private UserListViewMode _viewType;

		[DefaultValue( typeof( UserListViewMode ), "ThinList" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public UserListViewMode ViewType
		{
			get { return _viewType; }

			set
			{
				if ( _viewType != value )
				{
					_viewType = value;

					this.SuspendLayout();

					// ThinList and DetailList fix the item height and width (21/150 and 45/200).
					// ListView uses the base rendering. The unified modes only switch to details
					// and keep their size.
					switch ( _viewType )
					{
						case UserListViewMode.ThinList:
							this.ViewMode = ViewMode.Details;
							this.ItemHeight = 21;
							base.ResetPainter();
							this.Width = 150;
							break;
                        
						case UserListViewMode.DetailList:
							this.ViewMode = ViewMode.Details;
							this.ItemHeight = 45;
							this.Width = 200;
							break;
                        
						case UserListViewMode.ListView:
							this.ViewMode = ViewMode.ListView;
							break;

                        case UserListViewMode.UnifiedSenderList:
                        case UserListViewMode.UnifiedReceiverList:
                            this.ViewMode = ViewMode.Details;
                            break;
					}
					// Scroll bars are recomputed after the size changes, before layout resumes.
					base.ScrollBarBounding();
					base.ResumeLayout();

					// Skipped in the designer, where repainting is not needed.
					if ( !this.DesignMode )
					{
						this.Invalidate();
					}
				}
			}
		}

		#region 정렬 관련 프로퍼티
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public SortInfo SortInfo { get; set; }

		[Browsable( false )]
		public string SortString
		{
			get
			{
				// Empty when no SortInfo is set.
				if ( SortInfo == null )
					return string.Empty;
				else
					return SortInfo.ToString();
			}
		}
		#endregion

		#region 상태 정보 관련
		private bool _viewStatusImage;

		/// <summary>
		/// 리스트뷰 상태값을 출력할 것인지 여부를 얻거나 설정한다
		/// 상태값은 상대방의 상태값과 전화기 상태값이 합쳐짐
		/// </summary>
		[DefaultValue( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public bool ViewStatusImage
		{
			get { return _viewStatusImage; }
			set
			{
				if ( _viewStatusImage != value )
				{
					_viewStatusImage = value;

					if ( !this.DesignMode )
					{
						this.Invalidate();
					}
				}
			}
		}

        private Dictionary<string, Bitmap> thumbnailDic = new Dictionary<string, Bitmap>();
        private List<String> requestList = new List<string>();

		private Dictionary<string, StatusValue> _dicUserStatus = new Dictionary<string, StatusValue>();
		#endregion

		private List<string> _phoneNumberColumns;

		/// <summary>
		/// Click To Dialing 지원 객체의 전화번호 컬럼 리스트를 얻는다.
		/// </summary>
		[Browsable( false )]
		public List<string> PhoneNumberColumns
		{
			get { return _phoneNumberColumns; }
		}

		/// <summary>
		/// Click To Dialing을 사용할지 여부를 얻거나 설정한다.
		/// </summary>
		[DefaultValue( false )]
		[Description( "Click To Dialing을 사용할지 여부를 가져오거나 설정합니다." )]
		public bool ClickToDialing
		{
			get;
			set;
		}

		/// <summary>
		/// 항목 삭제를 지원할지 여부를 얻거나 설정한다.
		/// </summary>
		[DefaultValue( false )]
		[Description( "항목 삭제를 지원할지 여부를 가져오거나 설정합니다." )]
		public bool SupportDelete
		{
			get;
			set;
		}

		// 삭제 개체를 클릭하면 삭제를 할 것인지 여부를 갖는다.
		private bool _clickToDelete;

		/// <summary>
		/// 삭제 영역을 클릭하면 데이터를 삭제할지 여부를 얻거나 설정한다.
		/// ViewMode = ListBox일 때만 사용된다.
		/// </summary>
		[DefaultValue( false )]
		[Description( "삭제 영역을 클릭하면 데이터를 삭제할지 여부를 가져오거나 설정합니다." +
		              "\r" + "ViewMode = ListBox일 때만 사용된다." )]
		public bool ClickToDelete
		{
			get { return _clickToDelete; }
			set
			{
				if ( _clickToDelete != value )
				{
					_clickToDelete = value;
					if ( !this.DesignMode )
						this.Invalidate();
				}
			}
		}

		/// <summary>
		/// The ThinList hit area is 4 pixels narrower than this width.
		/// </summary>
		private int _deleteWidth = 15;

		[DefaultValue( 15 )]
		[Description( "삭제 영역의 너비를 가져오거나 설정합니다." )]
		public int DeleteColumnWidth
		{
			get { return _deleteWidth; }
			set
			{
				if ( _deleteWidth != value )
				{
					_deleteWidth = value;
					if ( !this.DesignMode )
						this.Invalidate();
				}
			}
		}

		/// <summary>
		/// 정렬 순서를 변경한 경우 발생하는 이벤트 입니다.
		/// </summary>
		public event EventHandler SortInfoChanged;

        /// <summary>
        /// 셀에 출력할 문자열을 얻을 때 발생하는 이벤트 입니다.
        /// </summary>
        public event EventHandler<DrawCellEventArgs> CellString;
			
		private System.ComponentModel.IContainer components;
		private System.Timers.Timer _timer;
		
		public UserListBox()
		{
			if ( components == null )
			{
				components = new System.ComponentModel.Container();
			}

			components = new System.ComponentModel.Container();
			// Registered in components, so it is disposed together with this control.
			_contextMenu = new ContextMenuHandler( this, components, null );
			_contextMenu.SetContextMenu( this );
			_painter = new UserListBoxPainter( this );

			// These columns count as phone numbers for click to dial and the call icon.
			// PhoneNumberColumns returns this same list, so entries added through it take effect.
			_phoneNumberColumns = new List<string>();
			_phoneNumberColumns.Add( "tel1" );
			_phoneNumberColumns.Add( "tel2" );
			_phoneNumberColumns.Add( "mob1" );

			this.ColumnClick += new ColumnClickEventHandler( OnSortOrderChanged );

			// Presence is polled every 300 ms.
			_timer = new System.Timers.Timer( 300 );
			// With SynchronizingObject set, Elapsed is marshalled onto this control's UI thread,
			// so the handler can read rows and call Invalidate directly.
			_timer.SynchronizingObject = this;
			_timer.Elapsed += new ElapsedEventHandler( RefreshTimeElapsed );

			_timer.Start();
		}

        private bool _isDisposed;

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
                // Set first, so a tick already queued on the UI thread sees it and returns before
                // touching the timer that is nulled below.
                _isDisposed = true;

				if ( _timer != null )
				{
					// Unhooked before stopping, so no further tick reaches the handler.
					_timer.Elapsed -= RefreshTimeElapsed;
					_timer.Stop();
					_timer.Dispose();
				}

				if ( _painter != null )
				{
					_painter.Dispose();
				}

				if ( _dicUserStatus != null )
				{
					_dicUserStatus.Clear();
				}

                if (thumbnailDic != null)
                {
                    thumbnailDic.Clear();
                }

				_timer = null;
				_painter = null;
				_dicUserStatus = null;

				this.ColumnClick -= OnSortOrderChanged;

                CellString = null;
                SortInfoChanged = null;
			}
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
        private void RefreshTimeElapsed(object sender, ElapsedEventArgs e)
        {
            if (_isDisposed)
                return;

            // Stopped before the pass and restarted only at the end, so with a 300 ms interval a
            // slow pass never overlaps the next tick.
            _timer.Stop();

            if (!this.ViewStatusImage)
                return;


            bool bChanged = false;

            StatusValue statusValue;
            // Only the rows currently on screen are polled; DisplayToIndex itself is excluded.
            for (int i = this.DisplayFromIndex; i < this.DisplayToIndex; i++)
            {
                DataRow row = this.GetDataRow(i);
                if (row.DataRowIsActive())
                {
                    UserInfo user = null;
                    // A row can hold its user in three ways, tried in this order: a nested DataRow
                    // in "Row", a UserInfo in "Info", or the row itself. Every place below that
                    // builds a UserInfo from a row repeats the same order.
                    if(row.Table.Columns.Contains("Row") && !row.IsNull("Row"))
                        user = new UserInfo((DataRow)row["Row"]);
                    else if(row.Table.Columns.Contains("Info") && !row.IsNull("Info"))
                        user = (UserInfo)row["Info"];
                    else
                        user = new UserInfo(row);
                    
                    if (user != null)
                    {
                        // The first time a user is seen, a copy of their status is stored and
                        // counts as a change. Later ticks compare Status and PhoneStatus against
                        // that copy and update it in place. Entries are keyed by OriginUserId and
                        // are cleared only on dispose.
                        if (!_dicUserStatus.ContainsKey(user.OriginUserId))
                        {
                            statusValue = DataManager.GetStatusValue(user.OriginUserId);
                            _dicUserStatus.Add(user.OriginUserId, new StatusValue(statusValue));
                            bChanged = true;
                        }
                        else if (_dicUserStatus.TryGetValue(user.OriginUserId, out statusValue))
                        {
                            StatusValue cur = DataManager.GetStatusValue(user.OriginUserId);
                            if (statusValue.PhoneStatus != cur.PhoneStatus)
                            {
                                bChanged = true;
                            }

                            if (statusValue.Status != cur.Status)
                            {
                                bChanged = true;
                            }

                            statusValue.Status = cur.Status;
                            statusValue.PhoneStatus = cur.PhoneStatus;
                        }
                    }
                }
            }

            // Repaint only when a visible user's status or phone status differs from the cached
            // copy.
            if (bChanged == true)
            {
                this.Invalidate();
            }

            if(!_isDisposed)
                _timer.Start();
        }
		
		private void OnSortOrderChanged( object sender, ColumnClickEventArgs e )
		{
			// This is the order before the click; the switch below flips it.
			SortOrder sortOrder = this.SortOrder;
			SmartColumnHeader column = this.Columns[ e.Column ];
			string columnName = column.ColumnName;

			DataTable table = null;

			if ( this.DataSourceType == DataSourceTypeEnum.DataTable )
			{
				table = ( DataTable )this.DataSource;
			}
			else if ( this.DataSourceType == DataSourceTypeEnum.DataView )
			{
				table = ( ( DataView )this.DataSource ).Table;
			}
			// Columns that exist only in the list header and not in the table cannot be sorted,
			// and the order stays unchanged.
			if ( !table.Columns.Contains( column.ColumnName ) )
			{
				return;
			}

			// Each click toggles the order. An unsorted or descending column becomes ascending; an
			// ascending one becomes descending. Example: Ascending on "uNM" gives the sort string
			// "uNM DESC".
			switch ( sortOrder )
			{
				case SortOrder.None:
				case SortOrder.Descending:
					sortOrder = SortOrder.Ascending;
					columnName += " ASC";
					break;
				case SortOrder.Ascending:
					sortOrder = SortOrder.Descending;
					columnName += " DESC";
					break;
			}

			// Only a DataView source is actually re-sorted here. With a DataTable source, only
			// SortOrder, SortInfo and the event change.
			if ( this.DataSourceType == DataSourceTypeEnum.DataView )
			{
				( ( DataView )this.DataSource ).Sort = columnName;
			}

			this.SortOrder = sortOrder;

			if ( this.SortInfo != null )
			{
				this.SortInfo.SortColumHeader = column;
				this.SortInfo.SortOrder = sortOrder;
			}

			if ( SortInfoChanged != null )
			{
				SortInfoChanged( this, EventArgs.Empty );
			}
		}

		protected override void OnDoubleClick( EventArgs e )
		{
			MouseEventArgs me = e as MouseEventArgs;

			// Only left-button double-clicks that carry mouse coordinates are handled.
			if ( ( me == null ) || ( ( me != null ) && ( me.Button != MouseButtons.Left ) ) )
			{
				return;
			}

			int column = this.GetColumnIndexAtPoint( me.X );

			if ( column == -1 )
			{
				return;
			}

			DataRow row = this.SelectedDataRow;

			if ( row == null )
			{
				return;
			}

			string columnName = this.Columns[ column ].ColumnName;
			string phoneNumber = string.Empty;

			// Click To Dialing
			if ( this.ClickToDialing && _phoneNumberColumns.Contains( columnName ) )
			{
				phoneNumber = DataRowUtils.GetString( row, columnName );

				if ( !string.IsNullOrEmpty( phoneNumber ) )
				{
					PhoneActionHandler.CallPhoneCall( this, this, phoneNumber );
				}
			}
			else
			{
				base.OnDoubleClick( e );
			}
		}

		protected override void OnMouseDown( MouseEventArgs e )
		{
			base.OnMouseDown( e );

			if ( e.Button != MouseButtons.Left )
				return;

			// Click deletion needs both SupportDelete and ClickToDelete, and is off in ListView
			// mode.
			if ( this.SupportDelete && this.ViewMode != ViewMode.ListView && this.ClickToDelete )
			{
				int idx = this.GetIndexAtPoint( e.Location );
				DataRow row = this.GetDataRow( idx );

				if ( row != null )
				{
					Rectangle bound = this.GetItemBound( idx );

					if ( this.ViewType == UserListViewMode.ThinList )
					{
						// The ThinList hit area is the rightmost DeleteColumnWidth - 4 pixels,
						// inset 3 at top and bottom. With the default 15 and ItemHeight 21 that is
						// an 11 x 15 pixel area at the item's right edge.
						bound = new Rectangle( bound.Right - ( this.DeleteColumnWidth - 4 ), bound.Y + 3, this.DeleteColumnWidth - 4, bound.Height - 6 );
					}
					else if ( this.ViewType == UserListViewMode.DetailList )
					{
						// Matches the 11-pixel X strip that OnDrawDetailItem paints, inset 2 at
						// top and bottom.
						bound = new Rectangle( bound.Right - 11, bound.Y + 2, 11, bound.Height - 4 );
					}

					// The unified view types do not narrow the bound, so a click anywhere on such
					// an item removes it.
					if ( bound.Contains( e.Location ) )
					{
						this.ItemDelete( row );
					}
				}
			}
		}

		protected override void OnKeyDown( KeyEventArgs e )
		{
			base.OnKeyDown( e );

			if ( this.SupportDelete )
			{
				// Delete removes the selection; Ctrl+Delete empties the whole table.
				if ( !e.Control && e.KeyCode == Keys.Delete )
				{
					this.ItemDelete( this, EventArgs.Empty );
				}
				else if ( e.Control && e.KeyCode == Keys.Delete )
				{
					this.ItemDeleteAll( this, EventArgs.Empty );
				}
			}
		}

		private void ItemDelete( DataRow row )
		{
			DataTable table = null;

			switch ( this.DataSourceType )
			{
				case DataSourceTypeEnum.DataTable:
					table = ( DataTable )this.DataSource;
					break;
				case DataSourceTypeEnum.DataView:
					table = ( ( DataView )this.DataSource ).Table;
					break;
			}

			if ( table != null && row.DataRowIsActive() )
			{
				// With a DataView source, the row is removed from the underlying table, not only
				// from the view. Rows that are already detached or deleted are skipped.
				table.Rows.Remove( row );
			}
		}

		private void ItemDelete( object sender, EventArgs e )
		{
			if ( this.MultiSelect )
			{
				if ( this.SelectedDataRows.Count > 0 )
				{
					// The selection is copied to an array first, so the loop does not enumerate
					// SelectedDataRows while the removals change it.
					DataRow[] rows = new DataRow[ this.SelectedDataRows.Count ];

					this.SelectedDataRows.CopyTo( rows, 0 );

					foreach ( DataRow row in rows )
					{
						this.ItemDelete( row );
					}
				}
			}
			else
			{
				if ( this.SelectedDataRow != null )
					this.ItemDelete( ( DataRow )this.SelectedDataRow );
			}
		}

		private void ItemDeleteAll( object sender, EventArgs e )
		{
			DataTable table = null;

			switch ( this.DataSourceType )
			{
				case DataSourceTypeEnum.DataTable:
					table = ( DataTable )this.DataSource;
					break;
				case DataSourceTypeEnum.DataView:
					table = ( ( DataView )this.DataSource ).Table;
					break;
			}

			if ( table == null )
				return;

			// BeginLoadData turns off notifications, index maintenance and constraints while every
			// row is removed; EndLoadData turns them back on.
			table.BeginLoadData();

			// Rows are removed from the front until the table is empty. An empty table does
			// nothing between the two load calls.
			while ( table.Rows.Count > 0 )
			{
				table.Rows.RemoveAt( 0 );
			}

			table.EndLoadData();
		}

		private Bitmap GetUserImagePicture( UserInfo info )
		{
            // While a request for a user is in flight, this returns null and the caller draws the
            // placeholder. No second request goes out until SetPicture stores the picture.
            if (requestList.Contains(info.OriginUserId))
                return null;

            lock (thumbnailDic)
            {
                if (thumbnailDic.ContainsKey(info.OriginUserId))
                {
                    return thumbnailDic[info.OriginUserId];
                }
                else
                {
                    // Marked pending before the request is sent, so repaints during the wait do
                    // not request it again.
                    requestList.Add(info.OriginUserId);
                    PictureManager.RequestPicture(this, info.OriginUserId, info.OriginUserType);
                }
            }
			return null;
		}

		public void SetPicture( string userId, string filePath )
		{
			try
			{
				Bitmap photoOrgImg;
				// Scaled to the 40 x 40 photo box that OnDrawDetailItem draws, on a white
				// background.
				Bitmap photoImg = ImagePaint.GetDorverixPicture( filePath, 40, 40, Color.White, false, out photoOrgImg );

				if ( photoImg != null )
				{
                    lock (thumbnailDic)
                    {
                        // Only the first picture for an id is kept; a later one for the same id is
                        // not stored.
                        if (!thumbnailDic.ContainsKey(userId))
                        {

                            requestList.Remove(userId);
                            // The cache gets a clone, and the image returned by the loader is
                            // disposed.
                            thumbnailDic.Add(userId, (Bitmap)photoImg.Clone());

                            photoImg.Dispose();
                            photoImg = null;
                        }
                    }
				}

				photoOrgImg.Dispose();
				photoOrgImg = null;
			}
			catch ( Exception ex )
			{
				DLog.ERROR( "UserListBox.SetPicture: {0}", ex.ToString() );
			}

			// Repaints even when loading failed, so the list reflects whatever is cached now.
			this.Invalidate();
		}
		
		#region ISupportContextMenu 멤버
		/// <summary>
		/// Builds the comma-separated key:value tokens the context menu uses to decide which items
		/// apply. Example: one selected Customer who is online and is not the current user gives
		/// "g_edit:false,u_edit:false,user:customer,group:empty,sel:single,usta:online,me:false".
		/// </summary>
		public string GetCondition()
		{
			List<string> condition = new List<string>();

			condition.Add( "g_edit:false" );
			condition.Add( "u_edit:false" );

			int selectCnt = 0;

			// Single-select counts 0 or 1. Multi-select counts the selected indexes, so two or
			// more selected rows take the last branch.
			if (this.MultiSelect == false)
				selectCnt = this.SelectedIndex == -1 ? 0 : 1;
			else
				selectCnt = this.SelectedIndexs.Count;

			if ( selectCnt == 0 )
			{
				condition.Add( "group:empty" );
				condition.Add( "user:empty" );
				condition.Add( "sel:empty" );
			}
			else if ( selectCnt == 1 )
			{
				DataRow row = this.MultiSelect ? this.SelectedDataRows[ 0 ] : this.SelectedDataRow;

				if ( row == null )
				{
					DLog.ERROR( "[UserListBox.GetCondition] Row Data Is Null!  IsMultiSelect:{0}", this.MultiSelect);
					condition.Add( "group:empty" );
					condition.Add( "user:empty" );
					condition.Add( "sel:empty" );
					return string.Join( ",", condition.ToArray() );
				}

				// If the selected row has already been removed from its table, the condition
				// string is empty.
				if ( row.RowState == DataRowState.Detached )
					return "";

				UserInfo info = null;

				if(row.Table.Columns.Contains("Row") && !row.IsNull("Row"))
					info = new UserInfo((DataRow)row["Row"]);
				else if(row.Table.Columns.Contains("Info") && !row.IsNull("Info"))
					info = (UserInfo)row["Info"];
				else
					info = new UserInfo(row);

				UserType type = info.OriginUserType;

				condition.Add( string.Format( "user:{0}", type.ToString().ToLower() ) );
				condition.Add( "group:empty" );
				condition.Add( "sel:single" );

				StatusValue status = DataManager.GetStatusValue( info.OriginUserId );
				if ( status.IsOnLine )
				{
					condition.Add( string.Format( "usta:online" ) );
				} 
                if (MyInfo.ItisMe(info.OriginUserId))
                {
                    condition.Add(string.Format("me:true"));
                }
                else
                {
                    condition.Add(string.Format("me:false"));
                }
			}
			else
			{
				bool hasUser = false;
				bool hasCustomer = false;
				bool hasRegendaAccount = false;

				// Starts true and turns false once a checked row is offline, so "usta:online"
				// means every checked row was online.
				bool bIsOnLine = true;
                // "me:true" is reported if any selected row is the current user.
                bool isMe = false;

				UserType type;

				foreach ( DataRow row in this.SelectedDataRows )
				{
					if ( row.DataRowIsActive() ) 
					{
                        UserInfo info = null;

                        if (row.Table.Columns.Contains("Row") && !row.IsNull("Row"))
                            info = new UserInfo((DataRow)row["Row"]);
                        else if (row.Table.Columns.Contains("Info") && !row.IsNull("Info"))
                            info = (UserInfo)row["Info"];
                        else
                            info = new UserInfo(row);

                        type = info.OriginUserType;

						if ( !hasUser && type == UserType.Ixvavel )
						{
							hasUser = true;
						}

						if ( !hasCustomer && type == UserType.Customer )
						{
							hasCustomer = true;
						}

						if ( !hasRegendaAccount && type == UserType.RegendaAccount )
						{
							hasRegendaAccount = true;
						}

						if ( hasUser && hasCustomer && hasRegendaAccount )
						{
							break;
						}


						if ( DataManager.GetStatusValue( UserTable.GetOriginUserId( row ) ).IsOnLine && bIsOnLine != false )
							bIsOnLine = true;
						else
							bIsOnLine = false;

                        if (MyInfo.ItisMe(UserTable.GetOriginUserId(row)))
                            isMe = true;
					}
				}

				// The reported type follows a fixed priority: Ixvavel, then Customer, then
				// RegendaAccount, and Unknown when none of these was seen.
				if ( hasUser )
				{
					type = UserType.Ixvavel;
				}
				else if ( !hasUser && hasCustomer == true )
				{
					type = UserType.Customer;
				}
				else if ( !hasUser && !hasCustomer && hasRegendaAccount == true )
				{
					type = UserType.RegendaAccount;
				}
				else
				{
					type = UserType.Unknown;
				}

				condition.Add( string.Format( "user:{0}", type.ToString().ToLower() ) );
				condition.Add( "group:empty" );
				condition.Add( "sel:multi" );

				if ( bIsOnLine == true )
				{
					condition.Add( string.Format( "usta:online") );
				}
                if (isMe)
                {
                    condition.Add(string.Format("me:true"));
                }
                else
                {
                    condition.Add(string.Format("me:false"));
                }

				ContextMenuHandler.IsGroup = false;
				ContextMenuHandler.IsUser = true;
			}
			ContextMenuHandler.IsGroup = false;
			ContextMenuHandler.IsUser = true;

			return string.Join( ",", condition.ToArray() );
		}

		/// <summary>
		/// Returns null when nothing is selected in single-select mode. Multi-select mode returns
		/// an array instead, which may be empty. Inactive rows are skipped.
		/// </summary>
		public UserInfo[] GetSelectedUserInfo()
		{
			if ( !this.MultiSelect )
			{
				if ( this.SelectedIndex == -1 )
				{
					return null;
				}

				DataRow row = this.SelectedDataRow;
                
				UserInfo info = null;

				if(row.Table.Columns.Contains("Row") && !row.IsNull("Row"))
					info = new UserInfo((DataRow)row["Row"]);
				else if(row.Table.Columns.Contains("Info") && !row.IsNull("Info"))
					info = (UserInfo)row["Info"];
				else
					info = new UserInfo(row);

				if(info == null)
					return null;

				return new UserInfo[] { info };
			}
			else
			{
				List<UserInfo> infoList = new List<UserInfo>();

				foreach ( DataRow row in this.SelectedDataRows )
				{
					if ( row.DataRowIsActive() )
					{
						UserInfo info = null;

                        if (row.Table.Columns.Contains("Row") && !row.IsNull("Row"))
                            info = new UserInfo((DataRow)row["Row"]);
                        else if (row.Table.Columns.Contains("Info") && !row.IsNull("Info"))
                            info = (UserInfo)row["Info"];
                        else
                            info = new UserInfo(row);

                        if (info != null)
                            infoList.Add(info);
					}
				}

				return infoList.ToArray();
			}
		}
		
		public object GetGroupInfos()
		{
			return null;
		}

		/// <summary>
		/// Must list the same actions that GetCustomData answers.
		/// </summary>
		public bool HasCustomData( string action )
		{
			switch ( action )
			{
				case "registered_mail":
					return true;
				default:
					break;
			}

			return false;
		}

		public object GetCustomData( string action )
		{
			string _log = "MainTreePage.GetCustomData";

			switch ( action )
			{
				case "registered_mail":
					{
						UserInfo[] userInfos = this.GetSelectedUserInfo();
						// Only the first selected user counts. With no selection, an empty string
						// is returned rather than null.
						DataRow data = ( userInfos == null || userInfos.Length < 1 ) ? null : userInfos[ 0 ].Row;

						if ( data == null )
						{
							DLog.INFO( "{0} registered_mail Selected Node is null", _log );
							return string.Empty;
						}

						return UserTable.GetOriginUserId( data );
					}
				default:
					break;
			}

			return null;
		}
		#endregion


        public void ActionProc(object sender, ActionEventArgs e)
        {

        }

		protected override void OnDrawItem( SmartDrawItemEventArgs e )
		{
			// The painter handles only Details mode; the other modes use the base drawing.
			if ( this.ViewMode != ViewMode.Details )
			{
				base.OnDrawItem( e );
				return;
			}

			_painter.OnDrawItem( e );
		}

		protected override void OnDrawSubItems( SmartDrawSubItemEventArgs e )
		{
			_painter.OnDrawSubItems( e );
		}

		#region 리스트 사이즈 구하기	

		/// <summary>
		/// Draws items and cells for the owning list and measures its column widths. Its two icons
		/// are loaded once and disposed with it.
		/// </summary>
		private class UserListBoxPainter : IDisposable
		{
			#region Definitions
			private readonly UserListBox o;

			// 옆 컨텍스트 이미지 여백
			private const int ContextImageMargin = 2;

			// 왼쪽 상태 이미지 여백
			private const int StatusImageMargin = 2;

			// 체크박스 여백
			private const int CheckBoxMargin = 18;

			private Image _imgDirectCall;
			private Image _imgDelete;

			#endregion

			public UserListBoxPainter( UserListBox owner )
			{
				o = owner;

				// The painter supplies the owner's column widths.
				o.MeasureColumnWidth += this.MeasureColumnWidth;

				IconSize size = UIUtils.IsSilverMode ? IconSize.SilverSize : IconSize.BaseSize;

				_imgDirectCall = ResManager.GetIconImage( "call_dialing", size );
				_imgDelete = ResManager.GetIconImage( "delete", size );
			}

			#region IDisposable 멤버

			public void Dispose()
			{
				Dispose( true );
			}

			#endregion

			protected virtual void Dispose( bool disposing )
			{
				if ( disposing )
				{
					if ( _imgDirectCall != null )
						_imgDirectCall.Dispose();

					if ( _imgDelete != null )
						_imgDelete.Dispose();
				}
			}

            private Bitmap _photoNoneImage;

            public Bitmap PhotoNoneImage
            {
                get
                {
                    // The placeholder is built once and kept for the painter's lifetime.
                    if (_photoNoneImage == null)
                    {
                        Bitmap orgImg;
                        _photoNoneImage = ImagePaint.GetDorverixPicture(PictureManager.PhotoNonePath, 40, 40, Color.White, false, out orgImg);
                    }
                    return _photoNoneImage;
                }
            }

			#region OnDrawItem
			public void OnDrawItem( SmartDrawItemEventArgs e )
			{
				switch ( o.ViewType )
				{
					default:
						return;

					case UserListViewMode.ThinList:
						OnDrawThinItem( e );
						break;

					case UserListViewMode.DetailList:
						OnDrawDetailItem( e );
						break;

                    case UserListViewMode.UnifiedSenderList:
                        OnDrawSenderUnifiedThinItem(e);
                        break;
                    case UserListViewMode.UnifiedReceiverList:
                        OnDrawReceiverUnifiedThinItem(e);
                        break;
				}
			}
			#endregion

			#region OnDrawSubItems
			public void OnDrawSubItems( SmartDrawSubItemEventArgs e )
			{
				Rectangle bounds = e.Bounds;

				// Keeps the text inside the control's top and bottom padding.
				bounds.Y += o.Padding.Top;
				bounds.Height -= o.Padding.Vertical;
                   

                StringFormat format = GetStringFormat(
					e.ColumnHeader.TextAlign,
					ref bounds );

                // The status icon appears only in the "uNM" column, and it shifts that cell's text
                // right.
                if (o.ViewStatusImage && string.Equals(e.ColumnHeader.ColumnName, "uNM"))
                {
                    DrawStatusImage(e.Graphics, e.Row, ref bounds);
                }
                    

				if ( o.CheckBoxs && e.ColumnHeader.DisplayIndex == 0 )
				{
                    // A 16 x 16 check box, vertically centered, 3 pixels left of the first
                    // displayed cell.
                    SmartListBox.OnDrawCheckBox(e.Graphics,
                        new Rectangle(e.Bounds.X - 3, e.Bounds.Y + (e.Bounds.Height - 16) / 2, 16, 16),
                        e.State);
				}

				string cellString = GetCellString( e.Row, e.ColumnHeader.ColumnName );
				Font cellFont = e.Font;
				Color cellColor = e.ForeColor;

				// The call icon appears only when all of these hold: the row is selected, dialing
				// is enabled, the cell is a non-empty phone cell, the current user may make
				// outbound calls, and the cell is wider than the icon plus 30 pixels.
				if ( ( e.State & DrawItemState.Selected ) == DrawItemState.Selected
				     && o.ClickToDialing
				     && o._phoneNumberColumns.Contains( e.ColumnHeader.ColumnName )
				     && !string.IsNullOrEmpty( cellString ) && bounds.Width > _imgDirectCall.Width + 30 // Call 버튼은 최소 30픽셀로..
				     && MyInfo.Instance.Auth.CallOutbound )
				{
					// Drawing the icon trims bounds from the right, so the number's text does not
					// run under it.
					DrawContextImage( e.Graphics, _imgDirectCall, ref bounds );
				}

				using ( SolidBrush b = new SolidBrush( cellColor ) )
					e.Graphics.DrawString( cellString, cellFont, b, ( RectangleF )bounds, format );
				format.Dispose();
			}
			#endregion
           
			private string GetCellString( DataRow row, string columnName )
			{
				if ( !row.DataRowIsActive() )
				{
					return string.Empty;
				}

				string cellString = string.Empty;

				switch ( columnName )
				{
					case "uID":
						// The user id column is blank for every user type other than Ixvavel.
						if ( UserTable.GetOriginUserType( row ) == UserType.Ixvavel )
						{
							cellString = DataRowUtils.GetString( row, columnName );
						}
						break;

					case "tel1":
					case "tel2":
					case "mob1":
						UserType type = UserTable.GetOriginUserType( row );
						cellString = DataRowUtils.GetString( row, columnName );

						// Phone numbers are formatted by user type, the same way for all three
						// phone columns.
						cellString = ClientUtils.ConvertPhoneNumber( type, cellString );
						break;

                    default:
						// A CellString handler overrides every other column. Its sender is this
						// painter, not the list box, and a null Text shows as empty.
						if (o.CellString != null)
						{
							DrawCellEventArgs e = new DrawCellEventArgs(row, columnName);
							o.CellString(this, e);

							cellString = e.Text ?? string.Empty;
						}
						else if ( row.Table.Columns.Contains( columnName ) )
						{
							cellString = row[ columnName ].ToString();
						}
						else
						{
							cellString = string.Empty;
						}
						break;
				}
				return cellString;
			}

			private static StringFormat GetStringFormat(
				HorizontalAlignment align,
				ref Rectangle bounds )
			{
				StringFormat format = new StringFormat( StringFormatFlags.NoWrap,
				                                        Encoding.Default.CodePage );

				format.Trimming = StringTrimming.EllipsisCharacter;
				format.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap;
				format.LineAlignment = StringAlignment.Center;

				switch ( align )
				{
					case HorizontalAlignment.Left:
						format.Alignment = StringAlignment.Near;
						break;

					case HorizontalAlignment.Center:
						format.Alignment = StringAlignment.Center;
						break;

					case HorizontalAlignment.Right:
						format.Alignment = StringAlignment.Far;
						// Right-aligned text is pulled 5 pixels in from the cell's right edge. The
						// caller owns the returned format and must dispose it.
						bounds.Width -= 5;
						break;
				}
				return format;
			}

			private void MeasureColumnWidth(
				object sender,
				SmartMeasureColumnWidthArgs e )
			{
				// An inactive row leaves the width unchanged.
				if ( !e.Row.DataRowIsActive() )
				{
					DLog.WARN( "UserListBox.UserListBoxPainter.MeasureColumnWidth e.Row is NULL" );
					return;
				}

				Graphics g = o.CreateGraphics();
				string s = GetCellString( e.Row, e.ColumnHeader.ColumnName );
				// The width is the text width plus 6 pixels. For "uNM" (compared
				// case-insensitively), it also reserves StatusIconWidth + 2 when status icons show
				// and 18 for a check box. These are the same offsets DrawStatusImage shifts the
				// text by. Example: 80 pixels of text with check boxes and no status icon gives 86
				// + 18 = 104.
				Int32 w = ( Int32 )g.MeasureString( s, o.Font ).Width + 6;
				g.Dispose();

				bool isFirstColumn = string.Compare( e.ColumnHeader.ColumnName,
				                                     "uNM",
				                                     true ) == 0;

				if ( isFirstColumn == false )
				{
					e.Width = w;
					return;
				}

				if ( o.ViewStatusImage == true )
				{
					w += UIUtils.StatusIconWidth + StatusImageMargin;
				}

				if ( o.CheckBoxs )
					w += CheckBoxMargin;

				e.Width = w;
			}

			private void DrawStatusImage(
				Graphics graphics,
				DataRow row,
				ref Rectangle bounds )
			{
				string userId = UserTable.GetOriginUserId( row );

				StatusValue status = DataManager.GetStatusValue( userId );

				int checkBoxMargin = o.CheckBoxs ? CheckBoxMargin : 0;

				Rectangle dest = new Rectangle( bounds.X + StatusImageMargin + checkBoxMargin,
                                                bounds.Y + (bounds.Height - UIUtils.GetIconSize()) / 2,
                                                UIUtils.StatusIconWidth,
                                                UIUtils.GetIconSize() );

                // RegendaAccount users show a fixed gray contact icon instead of a presence
                // status.
                if (UserTable.GetOriginUserType(row) == UserType.RegendaAccount)
                {
                    using (Bitmap icon = ResManager.GetIconImage("contact_list_gray", IconSize.BaseSize))
                    {
                        if (icon != null)
                        {
                            graphics.DrawImage(icon, new Rectangle(dest.X, dest.Y, icon.Width, icon.Height), new Rectangle(0, 0, icon.Width, icon.Height), GraphicsUnit.Pixel);
                        }
                    }
                }
                else
                {
                    ImagePaint.DrawStatusImage(graphics, dest, status.Status, status.PhoneStatus);
                }

                    // The text then starts past the check box margin, the icon and the 2-pixel
                    // gap.
                    int marginSize = checkBoxMargin + UIUtils.StatusIconWidth + StatusImageMargin;
                    bounds.X += marginSize;
                    bounds.Width -= marginSize;
			}

			protected static void DrawContextImage(
				Graphics graphics,
				Image image,
				ref Rectangle bounds )
			{
				if ( image == null )
					return;

				// Drawn flush against the right edge with a 2-pixel margin and vertically
				// centered; bounds loses that width.
				graphics.DrawImageUnscaled(
					image,
					bounds.Right - ( image.Width + ContextImageMargin ),
					bounds.Top + ( bounds.Height - image.Height ) / 2 );

				bounds.Width -= ( image.Width + ContextImageMargin );
			}

			#region OnDrawThinItem
			private void OnDrawThinItem( SmartDrawItemEventArgs e )
			{
				DataRow row = o.GetDataRow( e.Index );

				if ( ( e.State & DrawItemState.Selected ) == DrawItemState.Selected )
				{
					e.DrawBackground();
				}

				if ( !row.DataRowIsActive() )
				{
					return;
				}

                UserInfo info = null;

                if (row.Table.Columns.Contains("Row") && !row.IsNull("Row"))
                    info = new UserInfo((DataRow)row["Row"]);
                else if (row.Table.Columns.Contains("Info") && !row.IsNull("Info"))
                    info = (UserInfo)row["Info"];
                else
                    info = new UserInfo(row);

                if(info == null)
                    return;

				Rectangle bounds = e.Bounds;

				if ( o.ViewStatusImage )
				{
					// The status icon is first painted into an icon-sized bitmap, then copied,
					// vertically centered, into the item.
					Bitmap statusImg = new Bitmap( UIUtils.StatusIconWidth, UIUtils.GetIconSize() );
					Rectangle rc = new Rectangle( 0, 0, statusImg.Width, statusImg.Height );

					Graphics statusg = Graphics.FromImage( statusImg );

					bounds.X += ( statusImg.Width + StatusImageMargin );
					bounds.Width -= ( statusImg.Width + StatusImageMargin );

					Rectangle dest = new Rectangle( e.Bounds.X + StatusImageMargin,
					                                e.Bounds.Y + ( e.Bounds.Height - statusImg.Height ) / 2,
					                                statusImg.Width,
					                                statusImg.Height );

					StatusValue status = DataManager.GetStatusValue( info.OriginUserId );

					ImagePaint.DrawStatusImage(statusg,
												rc,
												status.Status,
												status.PhoneStatus);

					e.Graphics.DrawImage( statusImg, dest, rc, GraphicsUnit.Pixel );

					if ( statusImg != null )
					{
						statusImg.Dispose();
						statusImg = null;
					}

					if ( statusg != null )
					{
						statusg.Dispose();
						statusg = null;
					}
				}

				if ( o.ClickToDelete )
				{
					Rectangle rect = new Rectangle( bounds.Right - o.DeleteColumnWidth,
					                                bounds.Y,
					                                o.DeleteColumnWidth,
					                                bounds.Height );

					// The delete icon shows, and the text gives up the delete column, only while
					// the item is hot or selected.
					if ( ( e.State & DrawItemState.HotLight ) == DrawItemState.HotLight
					     || ( e.State & DrawItemState.Selected ) == DrawItemState.Selected )
					{
						e.Graphics.DrawImage( _imgDelete,
						                      new Rectangle( rect.X + ( rect.Width - _imgDelete.Width ) / 2,
						                                     rect.Y + ( rect.Height - _imgDelete.Height ) / 2,
						                                     _imgDelete.Width,
						                                     _imgDelete.Height ),
						                      new Rectangle( 0, 0, _imgDelete.Width, _imgDelete.Height ),
						                      GraphicsUnit.Pixel );

						bounds.Width -= o.DeleteColumnWidth;
					}
				}
				StringFormat stringFormatColumnCell = new StringFormat();
                stringFormatColumnCell.Alignment = StringAlignment.Near;
                stringFormatColumnCell.LineAlignment = StringAlignment.Center;
                stringFormatColumnCell.FormatFlags = StringFormatFlags.NoWrap;

                string text = string.Format("{0} {1}", info.Name, info.Position);

				using ( SolidBrush b = new SolidBrush( e.ForeColor ) )
					e.Graphics.DrawString( text, e.Font, b, bounds, stringFormatColumnCell );
				stringFormatColumnCell.Dispose();
                info = null;
			}
			#endregion

            private void OnDrawSenderUnifiedThinItem(SmartDrawItemEventArgs e)
            {
                DataRow row = o.GetDataRow(e.Index);

                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    e.DrawBackground();
                }

                if (!row.DataRowIsActive())
                {
                    return;
                }

                UserInfo info = null;

                if (row.Table.Columns.Contains("Row") && !row.IsNull("Row"))
                    info = new UserInfo((DataRow)row["Row"]);
                else if (row.Table.Columns.Contains("Info") && !row.IsNull("Info"))
                    info = (UserInfo)row["Info"];
                else
                    info = new UserInfo(row);

                if (info == null)
                    return;

                Rectangle bounds = e.Bounds;
                int leftMargin = 0;

                // The top line takes the item height minus 14 and holds the read mark and the
                // display name.
                bounds.Height -= 14;
      
                bool isRead = DataRowUtils.GetBoolean(row, "isRead");
                // "heart_1" marks a read item and "heart_3" an unread one.
                Bitmap readMark = isRead ? ResManager.GetShapeImage("heart_1") : ResManager.GetShapeImage("heart_3");

                Bitmap heart = readMark;

                e.Graphics.DrawImage(heart, 
                    new Rectangle(bounds.X + 2, bounds.Y + (bounds.Height - heart.Height) / 2, heart.Width, heart.Height), 
                    new Rectangle(0, 0, heart.Width, heart.Height), 
                    GraphicsUnit.Pixel);

                bounds.Width -= heart.Width + 4;
                bounds.X += heart.Width + 4;
                // Remembered so the second line starts at the same x as the name.
                leftMargin = bounds.X;
                heart.Dispose();
                
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap;
                string text = info.DisplayString;

                e.Graphics.DrawString(text, e.Font, new SolidBrush(e.ForeColor), bounds, format);

                // The second line starts 21 pixels down and shows the read time in the fore color
                // at alpha 200, or nothing when readTime is null.
                text = !row.IsNull("readTime") ? CoreUtils.GetDateTime((string)row["readTime"], CoreUtils.Locale.Local, CoreUtils.TimeView.Full) : "";
                bounds = e.Bounds;
                bounds.X = leftMargin;
                bounds.Height -= 21;
                bounds.Y += 21;
                e.Graphics.DrawString(text, e.Font, new SolidBrush(Color.FromArgb(200,e.ForeColor)), bounds, format);

                format.Dispose();
            }

            private void OnDrawReceiverUnifiedThinItem(SmartDrawItemEventArgs e)
            {
                DataRow row = o.GetDataRow(e.Index);

                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    e.DrawBackground();
                }

                if (!row.DataRowIsActive())
                {
                    return;
                }

                UserInfo info = null;

                if (row.Table.Columns.Contains("Row") && !row.IsNull("Row"))
                    info = new UserInfo((DataRow)row["Row"]);
                else if (row.Table.Columns.Contains("Info") && !row.IsNull("Info"))
                    info = (UserInfo)row["Info"];
                else
                    info = new UserInfo(row);

                if (info == null)
                    return;

                Rectangle bounds = e.Bounds;
               
              
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap;

                // Receiver items show only the name, as one line over the whole item.
                string text = info.Name;

                e.Graphics.DrawString(text, e.Font, new SolidBrush(e.ForeColor), bounds, format);
            }

			#region OnDrawDetailItem
			private void OnDrawDetailItem( SmartDrawItemEventArgs e )
			{
				DataRow row = o.GetDataRow( e.Index );

				if ( ( e.State & DrawItemState.Selected ) == DrawItemState.Selected )
				{
                    // A selected item gets a two-tone vertical gradient with a hard step at the
                    // middle, plus a double border.
                    using (LinearGradientBrush selectedBack = new LinearGradientBrush(e.Bounds, Color.FromArgb(123, 179, 254), Color.FromArgb(43, 133, 255), LinearGradientMode.Vertical))
                    {
                        ColorBlend colorBlend = new ColorBlend()
                        {
                            Colors = new Color[] { Color.FromArgb(123, 179, 254), Color.FromArgb(48, 137, 255), Color.FromArgb(8, 113, 254), Color.FromArgb(43, 133, 255) },
                            Positions = new float[] { 0f, 0.5f, 0.5f, 1f }
                        };

                        selectedBack.InterpolationColors = colorBlend;

                        e.Graphics.FillRectangle(selectedBack, e.Bounds);

                        Rectangle box = e.Bounds;
                        box.Width -= 1;
                        box.Height -= 1;

                        e.Graphics.DrawRectangle(new Pen(Color.FromArgb(47, 118, 224)), box);

                        box.X += 1;
                        box.Y += 1;
                        box.Width -= 2;
                        box.Height -= 2;

                        e.Graphics.DrawRectangle(new Pen(Color.FromArgb(192, 225, 255)), box);
                    }
				}
				else if ( ( e.State & DrawItemState.HotLight ) == DrawItemState.HotLight && o.ViewHotLight )
				{
					using ( LinearGradientBrush b = new LinearGradientBrush( e.Bounds,
					                                                         Color.FromArgb( 235, 243, 254 ),
					                                                         Color.FromArgb( 186, 215, 255 ),
					                                                         LinearGradientMode.Vertical ) )
					{
						e.Graphics.FillRectangle( b, e.Bounds );

						Rectangle box = e.Bounds;
						box.Width -= 1;
						box.Height -= 1;

						e.Graphics.DrawRectangle( new Pen( Color.FromArgb( 166, 201, 255 ) ), box );

						box.X += 1;
						box.Y += 1;
						box.Width -= 2;
						box.Height -= 2;

						e.Graphics.DrawRectangle( new Pen( Color.White ), box );
					}
				}

				if ( !row.DataRowIsActive() )
				{
					return;
				}

                UserInfo info = null;

                if (row.Table.Columns.Contains("Row") && !row.IsNull("Row"))
                    info = new UserInfo((DataRow)row["Row"]);
                else if (row.Table.Columns.Contains("Info") && !row.IsNull("Info"))
                    info = (UserInfo)row["Info"];
                else
                    info = new UserInfo(row);

                if(info == null)
                    return;

				Rectangle bounds = e.Bounds;

				#region 내역을 그린다.
				#region User Image 이미지를 그린다.
				// The photo is 40 x 40 at offset 4, 3; with ItemHeight 45 this leaves 2 pixels
				// below it. The text area starts 47 pixels in.
				Rectangle bound2 = new Rectangle();
				bound2.X = bounds.X + 4;
				bound2.Y = bounds.Y + 3;
				bound2.Width = 40;
				bound2.Height = 40;

				bounds.X += 4 + bound2.Width + 3;
				bounds.Width -= 4 + bound2.Width + 3;

				Bitmap photoImg = null;

				Region oldClip = e.Graphics.Clip;
				using ( Region all = new Region( bound2 ) )
				{
					// Excluding the four corner pixels from the clip rounds the photo's corners
					// slightly.
					all.Exclude( new Rectangle( bound2.X, bound2.Y, 1, 1 ) );
					all.Exclude( new Rectangle( bound2.Right - 1, bound2.Y, 1, 1 ) );
					all.Exclude( new Rectangle( bound2.X, bound2.Bottom - 1, 1, 1 ) );
					all.Exclude( new Rectangle( bound2.Right - 1, bound2.Bottom - 1, 1, 1 ) );
					e.Graphics.Clip = all;

					photoImg = o.GetUserImagePicture( info );
					if ( photoImg == null )
					{
						photoImg = this.PhotoNoneImage;
					}

                    try
                    {
                        e.Graphics.DrawImage(photoImg, bound2, new Rectangle(0, 0, bound2.Width, bound2.Height), GraphicsUnit.Pixel);
                    }
                    catch (Exception ex)
                    {
                        DLog.ERROR("[UserListBox.OnDrawDetailItem] Ex : {0}", ex);
                    }
					
					// Restores the earlier clip, so the rest of the item is not clipped to the
					// photo.
					e.Graphics.Clip = oldClip;
                    all.Dispose();
                }

				#endregion
				#region X 표시기를 그림
				if ( o.ClickToDelete )
				{
					if ( ( e.State & DrawItemState.Selected ) == DrawItemState.Selected
					     || ( e.State & DrawItemState.HotLight ) == DrawItemState.HotLight )
					{
						// An 11-pixel strip at the right edge, the same width OnMouseDown tests.
						// It is red while the mouse is over it and blue otherwise.
						Rectangle rect = new Rectangle( bounds.Right - 11, bounds.Y, 11, bounds.Height );
						Point point = o.PointToClient( Control.MousePosition );

						if ( rect.Contains( point ) )
						{
							using ( LinearGradientBrush selectBack = new LinearGradientBrush( e.Bounds,
							                                                                  Color.FromArgb( 254, 162, 173 ),
							                                                                  Color.FromArgb( 250, 35, 68 ),
							                                                                  LinearGradientMode.Vertical ) )
							{
								ColorBlend colorBlend = new ColorBlend()
								                        {
								                        	Colors = new Color[]
								                        	         {
								                        	         	Color.FromArgb( 254, 162, 173 ),
								                        	         	Color.FromArgb( 255, 58, 101 ),
								                        	         	Color.FromArgb( 190, 0, 34 ),
								                        	         	Color.FromArgb( 250, 35, 68 )
								                        	         },
								                        	Positions = new float[] { 0f, 0.5f, 0.5f, 1f }
								                        };

								selectBack.InterpolationColors = colorBlend;

								e.Graphics.FillRectangle( selectBack, rect );

								Rectangle box = rect;
								box.Width -= 1;
								box.Height -= 1;

								using ( Pen pen = new Pen( Color.FromArgb( 173, 15, 48 ) ) )
									e.Graphics.DrawRectangle( pen, box );

								box.X += 1;
								box.Y += 1;
								box.Width -= 2;
								box.Height -= 2;

								using ( Pen pen = new Pen( Color.FromArgb( 200, 255, 197, 209 ) ) )
									e.Graphics.DrawRectangle( pen, box );

								box.X = rect.X + 3;
								box.Y = rect.Y + ( rect.Height - 1 ) / 2;
								box.Width = rect.Width - 7;
								box.Height = 2;

								using ( Pen pen = new Pen( Color.White ) )
									e.Graphics.DrawLine( pen, box.X, box.Y, box.Right, box.Y );
								using ( Pen pen = new Pen( Color.FromArgb( 254, 185, 229 ) ) )
									e.Graphics.DrawLine( pen, box.X, box.Y + 1, box.Right, box.Y + 1 );

								bounds.Width -= 11;
							}
						}
						else
						{
							using ( LinearGradientBrush selectBack = new LinearGradientBrush( e.Bounds,
							                                                                  Color.FromArgb( 137, 204, 255 ),
							                                                                  Color.FromArgb( 43, 133, 255 ),
							                                                                  LinearGradientMode.Vertical ) )
							{
								ColorBlend colorBlend = new ColorBlend()
								                        {
								                        	Colors = new Color[]
								                        	         {
								                        	         	Color.FromArgb( 137, 204, 255 ),
								                        	         	Color.FromArgb( 10, 145, 253 ),
								                        	         	Color.FromArgb( 9, 114, 255 ),
								                        	         	Color.FromArgb( 43, 133, 255 )
								                        	         },
								                        	Positions = new float[] { 0f, 0.5f, 0.5f, 1f }
								                        };

								selectBack.InterpolationColors = colorBlend;

								e.Graphics.FillRectangle( selectBack, rect );

								Rectangle box = rect;
								box.Width -= 1;
								box.Height -= 1;

								using ( Pen pen = new Pen( Color.FromArgb( 46, 119, 221 ) ) )
									e.Graphics.DrawRectangle( pen, box );

								box.X += 1;
								box.Y += 1;
								box.Width -= 2;
								box.Height -= 2;

								using ( Pen pen = new Pen( Color.FromArgb( 200, 83, 185, 255 ) ) )
									e.Graphics.DrawRectangle( pen, box );

								box.X = rect.X + 3;
								box.Y = rect.Y + ( rect.Height - 1 ) / 2;
								box.Width = rect.Width - 7;
								box.Height = 2;

								using ( Pen pen = new Pen( Color.White ) )
									e.Graphics.DrawLine( pen, box.X, box.Y, box.Right, box.Y );

								using ( Pen pen = new Pen( Color.FromArgb( 183, 233, 255 ) ) )
									e.Graphics.DrawLine( pen, box.X, box.Y + 1, box.Right, box.Y + 1 );

								bounds.Width -= 11;
							}
						}
					}
				}
				#endregion

                Rectangle bound3 = bounds;
                // Name and position take the upper half; the department takes the lower half minus
                // a 3-pixel margin. Example: a 45-pixel item gives a 22-pixel top line and a
                // 20-pixel bottom line starting 22 pixels down.
                bound3.Height = bounds.Height / 2;

                Rectangle bound4 = bounds;
                bound4.Y = bound3.Bottom;
                bound4.Height = bounds.Height - (bound3.Height + 3); // 3 아래쪽 여백

				#region 상태 이미지 그림
				if ( o.ViewStatusImage == true )
				{
					Bitmap statusImg = new Bitmap( UIUtils.StatusIconWidth, UIUtils.GetIconSize() );
					Rectangle rc = new Rectangle( 0, 0, statusImg.Width, statusImg.Height );

					Graphics statusg = Graphics.FromImage( statusImg );

					// 상태 정보를 그림
					Rectangle dest = new Rectangle( bounds.X + 3,
					                                e.Bounds.Y + 3,
					                                statusImg.Width,
					                                statusImg.Height );

					StatusValue status = DataManager.GetStatusValue( info.OriginUserId );

					ImagePaint.DrawStatusImage( statusg,
					                            rc,
					                            status.Status,
					                            status.PhoneStatus );

					e.Graphics.DrawImage( statusImg, dest, rc, GraphicsUnit.Pixel );

					bound3.X += statusImg.Width + 3 + StatusImageMargin; //여백 + 상태
					bound3.Width -= statusImg.Width + 3 + StatusImageMargin;

					bound4.X += 3;
					bound4.Width -= 5; //여백

					if ( statusImg != null )
					{
						statusImg.Dispose();
						statusImg = null;
					}

					if ( statusg != null )
					{
						statusg.Dispose();
						statusg = null;
					}
				}
				#endregion

				StringFormat stringFormatColumnCell = new StringFormat()
				                                      {
				                                      	Alignment = StringAlignment.Near,
				                                      	LineAlignment = StringAlignment.Center,
				                                      	FormatFlags = StringFormatFlags.NoWrap
				                                      };

				Color foreColor = e.ForeColor;

				Color foreColor2;
				if ( ( e.State & DrawItemState.Selected ) == DrawItemState.Selected )
					foreColor2 = Color.FromArgb( 185, 214, 254 );
				else
					foreColor2 = Color.FromArgb( 130, 130, 130 );

				string text = string.Format( "{0} {1}", info.Name, info.Position );

				using ( SolidBrush b = new SolidBrush( foreColor ) )
					e.Graphics.DrawString( text, e.Font, b, bound3, stringFormatColumnCell );
				using ( SolidBrush b = new SolidBrush( foreColor2 ) )
					e.Graphics.DrawString( info.Department, e.Font, b, bound4, stringFormatColumnCell );

				stringFormatColumnCell.Dispose();

				if ( ( e.State & DrawItemState.Selected ) != DrawItemState.Selected
				     && ( e.State & DrawItemState.HotLight ) != DrawItemState.HotLight )
				{
					// The separator starts at x 46, past the photo. It is skipped under selected
					// or hot items, which draw their own border.
					using ( Pen pen = new Pen( Color.FromArgb( 216, 216, 216 ) ) )
						e.Graphics.DrawLine( pen,
						                     46,
						                     bounds.Bottom - 1,
						                     bounds.Right - 2,
						                     bounds.Bottom - 1 );
				}

				#endregion
			}
			#endregion
		}
	}
	#endregion
}
