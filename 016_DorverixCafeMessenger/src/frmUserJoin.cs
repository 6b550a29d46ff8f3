/*
 * A dialog that lets the user choose a group in an organization tree, then either invites a
 * collected set of users into it or hands the chosen group back to the caller. Callers feed users
 * in through UserAdd, which passes them to a UserHandler; the handler's PreUserDataRowAdd event
 * filters each row into _userList and refreshes the name label. In UserJoin mode OK sends one join
 * command and waits for UserJoinCompleted before closing, while GroupAdd mode stores the group id
 * and closes with DialogResult.OK. Event subscriptions made in the constructor on DataManager and
 * Command are removed in Dispose through InternalDispose, and expanding a group node requests that
 * group's users.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Handler;
using Dorverix.CafeMessenger.Manager;
using Dorverix.Data;
using Dorverix.Windows;
using Dorverix.Windows.Forms;
using Dorverix.Windows.Forms.Skin;
using TreeNode = Dorverix.Windows.Forms.TreeNode;

namespace Dorverix.CafeMessenger
{
	/// <summary>
	/// frmUserJoin의 요약 설명입니다.
	/// </summary>
	internal class frmUserJoin : UxForm
	{
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private Label lblInfo;
		private Panel pnl_Bottom;
		private Panel panel2;
		private Panel panel3;
		private Label lblUserName;
		private Label lblUser;
		private Panel panel1;
		private ImageTextButton btnGroupAdd;
		private ImageTextButton btnOk;
		private GroupBox groupBox1;
		private OrganizationTreeView tree;

		private string _groupName;

		private Data.GroupType _groupType = Data.GroupType.FilterGroup;

		private UserJoinType _joinType;

		private List<DataRow> _userList;

		private UserHandler _userHandler;

		private int _requestCnt;

		private TreeNode _expandingNode;

		private int _expandingCnt;

		private static CafeCommand Command
		{
			get { return SystemLoader.CafeCommand; }
		}

		private string UserName
		{
			get { return lblUserName.Text; }
			set { lblUserName.Text = value; }
		}
		internal string GroupName
		{
			get { return _groupName; }
			private set { _groupName = value; }
		}

		/// <summary>
		/// The waiting state is stored only as the OK button's enabled flag, so the getter reads
		/// the button and the setter also switches the wait cursor on or off.
		/// </summary>
		private bool IsWaiting
		{
			get { return !btnOk.Enabled; }
			set
			{
				btnOk.Enabled = !value;
				btnOk.Enabled = !value;

				if (value)
				{
					Cursor = Cursors.WaitCursor;
				}
				else
				{
					Cursor = Cursors.Default;
				}
			}
		}

		[Obsolete("이전에 사용되었으나 현재 사용되지 않는 제거 대상 프로퍼티")]
		internal int GroupId { get; private set; }
		internal Data.GroupType GroupType
		{
			get { return _groupType; }
			set { _groupType = value; }
		}

		public override Color SkinColor
		{
			set
			{
				base.SkinColor = value;
				lblInfo.BackColor = value;
			}
		}

		/// <summary>
		/// Builds the controls and the user list. The handler is set not to search child nodes, and
		/// every row it reports arrives through PreUserDataRowAdd.
		/// </summary>
		private frmUserJoin()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			// 리스트 초기화
			_userList = new List<DataRow>();
			_userHandler = new UserHandler();
			_userHandler.IsChildNodeSearch = false;
			_userHandler.PreUserDataRowAdd += PreUserDataRowAdd;
		}

		/// <summary>
		/// Chains to the private constructor, then picks the title from the group type and wires
		/// the tree, data and command events. Any handler added here on DataManager or Command must
		/// also be removed in InternalDispose, or a disposed form keeps receiving calls. SetData
		/// runs after the tree settings, and the closing GetUserList asks for the root group's
		/// users.
		/// </summary>
		public frmUserJoin(UserJoinType joinType, Data.GroupType gTy)
			: this()
		{
			_joinType = joinType;
			_groupType = gTy;

			Icon = ResManager.GetIcon("buddy_add");
			Text = (GroupType == GroupType.MyChatGroup)
				? GetStr("Sid.Frm_Txt_UserJoin_MyChat")
				: GetStr("Sid.Frm_Txt_UserJoin_Contact");

			lblInfo.Text = GetStr("Sid.Frm_UserJoin_Info");

			lblUser.Text = GetStr("Sid.Frm_Txt_User");


			lblInfo.Height = UIUtils.GetTopPanelHeight();
			pnl_Bottom.Height = UIUtils.GetBottomPanelHeight();

			btnGroupAdd.IsSilverMode = UIUtils.IsSilverMode;
			btnGroupAdd.Text = GetStr("Sid.Frm_Txt_GroupAdd");
			btnOk.IsSilverMode = UIUtils.IsSilverMode;
			btnOk.Text = GetStr("Sid.Frm_Button_Save");

			tree.Initialize();
			tree.IsFullMode = false;

			tree.NodeExpanding += TreeViewNodeExpanding;
			tree.NodeExpanded += NodeExpanded;
			tree.DrawBorder += TreeViewDrawBorder;
			tree.MeasureNode += TreeViewMeasureNode;

			tree.GroupTopValue = GroupRootValue;
			tree.GroupRootValue = GroupRootValue; // goup root value
			// Builds the filter string "rgID = -1" for the tree's group rows.
			tree.GroupFilter = string.Format("{0} = -1", "rgID");

			tree.UseIndexSort = true;



			tree.KeyDown += GroupTreeKeyDown;

			DataManager.OrganizationMerged += OrganizationMerged;
			DataManager.OrganizationCleared += OrganizationCleared;
			DataManager.Group.RowDeleting += GroupDelete;
			DataManager.Group.RowChanged += GroupRowChanged;

			Command.UserJoinCompleted += UserJoinCompleted;
			btnOk.Click += UserJoin;
			btnGroupAdd.Click += AddGroup;

			tree.SetData(DataManager.Group, null);

			if (joinType == UserJoinType.GroupAdd)
			{
				GroupRootValue = 2;
			}

			GetUserList();
			StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>
		/// Uses the row count recorded in TreeViewNodeExpanding to see how many rows the expansion
		/// added, then scrolls so the new rows show and the expanded node stays in view. Example:
		/// count 10 before and 14 after, node at index 3: endIndex is 7, EnsureVisible(min(8, 13) =
		/// 8), then EnsureVisible(3).
		/// </summary>
		private void NodeExpanded(object sender, TreeNodeEventArgs e)
		{
			var preCnt = _expandingCnt;
			var curCnt = tree.Count;
			if (preCnt < curCnt && _expandingNode != null)
			{
				var startIndex = tree.GetDataIndex(_expandingNode);
				var endIndex = startIndex + (curCnt - preCnt);
				tree.EnsureVisible(Math.Min(endIndex + 1, curCnt - 1));
				tree.EnsureVisible(startIndex);
			}
		}

		/// <summary>
		/// Delete asks for confirmation, sends a delete command for the selected groups, then
		/// clears and saves the empty selection.
		/// </summary>
		private void GroupTreeKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				var selGroupList = GetCurrentGroupIDList();
				if (selGroupList.Length > 0)
				{
					if (XtraMessageBox.Show(GetStr("Sid.Frm_SelectedDel"), GetStr("Sid.Frm_SelectedDel_Cap"),
						MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						Command.GroupDelete(this, GroupType, selGroupList);
						tree.SelectedNodes.Clear();
						tree.SaveSelectedNodes();
					}
				}
				return;
			}
		}

		/// <summary>
		/// Collects group ids by priority: the multi-selection if there is one, otherwise the
		/// selected node, otherwise the pre-selected node. In the multi-selection branch non-group
		/// nodes and nodes without a row (marked -100) are skipped, and a row with no gID yields -1
		/// and is kept; the single-node branches add whatever value they compute.
		/// </summary>
		private int[] GetCurrentGroupIDList()
		{
			var retList = new List<int>();
			DataRow row;
			int groupID;

			if (tree.SelectedNodes != null && tree.SelectedNodes.Count > 0)
			{
				foreach (TreeNode node in tree.SelectedNodes)
				{
					if (node == null || node.NodeType != TreeNodeType.Group)
						continue;
					row = node.RefDataRow;
					groupID = row != null ? row.GetInt32("gID", -1) : -100;
					if (groupID != -100)
					{
						retList.Add(groupID);
					}
				}
			}
			else if (tree.SelectedNode != null)
			{
				var selRow = tree.SelectedNode.RefDataRow;
				var groupId = selRow != null ? selRow.GetInt32("gID", -1) : -100;
				retList.Add(groupId);
			}
			else if (tree.PreSelectedNode != null)
			{
				var preRow = tree.PreSelectedNode.RefDataRow;
				var groupId = preRow != null ? preRow.GetInt32("gID", -1) : -100;
				retList.Add(groupId);
			}
			return retList.ToArray();
		}

		/// <summary>
		/// Removes this form's handlers from the shared DataManager and Command sources so events
		/// raised after disposal do not reach it.
		/// </summary>
		private void InternalDispose()
		{
			DataManager.OrganizationMerged -= OrganizationMerged;
			DataManager.OrganizationCleared -= OrganizationCleared;
			DataManager.Group.RowDeleting -= GroupDelete;
			DataManager.Group.RowChanged -= GroupRowChanged;

			Command.UserJoinCompleted -= UserJoinCompleted;
			Command.GroupInfoChanged -= GroupAddCompleted;
		}

		private static string GetStr(string name)
		{
			return Localizer.GetString(name);
		}

		/// <summary>
		/// Sends a user to the handler according to the event's source type. A null row or node and
		/// an empty id are ignored, array rows are passed only when DataRowIsActive holds, and a
		/// source type not listed here does nothing.
		/// </summary>
		internal void UserAdd(UserInfoEventArgs e)
		{
			switch (e.DataSourceType)
			{
				case UserInfoEventArgs.SourceType.DataRow:
					{
						var row = e.DataSource as DataRow;
						if (row == null)
							break;
						_userHandler.UserAdd(row, null);
						break;
					}
				case UserInfoEventArgs.SourceType.DataRowArray:
					{
						var rows = e.DataSource as DataRow[];
						foreach (var r in rows)
						{
							if (r.DataRowIsActive())
							{
								_userHandler.UserAdd(r, null);
							}

						}
						break;
					}

				case UserInfoEventArgs.SourceType.TreeNode:
					{
						var node = e.DataSource as TreeNode;
						if (node == null)
							break;
						_userHandler.UserAdd(node, null);
						break;
					}

				case UserInfoEventArgs.SourceType.UserId:
					{
						// A direct cast, so a DataSource that is not a string throws
						// InvalidCastException instead of being skipped.
						var userId = (string)e.DataSource;
						if (string.IsNullOrEmpty(userId))
							break;
						_userHandler.UserAdd(userId, null);
						break;
					}

				case UserInfoEventArgs.SourceType.UserInfo:
					{
						_userHandler.UserAdd(e.Info, null);
						break;
					}

				case UserInfoEventArgs.SourceType.UserInfoArray:
					{
						_userHandler.UserAdd((UserInfo[])e.DataSource, null);
						break;
					}
			}
		}

		/// <summary>
		/// May be raised off the UI thread, so it re-invokes itself on the form's thread before
		/// touching the list or label. A row is kept only if it has a non-empty origin user id and
		/// UserType.User; duplicates are not checked.
		/// </summary>
		private void PreUserDataRowAdd(object sender, UserDataEventArgs e)
		{
			if (InvokeRequired)
			{
				Invoke(new EventHandler<UserDataEventArgs>(PreUserDataRowAdd), sender, e);
				return;
			}

			// - 조건 체크
			// [1] UserId
			var userId = UserTable.GetOriginUserId(e.Row);
			if (string.IsNullOrEmpty(userId))
			{
				return;
			}
			// [2] UserType
			var userType = UserTable.GetOriginUserType(e.Row);
			if (userType != UserType.User)
			{
				return;
			}
			// 리스트에 추가 사용자 

			_userList.Add(e.Row);

			// 사용자 명 표시
			var userNames = UserName = _userList[0].GetString("uNM");
			if (_userList.Count > 1)
			{
				userNames += string.Format(GetStr("Sid.Frm_Txt_UserOverCount"), _userList.Count - 1);
			}
			UserName = userNames;
		}

		/// <summary>
		/// OK is disabled at once so a second click cannot send a second request; with no group
		/// selected a message is shown and the button is enabled again.
		/// </summary>
		private void UserJoin(object sender, EventArgs e)
		{
			btnOk.Enabled = false;

			var node = tree.SelectedNode;
			if (node == null)
			{
				var msg = string.Format(GetStr("Sid.Frm_UserJoin_Required"), UserName);
				var cap = string.Format("{0} {1}",
					SystemLoader.HasMyChatGroup != false
						? GetStr("Sid.Frm_UserJoin_MyChat_Cap")
						: GetStr("Sid.Frm_UserJoin_Cap"), GetStr("Sid.Frm_Txt_Information"));

				XtraMessageBox.Show(this, msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Information);
				btnOk.Enabled = true;
				return;
			}

			var row = node.RefDataRow;
			if (row == null || row.RowState == DataRowState.Detached) return;

			IsWaiting = true;
			// 그룹에 초대
			GroupName = tree.GetNodeText(node);
			if (_joinType == UserJoinType.UserJoin)
			{
				// One click sends one command carrying all collected ids, so the pending count
				// rises by one per request and not per user.
				_requestCnt++;
				var userIdList = new List<string>();
				foreach (var currRow in _userList)
				{
					userIdList.Add(UserTable.GetOriginUserId(currRow));
				}
				Command.UserJoin(this, userIdList.ToArray(), (int)row["gID"]);
			}
			else if (_joinType == UserJoinType.GroupAdd)
			{
				// GroupAdd mode sends no command; the caller reads GroupId after DialogResult.OK.
				GroupId = (int)row["gID"];
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// Raised by the shared command object, possibly on another thread; a result that arrives
		/// after disposal or before the handle exists is dropped, because Invoke would fail.
		/// </summary>
		private void UserJoinCompleted(object sender, UserEventArgs e)
		{
			// 초대 결과
			if (InvokeRequired)
			{
				if (IsDisposed == true || IsHandleCreated == false)
				{
					return;
				}
				Invoke(new EventHandler<UserEventArgs>(UserJoinCompleted), sender, e);
				return;
			}

			// Every result lowers the pending count, and a success closes the form when it reaches
			// zero. A failure keeps the form open and enables OK again.
			if (e.Success)
			{
				_requestCnt--;
				if (_requestCnt == 0)
				{
					Close();
				}
				return;
			}
			else
			{
				// 초대실패
				_requestCnt--;
				IsWaiting = false;

				var msg = string.Format(GetStr("Sid.Frm_UserJoin_Failure"), UserName, GroupName);
				var cap = string.Format("{0}",
					SystemLoader.HasMyChatGroup != false
						? GetStr("Sid.Frm_UserJoin_MyChat_Cap")
						: GetStr("Sid.Frm_UserJoin_Cap"));
				// Known result codes add a localized reason after a blank line; any other code
				// shows only the base message.
				switch (e.ResultCode)
				{
					case "e0":
						msg += string.Format("\r\n\r\n{0}", GetStr("Sid.Frm_UserJoin_UnknownErr"));
						break;
					case "e1":
						msg += string.Format("\r\n\r\n{0}", GetStr("Sid.Frm_UserJoin_CntOverErr"));
						break;
					case "e2":
						msg += string.Format("\r\n\r\n{0}", GetStr("Sid.Frm_UserJoin_NotAllowErr"));
						break;

					case "e3":
						msg += string.Format("\r\n\r\n{0}", GetStr("Sid.Frm_UserJoin_AlreadyAddErr"));
						break;
				}

				XtraMessageBox.Show(this, msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Only failures are shown; code e1 replaces the general message with the duplicate-name
		/// text.
		/// </summary>
		private void GroupAddCompleted(object sender, GroupEventArgs e)
		{
			if (!e.Success)
			{
				var msg = GetStr("Sid.Frm_GrpAdd_NotAllowErr");
				var cap = string.Format("{0} {1}", GetStr("Sid.Frm_GrpEditNew_Cap"), GetStr("Sid.Frm_Txt_Failure"));
				switch (e.ResultCode)
				{
					// 이름이 같은 그룹이 존재합니다
					case "e1":
						msg = GetStr("Sid.Frm_GrpAdd_SameNameErr");
						break;
				}
				XtraMessageBox.Show(this, msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Only logs the merge, and only for events that match this form's group type.
		/// </summary>
		private void OrganizationMerged(object sender, Data.OrganizationEventArgs e)
		{
			if (GroupType != e.GroupType)
				return;
			LogUtil.DLog.DEBUG("frmUserJoin.OrganizationMerged GroupType:{0} GroupTopValue:{1} tree.Count:{2} ev.GroupID:{3} ev.GroupType:{4} ",
				GroupType, tree.GroupTopValue, tree.Count, e.GroupId, e.GroupType);
		}

		/// <summary>
		/// Clears the tree on the UI thread when the organization data is cleared.
		/// </summary>
		private void OrganizationCleared(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				Invoke(new EventHandler(OrganizationCleared), sender, e);
				return;
			}
			tree.Clear();
		}

		/// <summary>
		/// Removes the matching group node from the tree before the row leaves the group table.
		/// </summary>
		private void GroupDelete(object sender, DataRowChangeEventArgs e)
		{
			LogUtil.DLog.DEBUG("frmUserJoin Group.RowDeleting {0}  {1}", e.Action, ClientUtils.ArrayToString(e.Row.ItemArray));
			tree.GroupRemove(e.Row);
		}

		/// <summary>
		/// Changes to groups of another type are ignored unless the row is detached. Otherwise the
		/// whole tree is rebound and redrawn, and a newly added group has its parent expanded so it
		/// appears at once.
		/// </summary>
		private void GroupRowChanged(object sender, DataRowChangeEventArgs e)
		{
			if (e.Row.RowState != DataRowState.Detached && GroupType != (Data.GroupType)e.Row["gTY"])
			{
				return;
			}
			tree.DataBind();
			tree.Refresh();
			tree.Invalidate();
			if (e.Row.RowState == DataRowState.Added)
			{
				var node = tree.GetGroupNode(e.Row);
				if (node != null && node.Parent != null)
				{
					node.Parent.IsExpanded = true;
				}
			}
		}

		/// <summary>
		/// Records the node and the current row count for NodeExpanded. Only a group node with a
		/// gID and a positive cCnt triggers a request for that group's users, after GroupTopValue
		/// is set to the group.
		/// </summary>
		protected virtual void TreeViewNodeExpanding(object sender, TreeNodeEventArgs e)
		{
			_expandingNode = e.Node;
			_expandingCnt = tree.Count;

			if (e.NodeType == TreeNodeType.Group)
			{
				var row = e.Node.RefDataRow;
				if (row == null || (row != null && row.IsNull("gID")))
				{
					return;
				}
				if ((int)row["cCnt"] <= 0)
				{
					return;
				}
				var groupId = (int)row["gID"];
				tree.GroupTopValue = groupId;
				GetUserList(groupId);
			}
		}

		protected virtual void TreeViewMeasureNode(object sender, MeasureNodeEventArgs e)
		{
			// Width is the measured node text plus 6 pixels of padding.
			e.NodeWidth = (int)e.Graphics.MeasureString(tree.GetNodeText(e.Node), e.Design.Font).Width + 6;
		}

		private void TreeViewDrawBorder(object sender, PaintEventArgs e)
		{
			// DrawRectangle draws one pixel beyond the given width and height, so the clip
			// rectangle is shrunk by one to keep the right and bottom edges visible.
			var borderRect = e.ClipRectangle;
			borderRect.Width -= 1;
			borderRect.Height -= 1;
			e.Graphics.DrawRectangle(new Pen(SkinUtil.SkinColors.ControlDark), borderRect);
		}

		/// <summary>
		/// Requests the users of the root group given by GroupRootValue.
		/// </summary>
		protected void GetUserList()
		{
			GetUserList(GroupRootValue);
		}

		protected void GetUserList(int groupId)
		{
			Command.GetUserList(this, GroupType, groupId, false);
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// The new group goes under the selected group's gID, or under GroupRootValue when nothing
		/// usable is selected. After the edit dialog returns OK the add command is sent; the result
		/// comes back through the data events, where GroupRowChanged expands the parent.
		/// </summary>
		private void AddGroup(object sender, EventArgs e)
		{
			var parentGroupId = GroupRootValue;
			if (tree.SelectedNode != null)
			{
				var row = tree.SelectedNode.RefDataRow;
				if (row != null && row.RowState != DataRowState.Detached)
				{
					parentGroupId = (int)row["gID"];
				}
			}
			var groupName = GetStr("Sid.Frm_Txt_MyChat");
			using (var frm = new frmGroupEdit(groupName, EditMode.New))
			{
				frm.StartPosition = FormStartPosition.CenterParent;
				var result = frm.ShowDialog(this);
				if (result == DialogResult.OK)
				{
					tree.GroupTopValue = parentGroupId;
					Command.GroupAdd(this, parentGroupId, frm.GroupName, GroupType);
				}
			}
		}

		private void panel1_Paint(object sender, PaintEventArgs e)
		{
		}

		/// <summary>
		/// InternalDispose runs whether or not disposing is true, so the event handlers are removed
		/// in both cases.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			InternalDispose();

			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form 디자이너에서 생성한 코드

		/// <summary>
		/// Static, so it is shared by every instance of this form; the constructor's assignment in
		/// GroupAdd mode affects all of them.
		/// </summary>
		internal static int GroupRootValue = 2;

		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUserJoin));
			lblInfo = new System.Windows.Forms.Label();
			pnl_Bottom = new System.Windows.Forms.Panel();
			btnGroupAdd = new ImageTextButton();
			btnOk = new ImageTextButton();
			panel2 = new System.Windows.Forms.Panel();
			groupBox1 = new System.Windows.Forms.GroupBox();
			tree = new OrganizationTreeView();
			panel3 = new System.Windows.Forms.Panel();
			lblUserName = new System.Windows.Forms.Label();
			lblUser = new System.Windows.Forms.Label();
			panel1 = new System.Windows.Forms.Panel();
			pnl_Bottom.SuspendLayout();
			panel2.SuspendLayout();
			groupBox1.SuspendLayout();
			panel3.SuspendLayout();
			SuspendLayout();
			// 
			// lblInfo
			// 
			lblInfo.Dock = System.Windows.Forms.DockStyle.Top;
			lblInfo.ForeColor = System.Drawing.Color.White;
			lblInfo.Location = new System.Drawing.Point(0, 0);
			lblInfo.Name = "lblInfo";
			lblInfo.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			lblInfo.Size = new System.Drawing.Size(350, 23);
			lblInfo.TabIndex = 0;
			lblInfo.Text = "사용자를 담을 그룹을 선택하십시오!";
			lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnl_Bottom
			// 
			pnl_Bottom.Controls.Add(btnGroupAdd);
			pnl_Bottom.Controls.Add(btnOk);
			pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			pnl_Bottom.Location = new System.Drawing.Point(0, 260);
			pnl_Bottom.Name = "pnl_Bottom";
			pnl_Bottom.Padding = new System.Windows.Forms.Padding(5, 0, 5, 5);
			pnl_Bottom.Size = new System.Drawing.Size(350, 32);
			pnl_Bottom.TabIndex = 9;
			pnl_Bottom.Paint += panel1_Paint;
			// 
			// btnGroupAdd
			// 
			btnGroupAdd.AutoSize = true;
			btnGroupAdd.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnGroupAdd.DefaultImage")));
			btnGroupAdd.Dock = System.Windows.Forms.DockStyle.Left;
			btnGroupAdd.FlatAppearance.BorderSize = 0;
			btnGroupAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnGroupAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnGroupAdd.Image")));
			btnGroupAdd.IsSilverMode = false;
			btnGroupAdd.Location = new System.Drawing.Point(5, 0);
			btnGroupAdd.Name = "btnGroupAdd";
			btnGroupAdd.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnGroupAdd.SilverImage")));
			btnGroupAdd.Size = new System.Drawing.Size(81, 27);
			btnGroupAdd.TabIndex = 16;
			btnGroupAdd.Text = "그룹추가";
			btnGroupAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			btnGroupAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			btnGroupAdd.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			btnOk.AutoSize = true;
			btnOk.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnOk.DefaultImage")));
			btnOk.Dock = System.Windows.Forms.DockStyle.Right;
			btnOk.FlatAppearance.BorderSize = 0;
			btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnOk.Image = ((System.Drawing.Image)(resources.GetObject("btnOk.Image")));
			btnOk.IsSilverMode = false;
			btnOk.Location = new System.Drawing.Point(288, 0);
			btnOk.Name = "btnOk";
			btnOk.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnOk.SilverImage")));
			btnOk.Size = new System.Drawing.Size(57, 27);
			btnOk.TabIndex = 15;
			btnOk.Text = "확인";
			btnOk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			btnOk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			btnOk.UseVisualStyleBackColor = true;
			// 
			// panel2
			// 
			panel2.Controls.Add(groupBox1);
			panel2.Controls.Add(panel3);
			panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			panel2.Location = new System.Drawing.Point(0, 23);
			panel2.Name = "panel2";
			panel2.Padding = new System.Windows.Forms.Padding(10);
			panel2.Size = new System.Drawing.Size(350, 237);
			panel2.TabIndex = 12;
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(tree);
			groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			groupBox1.Location = new System.Drawing.Point(10, 42);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(330, 185);
			groupBox1.TabIndex = 14;
			groupBox1.TabStop = false;
			groupBox1.Text = "그룹";
			// 
			// tree
			// 
			tree.Border = new SkinBorder(
				new BorderLine("#FF6D6D6D", "#FF6D6D6D", 1),
				new BorderLine("#FF474747", "#FF474747", 1),
				new BorderLine("#FF474747", "#FF474747", 1),
				new BorderLine("#FF474747", "#FF474747", 1)
				);
			tree.Dock = System.Windows.Forms.DockStyle.Fill;
			tree.GroupFilter = "";
			tree.GroupValueMember = "";
			tree.ItemFilter = "";
			tree.ItemGroupKey = null;
			tree.ItemValueMember = "";
			tree.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(149)))), ((int)(((byte)(159)))), ((int)(((byte)(27)))));
			tree.Location = new System.Drawing.Point(3, 18);
			tree.LostFocusDesign = new DrawItemDesign(System.Drawing.Color.Black, System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229))))), System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250))))), System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229))))), System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217))))), true, new SkinBlend[0], new System.Drawing.Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))));
			tree.MouseOnDesign = new DrawItemDesign(System.Drawing.Color.Black, System.Drawing.Color.White, System.Drawing.Color.FromArgb(102, 183, 239), System.Drawing.Color.FromArgb(61, 161, 230), System.Drawing.Color.FromArgb(209, 219, 77), true, new SkinBlend[0], new System.Drawing.Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))));
			tree.Name = "tree";
			tree.NormalDesign = new DrawItemDesign(System.Drawing.Color.Black, System.Drawing.Color.White, System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250))))), System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229))))), System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217))))), false, new SkinBlend[0], new System.Drawing.Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))));
			tree.OwnerDrawBorder = true;
			tree.SelectedDesign = new DrawItemDesign(System.Drawing.Color.Black, System.Drawing.Color.FromArgb(229, 178, 237), System.Drawing.Color.FromArgb(102, 183, 239), System.Drawing.Color.FromArgb(61, 161, 230), System.Drawing.Color.FromArgb(209, 219, 77), true, new SkinBlend[0], new System.Drawing.Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))));
			tree.SelectedImageIndex = 0;
			tree.SemiRowSelect = true;
			tree.Size = new System.Drawing.Size(324, 164);
			tree.TabIndex = 13;
			tree.UseOrderByName = false;
			// 
			// panel3
			// 
			panel3.Controls.Add(lblUserName);
			panel3.Controls.Add(lblUser);
			panel3.Dock = System.Windows.Forms.DockStyle.Top;
			panel3.Location = new System.Drawing.Point(10, 10);
			panel3.Name = "panel3";
			panel3.Size = new System.Drawing.Size(330, 32);
			panel3.TabIndex = 13;
			// 
			// lblUserName
			// 
			lblUserName.AutoSize = true;
			lblUserName.Dock = System.Windows.Forms.DockStyle.Fill;
			lblUserName.Location = new System.Drawing.Point(55, 0);
			lblUserName.Name = "lblUserName";
			lblUserName.Size = new System.Drawing.Size(71, 14);
			lblUserName.TabIndex = 11;
			lblUserName.Text = "사용자 이름";
			lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblUser
			// 
			lblUser.AutoSize = true;
			lblUser.Dock = System.Windows.Forms.DockStyle.Left;
			lblUser.Location = new System.Drawing.Point(0, 0);
			lblUser.Name = "lblUser";
			lblUser.Size = new System.Drawing.Size(55, 14);
			lblUser.TabIndex = 3;
			lblUser.Text = "사용자 : ";
			lblUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel1
			// 
			panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			panel1.Location = new System.Drawing.Point(0, 260);
			panel1.Name = "panel1";
			panel1.Padding = new System.Windows.Forms.Padding(5, 0, 5, 5);
			panel1.Size = new System.Drawing.Size(314, 32);
			panel1.TabIndex = 9;
			panel1.Paint += panel1_Paint;
			// 
			// frmUserJoin
			// 
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			ClientSize = new System.Drawing.Size(350, 292);
			Controls.Add(panel2);
			Controls.Add(pnl_Bottom);
			Controls.Add(lblInfo);
			Cursor = System.Windows.Forms.Cursors.Arrow;
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmUserJoin";
			Text = "frmUserJoin";
			pnl_Bottom.ResumeLayout(false);
			pnl_Bottom.PerformLayout();
			panel2.ResumeLayout(false);
			groupBox1.ResumeLayout(false);
			panel3.ResumeLayout(false);
			panel3.PerformLayout();
			ResumeLayout(false);
		}
		#endregion
	}
}
