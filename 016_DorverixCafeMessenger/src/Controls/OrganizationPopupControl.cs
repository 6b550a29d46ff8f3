/*
 * A compact organization tree that shows the shared DataManager.Group table, asks the cafe command
 * for user lists, and reports the group the user picks. The constructor subscribes to DataManager
 * and table events that keep the tree in step with merges, clears, deletions and row changes, and
 * Dispose removes the same handlers through InternalDispose. OnLoad requests the root user list,
 * and expanding a group that has children requests that group's list. Selecting a node that
 * carries a data row replaces Info, and Info raises Selected only when the value actually changes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Gallatia;
using Gallatia.Forms;
using Gallatia.Windows.Forms;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Manager;
using Dorverix.Data;
using Dorverix.Windows.Forms;

namespace Dorverix.CafeMessenger.Controls
{
	/// <summary>
	/// OrganizationPopupControl에 대한 요약 설명입니다.
	/// </summary>
	public class OrganizationPopupControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components = null;
		private OrganizationTreeView tree;
		// 기본적으로 User Level에서 사용할 GroupRootValue는 2이지만
		// Server설정에 따라 Mobile 그룹을 사용하는 경우 GroupRootValue = 3으로 재지정됨.
		internal int GroupRootValue = 2;

		public OrganizationPopupControl()
		{
			// 이 호출은 Windows.Forms 폼 디자이너에 필요합니다.
			InitializeComponent();

			tree.Initialize();
			tree.IsFullMode = false;
			// User Level에서는 GroupRootValue 는 2지만.
			// Server설정에 따라 Mobile그룹을 사용하는 경우 GroupRootValue = 3으로 재지정됨.
			this.GroupRootValue = (SystemLoader.HasMyChatGroup == true ? 3 : 2);
			// Tree handlers are attached before the root value is copied into the tree and before
			// any data is bound.
			tree.NodeExpanding += new EventHandler<TreeNodeEventArgs>(this.TreeViewNodeExpanding);
			tree.DrawBorder += new PaintEventHandler(this.TreeViewDrawBorder);
			tree.MeasureNode += new MeasureNodeEventHandler(this.TreeViewMeasureNode);
			// Top and root start at the same value, 2 or 3. TreeViewNodeExpanding later moves
			// GroupTopValue to the expanded group's id.
			tree.GroupTopValue = this.GroupRootValue;
			tree.GroupRootValue = this.GroupRootValue;

			//사용자가 속해있지 않는 그룹을 표시시 자식이 존재하더라도 expand / collapse가 되지 않도록 수정 함
			tree.GroupFilter = string.Format("{0} = -1", "rgID");
			tree.SelectedIndexChanged += new EventHandler(tree_SelectedIndexChanged);

			// Handlers on the static DataManager keep this control referenced until they are
			// removed. InternalDispose removes them.
			DataManager.OrganizationMerged += new EventHandler<OrganizationEventArgs>(this.OrganizationMerged);
			DataManager.OrganizationCleared += new EventHandler(this.OrganizationCleared);

			DataManager.Group.RowDeleting += new DataRowChangeEventHandler(GroupDelete);
			DataManager.Group.RowChanged += new DataRowChangeEventHandler(GroupRowChanged);
			// The tree is bound once here, and OrganizationMerged and GroupRowChanged rebind it
			// later against the same table.
			tree.SetData(DataManager.Group, null);
			tree.DataBind();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Requests users of the root group, 2 or 3, as UserGroup.
			this.GetUserList();
		}

		private void tree_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Nodes without a RefDataRow leave Info unchanged.
			if (tree.SelectedNode == null)
				return;

			Dorverix.Windows.Forms.TreeNode node = tree.SelectedNode;
			if (node.RefDataRow != null)
			{
				Info = new GroupInfo(node.RefDataRow);
			} // end if
		}

		private void InternalDispose()
		{
			// Each removal pairs with a += in the constructor. Delegates compare equal by target
			// and method, so these new instances remove the originals.
			DataManager.OrganizationMerged -= new EventHandler<OrganizationEventArgs>(this.OrganizationMerged);
			DataManager.OrganizationCleared -= new EventHandler(this.OrganizationCleared);
			DataManager.Group.RowDeleting -= new DataRowChangeEventHandler(GroupDelete);
			DataManager.Group.RowChanged -= new DataRowChangeEventHandler(GroupRowChanged);
		}

		private void OrganizationMerged(object sender, OrganizationEventArgs e)
		{
			// When raised off the UI thread, Invoke re-enters this method on the UI thread and
			// waits for it to finish.
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler<OrganizationEventArgs>(this.OrganizationMerged), sender, e);
				return;
			}

			tree.DataBind();
				tree.Invalidate();
		}

		private void OrganizationCleared(object sender, System.EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler(this.OrganizationCleared), sender, e);
				return;
			}

			tree.Clear();
		}

		private void GroupDelete(object sender, DataRowChangeEventArgs e)
		{
			// RowDeleting fires while the row is still readable, so the tree can still locate the
			// group's node.
			tree.GroupRemove(e.Row);
		}

		private void GroupRowChanged(object sender, DataRowChangeEventArgs e)
		{
			// Only rows that are still attached and are not user groups are skipped. Detached rows
			// and every user-group change trigger a full rebind, while an OrgGroup row edited in
			// place returns here.
			if ((e.Row.RowState != DataRowState.Detached) && ((GroupType)e.Row["gTY"] != GroupType.UserGroup))
				return;

			tree.DataBind();
			tree.Refresh();
			tree.Invalidate();

			// For a newly added row, the parent of its node is expanded so that the new group is
			// visible.
			if (e.Row.RowState == DataRowState.Added)
			{
				Dorverix.Windows.Forms.TreeNode node = tree.GetGroupNode(e.Row);

				if (node != null && node.Parent != null)
				{
					node.Parent.IsExpanded = true;
				} // end if
			} // end if
		}

		protected virtual void TreeViewNodeExpanding(object sender, TreeNodeEventArgs e)
		{
			if (e.NodeType == TreeNodeType.Group)
			{
				DataRow row = e.Node.RefDataRow;

				// No request is made when a node has no row, when gID is null, or when cCnt is
				// zero or less.
				if (row == null || (row != null && row.IsNull("gID")))
					return;

				if ((int)row["cCnt"] <= 0)
					return;

				int gID = (int)row["gID"];
				// gTY is read as a byte, with OrgGroup passed as the fallback argument.
				GroupType gTY = (GroupType)DataRowUtils.GetByte(row, "gTY", (byte)GroupType.OrgGroup);
				// GroupTopValue tracks the most recently expanded group before its user list is
				// requested.
				tree.GroupTopValue = gID;
				this.GetUserList(gID, gTY);
			}
		}

		protected virtual void TreeViewMeasureNode(object sender, MeasureNodeEventArgs e)
		{
			SizeF size = e.Graphics.MeasureString(tree.GetNodeText(e.Node), e.Design.Font);
			// Six pixels are added to the truncated text width, so a measured 83.7 becomes 89.
			e.NodeWidth = (int)size.Width + 6;
		}

		private void TreeViewDrawBorder(object sender, PaintEventArgs e)
		{
			Rectangle rectangle = e.ClipRectangle;
			// Width and height shrink by one so that the right and bottom edges of the 1-pixel pen
			// fall inside the clip area.
			rectangle.Width -= 1;
			rectangle.Height -= 1;
			e.Graphics.DrawRectangle(new Pen(SkinUtil.SkinColors.ControlDark), rectangle);
		}

		#region ..Command & Source Control..
		private static Dorverix.CafeMessenger.Commands.CafeCommand Command
		{
			get
			{
				// The command is read on every call, so one that is set later is picked up.
				return SystemLoader.CafeCommand;
			}
		}

		protected void GetUserList()
		{
			GetUserList(this.GroupRootValue, GroupType.UserGroup);
		}

		protected void GetUserList(int groupId, GroupType groupType)
		{
			// Without a command, the request is dropped silently.
			if (Command == null)
				return;

			Command.GetUserList(this, groupType, groupId, false);
		}
		#endregion


		#region >>> Properties <<<

		public event EventHandler Selected;
		public GroupInfo Info
		{
			get
			{
				return _info;
			}
			set
			{
				// An equal value returns early, so Selected fires only on a change.
				if (_info == value)
					return;

				_info = value;

				if (Selected != null)
				{
					Selected(this, EventArgs.Empty);
				}
			}
		}

		#region >>> Data Fields <<<

		private string _groupName;
		private UserJoinType _joinType;
		private GroupInfo _info;

		#endregion
		#endregion

		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// This runs only on an explicit dispose, before the container's components are
				// disposed.
				InternalDispose();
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
			this.tree = new Dorverix.CafeMessenger.Controls.OrganizationTreeView();
			this.SuspendLayout();
			// 
			// tree
			// 
			this.tree.Border = new Dorverix.Windows.Forms.Skin.SkinBorder(new Dorverix.Windows.Forms.Skin.BorderLine("#FF6D6D6D", "#FF6D6D6D", 1), new Dorverix.Windows.Forms.Skin.BorderLine("#FF474747", "#FF474747", 1), new Dorverix.Windows.Forms.Skin.BorderLine("#FF474747", "#FF474747", 1), new Dorverix.Windows.Forms.Skin.BorderLine("#FF474747", "#FF474747", 1));
			this.tree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tree.GroupFilter = "";
			this.tree.GroupValueMember = "";
			this.tree.ItemFilter = "";
			this.tree.ItemGroupKey = null;
			this.tree.ItemValueMember = "";
			this.tree.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(149)))), ((int)(((byte)(159)))), ((int)(((byte)(27)))));
			this.tree.Location = new System.Drawing.Point(0, 0);
			this.tree.LostFocusDesign = new Dorverix.Windows.Forms.Skin.DrawItemDesign(System.Drawing.Color.Black, System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229))))), System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250))))), System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229))))), System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217))))), true, new Dorverix.Windows.Forms.Skin.SkinBlend[0], new System.Drawing.Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))));
			this.tree.MouseOnDesign = new Dorverix.Windows.Forms.Skin.DrawItemDesign(System.Drawing.Color.Black, System.Drawing.Color.White, System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(241)))), ((int)(((byte)(185))))), System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(231)))), ((int)(((byte)(135))))), System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(219)))), ((int)(((byte)(77))))), true, new Dorverix.Windows.Forms.Skin.SkinBlend[0], new System.Drawing.Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))));
			this.tree.Name = "tree";
			this.tree.NormalDesign = new Dorverix.Windows.Forms.Skin.DrawItemDesign(System.Drawing.Color.Black, System.Drawing.Color.White, System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250))))), System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229))))), System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217))))), false, new Dorverix.Windows.Forms.Skin.SkinBlend[0], new System.Drawing.Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))));
			this.tree.OwnerDrawBorder = true;
			this.tree.SelectedDesign = new Dorverix.Windows.Forms.Skin.DrawItemDesign(System.Drawing.Color.Black, System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(178)))), ((int)(((byte)(237))))), System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(241)))), ((int)(((byte)(185))))), System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(231)))), ((int)(((byte)(135))))), System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(219)))), ((int)(((byte)(77))))), true, new Dorverix.Windows.Forms.Skin.SkinBlend[0], new System.Drawing.Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))));
			this.tree.SelectedImageIndex = 0;
			this.tree.Size = new System.Drawing.Size(288, 150);
			this.tree.TabIndex = 5;
			this.tree.UseOrderByName = false;
			this.tree.SemiRowSelect = true;
			// 
			// OrganizationPopupControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.tree);
			this.Name = "OrganizationPopupControl";
			this.Size = new System.Drawing.Size(288, 150);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
