/*
 * Bookmark manager form with a tree of the user's groups and pages on the left and an edit panel
 * on the right. The ActionType setter is the hub: selecting a node sets MODIFY, and the add
 * buttons set a bookmark type and then ADD. Each assignment rebuilds the panel through SetControl.
 * The OK, delete and drag-move actions only send a request through the shared command's
 * SetMyBookMarkInfo. The tree itself changes only when SetMyBookMarkInfoCompleted reports a
 * result. Handlers are attached in the constructor and OnLoad and detached in OnFormClosed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;

using DevExpress.XtraEditors;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// frmBookmarkSetting.cs
    /// 북마크 설정 폼입니다.
    /// </summary>
    internal partial class frmBookMarkSetting : UxForm
    {
        #region member variables

        /// <summary>
        /// 행위 유형
        /// </summary>
        private BookMarkActionType _actionType;

        #endregion

        #region properties

        /// <summary>
        /// 행위 유형을 읽거나 설정합니다.
        /// </summary>
        public BookMarkActionType ActionType
        {
            // Holds the last value assigned through the setter, so OK and delete act on whichever
            // mode the panel was last set to.
            get { return _actionType; }
            set
            {
                _actionType = value;

                // For ADD the selected node is the future parent, not the item, so the caller's
                // ActionBookMarkType is kept. Other modes copy the selected item's type, if there
                // is one.
                if ( value != BookMarkActionType.ADD )
                {
                    if ( SelectBookMarkInfo != null )
                    {
                        ActionBookMarkType = SelectBookMarkInfo.Type;
                    }
                }

                // Runs on every assignment, even when the value is unchanged, so it refills or
                // clears the text boxes each time.
                SetControl();
            }
        }

        /// <summary>
        /// 행위 대상 북마크 유형을 읽거나 설정합니다.
        /// </summary>
        public BookMarkType ActionBookMarkType { get; set; }

        /// <summary>
        /// 선택한 트리노드를 읽어옵니다.
        /// </summary>
        public TreeNode SelectedNode
        {
            // Comes from the tree's own SelectNode property, which is cleared to null after
            // loading.
            get { return tree_bookmark.SelectNode; }
        }

        /// <summary>
        /// 선택한 북마크 정보를 읽어옵니다.
        /// </summary>
        public BookMarkInfo SelectBookMarkInfo
        {
            get
            {
                if ( SelectedNode == null )
                {
                    return null;
                }

                // Nodes whose Tag is not a BookMarkInfo yield null, just as when nothing is
                // selected.
                BookMarkInfo _info = SelectedNode.Tag as BookMarkInfo;

                if ( _info == null )
                {
                    return null;
                }

                return _info;
            }
        }

        /// <summary>
        /// 명령 인스턴스를 읽습니다.
        /// </summary>
        public CafeCommand Command
        {
            // The same shared instance is used to subscribe in OnLoad and unsubscribe in
            // OnFormClosed.
            get { return SystemLoader.CafeCommand; }
        }

        #region override

        public override Color SkinColor
        {
            // Only the setter is overridden, so reading SkinColor returns the base value.
            set
            {
                base.SkinColor = value;
                pnl_Top.BackColor = value;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// 생성자
        /// </summary>
        public frmBookMarkSetting()
        {
            InitializeComponent();

            this.pnl_Top.Height = UIUtils.GetTopPanelHeight();

            this.btn_BookMarkAdd.IsSilverMode = UIUtils.IsSilverMode;
            this.btn_GroupAdd.IsSilverMode = UIUtils.IsSilverMode;

            // Every handler attached here is removed again in OnFormClosed.
            this.btn_GroupAdd.Click += OnGroupAddButton_Clicked;
            this.btn_BookMarkAdd.Click += OnBookMarkButton_Clicked;
            this.btn_Delete.Click += OnDeleteButton_Clicked;
            this.btn_OK.Click += OnOKButton_Clicked;
            this.txt_Name.TextChanged += TextBox_TextChanged;
            this.txt_URL.TextChanged += TextBox_TextChanged;
            this.tree_bookmark.NodeMoveCompleted += new System.EventHandler<NodeMoveEventArg>( Tree_NodeMoveCompleted );
            this.tree_bookmark.SelectNodeChanged += new EventHandler( Tree_SelectNodeChanged );
            this.FormClosed += OnFormClosed;
        }

        /// <summary>
        /// 로드시 초기화를 진행합니다.
        /// </summary>
        protected override void OnLoad( EventArgs e )
        {
            base.OnLoad( e );
            // Subscribed here rather than in the constructor; it is removed in OnFormClosed.
            this.Command.SetMyBookMarkInfoCompleted += new EventHandler<BookMarkSettingEventArgs>( Command_SetMyBookMarkInfoCompleted );

            // A null parent builds the root level from the user's bookmark list held by MyInfo.
            this.tree_bookmark.CreateSubTreeNode( null, MyInfo.Instance.UserBookMarkList );
            this.tree_bookmark.SelectNode = null;
        }

        /// <summary>
        /// 폼이 닫힐때 처리할 일들을 진행합니다.
        /// </summary>
        private void OnFormClosed( object sender, FormClosedEventArgs e )
        {
            // Asks the command for the bookmark list, passing this form, before the tree and
            // handlers are torn down.
            Command.GetMyBookMarkList( this );
            this.tree_bookmark.OnDispose();

            this.btn_GroupAdd.Click -= OnGroupAddButton_Clicked;
            this.btn_BookMarkAdd.Click -= OnBookMarkButton_Clicked;
            this.btn_Delete.Click -= OnDeleteButton_Clicked;
            this.btn_OK.Click -= OnOKButton_Clicked;
            this.txt_Name.TextChanged -= TextBox_TextChanged;
            this.txt_URL.TextChanged -= TextBox_TextChanged;
            this.tree_bookmark.NodeMoveCompleted -= new System.EventHandler<NodeMoveEventArg>( Tree_NodeMoveCompleted );
            // Removing a new delegate works because delegates compare equal by target and method.
            this.tree_bookmark.SelectNodeChanged -= new EventHandler( Tree_SelectNodeChanged );

            Command.SetMyBookMarkInfoCompleted -= new EventHandler<BookMarkSettingEventArgs>( Command_SetMyBookMarkInfoCompleted );
        }

        /// <summary>
        /// 그룹 추가 버튼 클릭시 처리할 일들을 진행합니다.
        /// </summary>
        private void OnGroupAddButton_Clicked( object sender, EventArgs e )
        {
            // The type must be set first, because setting ActionType runs SetControl, which reads
            // ActionBookMarkType for the label and the URL panel.
            ActionBookMarkType = BookMarkType.GROUP;
            ActionType = BookMarkActionType.ADD;
        }

        /// <summary>
        /// 페이지 추가 버튼 클릭시 처리할 일들을 진행합니다.
        /// </summary>
        private void OnBookMarkButton_Clicked( object sender, EventArgs e )
        {
            ActionBookMarkType = BookMarkType.PAGE;
            ActionType = BookMarkActionType.ADD;
        }

        /// <summary>
        /// 저장 버튼 클릭시 처리할 일들을 진행합니다.
        /// </summary>
        private void OnOKButton_Clicked( object sender, EventArgs e )
        {
            if ( ActionType == BookMarkActionType.ADD )
            {
                string pid = string.Empty;
                int index = -1;
                // With no selection the item goes to the root, with parent "0", after the last
                // root node. For example, if the last root index is 4 the new index is 5; an empty
                // tree gives 0. Otherwise the selected group is the parent and the item goes after
                // its last child, or at 0 if it has none.
                if ( SelectedNode == null )
                {
                    pid = "0";
                    index = tree_bookmark.RootLastNode == null ? 0 : tree_bookmark.RootLastNode.Index + 1;
                }
                else
                {
                    pid = this.SelectBookMarkInfo.ID;
                    if ( this.SelectedNode.LastNode == null )
                    {
                        index = 0;
                    }
                    else
                    {
                        index = this.SelectedNode.LastNode.Index + 1;
                    }
                }

                // No item ID is passed for an add, and the name and URL are trimmed before
                // sending.
                Command.SetMyBookMarkInfo( this, this.ActionType, this.ActionBookMarkType, pid, null, this.txt_Name.Text.Trim(), this.txt_URL.Text.Trim(), index );
            }
            // The ADD branch does not change ActionType, so at most one branch runs per click.
            if ( ActionType == BookMarkActionType.MODIFY )
            {
                // The parent is taken from the parent node's Name, or "0" at the root, and the
                // item keeps its current sibling index.
                string pid = this.SelectedNode.Parent == null ? "0" : this.SelectedNode.Parent.Name;
                Command.SetMyBookMarkInfo( this, this.ActionType, this.ActionBookMarkType, pid, this.SelectBookMarkInfo.ID, this.txt_Name.Text.Trim(), this.txt_URL.Text.Trim(), this.SelectedNode.Index );
            }
        }

        /// <summary>
        /// 삭제 버튼 클릭시 처리할 일들을 진행합니다.
        /// </summary>
        private void OnDeleteButton_Clicked( object sender, EventArgs e )
        {
            // This needs a selection; SetControl shows the delete button only in MODIFY with a
            // selected item.
            string _msg = string.Format( "'{0}' 노드를 삭제하시겠습니까?", this.SelectBookMarkInfo.Name );
            DialogResult _result = XtraMessageBox.Show( this, _msg, this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question );

            if ( _result == DialogResult.OK )
            {
                this.ActionBookMarkType = this.SelectBookMarkInfo.Type;
                // SetControl has no DELETE case, so the panel stays as it was until the next
                // selection.
                this.ActionType = BookMarkActionType.DELETE;

                Command.SetMyBookMarkInfo( this, this.ActionType, this.ActionBookMarkType, null, this.SelectBookMarkInfo.ID, this.SelectBookMarkInfo.Name, this.SelectBookMarkInfo.URL, this.SelectedNode.Index );
            }
        }

        /// <summary>
        /// 북마크의 이동을 처리합니다.
        /// </summary>
        private void Tree_NodeMoveCompleted( object sender, NodeMoveEventArg e )
        {
            // MOVE likewise leaves the panel unchanged. The type sent is whatever
            // ActionBookMarkType was last set to.
            this.ActionType = BookMarkActionType.MOVE;
            Command.SetMyBookMarkInfo( this, this.ActionType, this.ActionBookMarkType, e.PID, e.ID, e.Name, e.URL, e.Index );
        }

        /// <summary>
        /// 북마크 추가,수정,삭제,이동의 서버반영결과를 받아 처리합니다.
        /// </summary>
        private void Command_SetMyBookMarkInfoCompleted( object sender, BookMarkSettingEventArgs e )
        {
            // Switches on the result's ActionType, not the form's, so a late result still updates
            // the right node. Other values leave the tree untouched.
            switch ( e.ActionType )
            {
                case BookMarkActionType.ADD:
                    tree_bookmark.AddTreeNode( e.PID, e.Type, e.ID, e.Name, e.URL, e.Index );
                    break;
                case BookMarkActionType.MODIFY:
                    tree_bookmark.ModifyTreeNode( e.ID, e.Name, e.URL );
                    break;
                case BookMarkActionType.DELETE:
                    tree_bookmark.DeleteTreeNode( e.ID );
                    break;
                case BookMarkActionType.MOVE:
                    tree_bookmark.MoveTreeNode( e.PID, e.ID, e.Index );
                    break;
            }
        }

        /// <summary>
        /// 변경된 설정 상태에 맞게 컨트롤들의 표시 상태를 변경합니다.
        /// </summary>
        private void SetControl()
        {
            // Batches the visibility and text changes below into one layout pass.
            this.SuspendLayout();

            switch ( ActionType )
            {
                case BookMarkActionType.MODIFY:
                    this.btn_GroupAdd.Visible = true;
                    this.lbl_Noti.Text = "";
                    // MODIFY with nothing selected hides the edit panel and shows both add
                    // buttons, for adding at the root.
                    if ( this.SelectBookMarkInfo == null )
                    {
                        this.pnl_Modifying.Visible = false;
                        this.btn_BookMarkAdd.Visible = true;
                        this.btn_Delete.Visible = false;
                        break;
                    }
                    this.pnl_Modifying.Visible = true;
                    this.btn_Delete.Visible = true;
                    this.btn_OK.Text = "수정";

                    // A selected group hides the URL and allows adding children. A selected page
                    // hides both add buttons, so nothing can be added under a page.
                    if ( this.SelectBookMarkInfo.Type == BookMarkType.GROUP )
                    {
                        this.pnl_URL.Visible = false;
                        this.btn_GroupAdd.Visible = true;
                        this.btn_BookMarkAdd.Visible = true;
                    }
                    if ( this.SelectBookMarkInfo.Type == BookMarkType.PAGE )
                    {
                        this.pnl_URL.Visible = true;
                        this.btn_GroupAdd.Visible = false;
                        this.btn_BookMarkAdd.Visible = false;
                    }

                    // Setting these texts raises TextBox_TextChanged, which re-evaluates the OK
                    // button.
                    this.txt_Name.Text = this.SelectBookMarkInfo.Name;
                    this.txt_URL.Text = this.SelectBookMarkInfo.URL;

                    break;
                case BookMarkActionType.ADD:
                    this.pnl_Modifying.Visible = true;
                    this.lbl_Noti.Text = ActionBookMarkType == BookMarkType.GROUP ? "그룹추가" : "페이지추가";
                    this.btn_OK.Text = "추가";
                    // The URL panel is shown before the texts are set, so the checks those text
                    // changes trigger already know whether a URL is required.
                    this.pnl_URL.Visible = ActionBookMarkType == BookMarkType.PAGE ? true : false;
                    this.txt_Name.Text = string.Empty;
                    this.txt_URL.Text = "http://";
                    // The add buttons stay hidden until a node is selected again, which switches
                    // back to MODIFY.
                    this.btn_GroupAdd.Visible = false;
                    this.btn_BookMarkAdd.Visible = false;
                    this.btn_Delete.Visible = false;
                    break;
            }

            this.ResumeLayout();
        }

        #region 이벤트처리

        /// <summary>
        /// 트리뷰의 선택된 항목이 바뀌었을때 처리할 일들을 진행합니다.
        /// </summary>
        private void Tree_SelectNodeChanged( object sender, EventArgs e )
        {
            // Any selection change leaves an add in progress and refills the panel from the new
            // node.
            this.ActionType = BookMarkActionType.MODIFY;
        }

        /// <summary>
        /// 텍스트박스의 텍스트가 바뀌었을때 처리할 일들을 진행합니다.
        /// </summary>
        private void TextBox_TextChanged( object sender, EventArgs e )
        {
            Check_OKButton_Enable();
        }

        #endregion

        private void Check_OKButton_Enable()
        {
            // The name is always required, and the URL only while its panel is visible.
            // Whitespace-only text passes this check, but the OK handler trims it before sending.
            bool _btnOkEnabled = true;

            if ( string.IsNullOrEmpty( this.txt_Name.Text ) )
                _btnOkEnabled = false;

            if ( this.pnl_URL.Visible == true )
            {
                if ( string.IsNullOrEmpty( this.txt_URL.Text ) )
                    _btnOkEnabled = false;
            }

            this.btn_OK.Enabled = _btnOkEnabled;
        }
    }
}
