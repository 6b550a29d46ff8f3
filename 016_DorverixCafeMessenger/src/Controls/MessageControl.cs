/*
 * A composite message editor: a top bar with a recipient-name label and four icon buttons, a
 * splitter with the recipient list on the left, and on the right a nested splitter holding the
 * message editor above an attached-file list. Recipient logic lives in a user handler and file
 * logic in a file handler, both built over the child controls. Most public members are thin
 * pass-throughs to the input control. Toolbar clicks and the synthetic top-button actions all go
 * through OnBarItemClick into ActionProc: the input control, then the file handler, then this
 * class each get a chance to handle the action, and anything still unhandled is raised to the host
 * as BarItemClick.
 */
namespace Dorverix.CafeMessenger.Controls
{
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Dorverix.CafeMessenger;
    using Dorverix.CafeMessenger.Data;
    using Dorverix.CafeMessenger.Data.Info;
    using DataTables = Dorverix.CafeMessenger.Data.DataTables;
    using static Dorverix.CafeMessenger.LogUtil;
    using Dorverix.CafeMessenger.Properties;
    using Dorverix.Windows.Forms;

    /// <summary>
    /// Hosts the recipient list, the editor and the file list, and routes their actions and events
    /// to one set of events for the containing form.
    /// </summary>
    internal class MessageControl : UserControl
    {
        /// <summary>
        /// Built over lstUser and lblUserNames; it supplies UserCount, the recipient id and info
        /// lists, and the loading flag.
        /// </summary>
        private MessageControlUserHandler _userHandler;
        /// <summary>
        /// Built over lstFile, split2 and msgInputControl; it supplies FileCount, TotalLength, the
        /// file name lists and upload handling, and it raises the count and upload-completed events
        /// that this control relays.
        /// </summary>
        private MessageControlFileHandler _fileHandler;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlTop;
        private UserListBox lstUser;
        private System.Windows.Forms.Label lblUserNames;
        private DevExpress.XtraEditors.SplitContainerControl split2;
        private FileListBox lstFile;
        private MessageInputControl msgInputControl;
        private System.Windows.Forms.Panel pnlUserAdd;
        private System.Windows.Forms.Label lblTopLine;
        private DevExpress.XtraEditors.SplitContainerControl split1;
        private System.Windows.Forms.ToolTip toolTip;
        private Dorverix.CafeMessenger.ImageTextButton btn_ShowUser;
        private Dorverix.CafeMessenger.ImageTextButton btn_UserAdd;
        private Dorverix.CafeMessenger.ImageTextButton btn_History;
        private Dorverix.CafeMessenger.ImageTextButton btn_print;

        /// <summary>
        /// Raised only for toolbar button-down changes the input control reports with Handled still
        /// false.
        /// </summary>
        public event EventHandler<ActionEventArgs> BarButtonDownChanged;
        /// <summary>
        /// Raised only for actions that ActionProc and the handlers it calls leave unhandled.
        /// </summary>
        public event EventHandler<ActionEventArgs> BarItemClick;
        public event EventHandler HasMessageTextChanged;
        public event EventHandler FileCountChanged;
        public event EventHandler FileUploadCompleted;
        public event EventHandler<LinkClickedEventArgs> MessageLinkClicked;

        /// <summary>
        /// InitializeComponent must run first because both handlers are given the child controls it
        /// creates. Drag events from the file list and the editor are rerouted so the host can
        /// subscribe to this control's own DragDrop and DragEnter.
        /// </summary>
        public MessageControl()
        {
            this.InitializeComponent();
            // Paired with the ResumeLayout at the end, so the height and button mode changes below
            // are laid out in one pass.
            base.SuspendLayout();
            this._userHandler = new MessageControlUserHandler(this, new object[] { this.lstUser, this.lblUserNames });
            this._fileHandler = new MessageControlFileHandler(this, new object[] { this.lstFile, this.split2, this.msgInputControl });
            this._fileHandler.FileCountChanged += new EventHandler(this.OnFileCountChanged);
            this._fileHandler.FileUploadCompleted += new EventHandler(this.OnFileUploadCompleted);
            // Set to 4 here, but no member of this class reads it.
            this.MaxViewFileCount = 4;
            // -1 means no limit, so HasUserLimit reports false until a non-negative value is
            // assigned.
            this.UserLimitCount = -1;
            this.lstFile.DragDrop += new DragEventHandler(this.InternalDragDrop);
            this.lstFile.DragEnter += new DragEventHandler(this.InternalDragEnter);
            this.lstFile.Font = UIUtils.GetFontClone();
            this.msgInputControl.BarItemClick += new EventHandler<ActionEventArgs>(this.OnBarItemClick);
            this.msgInputControl.BarButtonDownChanged += new EventHandler<ActionEventArgs>(this.OnBarButtonDownChanged);
            this.msgInputControl.HasMessageTextChanged += new EventHandler(this.OnHasMessageTextChanged);
            this.msgInputControl.MessageLinkClicked += new EventHandler<LinkClickedEventArgs>(this.OnMessageLinkClicked);
            this.msgInputControl.DragDrop += new DragEventHandler(this.InternalDragDrop);
            this.msgInputControl.DragEnter += new DragEventHandler(this.InternalDragEnter);
            // Overrides the fixed 26-pixel height set during InitializeComponent.
            this.pnlTop.Height = UIUtils.GetTopPanelHeight();
            this.btn_ShowUser.IsSilverMode = UIUtils.IsSilverMode;
            this.btn_ShowUser.Click += new EventHandler(this.ShowUser_Click);
            this.btn_UserAdd.IsSilverMode = UIUtils.IsSilverMode;
            this.btn_UserAdd.Click += new EventHandler(this.UserAdd_Click);
            this.btn_History.IsSilverMode = UIUtils.IsSilverMode;
            this.btn_History.Click += new EventHandler(this.ShowUnifiedHistory);
            this.btn_print.IsSilverMode = UIUtils.IsSilverMode;
            this.btn_print.Click += new EventHandler(this.MessagePrint);
            base.ResumeLayout();
        }

        /// <summary>
        /// base.OnLoad raises Load first, so Load subscribers run before the file toolbar items are
        /// shown or hidden.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // File items are shown only when the current user's MessageFileTrnas permission is
            // set; otherwise they are never visible.
            BarItemVisibility visibility = Dorverix.CafeMessenger.Data.Info.MyInfo.Instance.Auth.MessageFileTrnas ? BarItemVisibility.Always : BarItemVisibility.Never;
            this.msgInputControl.SetVisibleToolbarFileItems(visibility);
        }

        /// <summary>
        /// Looks up a localized format string by its resource id.
        /// </summary>
        private static string GetStr(string name)
        {
            return Localizer.GetString(name);
        }

        public void SetDocumentName(string name)
        {
            this.msgInputControl.SetDocumentName(name);
        }

        public void MessageSuspendLayout()
        {
            this.msgInputControl.MessageSuspendLayout();
        }

        public void MessageResumeLayout()
        {
            this.msgInputControl.MessageResumeLayout();
        }

        public void MessageAppendText(string text)
        {
            this.msgInputControl.MessageAppendText(text);
        }

        public void MessageSelect(int start, int length)
        {
            this.msgInputControl.MessageSelect(start, length);
        }

        internal DevExpress.XtraBars.BarItem[] FindBarItem(string itemName)
        {
            return this.msgInputControl.FindBarItem(itemName);
        }

        public void SetInputBoxFocus()
        {
            this.msgInputControl.SetInputBoxFocus();
        }

        /// <summary>
        /// Control.OnDragDrop raises this control's DragDrop with this control as sender, whichever
        /// child the drop landed on.
        /// </summary>
        private void InternalDragDrop(object sender, DragEventArgs e)
        {
            this.OnDragDrop(e);
        }

        private void InternalDragEnter(object sender, DragEventArgs e)
        {
            this.OnDragEnter(e);
        }

        public void UserAdd(string id)
        {
            this._userHandler.UserAdd(id);
        }

        public void UserAdd(TinyReceiverInfoCollection receivers)
        {
            this._userHandler.UserAdd(receivers);
        }

        public void UserAdd(Dorverix.Windows.Forms.TreeNode[] nodes)
        {
            this._userHandler.UserAdd(nodes);
        }

        public string[] GetUserIdList()
        {
            return this._userHandler.GetUserIdList();
        }

        /// <summary>
        /// When the editor is empty but files are attached, it first writes a placeholder text into
        /// the editor so the exported HTML is never empty. Example: no text and three files gives
        /// the attached-file format filled with the first simple name, followed by the extra-files
        /// format filled with 2. The editor keeps this text after the call.
        /// </summary>
        public string GetMessageHtml()
        {
            if (!this.msgInputControl.HasMessageText && (this._fileHandler.FileCount > 0))
            {
                string str = string.Format(GetStr("Sid.Frm_WMsg_Fmt_AttFileMsg"), this._fileHandler.GetFileSimpleNameList()[0]);
                // The extra-files suffix is added only for two or more files, and its count
                // excludes the file already named.
                if (this._fileHandler.FileCount > 1)
                {
                    str = str + string.Format(GetStr("Sid.Frm_WMsg_Fmt_AttFileExt"), this._fileHandler.FileCount - 1);
                }
                this.msgInputControl.MessageText = str;
            }
            return this.msgInputControl.GetMessageHtml();
        }

        public void SetMessageHtml(string html)
        {
            this.msgInputControl.SetMessageHtml(html);
        }

        public string[] GetFileNameList()
        {
            return this._fileHandler.GetFileNameList();
        }

        public bool HasUploadFile
        {
            get
            {
                // The answer comes from the file handler, not from the visible list.
                return this._fileHandler.GetHasUploadFile();
            }
        }

        /// <summary>
        /// Same as the two-argument overload with chkSecuFileSystem set to true.
        /// </summary>
        public void LocalFileAdd(string[] fullFileNames)
        {
            this._fileHandler.FileAdd(fullFileNames, true);
        }

        public void LocalFileAdd(string[] fullFileNames, bool chkSecuFileSystem)
        {
            this._fileHandler.FileAdd(fullFileNames, chkSecuFileSystem);
        }

        /// <summary>
        /// Differs from ForwardFileAdd only in the flag passed to the file handler: false here,
        /// true there.
        /// </summary>
        public void FileAdd(TinyFileInfoCollection files)
        {
            this._fileHandler.FileAdd(files, false);
        }

        public void ForwardFileAdd(TinyFileInfoCollection files)
        {
            this._fileHandler.FileAdd(files, true);
        }

        /// <summary>
        /// Re-raised with the input control as sender, unlike the file events, which use this
        /// control.
        /// </summary>
        private void OnHasMessageTextChanged(object sender, EventArgs e)
        {
            if (this.HasMessageTextChanged != null)
            {
                this.HasMessageTextChanged(sender, e);
            }
        }

        /// <summary>
        /// The file count controls the send button only while the editor has no text. Example:
        /// empty text and 0 files disables it, and adding one file enables it. While text exists
        /// the button is left as it is.
        /// </summary>
        private void OnFileCountChanged(object sender, EventArgs e)
        {
            if (!this.msgInputControl.HasMessageText)
            {
                this.msgInputControl.SendButtonEnabled = this._fileHandler.FileCount > 0;
            }
            if (this.FileCountChanged != null)
            {
                this.FileCountChanged(this, EventArgs.Empty);
            }
        }

        private void OnMessageLinkClicked(object sender, LinkClickedEventArgs e)
        {
            if (this.MessageLinkClicked != null)
            {
                this.MessageLinkClicked(sender, e);
            }
        }

        /// <summary>
        /// The message id is passed through directly; the MessageId property is not used here.
        /// </summary>
        public void RequestFileUpload(long msgId)
        {
            this._fileHandler.RequestFileUpload(msgId);
        }

        private void OnFileUploadCompleted(object sender, EventArgs e)
        {
            if (this.FileUploadCompleted != null)
            {
                this.FileUploadCompleted(this, e);
            }
        }

        /// <summary>
        /// Toggles the recipient pane through VisibleUserList, which also expands split1 if it was
        /// collapsed.
        /// </summary>
        private void ShowUser_Click(object sender, EventArgs e)
        {
            this.VisibleUserList = !this.VisibleUserList;
        }

        /// <summary>
        /// Builds a synthetic receiver_add action so the top button takes the same path as a
        /// toolbar item and ends in ActionProc opening the user-select form.
        /// </summary>
        private void UserAdd_Click(object sender, EventArgs e)
        {
            Dorverix.CafeMessenger.Data.UxBarItem item = new Dorverix.CafeMessenger.Data.UxBarItem("button", "receiver_add", "receiver_add");
            ActionEventArgs args = new ActionEventArgs(this, sender, item, null);
            this.OnBarItemClick(sender, args);
        }

        /// <summary>
        /// The current recipients' infos go along as the action's data, so a host handling
        /// message_history receives them.
        /// </summary>
        private void ShowUnifiedHistory(object sender, EventArgs e)
        {
            Dorverix.CafeMessenger.Data.UxBarItem item = new Dorverix.CafeMessenger.Data.UxBarItem("button", "message_history", "message_history");
            Dorverix.CafeMessenger.Data.Info.UserInfo[] da = this._userHandler.GetUserInfos();
            ActionEventArgs args = new ActionEventArgs(this, sender, item, da);
            this.OnBarItemClick(sender, args);
        }

        /// <summary>
        /// ActionProc itself handles only receiver_add and user_invite, so doc_print reaches
        /// BarItemClick unless the input control or the file handler marks it handled.
        /// </summary>
        private void MessagePrint(object sender, EventArgs e)
        {
            Dorverix.CafeMessenger.Data.UxBarItem item = new Dorverix.CafeMessenger.Data.UxBarItem("button", "doc_print", "doc_print");
            ActionEventArgs args = new ActionEventArgs(this, sender, item, null);
            this.OnBarItemClick(sender, args);
        }

        /// <summary>
        /// Builds an advanced_search action the same way as the other top buttons, with no data.
        /// </summary>
        private void ShowAdvancedSearch(object sender, EventArgs e)
        {
            Dorverix.CafeMessenger.Data.UxBarItem item = new Dorverix.CafeMessenger.Data.UxBarItem("button", "advanced_search", "advanced_search");
            ActionEventArgs args = new ActionEventArgs(this, sender, item, null);
            this.OnBarItemClick(sender, args);
        }

        /// <summary>
        /// The open user-select form, or null when none is open; at most one exists at a time.
        /// </summary>
        private frmSearch _frmSearch;
        /// <summary>
        /// Handling order is the input control, then the file handler only if the action is still
        /// unhandled, then this control's own actions. The host-facing event is decided later in
        /// OnBarItemClick.
        /// </summary>
        public void ActionProc(object sender, ActionEventArgs e)
        {
            this.msgInputControl.ActionProc(sender, e);
            if (!e.Handled)
            {
                this._fileHandler.ActionProc(sender, e);
            }
            // Logged for every action, whether or not an earlier step handled it.
            string message = String.Format("[{0}] Form: {1} / Action: {2}", "MessageControl.ActionProc", e.Owner.Name, e.Action);
            DLog.INFO(message);
            string action;
            // This branch runs even when an earlier step has already set Handled, and both action
            // names open the same form.
            if (((action = e.Action) != null) && ((action == "receiver_add") || (action == "user_invite")))
            {
                // A second request while the form is open only brings the existing form to the
                // front.
                if (_frmSearch == null)
                {
                    _frmSearch = new frmSearch(frmSearch.OpenType.UserSelect);
                    // Users are added only after an OK close. Only rows whose origin type is USER
                    // are added, by their origin id. Other types are skipped.
                    _frmSearch.FormClosed += (sender2, e2) =>
                    {
                        if (_frmSearch.DialogResult == DialogResult.OK)
                        {
                            var list = _frmSearch.UserList;
                            foreach (DataRow dr in list)
                            {
                                if (DataTables.UserTable.GetOriginUserType(dr) == UserType.USER)
                                {
                                    this._userHandler.UserAdd(DataTables.UserTable.GetOriginUserId(dr));
                                }
                            }
                        }
                        // Disposed and cleared on every close, so the next request builds a fresh
                        // form.
                        _frmSearch.Dispose();
                        _frmSearch = null;
                    };
                    // Shown modeless and owned by this control, so the editor stays usable while
                    // the form is open.
                    _frmSearch.Show(this);
                }
                else
                {
                    _frmSearch.Activate();
                }
                // Marked handled so OnBarItemClick does not forward these actions to the host.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Skips actions that arrive already handled. Otherwise it runs ActionProc and raises
        /// BarItemClick only if nothing along that chain handled the action.
        /// </summary>
        private void OnBarItemClick(object sender, ActionEventArgs e)
        {
            if (!e.Handled)
            {
                this.ActionProc(sender, e);
                if (!e.Handled && (this.BarItemClick != null))
                {
                    this.BarItemClick(sender, e);
                }
            }
        }

        /// <summary>
        /// Relayed with the original sender unless the action was already handled.
        /// </summary>
        private void OnBarButtonDownChanged(object sender, ActionEventArgs e)
        {
            if (!e.Handled && (this.BarButtonDownChanged != null))
            {
                this.BarButtonDownChanged(sender, e);
            }
        }

        private void ResetLayoutControl()
        {
        }

        /// <summary>
        /// Disposes the components container, which owns the tooltip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: pnlTop docked top, a 1-pixel lblTopLine under it, and split1 filling
        /// the rest with lstUser beside split2. split2 starts collapsed with only the editor panel
        /// visible, so the file list stays hidden until VisibleFileList is set. Controls are added
        /// in the order split1, lblTopLine, pnlTop because WinForms docks the last-added control
        /// first.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageControl));
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblUserNames = new System.Windows.Forms.Label();
            this.pnlUserAdd = new System.Windows.Forms.Panel();
            this.split2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.lblTopLine = new System.Windows.Forms.Label();
            this.split1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.lstUser = new UserListBox();
            this.msgInputControl = new MessageInputControl();
            this.lstFile = new FileListBox();
            this.btn_print = new Dorverix.CafeMessenger.ImageTextButton();
            this.btn_ShowUser = new Dorverix.CafeMessenger.ImageTextButton();
            this.btn_UserAdd = new Dorverix.CafeMessenger.ImageTextButton();
            this.btn_History = new Dorverix.CafeMessenger.ImageTextButton();
            this.pnlTop.SuspendLayout();
            this.pnlUserAdd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.split2)).BeginInit();
            this.split2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.split1)).BeginInit();
            this.split1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.lblUserNames);
            this.pnlTop.Controls.Add(this.pnlUserAdd);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(400, 26);
            this.pnlTop.TabIndex = 1;
            // 
            // lblUserNames
            // 
            this.lblUserNames.AutoEllipsis = true;
            this.lblUserNames.BackColor = System.Drawing.Color.Transparent;
            this.lblUserNames.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblUserNames.ForeColor = System.Drawing.Color.White;
            this.lblUserNames.Location = new System.Drawing.Point(0, 0);
            this.lblUserNames.Name = "lblUserNames";
            this.lblUserNames.Size = new System.Drawing.Size(300, 26);
            this.lblUserNames.TabIndex = 1;
            this.lblUserNames.Text = "사람 목록";
            this.lblUserNames.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlUserAdd
            // 
            this.pnlUserAdd.AutoSize = true;
            this.pnlUserAdd.BackColor = System.Drawing.Color.Transparent;
            this.pnlUserAdd.Controls.Add(this.btn_print);
            this.pnlUserAdd.Controls.Add(this.btn_ShowUser);
            this.pnlUserAdd.Controls.Add(this.btn_UserAdd);
            this.pnlUserAdd.Controls.Add(this.btn_History);
            this.pnlUserAdd.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlUserAdd.Location = new System.Drawing.Point(300, 0);
            this.pnlUserAdd.Name = "pnlUserAdd";
            this.pnlUserAdd.Size = new System.Drawing.Size(100, 26);
            this.pnlUserAdd.TabIndex = 2;
            // 
            // split2
            // 
            this.split2.Collapsed = true;
            this.split2.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
            this.split2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.split2.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.split2.Horizontal = false;
            this.split2.Location = new System.Drawing.Point(0, 0);
            this.split2.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.split2.Margin = new System.Windows.Forms.Padding(0);
            this.split2.Name = "split2";
            this.split2.Panel1.Controls.Add(this.msgInputControl);
            this.split2.Panel1.MinSize = 100;
            this.split2.Panel1.Text = "Panel1";
            this.split2.Panel2.Controls.Add(this.lstFile);
            this.split2.Panel2.Text = "Panel2";
            this.split2.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
            this.split2.Size = new System.Drawing.Size(275, 273);
            this.split2.SplitterPosition = 154;
            this.split2.TabIndex = 0;
            // 
            // lblTopLine
            // 
            this.lblTopLine.BackColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.lblTopLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTopLine.Location = new System.Drawing.Point(0, 26);
            this.lblTopLine.Name = "lblTopLine";
            this.lblTopLine.Size = new System.Drawing.Size(400, 1);
            this.lblTopLine.TabIndex = 1;
            // 
            // split1
            // 
            this.split1.Appearance.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.split1.Appearance.Options.UseBackColor = true;
            this.split1.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel1;
            this.split1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.split1.Location = new System.Drawing.Point(0, 27);
            this.split1.Name = "split1";
            this.split1.Panel1.Controls.Add(this.lstUser);
            this.split1.Panel1.MinSize = 100;
            this.split1.Panel1.Text = "Panel1";
            this.split1.Panel2.Controls.Add(this.split2);
            this.split1.Panel2.MinSize = 200;
            this.split1.Panel2.Text = "Panel2";
            this.split1.ScrollBarSmallChange = 1;
            this.split1.Size = new System.Drawing.Size(400, 273);
            this.split1.SplitterPosition = 120;
            this.split1.TabIndex = 0;
            this.split1.Text = "splitContainerControl1";
            // 
            // lstUser
            // 
            this.lstUser.BackColor = System.Drawing.Color.White;
            this.lstUser.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstUser.ColumnEndColor = System.Drawing.Color.FromArgb(125, 165, 224);
            this.lstUser.ColumnStartColor = System.Drawing.Color.FromArgb(203, 225, 252);
            this.lstUser.ColumnWidth = 60;
            this.lstUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstUser.FullRowSelect = true;
            this.lstUser.GridLinesColor = System.Drawing.Color.FromArgb(203, 225, 252);
            this.lstUser.ItemHeight = 21;
            this.lstUser.ItemPadding = new System.Windows.Forms.Padding(0);
            this.lstUser.Location = new System.Drawing.Point(0, 0);
            this.lstUser.Margin = new System.Windows.Forms.Padding(0);
            this.lstUser.Name = "lstUser";
            this.lstUser.Size = new System.Drawing.Size(120, 273);
            this.lstUser.TabIndex = 0;
            // 
            // msgInputControl
            // 
            this.msgInputControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.msgInputControl.FileAddEnabled = false;
            this.msgInputControl.FileDeleteEnabled = false;
            this.msgInputControl.FileLocSaveAllEnabled = false;
            this.msgInputControl.FileSaveAllDropDownControl = null;
            this.msgInputControl.FileSaveAllEnabled = false;
            this.msgInputControl.FileSaveAsEnabled = false;
            this.msgInputControl.FileSaveDropDownControl = null;
            this.msgInputControl.FileSaveEnabled = false;
            this.msgInputControl.ImageFilePath = null;
            this.msgInputControl.Location = new System.Drawing.Point(0, 0);
            this.msgInputControl.MessageBackColor = System.Drawing.Color.White;
            this.msgInputControl.MessageBold = false;
            this.msgInputControl.MessageEnabled = true;
            this.msgInputControl.MessageFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.msgInputControl.MessageItalic = false;
            this.msgInputControl.MessageSelectionColor = System.Drawing.Color.Black;
            this.msgInputControl.MessageSelectionFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.msgInputControl.MessageStrikeout = false;
            this.msgInputControl.MessageText = "";
            this.msgInputControl.MessageUnderline = false;
            this.msgInputControl.Name = "msgInputControl";
            this.msgInputControl.SendButtonEnabled = false;
            this.msgInputControl.Size = new System.Drawing.Size(275, 273);
            this.msgInputControl.TabIndex = 0;
            this.msgInputControl.ToolBarDocStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.msgInputControl.ToolBarResName = null;
            this.msgInputControl.UseSendButton = false;
            this.msgInputControl.VisibleReply = true;
            // 
            // lstFile
            // 
            this.lstFile.BackColor = System.Drawing.Color.White;
            this.lstFile.ColumnEndColor = System.Drawing.Color.FromArgb(125, 165, 224);
            this.lstFile.ColumnStartColor = System.Drawing.Color.FromArgb(203, 225, 252);
            this.lstFile.ColumnWidth = 60;
            this.lstFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstFile.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lstFile.FullRowSelect = true;
            this.lstFile.GridLines = true;
            this.lstFile.GridLinesColor = System.Drawing.Color.FromArgb(203, 225, 252);
            this.lstFile.ItemHeight = 20;
            this.lstFile.ItemPadding = new System.Windows.Forms.Padding(0);
            this.lstFile.Location = new System.Drawing.Point(0, 0);
            this.lstFile.Name = "lstFile";
            this.lstFile.Size = new System.Drawing.Size(0, 0);
            this.lstFile.TabIndex = 3;
            // 
            // btn_print
            // 
            this.btn_print.AutoSize = true;
            this.btn_print.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_print.DefaultImage")));
            this.btn_print.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_print.FlatAppearance.BorderSize = 0;
            this.btn_print.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_print.Image = ((System.Drawing.Image)(resources.GetObject("btn_print.Image")));
            this.btn_print.IsSilverMode = false;
            this.btn_print.Location = new System.Drawing.Point(0, 0);
            this.btn_print.Name = "btn_print";
            this.btn_print.SilverImage = ((System.Drawing.Image)(resources.GetObject("btn_print.SilverImage")));
            this.btn_print.Size = new System.Drawing.Size(25, 26);
            this.btn_print.TabIndex = 16;
            this.btn_print.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_print.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_print.ToolTipText = "인쇄";
            this.btn_print.UseVisualStyleBackColor = true;
            // 
            // btn_ShowUser
            // 
            this.btn_ShowUser.AutoSize = true;
            this.btn_ShowUser.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_ShowUser.DefaultImage")));
            this.btn_ShowUser.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_ShowUser.FlatAppearance.BorderSize = 0;
            this.btn_ShowUser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_ShowUser.Image = ((System.Drawing.Image)(resources.GetObject("btn_ShowUser.Image")));
            this.btn_ShowUser.IsSilverMode = false;
            this.btn_ShowUser.Location = new System.Drawing.Point(25, 0);
            this.btn_ShowUser.Name = "btn_ShowUser";
            this.btn_ShowUser.SilverImage = ((System.Drawing.Image)(resources.GetObject("btn_ShowUser.SilverImage")));
            this.btn_ShowUser.Size = new System.Drawing.Size(25, 26);
            this.btn_ShowUser.TabIndex = 12;
            this.btn_ShowUser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_ShowUser.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_ShowUser.ToolTipText = "사용자 목록 보기";
            this.btn_ShowUser.UseVisualStyleBackColor = true;
            // 
            // btn_UserAdd
            // 
            this.btn_UserAdd.AutoSize = true;
            this.btn_UserAdd.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_UserAdd.DefaultImage")));
            this.btn_UserAdd.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_UserAdd.FlatAppearance.BorderSize = 0;
            this.btn_UserAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_UserAdd.Image = ((System.Drawing.Image)(resources.GetObject("btn_UserAdd.Image")));
            this.btn_UserAdd.IsSilverMode = false;
            this.btn_UserAdd.Location = new System.Drawing.Point(50, 0);
            this.btn_UserAdd.Name = "btn_UserAdd";
            this.btn_UserAdd.SilverImage = ((System.Drawing.Image)(resources.GetObject("btn_UserAdd.SilverImage")));
            this.btn_UserAdd.Size = new System.Drawing.Size(25, 26);
            this.btn_UserAdd.TabIndex = 14;
            this.btn_UserAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_UserAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_UserAdd.ToolTipText = "사용자 추가";
            this.btn_UserAdd.UseVisualStyleBackColor = true;
            // 
            // btn_History
            // 
            this.btn_History.AutoSize = true;
            this.btn_History.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_History.DefaultImage")));
            this.btn_History.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_History.FlatAppearance.BorderSize = 0;
            this.btn_History.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_History.Image = ((System.Drawing.Image)(resources.GetObject("btn_History.Image")));
            this.btn_History.IsSilverMode = false;
            this.btn_History.Location = new System.Drawing.Point(75, 0);
            this.btn_History.Name = "btn_History";
            this.btn_History.SilverImage = ((System.Drawing.Image)(resources.GetObject("btn_History.SilverImage")));
            this.btn_History.Size = new System.Drawing.Size(25, 26);
            this.btn_History.TabIndex = 15;
            this.btn_History.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_History.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_History.ToolTipText = "통합보관함";
            this.btn_History.UseVisualStyleBackColor = true;
            // 
            // MessageControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.split1);
            this.Controls.Add(this.lblTopLine);
            this.Controls.Add(this.pnlTop);
            this.Name = "MessageControl";
            this.Size = new System.Drawing.Size(400, 300);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlUserAdd.ResumeLayout(false);
            this.pnlUserAdd.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.split2)).EndInit();
            this.split2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.split1)).EndInit();
            this.split1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Stored only; no member of this class reads it.
        /// </summary>
        [Browsable(false)]
        public string ParentCaption { get; set; }

        /// <summary>
        /// Colors the 1-pixel line under the top panel.
        /// </summary>
        [Description("컨트롤의 TopLine 색상을 가져오거나 설정합니다.")]
        public Color TopLineColor
        {
            get
            {
                return this.lblTopLine.BackColor;
            }
            set
            {
                this.lblTopLine.BackColor = value;
            }
        }

        [DefaultValue(true), Description("사용자 추가 버튼의 화면 표시 여부를 가져오거나 설정합니다.")]
        public bool VisibleUserAdd
        {
            get
            {
                return this.btn_UserAdd.Visible;
            }
            set
            {
                this.btn_UserAdd.Visible = value;
            }
        }

        /// <summary>
        /// True only when both split1 panels are shown and not collapsed. Setting false hides the
        /// list by showing only Panel2 and does not touch Collapsed.
        /// </summary>
        [DefaultValue(false), Description("사용자 목록 화면 표시 여부를 가져오거나 설정합니다.")]
        public bool VisibleUserList
        {
            get
            {
                return ((this.split1.PanelVisibility == SplitPanelVisibility.Both) && !this.split1.Collapsed);
            }
            set
            {
                if (value)
                {
                    this.split1.PanelVisibility = SplitPanelVisibility.Both;
                    this.split1.Collapsed = false;
                }
                else
                {
                    this.split1.PanelVisibility = SplitPanelVisibility.Panel2;
                }
            }
        }

        /// <summary>
        /// Same pattern on split2: true only when the file panel is shown and not collapsed, and
        /// setting false shows only the editor panel.
        /// </summary>
        [DefaultValue(false), Browsable(false)]
        public bool VisibleFileList
        {
            get
            {
                return ((this.split2.PanelVisibility == SplitPanelVisibility.Both) && !this.split2.Collapsed);
            }
            set
            {
                if (value)
                {
                    this.split2.PanelVisibility = SplitPanelVisibility.Both;
                    this.split2.Collapsed = false;
                }
                else
                {
                    this.split2.PanelVisibility = SplitPanelVisibility.Panel1;
                }
            }
        }

        /// <summary>
        /// Besides switching the list mode, it sizes the recipient pane: ThinList gives 150 and
        /// DetailList gives 180. Any other mode sets the splitter position to 0.
        /// </summary>
        public UserListViewMode ViewType
        {
            get
            {
                return this.lstUser.ViewType;
            }
            set
            {
                this.lstUser.ViewType = value;
                int splitterPosition = 0;
                switch (value)
                {
                    case UserListViewMode.ThinList:
                        splitterPosition = 150;
                        break;

                    case UserListViewMode.DetailList:
                        splitterPosition = 180;
                        break;
                }
                this.split1.SplitterPosition = splitterPosition;
            }
        }

        public int UserCount
        {
            get
            {
                return this._userHandler.UserCount;
            }
        }

        /// <summary>
        /// Text of the top-bar label, which the user handler was also given.
        /// </summary>
        public string UserNames
        {
            get
            {
                return this.lblUserNames.Text;
            }
            set
            {
                this.lblUserNames.Text = value;
            }
        }

        [DefaultValue(true), Description("사용자 목록에서 사용자를 삭제를 지원할지 여부를 가져오거나 설정합니다.")]
        public bool UserSupportDelete
        {
            get
            {
                return this.lstUser.SupportDelete;
            }
            set
            {
                this.lstUser.SupportDelete = value;
            }
        }

        [Description("ToolBar의 메뉴를 구성할 메뉴 리소스 이름을 가져오거나 설정합니다.")]
        public string ToolBarResName
        {
            get
            {
                return this.msgInputControl.ToolBarResName;
            }
            set
            {
                this.msgInputControl.ToolBarResName = value;
            }
        }

        [DefaultValue(true), Description("컨트롤의 상단에 사용자 정보가 표시되는 부분을 화면에 표시할지 여부를 가져오거나 설정합니다.")]
        public bool TopInfoVisible
        {
            get
            {
                return this.pnlTop.Visible;
            }
            set
            {
                this.pnlTop.Visible = value;
            }
        }

        [DefaultValue(true), Description("컨트롤의 TopLine 화면 표시 여부를 가져오거나 설정합니다.")]
        public bool TopLineVisible
        {
            get
            {
                return this.lblTopLine.Visible;
            }
            set
            {
                this.lblTopLine.Visible = value;
            }
        }

        [DefaultValue(true), Description("사용자 목록에서 삭제 영역을 클릭하여 사용자를 삭제할 수 있는지 여부를 가져오거나 설정합니다.")]
        public bool UserClickToDelete
        {
            get
            {
                return this.lstUser.ClickToDelete;
            }
            set
            {
                this.lstUser.ClickToDelete = value;
            }
        }

        public int MaxViewFileCount { get; set; }

        public int FileCount
        {
            get
            {
                return this._fileHandler.FileCount;
            }
        }

        public long TotalFileLength
        {
            get
            {
                return this._fileHandler.TotalLength;
            }
        }

        [Browsable(false), DefaultValue(0)]
        public long MessageId { get; set; }

        /// <summary>
        /// A UserLimitCount of 0 counts as a limit; only negative values mean none.
        /// </summary>
        internal bool HasUserLimit
        {
            get
            {
                return (this.UserLimitCount > -1);
            }
        }

        [DefaultValue(-1), Browsable(false)]
        internal int UserLimitCount { get; set; }

        /// <summary>
        /// Returns false and ignores assignments while the user handler is null.
        /// </summary>
        [Browsable(false)]
        internal bool IsUserLoading
        {
            get
            {
                if (this._userHandler == null)
                {
                    return false;
                }
                return this._userHandler.IsLoading;
            }
            set
            {
                if (this._userHandler != null)
                {
                    this._userHandler.IsLoading = value;
                }
            }
        }

        /// <summary>
        /// Write-only; it paints the top panel's background.
        /// </summary>
        public Color SkinColor
        {
            set
            {
                this.pnlTop.BackColor = value;
            }
        }

        /// <summary>
        /// Applied to both the editor and the file list so they switch read mode together.
        /// </summary>
        [DefaultValue(false), Description("메시지 텍스트의 모드인지 여부를 가져오거나 설정합니다.")]
        public bool IsReadMode
        {
            get
            {
                return this.msgInputControl.IsReadMode;
            }
            set
            {
                this.msgInputControl.IsReadMode = value;
                this.lstFile.IsReadMode = value;
            }
        }

        /// <summary>
        /// GetMessageHtml can overwrite this with the attached-file placeholder when it is empty
        /// and files exist.
        /// </summary>
        [Description("메시지 문자열을 가져오거나 설정합니다."), Browsable(true)]
        public string MessageText
        {
            get
            {
                return this.msgInputControl.MessageText;
            }
            set
            {
                this.msgInputControl.MessageText = value;
            }
        }

        [Browsable(false)]
        public int MessageTextLength
        {
            get
            {
                return this.msgInputControl.MessageTextLength;
            }
        }

        [Browsable(false), DefaultValue(false)]
        public bool HasMessageText
        {
            get
            {
                return this.msgInputControl.HasMessageText;
            }
        }

        [DefaultValue(typeof(Color), "WindowText"), Description("메시지 텍스트의 전경색을 가져오거나 설정합니다.")]
        public Color MessageForeColor
        {
            get
            {
                return this.msgInputControl.MessageForeColor;
            }
            set
            {
                this.msgInputControl.MessageForeColor = value;
            }
        }

        [Description("메시지 텍스트의 배경색을 가져오거나 설정합니다."), DefaultValue(typeof(Color), "Window")]
        public Color MessageBackColor
        {
            get
            {
                return this.msgInputControl.MessageBackColor;
            }
            set
            {
                this.msgInputControl.MessageBackColor = value;
            }
        }

        [Description("메시지 텍스트의 글꼴을 가져오거나 설정합니다."), DefaultValue(typeof(Font), "굴림; 9pt")]
        public Font MessageFont
        {
            get
            {
                return this.msgInputControl.MessageFont;
            }
            set
            {
                this.msgInputControl.MessageFont = value;
            }
        }

        [Browsable(false)]
        public bool MessageBold
        {
            get
            {
                return this.msgInputControl.MessageBold;
            }
            set
            {
                this.msgInputControl.MessageBold = value;
            }
        }

        [Browsable(false)]
        public bool MessageItalic
        {
            get
            {
                return this.msgInputControl.MessageItalic;
            }
            set
            {
                this.msgInputControl.MessageItalic = value;
            }
        }

        [Browsable(false)]
        public bool MessageUnderline
        {
            get
            {
                return this.msgInputControl.MessageUnderline;
            }
            set
            {
                this.msgInputControl.MessageUnderline = value;
            }
        }

        [Browsable(false)]
        public bool MessageStrikeout
        {
            get
            {
                return this.msgInputControl.MessageStrikeout;
            }
            set
            {
                this.msgInputControl.MessageStrikeout = value;
            }
        }

        public Font MessageSelectionFont
        {
            get
            {
                return this.msgInputControl.MessageSelectionFont;
            }
            set
            {
                this.msgInputControl.MessageSelectionFont = value;
            }
        }

        public Color MessageSelectionColor
        {
            get
            {
                return this.msgInputControl.MessageSelectionColor;
            }
            set
            {
                this.msgInputControl.MessageSelectionColor = value;
            }
        }

        [Browsable(false)]
        public DevExpress.XtraBars.PopupControl FileSaveDropDownControl
        {
            get
            {
                return this.msgInputControl.FileSaveDropDownControl;
            }
            set
            {
                this.msgInputControl.FileSaveDropDownControl = value;
            }
        }

        [Browsable(false)]
        public DevExpress.XtraBars.PopupControl FileSaveAllDropDownControl
        {
            get
            {
                return this.msgInputControl.FileSaveAllDropDownControl;
            }
            set
            {
                this.msgInputControl.FileSaveAllDropDownControl = value;
            }
        }

        [Description("모두 받기 버튼의 활성화 여부를 가져오거나 설정합니다."), DefaultValue(false)]
        public bool FileSaveAllEnabled
        {
            get
            {
                return this.msgInputControl.FileSaveAllEnabled;
            }
            set
            {
                this.msgInputControl.FileSaveAllEnabled = value;
            }
        }

        /// <summary>
        /// OnFileCountChanged also writes this while the editor has no text.
        /// </summary>
        [Browsable(false), DefaultValue(false)]
        public bool SendButtonEnabled
        {
            get
            {
                return this.msgInputControl.SendButtonEnabled;
            }
            set
            {
                this.msgInputControl.SendButtonEnabled = value;
            }
        }

        [Browsable(false), DefaultValue(true)]
        public bool VisibleReply
        {
            get
            {
                return this.msgInputControl.VisibleReply;
            }
            set
            {
                this.msgInputControl.VisibleReply = value;
            }
        }

        /// <summary>
        /// Calls GetMessageEmoticonText on the input control on each read.
        /// </summary>
        public string GetMessageEmoticonText
        {
            get
            {
                return this.msgInputControl.GetMessageEmoticonText();
            }
        }

        /// <summary>
        /// The getter returns plain MessageText, while the setter passes the value to the input
        /// control's SetMessageEmoticonText.
        /// </summary>
        public string SetMessageEmoticonText
        {
            get
            {
                return this.msgInputControl.MessageText;
            }
            set
            {
                this.msgInputControl.SetMessageEmoticonText(value);
            }
        }

        public bool FileSaveEnabled
        {
            get
            {
                return this.msgInputControl.FileSaveEnabled;
            }
            set
            {
                this.msgInputControl.FileSaveEnabled = value;
            }
        }

        public bool FileSaveAsEnabled
        {
            get
            {
                return this.msgInputControl.FileSaveAsEnabled;
            }
            set
            {
                this.msgInputControl.FileSaveAsEnabled = value;
            }
        }

        public bool FileLocSaveAllEnabled
        {
            get
            {
                return this.msgInputControl.FileLocSaveAllEnabled;
            }
            set
            {
                this.msgInputControl.FileLocSaveAllEnabled = value;
            }
        }

        /// <summary>
        /// Unlike the other file flags, this one lives on the file handler rather than the input
        /// control.
        /// </summary>
        public bool FileListEnabled
        {
            get
            {
                return this._fileHandler.FileListEnabled;
            }
            set
            {
                this._fileHandler.FileListEnabled = value;
            }
        }
    }
}
