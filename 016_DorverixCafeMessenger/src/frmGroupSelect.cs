/*
 * Shows a tree of groups of one GroupType and lets the user pick one, add a sub-group under the
 * selection, or delete selected groups with the Delete key. The constructor binds the tree to the
 * shared DataManager.Group table and subscribes to its row events and to organization events. On
 * load it points the tree at a root value derived from GroupType and asks Command for that level;
 * each expansion of a group with a positive cCnt asks for that group's level, and NodeExpanded
 * then scrolls the new rows into view. Save raises GroupSelectedCompleted with the selected row
 * and closes the form, and Dispose removes the static event subscriptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Manager;
using Dorverix.Data;
using Dorverix.Windows;
using Dorverix.Windows.Forms;
using Dorverix.Windows.Forms.Skin;
using TreeNode = Dorverix.Windows.Forms.TreeNode;

namespace Dorverix.CafeMessenger {
    internal class frmGroupSelect : UxForm {

        /// <summary>
        /// Raised only from GroupSelected, with ActionType.None and success set to true, before the
        /// form closes.
        /// </summary>
        internal event EventHandler<GroupEventArgs> GroupSelectedCompleted;

        private static CafeCommand Command { get { return SystemLoader.CafeCommand; } }

        #region Local Variables Declaration

        /// <summary>
        /// Both fields are written in TreeViewNodeExpanding and read in NodeExpanded, so the row
        /// count before and after an expansion can be compared.
        /// </summary>
        TreeNode _expandingNode;
        int _expandingCnt;

        GroupType _groupType = GroupType.PersonalContact;

        internal GroupType GroupType {
            get {
                return _groupType;
            }
            set {
                _groupType = value;
            }
        }

        /// <summary>
        /// Maps the group type to the value used as tree root, initial list request and default
        /// parent in AddGroup; for example PersonalContact gives 2, and any type not listed gives
        /// 0.
        /// </summary>
        internal int GroupRootValue {
            get {
                switch (GroupType) {
                    case GroupType.PrivateBuddy: return 1;
                    case GroupType.PersonalContact: return 2;
                    case GroupType.PrivateChat: return 7;
                    default: return 0;
                }
            }
        }

        /// <summary>
        /// Keeps the top banner label the same colour as the skin.
        /// </summary>
        public override Color SkinColor {
            set {
                base.SkinColor = value;
                this.lblInfo.BackColor = value;
            }
        }
        #endregion

        #region Constructors Declaration

        /// <summary>
        /// Reached only through the public constructor, which chains to it so the controls exist
        /// before they are configured.
        /// </summary>
        frmGroupSelect() {
            InitializeComponent();
        }

        public frmGroupSelect(GroupType gTy)
            : this() {
            _groupType = gTy;
            this.Icon = ResManager.GetIcon("buddy_add");
            // The title is chosen once here from the type passed in; a later change through the
            // GroupType setter does not update it.
            this.Text = GroupType == GroupType.PrivateChat ? GetStr("Sid.Frm_Txt_UserJoin_MyChat") : GetStr("Sid.Frm_Txt_UserJoin_Contact");

            lblInfo.Height = UIUtils.GetTopPanelHeight();
            lblInfo.Text = GetStr("Sid.Frm_UserJoin_Info");

            pnl_Bottom.Height = UIUtils.GetBottomPanelHeight();

            btnGroupAdd.IsSilverMode = UIUtils.IsSilverMode;
            btnGroupAdd.Text = GetStr("Sid.Frm_Txt_GroupAdd");
            btnSave.IsSilverMode = UIUtils.IsSilverMode;
            btnSave.Text = GetStr("Sid.Frm_Button_Save");

            this.tree.Initialize();
            this.tree.IsFullMode = false;
            this.tree.MultiSelect = false;

            this.tree.NodeExpanding += new EventHandler<TreeNodeEventArgs>(TreeViewNodeExpanding);
            this.tree.NodeExpanded += new EventHandler<TreeNodeEventArgs>(NodeExpanded);
            this.tree.DrawBorder += new PaintEventHandler(TreeViewDrawBorder);
            this.tree.MeasureNode += new MeasureNodeEventHandler(TreeViewMeasureNode);
            // The filter expression becomes "rgID = -1"; it is set, with the handlers above,
            // before SetData binds the table below.
            this.tree.GroupFilter = string.Format("{0} = -1", "rgID");
            this.tree.UseIndexSort = true;

            this.tree.KeyDown += new KeyEventHandler(GroupTreeKeyDown);
            // These are events on static DataManager members, so they hold this form until
            // InternalDispose removes them.
            DataManager.OrganizationMerged += new EventHandler<OrganizationEventArgs>(OrganizationMerged);
            DataManager.OrganizationCleared += new EventHandler(OrganizationCleared);
            DataManager.Group.RowDeleting += new DataRowChangeEventHandler(GroupDelete);
            DataManager.Group.RowChanged += new DataRowChangeEventHandler(GroupRowChanged);
            btnSave.Click += new EventHandler(GroupSelected);
            btnGroupAdd.Click += new EventHandler(AddGroup);
            this.tree.SetData(DataManager.Group, null);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        }

        #endregion

        /// <summary>
        /// Root values are read at load time, so a GroupType set through the property after
        /// construction is used here.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            this.tree.GroupTopValue = GroupRootValue;
            this.tree.GroupRootValue = GroupRootValue;
            GetUserList();
        }

        /// <summary>
        /// Acts only when the expansion added rows. Example: expanded node at data index 4, 10 rows
        /// before and 13 after, so i = 4 + 13 - 10 = 7; the tree first shows row 8 (clamped to the
        /// last row, 12) and then row 4, so the parent is the last row brought into view.
        /// </summary>
        void NodeExpanded(object sender, TreeNodeEventArgs e) {
            int cnt = this._expandingCnt;
            int count = this.tree.Count;
            if (cnt < count) {
                if (_expandingNode != null) {
                    int index = this.tree.GetDataIndex(_expandingNode);
                    int i = index + count - cnt;
                    this.tree.EnsureVisible(Math.Min(i + 1, count - 1));
                    this.tree.EnsureVisible(index);
                }
            }
        }
        #region Group Deletion
        /// <summary>
        /// Gathers the selected group IDs, asks for confirmation, sends the delete command, then
        /// clears and saves the selection; an empty ID list shows no prompt.
        /// </summary>
        void GroupTreeKeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Delete) {
                int[] gids = GetCurrentGroupIDList();
                if (gids.Length > 0 && DialogResult.Yes == DevExpress.XtraEditors.XtraMessageBox.Show(GetStr("Sid.Frm_SelectedDel"), GetStr("Sid.Frm_SelectedDel_Cap"), MessageBoxButtons.YesNo)) {
                    Command.GroupDelete(this, GroupType, gids);
                    this.tree.SelectedNodes.Clear();
                    this.tree.SaveSelectedNodes();
                }
            }
        }

        /// <summary>
        /// Takes IDs from the multi-selection first, else from SelectedNode, else from
        /// PreSelectedNode. In the multi-selection branch, nodes that are not plain Node types or
        /// have no row (the -100 marker) are skipped, while a row without gID yields -1 and is
        /// kept.
        /// </summary>
        private int[] GetCurrentGroupIDList() {
            List<int> lst = new List<int>();
            if (this.tree.SelectedNodes != null && this.tree.SelectedNodes.Count > 0) {
                foreach (TreeNode node in this.tree.SelectedNodes) {
                    if (node == null || node.NodeType != TreeNodeType.Node) { continue; }
                    DataRow dr = node.RefDataRow;
                    int nodeId = dr != null ? DataRowUtils.GetInt32(dr, "gID", -1) : -100;
                    if (nodeId != -100) {
                        lst.Add(nodeId);
                    }
                }
            } else if (this.tree.SelectedNode != null) {
                DataRow dr = this.tree.SelectedNode.RefDataRow;
                int nodeId = dr != null ? DataRowUtils.GetInt32(dr, "gID", -1) : -100;
                lst.Add(nodeId);
            } else if (this.tree.PreSelectedNode != null) {
                DataRow dr = this.tree.PreSelectedNode.RefDataRow;
                int nodeId = dr != null ? DataRowUtils.GetInt32(dr, "gID", -1) : -100;
                lst.Add(nodeId);
            }

            return lst.ToArray();
        }

        #endregion

        #region Event Handlers Declaration

        /// <summary>
        /// Removal with a new delegate works because delegates compare equal by target and method.
        /// </summary>
        void InternalDispose() {
            DataManager.OrganizationMerged -= new EventHandler<OrganizationEventArgs>(OrganizationMerged);
            DataManager.OrganizationCleared -= new EventHandler(OrganizationCleared);
            DataManager.Group.RowDeleting -= new DataRowChangeEventHandler(GroupDelete);
            DataManager.Group.RowChanged -= new DataRowChangeEventHandler(GroupRowChanged);
            Command.GroupInfoChanged -= new EventHandler<GroupEventArgs>(GroupAddCompleted);
        }

        static string GetStr(string name) {
            return Localizer.GetString(name);
        }

        /// <summary>
        /// Shows a message only on failure; result code "e1" picks the same-name text, and any
        /// other code keeps the generic text.
        /// </summary>
        void GroupAddCompleted(object sender, GroupEventArgs e) {
            if (!e.Success) {
                string msg = GetStr("Sid.Frm_GrpAdd_NotAllowErr");
                string cap = string.Format("{0} {1}", GetStr("Sid.Frm_GrpEditNew_Cap"), GetStr("Sid.Frm_Txt_Failure"));
                string rs = e.ResultCode;
                switch (rs) {
                    case "e1":
                        msg = GetStr("Sid.Frm_GrpAdd_SameNameErr");
                        break;
                    default:
                        break;
                }

                XtraMessageBox.Show(this, msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }

        /// <summary>
        /// Only events for this form's group type pass the check; they are logged and the tree is
        /// not touched here.
        /// </summary>
        void OrganizationMerged(object sender, OrganizationEventArgs e) {
            if (GroupType != e.GroupType) {
                return;
            }
            LogUtil.DLog.DEBUG("frmUserJoin.OrganizationMerged GroupType:{0} GroupTopValue:{1} tree.Count:{2} ev.GroupID:{3} ev.GroupType:{4} ", GroupType, tree.GroupTopValue, tree.Count, e.GroupId, e.GroupType);
        }

        /// <summary>
        /// The event may come from a non-UI thread, so the handler re-enters itself through Invoke
        /// before clearing the tree.
        /// </summary>
        void OrganizationCleared(object sender, EventArgs e) {
            if (this.InvokeRequired) {
                this.Invoke(new EventHandler(OrganizationCleared), sender, e);
                return;
            }
            this.tree.Clear();
        }

        /// <summary>
        /// Runs on RowDeleting, while the row's values can still be read, and is not filtered by
        /// group type.
        /// </summary>
        void GroupDelete(object sender, DataRowChangeEventArgs e) {
            LogUtil.DLog.DEBUG("frmUserJoin Group.RowDeleting {0}  {1}", e.Action, ClientUtils.ArrayToString(e.Row.ItemArray));

            this.tree.GroupRemove(e.Row);
        }

        /// <summary>
        /// Detached rows pass without reading gTY; other rows pass only if their gTY equals this
        /// form's type. The tree is rebound and repainted, and for a newly added row its parent
        /// node is expanded so the new group is visible.
        /// </summary>
        void GroupRowChanged(object sender, DataRowChangeEventArgs e) {
            if (e.Row.RowState == DataRowState.Detached || GroupType == (GroupType)e.Row["gTY"]) {
                this.tree.DataBind(); this.tree.Refresh();
                this.tree.Invalidate();
                if (e.Row.RowState == DataRowState.Added) {
                    TreeNode node = this.tree.GetGroupNode(e.Row);
                    if (node != null && node.Parent != null) {
                        node.Parent.IsExpanded = true;
                    }
                }
            }
        }

        /// <summary>
        /// Records the node and row count before the tree adds children. Only Node-type rows with a
        /// gID and a cCnt above zero set GroupTopValue to that group and request its level.
        /// </summary>
        protected virtual void TreeViewNodeExpanding(object sender, TreeNodeEventArgs e) {
            _expandingNode = e.Node;
            _expandingCnt = tree.Count;
            if (e.NodeType == TreeNodeType.Node) {
                DataRow dr = e.Node.RefDataRow;
                if (dr == null || (dr != null && dr.IsNull("gID"))) {
                    return;
                }
                if ((int)dr["cCnt"] <= 0) { return; }
                int groupId = (int)dr["gID"];
                tree.GroupTopValue = groupId;
                GetUserList(groupId);
            }
        }

        void OnGroupSelectedCompleted(GroupInfo group) {
            if (GroupSelectedCompleted != null) {
                GroupSelectedCompleted(this, new GroupEventArgs(group, ActionType.None, true));
            }
        }

        /// <summary>
        /// The node width is the measured text width plus 6 pixels of margin.
        /// </summary>
        protected virtual void TreeViewMeasureNode(object sender, MeasureNodeEventArgs e) {
            e.NodeWidth = (int)e.Graphics.MeasureString(tree.GetNodeText(e.Node), e.Design.Font).Width + 6;
        }

        /// <summary>
        /// GDI+ DrawRectangle covers width + 1 by height + 1 pixels, so shrinking by one keeps the
        /// right and bottom edges inside the clip area.
        /// </summary>
        void TreeViewDrawBorder(object sender, PaintEventArgs e) {
            Rectangle clipRect = e.ClipRectangle;
            clipRect.Width -= 1;
            clipRect.Height -= 1;
            e.Graphics.DrawRectangle(new Pen(SkinUtil.SkinColors.ControlDark), clipRect);
        }

        protected void GetUserList() {
            GetUserList(GroupRootValue);
        }

        /// <summary>
        /// The user list request always carries this form's GroupType and passes false as its last
        /// argument.
        /// </summary>
        protected void GetUserList(int groupId) {
            Command.GetUserList(this, GroupType, groupId, false);
        }

        #endregion

        /// <summary>
        /// With no selected node or no row behind it, the case is logged and the dialog stays open;
        /// otherwise the event is raised and the form closes.
        /// </summary>
        void GroupSelected(object sender, EventArgs e) {
            string logHeader = "frmGroupSelect.GroupSelected";
            if (this.tree.SelectedNode == null) {
                LogUtil.DLog.WARN(logHeader + " SelectedNode is empty");
                return;
            }
            DataRow dr = this.tree.SelectedNode.RefDataRow;
            if (dr == null) {
                LogUtil.DLog.WARN(logHeader + " Node Ref DataRow is empty");
                return;
            }

            OnGroupSelectedCompleted(new GroupInfo(dr));

            this.Close();
        }

        /// <summary>
        /// The new group's parent defaults to GroupRootValue; a selected, non-detached row supplies
        /// its gID instead. Example: selected group with gID 15 gives GroupAdd(this, 15, name,
        /// GroupType). Nothing is sent unless the edit dialog returns OK.
        /// </summary>
        void AddGroup(object sender, EventArgs e) {
            int gRootVal = GroupRootValue;
            if (this.tree.SelectedNode != null) {
                DataRow dr = this.tree.SelectedNode.RefDataRow;
                if (dr != null && dr.RowState != DataRowState.Detached) {
                    gRootVal = (int)dr["gID"];
                }
            }

            string groupName = GetStr("Sid.Frm_Txt_PersonalContact");
            using (var frm = new frmGroupEdit(groupName, EditMode.Append)) {
                frm.StartPosition = FormStartPosition.CenterParent;
                DialogResult rs = frm.ShowDialog(this);
                if (rs == DialogResult.OK) {
                    this.tree.GroupTopValue = gRootVal;
                    Command.GroupAdd(this, gRootVal, frm.GroupName, GroupType);
                }
            }
        }


        /// <summary>
        /// InternalDispose runs on both the disposing and finalizer paths, before the components
        /// are released.
        /// </summary>
        protected override void Dispose(bool disposing) {
            this.InternalDispose();
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private IContainer components;
        private OrganizationTreeView tree;
        private Panel pnl_Bottom;
        private ImageTextButton btnGroupAdd;
        private ImageTextButton btnSave;
        private Label lblInfo;
        private Panel panel2;
        private GroupBox groupBox1;

        /// <summary>
        /// Controls added last dock first, so lblInfo takes the top, pnl_Bottom the bottom, and
        /// panel2 fills the rest; the texts set here for the form, the two buttons and lblInfo are
        /// replaced by localized strings in the constructor.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmGroupSelect));
            this.tree = new OrganizationTreeView();
            this.pnl_Bottom = new Panel();
            this.btnGroupAdd = new ImageTextButton();
            this.btnSave = new ImageTextButton();
            this.lblInfo = new Label();
            this.panel2 = new Panel();
            this.groupBox1 = new GroupBox();
            this.pnl_Bottom.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tree
            // 
            this.tree.Border = new SkinBorder(new BorderLine("#FF6D6D6D", "#FF6D6D6D", 1), new BorderLine("#FF474747", "#FF474747", 1), new BorderLine("#FF474747", "#FF474747", 1), new BorderLine("#FF474747", "#FF474747", 1));
            this.tree.Dock = DockStyle.Fill;
            this.tree.GroupFilter = "";
            this.tree.GroupValueMember = "";
            this.tree.ItemFilter = "";
            this.tree.ItemGroupKey = null;
            this.tree.ItemValueMember = "";
            this.tree.LineColor = Color.FromArgb(149, 159, 27);
            this.tree.Location = new Point(3, 18);
            this.tree.LostFocusDesign = new DrawItemDesign(Color.Black, Color.FromArgb(229, 229, 229), Color.FromArgb(250, 250, 250), Color.FromArgb(229, 229, 229), Color.FromArgb(217, 217, 217), true, new SkinBlend[0], new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(129))));
            this.tree.MouseOnDesign = new DrawItemDesign(Color.Black, Color.White, Color.FromArgb(102, 183, 239), Color.FromArgb(61, 161, 230), Color.FromArgb(209, 219, 77), true, new SkinBlend[0], new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(129))));
            this.tree.Name = "tree";
            this.tree.NormalDesign = new DrawItemDesign(Color.Black, Color.White, Color.FromArgb(250, 250, 250), Color.FromArgb(229, 229, 229), Color.FromArgb(217, 217, 217), false, new SkinBlend[0], new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(129))));
            this.tree.OwnerDrawBorder = true;
            this.tree.SelectedDesign = new DrawItemDesign(Color.Black, Color.FromArgb(229, 178, 237), Color.FromArgb(102, 183, 239), Color.FromArgb(61, 161, 230), Color.FromArgb(209, 219, 77), true, new SkinBlend[0], new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(129))));
            this.tree.SelectedImageIndex = 0;
            this.tree.SemiRowSelect = true;
            this.tree.Size = new Size(324, 196);
            this.tree.TabIndex = 13;
            this.tree.UseOrderByName = false;
            // 
            // pnl_Bottom
            // 
            this.pnl_Bottom.Controls.Add(this.btnGroupAdd);
            this.pnl_Bottom.Controls.Add(this.btnSave);
            this.pnl_Bottom.Dock = DockStyle.Bottom;
            this.pnl_Bottom.Location = new Point(0, 260);
            this.pnl_Bottom.Name = "pnl_Bottom";
            this.pnl_Bottom.Padding = new Padding(5, 0, 5, 5);
            this.pnl_Bottom.Size = new Size(350, 32);
            this.pnl_Bottom.TabIndex = 14;
            // 
            // btnGroupAdd
            // 
            this.btnGroupAdd.AutoSize = true;
            this.btnGroupAdd.DefaultImage = ((Image)(resources.GetObject("btnGroupAdd.DefaultImage")));
            this.btnGroupAdd.Dock = DockStyle.Left;
            this.btnGroupAdd.FlatAppearance.BorderSize = 0;
            this.btnGroupAdd.FlatStyle = FlatStyle.Flat;
            this.btnGroupAdd.Image = ((Image)(resources.GetObject("btnGroupAdd.Image")));
            this.btnGroupAdd.IsSilverMode = false;
            this.btnGroupAdd.Location = new Point(5, 0);
            this.btnGroupAdd.Name = "btnGroupAdd";
            this.btnGroupAdd.SilverImage = ((Image)(resources.GetObject("btnGroupAdd.SilverImage")));
            this.btnGroupAdd.Size = new Size(81, 27);
            this.btnGroupAdd.TabIndex = 16;
            this.btnGroupAdd.Text = "그룹추가";
            this.btnGroupAdd.TextAlign = ContentAlignment.MiddleRight;
            this.btnGroupAdd.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnGroupAdd.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.AutoSize = true;
            this.btnSave.DefaultImage = ((Image)(resources.GetObject("btnSave.DefaultImage")));
            this.btnSave.Dock = DockStyle.Right;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatStyle = FlatStyle.Flat;
            this.btnSave.Image = ((Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.IsSilverMode = false;
            this.btnSave.Location = new Point(288, 0);
            this.btnSave.Name = "btnSave";
            this.btnSave.SilverImage = ((Image)(resources.GetObject("btnSave.SilverImage")));
            this.btnSave.Size = new Size(57, 27);
            this.btnSave.TabIndex = 15;
            this.btnSave.Text = "확인";
            this.btnSave.TextAlign = ContentAlignment.MiddleRight;
            this.btnSave.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnSave.UseVisualStyleBackColor = true;
            // 
            // lblInfo
            // 
            this.lblInfo.Dock = DockStyle.Top;
            this.lblInfo.ForeColor = Color.White;
            this.lblInfo.Location = new Point(0, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Padding = new Padding(10, 0, 0, 0);
            this.lblInfo.Size = new Size(350, 23);
            this.lblInfo.TabIndex = 13;
            this.lblInfo.Text = "사용자를 담을 그룹을 선택하십시오!";
            this.lblInfo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 23);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new Padding(10);
            this.panel2.Size = new Size(350, 237);
            this.panel2.TabIndex = 16;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tree);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(10, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(330, 217);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "그룹";
            // 
            // frmGroupSelect
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(350, 292);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pnl_Bottom);
            this.Controls.Add(this.lblInfo);
            this.Cursor = Cursors.Arrow;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGroupSelect";
            this.Text = "frmUserJoin";
            this.pnl_Bottom.ResumeLayout(false);
            this.pnl_Bottom.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
