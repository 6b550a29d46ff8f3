/*
 * A dialog for finding users, collecting them in a second list and asking the server to add them
 * to a chosen group. Search text goes to Command.GetUserList with this form as owner, and the
 * reply comes back through UserListRecevied, which merges it into the search table. The search
 * view shows only general users whose isSelected flag is 0. Adding copies a row into the selection
 * table and sets the flag on the search row, so the user drops out of the search view; removing
 * clears the flag and deletes the copy. OK collects origin IDs from the selection table, sends
 * UserJoin, and closes the form or reports the result code when UserJoinCompleted fires.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Gallatia.Windows.Forms;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.Data;
using Dorverix.Windows;
using System.Linq;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.Skins;

namespace Dorverix.CafeMessenger
{
  internal partial class frmUserJoinSearch : UxForm
  {
    /// <summary>
    /// Extra Int32 column that only the search table gets: 1 means the user has a copy in the
    /// selection table, 0 means not, and the search view's filter keys on it.
    /// </summary>
    private const string COL_IS_SELECTED = "isSelected";
    /// <summary>
    /// Accumulates merged search replies; lstSearch is bound to _dvSearchUser, a filtered and
    /// sorted view over it, not to the table itself.
    /// </summary>
    private UserTable _dtSearchUser;
    private DataView _dvSearchUser;

    /// <summary>
    /// Holds copies of the rows the user picked. It has no isSelected column, and UserList and
    /// OnUserJoin read it directly.
    /// </summary>
    private UserTable _dtSelectUser;
    private DataView _dvSelectUser;

    private SortInfo _searchSortInfo;
    private SortInfo _selectSortInfo;

    /// <summary>
    /// Shared command object. It outlives this form, which is why the handlers attached in the
    /// constructor are detached in Dispose.
    /// </summary>
    private static CafeCommand Command
    {
      get { return SystemLoader.CafeCommand; }
    }

    #region Public Properties
    public string SearchText
    {
      get { return searchTextBox.Text; }
      set { searchTextBox.Text = value; }
    }

    public UserSearchType SearchType
    {
      get { return searchTextBox.SearchType; }
      set { searchTextBox.SearchType = value; }
    }

    /// <summary>
    /// Returns a fresh array of the current rows, so callers get a snapshot that later adds or
    /// removes in the selection table do not alter.
    /// </summary>
    public DataRow[] UserList
    {
      get
      {
        DataRow[] temp = new DataRow[_dtSelectUser.Rows.Count];
        _dtSelectUser.Rows.CopyTo(temp, 0);
        return temp;
      }
    }

    public GroupInfo GroupInfo { get; set; }

    MyInfo MyInfo { get { return MyInfo.Instance; } }
    #endregion

    /// <summary>
    /// Besides the base skin colour, the top panel's background is set here, so it follows skin
    /// changes.
    /// </summary>
    public override Color SkinColor
    {
      set
      {
        base.SkinColor = value;
        pnl_Top.BackColor = value;
      }
    }

    #region 생성자..
    /// <summary>
    /// Applies size and skin settings, creates the two tables and views, binds them to the lists
    /// and wires every button and popup event. The data tables must exist before the lists get
    /// their DataSource.
    /// </summary>
    public frmUserJoinSearch()
    {
      InitializeComponent();
      SuspendLayout();

      #region 타이틀 바 관련

      Icon = ResManager.GetIcon("buddy_add");  //과.팀 추가는 친구 추가 아이콘을 사용
      Text = GetStr("Sid.Frm_Txt_UserJoin_MyChat");

      btnAdd.IsSilverMode = UIUtils.IsSilverMode;
      btnAddAll.IsSilverMode = UIUtils.IsSilverMode;
      btnRemove.IsSilverMode = UIUtils.IsSilverMode;
      btnRemoveAll.IsSilverMode = UIUtils.IsSilverMode;
      btnRefresh.IsSilverMode = UIUtils.IsSilverMode;
      btnOk.IsSilverMode = UIUtils.IsSilverMode;
      btnGroupAdd.IsSilverMode = UIUtils.IsSilverMode;
      btnChoice.IsSilverMode = UIUtils.IsSilverMode;

      pnl_Top.Height = UIUtils.GetTopPanelHeight();
      pnl_Bottom.Height = UIUtils.GetBottomPanelHeight();

      lstSearch.ItemHeight = UIUtils.GetListItemHeight();
      lstSelect.ItemHeight = UIUtils.GetListItemHeight();

      #endregion

      // Attached here, and detached in RemoveEvent on Dispose. UserListRecevied ignores replies
      // whose owner is not this form.
      Command.UserListRecevied += UserListRecevied;
      Command.UserJoinCompleted += UserJoinCompleted;

      lstSearch.Columns.Add(new SmartColumnHeader() { Name = "colh_uNM", Text = GetStr("Sid.Frm_Txt_Name"), Width = 100, ColumnName = "uNM" });
      lstSearch.Columns.Add(new SmartColumnHeader() { Name = "colh_group", Text = GetStr("Sid.Frm_Txt_Dept"), Width = 80, ColumnName = "dept" });
      lstSearch.Columns.Add(new SmartColumnHeader() { Name = "colh_poz", Text = GetStr("Sid.Frm_Txt_Position"), Width = 50, ColumnName = "poz" });

      lstSelect.Columns.Add(new SmartColumnHeader() { Name = "colh_uNM", Text = GetStr("Sid.Frm_Txt_Name"), Width = 100, ColumnName = "uNM" });
      lstSelect.Columns.Add(new SmartColumnHeader() { Name = "colh_group", Text = GetStr("Sid.Frm_Txt_Dept"), Width = 80, ColumnName = "dept" });
      lstSelect.Columns.Add(new SmartColumnHeader() { Name = "colh_poz", Text = GetStr("Sid.Frm_Txt_Position"), Width = 50, ColumnName = "poz" });

      _searchSortInfo = new SortInfo() { SortColumHeader = lstSearch.Columns[0], SortOrder = SortOrder.Ascending };
      _selectSortInfo = new SortInfo() { SortColumHeader = lstSelect.Columns[0], SortOrder = SortOrder.Ascending };

      // Makes string comparisons in the view filter and in row lookups case-sensitive.
      _dtSearchUser = new UserTable() { CaseSensitive = true };
      // Merged rows do not supply isSelected, so the default of 0 is what lets new results pass
      // the view filter.
      _dtSearchUser.Columns.Add(COL_IS_SELECTED, typeof(Int32)).DefaultValue = 0;

      // Filter text becomes "uTY=<byte of UserType.General> AND isSelected=0", so the view hides
      // non-general users and anyone already moved across.
      _dvSearchUser = new DataView(_dtSearchUser) { Sort = _searchSortInfo.ToString(), RowFilter = string.Format("{0}={1} AND {2}=0", "uTY", (byte)UserType.General, COL_IS_SELECTED) };

      _dtSelectUser = new UserTable() { CaseSensitive = true };
      _dvSelectUser = new DataView(_dtSelectUser) { Sort = _selectSortInfo.ToString() };

      lstSearch.DrawMode = DrawMode.OwnerDrawFixed;
      lstSearch.BorderStyle = BorderStyle.FixedSingle;
      lstSearch.DoubleClick += UserAddToSelectedList;

      lstSearch.DisplayMember = "uNM";
      lstSearch.ValueMember = "uID";
      lstSearch.SortColumnHeader = _searchSortInfo.SortColumHeader;
      lstSearch.SortOrder = _searchSortInfo.SortOrder;
      lstSearch.DataSource = _dvSearchUser;
      lstSearch.ResetPainter();
      lstSearch.DataBinding();

      lstSelect.DrawMode = DrawMode.OwnerDrawFixed;
      lstSelect.DoubleClick += UserRemoveToSelectedList;

      lstSelect.DisplayMember = "uNM";
      lstSelect.ValueMember = "uID";
      lstSelect.SortColumnHeader = _searchSortInfo.SortColumHeader;
      lstSelect.SortOrder = _searchSortInfo.SortOrder;
      lstSelect.DataSource = _dvSelectUser;
      lstSelect.ResetPainter();
      lstSelect.DataBinding();

      searchTextBox.Search += new EventHandler(UserSearch);

      btnRefresh.Text = GetStr("Sid.Frm_Txt_Refresh");
      btnRefresh.Click += new EventHandler(RefreshData);

      btnOk.Text = GetStr("Sid.Frm_Txt_UserJoin_MyChat");
      cboGroup.Text = GetStr("Sid.Frm_Txt_Item");
      btnGroupAdd.Text = GetStr("Sid.Frm_Txt_GroupAdd");

      btnOk.Click += OnUserJoin;
      btnAdd.Click += UserAddToSelectedList;
      btnAddAll.Click += UserAddAll;
      btnRemove.Click += UserRemoveToSelectedList;
      btnRemoveAll.Click += UserRemoveAll;

      orgContainer.CloseUp += OrgContainer_CloseUp;

      // Preselects the default group so OK works without opening the popup; otherwise cboGroup
      // keeps the generic item text and GroupInfo stays null.
      if (MyInfo.DefaultGroup != null)
      {
        GroupInfo = MyInfo.DefaultGroup;
        cboGroup.Text = GroupInfo.GroupName;
      }

      ResumeLayout();

      // Captured by the click handler below. The first click opens the popup and sets it; the next
      // click only clears it, so ShowDropDown runs on every other click.
      bool isOpened = false;

      //그룹 선택 드랍다운 버튼 클릭시 컨테이너를 열어준다
      cboGroup.Click += delegate (object snd, EventArgs ev)
      {
        if(!isOpened)
        {
          Console.WriteLine("========  Group is Close --  Open Menu");
          cboGroup.ShowDropDown();
          isOpened = true;
        }
        else
        {
          isOpened = false;
        }
      };

      //부서 선택시 부서의 info구함
      orgControl.Selected += delegate(object snd,EventArgs ev)
      {
          // Picks up the group as soon as it is chosen in the tree. OrgContainer_CloseUp repeats
          // this when the popup closes, and a null Info leaves the earlier choice in place.
          if (orgControl.Info != null)
          {
            GroupInfo = orgControl.Info;
            cboGroup.Text = GroupInfo.GroupName;
          }
      };

      //부서 선택 확인 버튼 누르면 컨테이너를 숨겨준다.
      btnChoice.Click += delegate(object snd,EventArgs ev)
      {
         
          orgContainer.HidePopup();
         
      };


      btnGroupAdd.Click += btnGroupAdd_Click;
    }

    #endregion 생성자..


    private string GetStr(string name)
    {
      return Localizer.GetString(name);
    }

    /// <summary>
    /// Asks for a name in a modal dialog. Only on OK does it send GroupAdd under the organisation
    /// root as a MyChat group. The request is fire-and-forget from here.
    /// </summary>
    private void btnGroupAdd_Click(object sender, EventArgs e)
    {
      string orgTitle = GetStr("Sid.Frm_Txt_MyChat");
      using (frmGroupEdit dlg = new frmGroupEdit(orgTitle, EditMode.Add))
      {
        dlg.StartPosition = FormStartPosition.CenterParent;
        DialogResult result = dlg.ShowDialog(this);
        if (result == DialogResult.OK)
          Command.GroupAdd(this, orgControl.GroupRootValue, dlg.GroupName, GroupType.MyChat);
      }
    }

    /// <summary>
    /// Called from Dispose so the shared command holds no references to this form and does not call
    /// handlers on a disposed form.
    /// </summary>
    private void RemoveEvent()
    {
      Command.UserListRecevied -= UserListRecevied;
      Command.UserJoinCompleted -= UserJoinCompleted;
      Command.GroupInfoChanged -= GroupAddCompleted;
    }

    private void OrgContainer_CloseUp(object sender, EventArgs e)
    {
      if (orgControl.Info != null)
      {
        GroupInfo = orgControl.Info;
        cboGroup.Text = GroupInfo.GroupName;
      }
    }


    #region User Edit
    /// <summary>
    /// Serves both the Add button and double-click on lstSearch. Holding the right mouse button
    /// cancels it, read from the static Control.MouseButtons.
    /// </summary>
    private void UserAddToSelectedList(object sender, EventArgs e)
    {
      if (MouseButtons == MouseButtons.Right)
        return;

      if (lstSearch.SelectedDataRows == null)
        return;

      foreach (DataRow dr in lstSearch.SelectedDataRows)
      {
        if (dr != null && dr.DataRowIsActive())
        {
          // Looks up by user ID and user type. If a copy already exists, only the flag is set, so
          // repeated adds never create duplicates in the selection table.
          DataRow[] findRows = _dtSelectUser.Find(dr.GetString(UserTable.COL_USER_ID), (UserType)dr.GetByte(UserTable.COL_USER_TYPE));

          if (findRows.Length > 0)
            dr[COL_IS_SELECTED] = 1;
          else
          {
            DataRow newRow = _dtSelectUser.NewRow();
            DataRowUtils.DataRowCopy(dr, ref newRow);

            _dtSelectUser.Rows.Add(newRow);
            dr[COL_IS_SELECTED] = 1;
          }
        }
      }
    }

    /// <summary>
    /// Walks the whole search table, including rows the view hides, such as non-general users.
    /// OnUserJoin drops any row whose origin type is not General.
    /// </summary>
    private void UserAddAll(object sender, EventArgs e)
    {
      if (lstSearch.SelectedDataRows == null)
        return;

      foreach (DataRow dr in _dtSearchUser.Rows)
      {
        if (dr != null && dr.DataRowIsActive())
        {
          DataRow[] findRows = _dtSelectUser.Find(dr.GetString(UserTable.COL_USER_ID), (UserType)dr.GetByte(UserTable.COL_USER_TYPE));

          if (findRows.Length > 0)
            dr[COL_IS_SELECTED] = 1;
          else
          {
            DataRow newRow = _dtSelectUser.NewRow();
            DataRowUtils.DataRowCopy(dr, ref newRow);

            _dtSelectUser.Rows.Add(newRow);
            dr[COL_IS_SELECTED] = 1;
          }
        }
      }
    }

    /// <summary>
    /// Serves the Remove button and double-click on lstSelect, with the same right-button guard as
    /// adding.
    /// </summary>
    private void UserRemoveToSelectedList(object sender, EventArgs e)
    {
      if (MouseButtons == MouseButtons.Right)
        return;

      if (_dtSelectUser.Rows.Count == 0)
        return;

      if (lstSelect.SelectedDataRows == null)
        return;

      foreach (DataRow dr in lstSelect.SelectedDataRows)
      {
        if (dr != null && dr.DataRowIsActive())
        {
          // Clears the flag on the matching search row so it reappears in the search view. If that
          // row was cleared by Refresh in the meantime, only the copy is deleted.
          DataRow[] findRows = _dtSearchUser.Find(dr.GetString(UserTable.COL_USER_ID), (UserType)dr.GetByte(UserTable.COL_USER_TYPE));

          if (findRows.Length > 0)
            findRows[0][COL_IS_SELECTED] = 0;

          dr.Delete();
        }
      }
    }

    private void UserRemoveAll(object sender, EventArgs e)
    {
      // Rows in the selection table are all newly added, so Delete removes them from Rows at once.
      // Looping over this copy keeps the enumeration valid.
      DataRow[] temp = new DataRow[_dtSelectUser.Rows.Count];
      _dtSelectUser.Rows.CopyTo(temp, 0);

      foreach (DataRow dr in temp)
      {
        DataRow[] findRows = _dtSearchUser.Find(dr.GetString(UserTable.COL_USER_ID), (UserType)dr.GetByte(UserTable.COL_USER_TYPE));

        if (findRows.Length > 0)
          findRows[0][COL_IS_SELECTED] = 0;

        dr.Delete();
      }
    }

    /// <summary>
    /// Sends the query only for non-empty text and clears the box straight away. Results arrive
    /// later through UserListRecevied.
    /// </summary>
    internal void UserSearch(object sender, EventArgs e)
    {
      if (!string.IsNullOrEmpty(SearchText))
      {
        Command.GetUserList(this, GroupType.Administration, 0, false, SearchType, SearchText);
        SearchText = string.Empty;
      }
    }
    #endregion


    private void UserListRecevied(object sender, DataTableEventArgs e)
    {
      if (e.Owner != this)
        return;

      // Replies may arrive on a non-UI thread, so the handler re-enters itself on the form's
      // thread before touching the bound table.
      if (InvokeRequired)
      {
        Invoke(new EventHandler<DataTableEventArgs>(UserListRecevied), sender, e);
      }
      else
      {
        foreach (DataTable dataTable in e.Tables)
        {
          // Merge adds to what is already there, so successive searches accumulate until Refresh
          // clears the table.
          if (dataTable.TableName.Equals("User") && e.GroupType == GroupType.Administration)
            _dtSearchUser.Merge(dataTable);
        }
      }
    }

    private void RefreshData(object sender, EventArgs e)
    {
      // Empties only the search table. The selection table and its rows remain, and a later search
      // brings users back with isSelected 0.
      _dtSearchUser.Clear();
    }

    private void OnUserJoin(object sender, EventArgs e)
    {
      List<UserInfo> userInfos = new List<UserInfo>();

      foreach (DataRow dr in UserList)
      {
        if (UserTable.GetOriginUserType(dr) == UserType.General)
          userInfos.Add(new UserInfo(dr));
      }

      // The group check comes first: with no group and no users, only the missing-group message is
      // shown.
      if (GroupInfo == null)
      {
        string text = string.Format(GetStr("Sid.Frm_UserJoinSch_Required"));
        string caption = string.Format("{0} {1}", GetStr("Sid.Frm_Txt_UserJoin_MyChat"), GetStr("Sid.Frm_Txt_Information"));
        XtraMessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      else if (userInfos.Count == 0)
      {
        string text = string.Format(GetStr("Sid.Frm_UserJoinSch_UserEmpty"));
        string caption = string.Format("{0} {1}", GetStr("Sid.Frm_Txt_UserJoin_MyChat"), GetStr("Sid.Frm_Txt_Information"));
        XtraMessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      else
      {
        List<string> strings = new List<string>();
        foreach (UserInfo userInfo in userInfos)
          strings.Add(userInfo.OriginUserId);

        // The request carries origin user IDs, not the uID values shown in the lists.
        Command.UserJoin(this, strings.ToArray(), GroupInfo.GroupId);
      }
    }

    private void UserJoinCompleted(object sender, UserEventArgs e)
    {
      if (InvokeRequired)
      {
        // Off the UI thread, a disposed or handle-less form returns early, because Invoke would
        // throw there.
        if (IsDisposed || !IsHandleCreated)
          return;

        Invoke(new EventHandler<UserEventArgs>(UserJoinCompleted), sender, e);
      }
      else
      {
        if (e.Success)
        {
          Close();
        }
        else
        {
          string text = string.Format("{0}\r\n\r\n", GetStr("Sid.Frm_UserJoinSch_Failure"));
          string caption = string.Format("{0} {1}", GetStr("Sid.Frm_Txt_UserJoin_MyChat"), GetStr("Sid.Frm_Txt_Failure"));
          // Each known code appends a localized detail after the blank line. Any other code shows
          // only the general failure line.
          switch (e.ResultCode)
          {
            case "e0":
              text += GetStr("Sid.Frm_UserJoin_UnknownErr");
              break;
            case "e1":
              text += GetStr("Sid.Frm_UserJoin_CntOverErr");
              break;
            case "e2":
              text += GetStr("Sid.Frm_UserJoin_NotAllowErr");
              break;
            case "e3":
              text += GetStr("Sid.Frm_UserJoin_AlreadyAddErr");
              break;
          }

          XtraMessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
    }

    private void GroupAddCompleted(object sender, GroupEventArgs e)
    {
      if (!e.Success)
      {
        string text = GetStr("Sid.Frm_GrpAdd_NotAllowErr");
        string caption = string.Format("{0} {1}", GetStr("Sid.Frm_GrpEditNew_Cap"), GetStr("Sid.Frm_Txt_Failure"));
        switch (e.ResultCode)
        {
          case "e1":
            text = GetStr("Sid.Frm_GrpAdd_SameNameErr");
            break;
        }

        XtraMessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
    }

    protected override void Dispose(bool disposing)
    {
      // Detaches the command handlers before the designer components and the base form are
      // disposed.
      RemoveEvent();
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
