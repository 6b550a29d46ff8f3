/*
 * Composes and sends a messenger note or notice in a window built around one MessageControl, which
 * holds the recipients, the rich text and the attachments. A send happens in two steps.
 * MessageSend or StealthSendMessage first posts through the shared command object with MessageId
 * -1. SendMessageCompleted then closes the window if there are no files; otherwise it stores the
 * returned id and has the control upload the files, and SendFileUploadCompleted posts a second
 * send with that id and closes. The _message struct carries the sent values between the steps, and
 * isSend makes the second step run once. Font, colour and user-list settings are read from the
 * shared environment on load and written back when the window closes.
 */
namespace Dorverix.CafeMessenger
{
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;
    using Dorverix.CafeMessenger.Commands;
    using Dorverix.CafeMessenger.Commands.Events;
    using Dorverix.CafeMessenger.Controls;
    using Dorverix.CafeMessenger.Core;
    using Dorverix.CafeMessenger.Data;
    using Dorverix.CafeMessenger.Data.Info;
    using Dorverix.CafeMessenger.Manager;
    using Dorverix.Windows.Forms;

    internal class frmWriteMessage : UxForm
    {
        private IContainer components;
        private const string FormNickName = "wmsg";
        /// <summary>
        /// A mutable struct held in a field, so statements such as this._message.MessageId = ...
        /// change the stored value in place; copying it into a local or returning it through a
        /// property would change only a copy.
        /// </summary>
        private MessageStorage _message;
        /// <summary>
        /// Cast to byte for Command.SendMessage; it keeps the enum's default value unless
        /// SetReplyMessage forwards a message and sets it to Forward.
        /// </summary>
        private MessageFileType _msgFileType;
        private MessageClass _msgClass;
        /// <summary>
        /// Set by SendFileUploadCompleted so that the follow-up send and Close run once per form,
        /// whichever path reaches it first.
        /// </summary>
        private bool isSend;
        private MessageControl msgControl;
        private RepositoryItemZoomTrackBar repositoryItemZoomTrackBar1;
        private Panel pnl_fileInfoBack;
        private CheckBox chk_recvCheck;
        private Panel panel2;
        private Label lbl_fileCount;
        private Panel panel1;
        private Label lbl_fileSize;

        /// <summary>
        /// Raised on the UI thread just before the follow-up send, when the control reports that
        /// its uploads are finished.
        /// </summary>
        public event EventHandler FileUploadSuccess;

        public frmWriteMessage()
        {
            base.NickName = "wmsg";
            this.InitializeComponent();
            base.SuspendLayout();
            // Toolbar clicks inside the control are routed to InternalActionProc, which decides
            // which layer handles each action.
            this.msgControl.ToolBarResName = "Sid.Tool_WMsg_Main";
            this.msgControl.BarItemClick += new EventHandler<ActionEventArgs>(this.InternalActionProc);
            this.msgControl.FileCountChanged += new EventHandler(this.FileCountChanged);
            this.msgControl.FileUploadCompleted += new EventHandler(this.FileUploadCompleted);
            this.msgControl.UserNames = GetStr("Sid.Frm_Txt_ReceiverList");
            Text = GetStr("Sid.Frm_WMsg_Cap");
            Icon = ResManager.GetIcon("message");
            this.msgControl.ParentCaption = Text;
            // The current time is formatted as yyyyMMddHHmmss text and handed to CoreUtils for
            // display, so the default document name is the caption, an underscore, then that local
            // time.
            string str = CoreUtils.GetDateTime(DateTime.Now.ToString("yyyyMMddHHmmss"), CoreUtils.Locale.Local, CoreUtils.TimeView.Full);
            this.msgControl.SetDocumentName(string.Format("{0}_{1}", this.Text, str));
            UxBarItem tag = UxBarItem.FromString(GetStr("Sid.Tool_WMsg_Receipt"));
            this.chk_recvCheck.Tag = tag;
            // These two subscriptions let objects that outlive the form reach back to it, which is
            // why InternalDispose removes both.
            Command.SendMessageCompleted += new EventHandler<MessageEventArgs>(this.SendMessageCompleted);
            UIUtils.SizeModeChanged += new EventHandler(this.SizeModeChanged);
            WindowPosManager.SetWindow(this, "wmsg");
            base.ResumeLayout();
            this.ResetControlLayout();
        }

        protected override void Dispose(bool disposing)
        {
            // Runs on every Dispose call, whether disposing is true or false, so the handlers are
            // detached on both paths.
            InternalDispose();
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InternalDispose()
        {
            Command.SendMessageCompleted -= new EventHandler<MessageEventArgs>(this.SendMessageCompleted);
            UIUtils.SizeModeChanged -= new EventHandler(this.SizeModeChanged);
            GC.Collect();
        }

        private void FileCountChanged(object sender, EventArgs e)
        {
            // Both file labels are hidden when the count is zero; their text is refreshed only
            // when at least one file is attached, showing the count with a localized suffix and
            // the total length formatted by CoreUtils.
            bool visible = this.msgControl.FileCount != 0;
            this.lbl_fileSize.Visible = this.lbl_fileCount.Visible = visible;
            if (this.msgControl.FileCount > 0)
            {
                this.lbl_fileCount.Text = string.Format("{0}{1}", this.msgControl.FileCount, GetStr("Sid.Frm_Txt_Attatch_File_Cnt"));
                this.lbl_fileSize.Text = string.Format("{0}:{1}", GetStr("Sid.Frm_Txt_Length"), CoreUtils.ConvertFileLength(this.msgControl.TotalFileLength));
            }
        }

        private void FileUploadCompleted(object sender, EventArgs e)
        {
            // A disposed form ignores the event. Off the UI thread, Invoke re-enters this method
            // synchronously on the UI thread, and an exception there is logged, not rethrown.
            if (!base.IsDisposed)
            {
                if (base.InvokeRequired)
                {
                    try
                    {
                        base.Invoke(new EventHandler(this.FileUploadCompleted), new object[] { sender, e });
                    }
                    catch (Exception exception)
                    {
                        LogUtil.DLog.ERROR("frmWriteMessage.FileUploadComplete FileUploadCompleted Ev Process Err : {0}", new object[] { exception });
                    }
                }
                else
                {
                    // Listeners hear about the upload before SendFileUploadCompleted sends the
                    // follow-up and closes the form.
                    if (this.FileUploadSuccess != null)
                    {
                        this.FileUploadSuccess(this, EventArgs.Empty);
                    }
                    this.SendFileUploadCompleted();
                }
            }
        }

        private static string GetStr(string name)
        {
            return Localizer.GetString(name);
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // base.OnFormClosing runs first so handlers can cancel. The text settings are stored
            // even when closing is cancelled, but the window position is saved only when it is
            // not.
            base.OnFormClosing(e);
            SystemLoader.Environment.Etc.MessageFont = this.msgControl.MessageFont;
            SystemLoader.Environment.Etc.MessageColor = this.msgControl.MessageForeColor;
            SystemLoader.Environment.Etc.ViewMsgUser = this.msgControl.VisibleUserList;
            if (!e.Cancel)
            {
                WindowPosManager.SaveWindow(this, "wmsg");
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // KeyPreview is set in InitializeComponent, so Ctrl+Enter and Alt+S reach this method
            // while focus is in the message box. Both are ignored while any send item is disabled,
            // which MessageSend does after posting.
            if (e.Control && (e.KeyCode == Keys.Return) && this.IsSendEnabled())
            {
                this.MessageSend();
            }
            if (e.Alt && (e.KeyCode == Keys.S) && this.IsSendEnabled())
            {
                this.MessageSend();
            }
        }

        private bool IsSendEnabled()
        {
            // Returns false if any toolbar item named msg_send is disabled, and true otherwise,
            // including when the control finds no such item.
            foreach (BarItem item in this.msgControl.FindBarItem("msg_send"))
            {
                if (!item.Enabled)
                {
                    return false;
                }
            }
            return true;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In send-file mode the form raises a file_add action itself, so the control handles
            // it as if that toolbar button had been pressed.
            if (this.IsSendFileMode)
            {
                UxBarItem item = new UxBarItem("control", "file_add", "file_add");
                ActionEventArgs e2 = new ActionEventArgs(this, this, item, null);
                this.msgControl.ActionProc(this, e2);
            }
            // Saved text settings and the user-list view are applied here; OnFormClosing and
            // InternalActionProc write them back.
            this.msgControl.MessageFont = SystemLoader.Environment.Etc.MessageFont;
            this.msgControl.MessageForeColor = SystemLoader.Environment.Etc.MessageColor;
            this.msgControl.VisibleUserList = SystemLoader.Environment.Etc.ViewMsgUser;
            this.msgControl.ViewType = SystemLoader.Environment.Etc.MessageUserViewMode;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Focus moves to the input box only after the window is visible, so typing starts
            // there.
            this.msgControl.SetInputBoxFocus();
        }

        public void SetReplyMessage(MessageInfoBase info, bool isReply, bool isReplyAll)
        {
            // A null message leaves the form untouched. With isReply false the message is
            // forwarded: a header block and the original HTML are quoted, and its files are
            // carried over. With isReply true recipients are added instead, and isReplyAll has an
            // effect only in that case.
            if (info == null)
            {
                return;
            }
            this.msgControl.MessageSuspendLayout();
            this.msgControl.SendButtonEnabled = true;
            // Two blank lines go first. The caret is then moved to the end, and the font and grey
            // colour set on the selection apply to the text appended after it.
            this.msgControl.MessageAppendText("\r\n\r\n");
            this.msgControl.MessageSelect(this.msgControl.MessageTextLength, 0);
            this.msgControl.MessageSelectionFont = UIUtils.GetFontClone();
            this.msgControl.MessageSelectionColor = Color.FromArgb(130, 130, 130);
            string senderName = string.Empty;
            // A received message names its sender by user id; for any other message type the
            // sender is the current user, named with their own name and position.
            if (info.MessageType == Dorverix.CafeMessenger.Data.MessageType.Receive)
            {
                senderName = ClientUtils.GetSenderName((ReceiveMessageInfo)info, NameViewType.UserId);
            }
            else
            {
                senderName = ClientUtils.GetSenderName(info.MessageClass, MyInfo.Instance.Name, MyInfo.Instance.Position);
            }
            if (!isReply)
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendFormat("----- {0} -----\r\n", GetStr("Sid.Frm_WMsg_OrgMessage"));
                builder.AppendFormat("{0}: {1}\r\n", GetStr("Sid.Frm_Txt_Sender"), senderName);
                builder.AppendFormat("{0}: {1}\r\n", GetStr("Sid.Frm_Txt_Receiver"), info.Receivers.GetAllReceiverName(true));
                builder.AppendFormat("{0}: {1}\r\n", GetStr("Sid.Frm_Txt_Date"), info.Date);
                this.msgControl.MessageAppendText(builder.ToString());
                this.msgControl.SetMessageHtml(info.Message);
            }
            // The caret goes back to the start, above the quoted block, where the new text is
            // typed.
            this.msgControl.MessageSelect(0, 0);
            this.msgControl.ResumeLayout();
            if (isReply)
            {
                if (info is ReceiveMessageInfo)
                {
                    this.msgControl.UserAdd(((ReceiveMessageInfo)info).ID);
                }
                if (isReplyAll)
                {
                    // Every receiver of the note but this user, who answers it.
                    foreach (TinyReceiverInfo receiver in info.Receivers)
                        if (!MyInfo.ItisMe(receiver.ID))
                            this.msgControl.UserAdd(receiver.ID);
                }
            }
            if (!isReply)
            {
                // The original id is kept as RefMessageId, which MessageSend passes on together
                // with the Forward file type.
                this._msgFileType = MessageFileType.Forward;
                this._message.RefMessageId = info.MessageID;
            }
            if (!isReply && (info.FileCount > 0))
            {
                this.msgControl.ForwardFileAdd(info.Files);
            }
        }

        private void MessageSend()
        {
            // Checks banned words first and recipients second; if either check fails it shows a
            // box and returns before anything is sent. The real id arrives later in
            // SendMessageCompleted, which is why MessageId is reset to -1 here.
            string[] bannedWords = MyInfo.Instance.Config.BannedWords.FindBannedWord(this.msgControl.MessageText);
            if (bannedWords.Length > 0)
            {
                string warning = string.Format(GetStr("Sid.Frm_Txt_HasBannedWord") + "\r\n[{0}]", string.Join(", ", bannedWords));
                XtraMessageBox.Show(warning, "Caution");
                return;
            }
            string receivers = string.Empty;
            string fileNames = string.Empty;
            if (this.msgControl.UserCount > 0)
            {
                string[] userIdList = this.msgControl.GetUserIdList();
                if ((userIdList != null) && (userIdList.Length > 0))
                {
                    // Ids are joined with commas, so users a and b become "a,b"; file names below
                    // are joined the same way.
                    receivers = string.Join(",", userIdList);
                }
            }
            else
            {
                XtraMessageBox.Show(GetStr("Sid.Frm_WMsg_Warn_ReceiverEmpty"), GetStr("Sid.Frm_WMsg_Cap"));
                return;
            }
            if (this.msgControl.FileCount > 0)
            {
                string[] fileNameList = this.msgControl.GetFileNameList();
                if ((fileNameList != null) && (fileNameList.Length > 0))
                {
                    fileNames = string.Join(",", fileNameList);
                }
            }
            this._message.MessageId = -1L;
            this._message.Receivers = receivers;
            this._message.Message = this.msgControl.GetMessageHtml();
            // A receipt is requested only when the box is checked and there are at most 10
            // recipients: 10 users keep it, 11 drop it.
            this._message.Receipt = (this.msgControl.UserCount <= 10) && this.chk_recvCheck.Checked;
            this._message.FileNames = fileNames;
            this._message.MessageClass = this.MessageClass;
            Command.SendMessage(this, this._message.Receivers, this._message.RefMessageId, 0L, (byte) this._msgFileType, this._message.Message, this._message.MessageClass, this._message.Receipt, this._message.FileNames);
            // Disabling the send items stops IsSendEnabled from letting the toolbar or the
            // keyboard send again while this send is pending.
            foreach (BarItem item in this.msgControl.FindBarItem("msg_send"))
            {
                item.Enabled = false;
            }
        }

        private void ResetControlLayout()
        {
            // An empty suspend/resume pair; ResumeLayout with no argument lets the form run its
            // pending layout, which is how a size-mode change is applied.
            base.SuspendLayout();
            base.ResumeLayout();
        }

        private void SendFileUploadCompleted()
        {
            // This is the second step of a send with files: it posts again with the id the first
            // send returned, then closes the form.
            if (!this.isSend)
            {
                this.isSend = true;
                LogUtil.DLog.INFO(string.Format("[frmWriteMessage.SendFileUploadCompleted] MessageId: {0}", this._message.MessageId));
                Command.SendMessage(this, this._message.Receivers, this._message.MessageId, this._message.Message, this._message.MessageClass, this._message.Receipt, this._message.FileNames);
                base.Close();
            }
        }

        private void SendMessageCompleted(object sender, MessageEventArgs e)
        {
            // Only completions owned by this form are handled, and a completion whose id equals
            // the stored MessageId is skipped. The first send stores -1, so its reply (say id 57)
            // passes. If files follow, 57 is stored, and any later completion reporting 57 is
            // ignored.
            if (ReferenceEquals(e.Owner, this) && (e.MessageID != this._message.MessageId))
            {
                if (base.InvokeRequired)
                {
                    // Off the UI thread the call is queued with BeginInvoke; if the form is
                    // disposed or its handle does not exist yet, the event is dropped.
                    if (!base.IsDisposed && base.IsHandleCreated)
                    {
                        try
                        {
                            base.BeginInvoke(new EventHandler<MessageEventArgs>(this.SendMessageCompleted), new object[] { sender, e });
                        }
                        catch (Exception exception)
                        {
                            LogUtil.DLog.ERROR(string.Format("{0} Ex: {1}", "frmWriteMessage.SendMessageCompleted", exception));
                        }
                    }
                }
                else
                {
                    LogUtil.DLog.INFO(string.Format("{0} MessageId: {1}", "frmWriteMessage.SendMessageCompleted", e.MessageID));
                    // On failure the form stays open and shows the error. On success without files
                    // the form closes. With files the id is stored, and either an upload is
                    // requested, whose end comes back through FileUploadCompleted, or, when
                    // nothing needs uploading, the follow-up send happens at once.
                    if (!e.Success)
                    {
                        string message = string.Format("{0}\r\n{1}", GetStr("Sid.Frm_WMsg_Warn_SendFailure"), e.ErrorMessage);
                        XtraMessageBox.Show(this, message, msgControl.ParentCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else if (this.msgControl.FileCount == 0)
                    {
                        base.Close();
                    }
                    else
                    {
                        this._message.MessageId = e.MessageID;
                        if (this.msgControl.HasUploadFile)
                        {
                            this.msgControl.RequestFileUpload(e.MessageID);
                        }
                        else
                        {
                            this.SendFileUploadCompleted();
                        }
                    }
                }
            }
        }

        private void ShowCompletedMessage()
        {
            string s = string.Empty;
            // Shows the recipient count followed by the localized completion text for a note or a
            // notice; any other class shows nothing.
            switch (this._msgClass)
            {
                case MessageClass.Message:
                    s = "Sid.Frm_WMsg_Completed";
                    break;

                case MessageClass.Notice:
                    s = "Sid.Frm_WNoti_Completed";
                    break;

                default:
                    return;
            }
            string message = string.Format("{0} {1}", this.msgControl.UserCount, GetStr(s));
            XtraMessageBox.Show(this, message, base.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        internal void StealthSendMessage(string[] receivers, string[] attFullFileNames, string message)
        {
            // Sends without dialogs: it adds local files, sets plain text and posts with this form
            // as owner, so the completion follows the SendMessageCompleted path. The receipt
            // follows the check box with no recipient-count test, and the reference id passed is
            // 0.
            this.msgControl.LocalFileAdd(attFullFileNames, false);
            this.msgControl.MessageText = message;
            string str = string.Join(",", receivers);
            string fileNames = string.Empty;
            int messageId = 0;
            if (this.msgControl.FileCount > 0)
            {
                string[] fileNameList = this.msgControl.GetFileNameList();
                if ((fileNameList != null) && (fileNameList.Length > 0))
                {
                    fileNames = string.Join(",", fileNameList);
                }
            }
            this._message.MessageId = -1L;
            this._message.Receivers = str;
            this._message.Message = this.msgControl.MessageText;
            this._message.Receipt = this.chk_recvCheck.Checked;
            this._message.FileNames = fileNames;
            this._message.MessageClass = this.MessageClass;
            Command.SendMessage(this, this._message.Receivers, (long) messageId, 0L, (byte) this._msgFileType, this._message.Message, this._message.MessageClass, this._message.Receipt, this._message.FileNames);
        }

        /// <summary>
        /// The message control fills the form, and a dark strip docked at the bottom holds the
        /// receipt check box on the left and, on the right, the file count and size labels, which
        /// stay hidden until files exist. KeyPreview lets OnKeyDown see shortcuts first, and the
        /// form cannot shrink below 500 by 300.
        /// </summary>
        private void InitializeComponent()
        {
            this.repositoryItemZoomTrackBar1 = new RepositoryItemZoomTrackBar();
            this.msgControl = new MessageControl();
            this.pnl_fileInfoBack = new Panel();
            this.panel2 = new Panel();
            this.lbl_fileCount = new Label();
            this.panel1 = new Panel();
            this.lbl_fileSize = new Label();
            this.chk_recvCheck = new CheckBox();
            this.repositoryItemZoomTrackBar1.BeginInit();
            this.pnl_fileInfoBack.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.repositoryItemZoomTrackBar1.Middle = 5;
            this.repositoryItemZoomTrackBar1.Name = "repositoryItemZoomTrackBar1";
            this.repositoryItemZoomTrackBar1.ScrollThumbStyle = ScrollThumbStyle.ArrowDownRight;
            this.msgControl.Dock = DockStyle.Fill;
            this.msgControl.FileSaveAllDropDownControl = null;
            this.msgControl.FileSaveDropDownControl = null;
            this.msgControl.Location = new Point(0, 0);
            this.msgControl.MaxViewFileCount = 5;
            this.msgControl.MessageBackColor = Color.White;
            this.msgControl.MessageBold = false;
            this.msgControl.MessageFont = new Font("굴림", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x81);
            this.msgControl.MessageId = 0L;
            this.msgControl.MessageItalic = false;
            this.msgControl.MessageSelectionColor = Color.Black;
            this.msgControl.MessageSelectionFont = new Font("굴림", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x81);
            this.msgControl.MessageStrikeout = false;
            this.msgControl.MessageText = "";
            this.msgControl.MessageUnderline = false;
            this.msgControl.Name = "msgControl";
            this.msgControl.ParentCaption = null;
            this.msgControl.Size = new Size(500, 0x10f);
            this.msgControl.TabIndex = 4;
            this.msgControl.ToolBarResName = null;
            this.msgControl.TopLineColor = Color.FromArgb(160, 160, 160);
            this.msgControl.UserNames = "사람 목록";
            this.msgControl.ViewType = UserListViewMode.DetailList;
            this.msgControl.VisibleUserList = true;
            this.pnl_fileInfoBack.BackColor = Color.FromArgb(0x37, 0x3a, 0x3b);
            this.pnl_fileInfoBack.Controls.Add(this.panel2);
            this.pnl_fileInfoBack.Controls.Add(this.panel1);
            this.pnl_fileInfoBack.Controls.Add(this.chk_recvCheck);
            this.pnl_fileInfoBack.Dock = DockStyle.Bottom;
            this.pnl_fileInfoBack.Location = new Point(0, 0x10f);
            this.pnl_fileInfoBack.Name = "pnl_fileInfoBack";
            this.pnl_fileInfoBack.Padding = new Padding(10, 0, 10, 0);
            this.pnl_fileInfoBack.Size = new Size(500, 0x1d);
            this.pnl_fileInfoBack.TabIndex = 9;
            this.panel2.AutoSize = true;
            this.panel2.Controls.Add(this.lbl_fileCount);
            this.panel2.Dock = DockStyle.Right;
            this.panel2.Location = new Point(0x13a, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(90, 0x1d);
            this.panel2.TabIndex = 4;
            this.lbl_fileCount.AutoSize = true;
            this.lbl_fileCount.BackColor = Color.Transparent;
            this.lbl_fileCount.ForeColor = Color.FromArgb(0xa4, 0xa5, 0xab);
            this.lbl_fileCount.Location = new Point(5, 5);
            this.lbl_fileCount.Name = "lbl_fileCount";
            this.lbl_fileCount.Size = new Size(0x52, 14);
            this.lbl_fileCount.TabIndex = 2;
            this.lbl_fileCount.Text = "1개 파일 첨부";
            this.lbl_fileCount.TextAlign = ContentAlignment.MiddleCenter;
            this.lbl_fileCount.Visible = false;
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.lbl_fileSize);
            this.panel1.Dock = DockStyle.Right;
            this.panel1.Location = new Point(0x194, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x56, 0x1d);
            this.panel1.TabIndex = 3;
            this.lbl_fileSize.AutoSize = true;
            this.lbl_fileSize.BackColor = Color.Transparent;
            this.lbl_fileSize.ForeColor = Color.FromArgb(0xa4, 0xa5, 0xab);
            this.lbl_fileSize.Location = new Point(5, 5);
            this.lbl_fileSize.Name = "lbl_fileSize";
            this.lbl_fileSize.Size = new Size(0x4e, 14);
            this.lbl_fileSize.TabIndex = 3;
            this.lbl_fileSize.Text = "크기: 4.35KB";
            this.lbl_fileSize.TextAlign = ContentAlignment.MiddleCenter;
            this.lbl_fileSize.Visible = false;
            this.chk_recvCheck.AutoSize = true;
            this.chk_recvCheck.BackColor = Color.Transparent;
            this.chk_recvCheck.Dock = DockStyle.Left;
            this.chk_recvCheck.ForeColor = Color.FromArgb(0xa4, 0xa5, 0xab);
            this.chk_recvCheck.Location = new Point(10, 0);
            this.chk_recvCheck.Name = "chk_recvCheck";
            this.chk_recvCheck.Size = new Size(0x4a, 0x1d);
            this.chk_recvCheck.TabIndex = 0;
            this.chk_recvCheck.Text = "수신확인";
            this.chk_recvCheck.TextAlign = ContentAlignment.MiddleRight;
            this.chk_recvCheck.UseVisualStyleBackColor = false;
            base.AllowDrop = true;
            base.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new Size(500, 300);
            base.Controls.Add(this.msgControl);
            base.Controls.Add(this.pnl_fileInfoBack);
            base.Cursor = Cursors.Arrow;
            base.KeyPreview = true;
            base.MinimumSize = new Size(500, 300);
            base.Name = "frmWriteMessage";
            this.Text = "frmWriteMessage2";
            this.repositoryItemZoomTrackBar1.EndInit();
            this.pnl_fileInfoBack.ResumeLayout(false);
            this.pnl_fileInfoBack.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            base.ResumeLayout(false);
        }

        private void BarItemClick(object sender, ItemClickEventArgs e)
        {
            // Turns a bar click into an ActionEventArgs; items whose Tag is not a UxBarItem, or
            // whose action is empty, are ignored.
            UxBarItem item = e.Item.Tag as UxBarItem;
            if ((item == null) || string.IsNullOrEmpty(item.Action))
            {
                return;
            }
            ActionEventArgs args = new ActionEventArgs(this, e.Item, item, null);
            this.InternalActionProc(sender, args);
        }

        private void InternalActionProc(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO(string.Format("{0} Form: {1} / Action: {2}", "frmWriteMessage.InternalActionProc", e.Owner.Name, e.Action));
            string action = e.Action;
            // View, send and close actions are handled here and marked handled. Any other action
            // goes to the message control, and only if it is still unhandled does it reach
            // ActionManager. view_userlist only saves the visibility the control already has.
            switch (action)
            {
                case "view_userlist":
                    SystemLoader.Environment.Etc.ViewMsgUser = this.msgControl.VisibleUserList;
                    e.Handled = true;
                    break;

                case "view_simple":
                    this.msgControl.ViewType = UserListViewMode.ThinList;
                    SystemLoader.Environment.Etc.MessageUserViewMode = this.msgControl.ViewType;
                    e.Handled = true;
                    break;

                case "view_detail":
                    this.msgControl.ViewType = UserListViewMode.DetailList;
                    SystemLoader.Environment.Etc.MessageUserViewMode = this.msgControl.ViewType;
                    e.Handled = true;
                    break;

                case "msg_send":
                    this.MessageSend();
                    e.Handled = true;
                    break;

                case "form_close":
                    base.Close();
                    e.Handled = true;
                    break;
            }
            if (!e.Handled)
            {
                this.msgControl.ActionProc(sender, e);
                if (!e.Handled)
                {
                    ActionManager.ActionProc(sender, e);
                }
            }
        }

        void SizeModeChanged(object sender, EventArgs e)
        {
            // A size-mode change in UIUtils relays out the form.
            this.ResetControlLayout();
        }

        public void UserAdd(UserInfo info)
        {
            // The UserInfo overloads add recipients by OriginUserId; the string overload passes
            // raw ids, one call per entry.
            this.msgControl.UserAdd(info.OriginUserId);
        }

        public void UserAdd(UserInfo[] infos)
        {
            foreach (UserInfo info in infos)
            {
                this.msgControl.UserAdd(info.OriginUserId);
            }
        }

        public void UserAdd(Dorverix.Windows.Forms.TreeNode[] groupNodes)
        {
            this.msgControl.UserAdd(groupNodes);
        }

        public void UserAdd(string[] users)
        {
            foreach (string str in users)
            {
                this.msgControl.UserAdd(str);
            }
        }

        public void UserAdd(GroupInfo[] groupInfos)
        {
        }

        [Obsolete("Unused")]
        public void FileAdd(string[] files)
        {
            this.msgControl.LocalFileAdd(files);
        }

        [Browsable(false)]
        internal bool IsUserLoading
        {
            // Passes through to the control, reading false and ignoring writes while the control
            // does not exist.
            get
            {
                if (this.msgControl == null)
                {
                    return false;
                }
                return this.msgControl.IsUserLoading;
            }
            set
            {
                if (this.msgControl != null)
                {
                    this.msgControl.IsUserLoading = value;
                }
            }
        }

        public MessageClass MessageClass
        {
            get
            {
                return this._msgClass;
            }
            set
            {
                // Setting a new class retitles the form and takes the control's recipient limit
                // from config; Notice also swaps the icon and disables the receipt box. Setting
                // the current value does nothing, and any other value changes only the field.
                if (this._msgClass != value)
                {
                    this._msgClass = value;
                    switch (this._msgClass)
                    {
                        case MessageClass.Message:
                            this.Text = GetStr("Sid.Frm_WMsg_Cap");
                            this.msgControl.UserLimitCount = MyInfo.Instance.Config.MessageUserLimit;
                            return;

                        case MessageClass.Notice:
                            this.Text = GetStr("Sid.Frm_WNoti_Cap");
                            base.Icon = ResManager.GetIcon("notice");
                            this.chk_recvCheck.Enabled = false;
                            this.msgControl.UserLimitCount = MyInfo.Instance.Config.NoticeUserLimit;
                            return;
                    }
                }
            }
        }

        private static Dorverix.CafeMessenger.Commands.CafeCommand Command
        {
            get
            {
                // Every send and the completion event go through this shared command object from
                // SystemLoader.
                return SystemLoader.CafeCommand;
            }
        }

        /// <summary>
        /// When set to true before OnLoad runs, the window starts by raising the file_add action.
        /// </summary>
        public bool IsSendFileMode { get; set; }

        public string Message
        {
            get
            {
                return this.msgControl.MessageText;
            }
            set
            {
                this.msgControl.MessageText = value;
            }
        }

        public override Color SkinColor
        {
            set
            {
                // The skin colour is applied to the form and to the message control together.
                base.SkinColor = value;
                this.msgControl.SkinColor = value;
            }
        }

        /// <summary>
        /// Values of the pending message, kept between the first send and the follow-up send that
        /// runs after the uploads.
        /// </summary>
        private struct MessageStorage
        {
            public long MessageId { get; set; }

            public long RefMessageId { get; set; }

            public string Receivers { get; set; }

            public string Message { get; set; }

            public MessageClass MessageClass { get; set; }

            public bool Receipt { get; set; }

            public string FileNames { get; set; }
        }
    }
}
