/*
 * Displays one received or sent message read-only. The constructor builds the caption and fills
 * the embedded MessageControl with the HTML body, files and sender name. On the first opening of
 * an unread received message, it also marks the message read and, if a receipt was asked for,
 * sends one. Toolbar actions flow through InternalActionProc, which handles reply, forward and
 * close itself and then passes anything unhandled to MessageControl and finally to ActionManager.
 * The window position is restored in the constructor and saved on close under one shared key. The
 * static SizeModeChanged subscription made at construction is removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Windows.Threading;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Manager;
using Dorverix.Windows;
using WM = Dorverix.Windows.WM;

namespace Dorverix.CafeMessenger
{
    internal class frmReadMessage : UxForm
    {
        /// <summary>
        /// The same key is passed to SetWindow and SaveWindow, so the saved position is read back
        /// by the next instance.
        /// </summary>
        private const string FormNickName = "rmsg";

        /// <summary>
        /// Read by the constructor, OnLoad, CreateHandle and the action handler, so the constructor
        /// argument must not be null.
        /// </summary>
        private MessageInfoBase _info = null;

        private static MyInfo MyInfo
        {
            get { return MyInfo.Instance; }
        }

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.Repository.RepositoryItemZoomTrackBar repositoryItemZoomTrackBar1;
        private MessageControl msgControl;
        private Panel pnl_fileInfoBack;
        private CheckBox chk_reply;
        private Panel panel2;
        private Label lbl_fileCount;
        private Panel panel1;
        private Label lbl_fileSize;

        /// <summary>
        /// Only a setter is overridden; the value is also forwarded to the message control so both
        /// use the same skin.
        /// </summary>
        public override Color SkinColor
        {
            set
            {
                base.SkinColor = value;

                msgControl.SkinColor = value;
            }
        }

        public frmReadMessage(MessageInfoBase info)
        {
            NickName = FormNickName;
            _info = info;

            InitializeComponent();
            // Batches every property change below until the matching ResumeLayout.
            SuspendLayout();

            Icon = _info.MessageClass == MessageClass.SendNotice ? ResManager.GetIcon("notice") : ResManager.GetIcon("message");

            string senderName = String.Empty;
            if (_info.MessageType == MessageType.Receive)
            {
                // A Receive-type info must really be a ReceiveMessageInfo, because the cast result
                // is used without a check.
                ReceiveMessageInfo receiveInfo = _info as ReceiveMessageInfo;
                senderName = ClientUtils.GetSenderName(receiveInfo, NameViewType.Department);
                // Runs only while the message is still unread, so the read mark and the receipt go
                // out once, not on every reopening.
                if (!receiveInfo.IsRead)
                {
                    SystemLoader.CafeCommand.SetReadMesage(this, _info.MessageID);
                    if (_info.Receipt == true)
                    {
                        // The receipt text is the user's name, a space and the position.
                        SystemLoader.CafeCommand.SendReceiptMessage(this, _info.MessageID, receiveInfo.ID, MyInfo.Name + " " + MyInfo.Position);
                    }
                }
            }
            else if (_info.MessageType == MessageType.Send)
            {
                SendMessageInfo sendInfo = _info as SendMessageInfo;
                senderName = ClientUtils.GetSenderName(sendInfo.MessageClass, MyInfo.Name, MyInfo.Position);
            }
            // Caption format is sender, then the notice or message "from" label, then the date in
            // parentheses.
            Text = String.Format("{0} {1} ({2})", senderName, _info.MessageClass == MessageClass.SendNotice ? GetStr("Sid.Frm_RNoti_CapFrom") : GetStr("Sid.Frm_RMsg_CapFrom"),
                CoreUtils.GetDateTime(_info.Date, CoreUtils.Locale.NONE, CoreUtils.TimeView.Left));
            UxBarItem.FromString(GetStr("Sid.Tool_RMsg_ReplyAll"));

            msgControl.ToolBarResName = "Sid.Tool_RMsg_Main";
            msgControl.ParentCaption = GetStr("Sid.Frm_RMsg_Cap");
            msgControl.BarItemClick += InternalActionProc;
            msgControl.FileCountChanged += FileCountChanged;
            msgControl.MessageLinkClicked += MessageLinkClicked;
            msgControl.UserSupportDelete = false;
            msgControl.UserClickToDelete = false;
            msgControl.SetMessageHtml(_info.Message);
            // This uses the constructor argument rather than _info; both refer to the same object.
            msgControl.MessageId = info.MessageID;
            msgControl.FileAdd(info.Files);
            msgControl.UserNames = senderName;
            msgControl.SetDocumentName(ClientUtils.GetDocumentName(_info));
            msgControl.VisibleUserList = false;

            // A static event keeps this form reachable until InternalDispose detaches the handler.
            UIUtils.SizeModeChanged += SizeModeChanged;

            // 보낸 메시지일 경우 전달, 답장 기능 없앰.
            if (_info.MessageType == MessageType.Send)
            {
                SetReplyForwardVisibility();
            }
            // Without message permission, reply is hidden even for received messages; calling the
            // hide method twice has no extra effect.
            if (!MyInfo.Auth.Message)
            {
                SetReplyForwardVisibility();
            }

            // Applied before ResetControlLayout, so that method can still enlarge a restored size
            // that is below the minimum.
            WindowPosManager.SetWindow(this, FormNickName);

            ResumeLayout();

            ResetControlLayout();
        }

        private void InternalDispose()
        {
            UIUtils.SizeModeChanged -= SizeModeChanged;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The base call runs first so that closing handlers can set Cancel; the position is
            // saved only if the close goes ahead.
            base.OnFormClosing(e);
            if (!e.Cancel)
                WindowPosManager.SaveWindow(this, FormNickName);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            msgControl.FileSaveAllEnabled = msgControl.FileCount != 0;

            // The receiver list and the reply-all checkbox appear only with two or more receivers;
            // a single receiver leaves them hidden.
            if (_info.Receivers != null && _info.Receivers.Count > 1)
            {
                msgControl.UserAdd(_info.Receivers);
                chk_reply.Visible = true;
            }

            // Zero enables all five file actions; any other value disables all of them.
            if (_info.IsFileExpired == 0)
            {
                msgControl.FileSaveEnabled = true;
                msgControl.FileSaveAsEnabled = true;
                msgControl.FileSaveAllEnabled = true;
                msgControl.FileLocSaveAllEnabled = true;
                msgControl.FileListEnabled = true;
            }
            else
            {
                msgControl.FileSaveEnabled = false;
                msgControl.FileSaveAsEnabled = false;
                msgControl.FileSaveAllEnabled = false;
                msgControl.FileLocSaveAllEnabled = false;
                msgControl.FileListEnabled = false;
            }
        }

        private static string GetStr(string name)
        {
            return Localizer.GetString(name);
        }

        /// <summary>
        /// Collects every item whose Name matches exactly and returns an empty array, not null,
        /// when the manager is null.
        /// </summary>
        private BarItem[] FindBarItem(BarManager manager, string itemName)
        {
            List<BarItem> ret = new List<BarItem>();

            if (manager == null)
                return ret.ToArray();

            foreach (BarItem item in manager.Items)
            {
                if (item.Name == itemName)
                    ret.Add(item);
            }

            return ret.ToArray();
        }

        /// <summary>
        /// Hides both ways of replying: the toolbar reply item and the reply-all checkbox.
        /// </summary>
        private void SetReplyForwardVisibility()
        {
            msgControl.VisibleReply = false;
            chk_reply.Visible = false;
        }

        private void FileCountChanged(object sender, EventArgs e)
        {
            // Both labels are hidden when there are no files; their text is refreshed only when
            // the count is positive, so a zero count leaves the old text hidden.
            bool visible = (msgControl.FileCount == 0) ? false : true;
            lbl_fileCount.Visible = lbl_fileSize.Visible = visible;

            if (msgControl.FileCount > 0)
            {
                lbl_fileCount.Text = String.Format("{0} {1}", msgControl.FileCount, GetStr("Sid.Frm_Txt_Attatch_File_Cnt"));
                lbl_fileSize.Text = String.Format("{0}: {1}", GetStr("Sid.Frm_Txt_Length"), CoreUtils.ConvertFileLength(msgControl.TotalFileLength));
            }
        }

        private void MessageLinkClicked(object sender, LinkClickedEventArgs e)
        {
            CommonActionHandler.CallWebData("frmReadMessage.MessageLinkClicked", "open_browser", new string[] { e.LinkText });
        }

        /// <summary>
        /// Reply, forward and close are handled here and close the form; anything else goes to
        /// msgControl and then, if still unhandled, to ActionManager.
        /// </summary>
        private void InternalActionProc(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO("[frmReadMessage.InternalActionProc] Form: {0} / Action: {1}", e.Owner.Name, e.Action);

            switch (e.Action)
            {
                case "msg_reply":
                    {
                        if (chk_reply.Checked)
                        {
                            // The checkbox turns a plain reply into reply-all by setting the flag
                            // on the shared info object; nothing here resets it to false.
                            _info.ReplyAll = true;
                        }
                        MessengerActionHandler.CallMessageReply("frmReadMessage", _info);
                        e.Handled = true;
                        Close();
                    }
                    break;

                case "msg_reply_all":
                    {
                        _info.ReplyAll = true;
                        MessengerActionHandler.CallMessageReply("frmReadMessage", _info);
                        e.Handled = true;
                        Close();
                    }
                    break;

                case "msg_forward":
                    {
                        MessengerActionHandler.CallMessageForward("frmReadMessage", _info);
                        e.Handled = true;
                        Close();
                    }
                    break;

                case "form_close":
                    {
                        Close();
                        e.Handled = true;
                    }
                    break;
            }

            // Stops once this form handled the action, so msgControl and ActionManager never see
            // it a second time.
            if (e.Handled) return;

            msgControl.ActionProc(sender, e);

            if (!e.Handled)
                ActionManager.ActionProc(sender, e);
        }

        /// <summary>
        /// In silver mode the form grows to at least 500x400 (for example, 450x300 becomes
        /// 500x400); otherwise only a 400x300 minimum is set and the current size is kept.
        /// </summary>
        private void ResetControlLayout()
        {
            SuspendLayout();

            if (UIUtils.IsSilverMode)
            {
                Size = new Size(Math.Max(500, Width), Math.Max(400, Height));
                MinimumSize = new Size(500, 400);
            }
            else
            {
                MinimumSize = new Size(400, 300);
            }

            ResumeLayout();
        }


        private void SizeModeChanged(object sender, EventArgs e)
        {
            ResetControlLayout();
        }
        
        /// <summary>
        /// Once the handle exists, notices pass -1 and other messages pass -2 as the insert-after
        /// handle, with flags that leave position, size and activation unchanged.
        /// </summary>
        protected override void CreateHandle()
        {
            base.CreateHandle();
            int pos = _info.MessageClass == MessageClass.SendNotice ? -1 : -2;
            Win32.SetWindowPos(new HandleRef(this, Handle), (IntPtr)pos, 0, 0, 0, 0, WM.SizeFlag.SWP_NOACTIVATE | WM.SizeFlag.SWP_NOMOVE | WM.SizeFlag.SWP_NOSIZE);
        }

        protected override void OnWindowStateChanged(EventArgs e)
        {
            base.OnWindowStateChanged(e);

            // While the program is locked, any change to a non-minimized state is undone at once.
            if (Program.IS_LOCK && (this.WindowState != FormWindowState.Minimized))
            {
                this.WindowState = FormWindowState.Minimized;

                bool safBoxActivation = false;
                // An already open message box with the same caption as the one below is brought
                // forward instead of opening a second one.
                foreach (Form form in Application.OpenForms)
                {
                    if (form is XtraMessageBoxForm && form.Text == "메신저 잠금")
                    {
                        safBoxActivation = true;
                        form.TopLevel = true;
                        break;
                    }
                }
                
                if (safBoxActivation == false)
                {
                    // This call is modal, so WakeUpProgram runs only after the box is dismissed.
                    XtraMessageBox.Show(this, "메신저가 잠금상태 입니다.\r\n잠금을 해제하세요.", "메신저 잠금");
                }

                Program.WakeUpProgram();
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            LogUtil.DLog.INFO("[frmReadMessage.OnShown] Shown!");
        }

        protected override void WndProc(ref Message msg)
        {
            // Base processing runs first; on this one message, window flashing is stopped.
            base.WndProc(ref msg);

            if (msg.Msg == 0x0210)
            {
                ClientUtils.FlashWindowStop(this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The static event is detached before the disposing check, so it also runs when
            // disposing is false.
            InternalDispose();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The file count and size labels start hidden, and only FileCountChanged makes them
        /// visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.repositoryItemZoomTrackBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemZoomTrackBar();
            this.msgControl = new Dorverix.CafeMessenger.Controls.MessageControl();
            this.pnl_fileInfoBack = new System.Windows.Forms.Panel();
            this.chk_reply = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbl_fileSize = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lbl_fileCount = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemZoomTrackBar1)).BeginInit();
            this.pnl_fileInfoBack.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // repositoryItemZoomTrackBar1
            // 
            this.repositoryItemZoomTrackBar1.Middle = 5;
            this.repositoryItemZoomTrackBar1.Name = "repositoryItemZoomTrackBar1";
            this.repositoryItemZoomTrackBar1.ScrollThumbStyle = DevExpress.XtraEditors.Repository.ScrollThumbStyle.ArrowDownRight;
            // 
            // msgControl
            // 
            this.msgControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.msgControl.FileSaveAllDropDownControl = null;
            this.msgControl.FileSaveDropDownControl = null;
            this.msgControl.IsReadMode = true;
            this.msgControl.Location = new System.Drawing.Point(0, 0);
            this.msgControl.MaxViewFileCount = 5;
            this.msgControl.MessageBackColor = System.Drawing.Color.White;
            this.msgControl.MessageBold = false;
            this.msgControl.MessageFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.msgControl.MessageId = ((long)(0));
            this.msgControl.MessageItalic = false;
            this.msgControl.MessageSelectionColor = System.Drawing.Color.Black;
            this.msgControl.MessageSelectionFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.msgControl.MessageStrikeout = false;
            this.msgControl.MessageText = "";
            this.msgControl.MessageUnderline = false;
            this.msgControl.Name = "msgControl";
            this.msgControl.ParentCaption = null;
            this.msgControl.Size = new System.Drawing.Size(450, 271);
            this.msgControl.TabIndex = 5;
            this.msgControl.ToolBarResName = null;
            this.msgControl.TopLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.msgControl.UserNames = "사람 목록";
            this.msgControl.ViewType = Dorverix.CafeMessenger.Controls.UserListViewMode.DetailList;
            this.msgControl.VisibleUserAdd = false;
            this.msgControl.VisibleUserList = true;
            // 
            // pnl_fileInfoBack
            // 
            this.pnl_fileInfoBack.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(58)))), ((int)(((byte)(59)))));
            this.pnl_fileInfoBack.Controls.Add(this.chk_reply);
            this.pnl_fileInfoBack.Controls.Add(this.panel2);
            this.pnl_fileInfoBack.Controls.Add(this.panel1);
            this.pnl_fileInfoBack.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_fileInfoBack.Location = new System.Drawing.Point(0, 271);
            this.pnl_fileInfoBack.Name = "pnl_fileInfoBack";
            this.pnl_fileInfoBack.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.pnl_fileInfoBack.Size = new System.Drawing.Size(450, 29);
            this.pnl_fileInfoBack.TabIndex = 10;
            // 
            // chk_reply
            // 
            this.chk_reply.AutoSize = true;
            this.chk_reply.BackColor = System.Drawing.Color.Transparent;
            this.chk_reply.Dock = System.Windows.Forms.DockStyle.Left;
            this.chk_reply.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(165)))), ((int)(((byte)(171)))));
            this.chk_reply.Location = new System.Drawing.Point(10, 0);
            this.chk_reply.Name = "chk_reply";
            this.chk_reply.Size = new System.Drawing.Size(78, 29);
            this.chk_reply.TabIndex = 5;
            this.chk_reply.Text = "전체 답장";
            this.chk_reply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chk_reply.UseVisualStyleBackColor = false;
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.lbl_fileSize);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(354, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(86, 29);
            this.panel1.TabIndex = 7;
            // 
            // lbl_fileSize
            // 
            this.lbl_fileSize.AutoSize = true;
            this.lbl_fileSize.BackColor = System.Drawing.Color.Transparent;
            this.lbl_fileSize.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(165)))), ((int)(((byte)(171)))));
            this.lbl_fileSize.Location = new System.Drawing.Point(5, 5);
            this.lbl_fileSize.Name = "lbl_fileSize";
            this.lbl_fileSize.Size = new System.Drawing.Size(78, 14);
            this.lbl_fileSize.TabIndex = 3;
            this.lbl_fileSize.Text = "크기: 4.35KB";
            this.lbl_fileSize.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_fileSize.Visible = false;
            // 
            // panel2
            // 
            this.panel2.AutoSize = true;
            this.panel2.Controls.Add(this.lbl_fileCount);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(264, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(90, 29);
            this.panel2.TabIndex = 8;
            // 
            // lbl_fileCount
            // 
            this.lbl_fileCount.AutoSize = true;
            this.lbl_fileCount.BackColor = System.Drawing.Color.Transparent;
            this.lbl_fileCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(165)))), ((int)(((byte)(171)))));
            this.lbl_fileCount.Location = new System.Drawing.Point(5, 5);
            this.lbl_fileCount.Name = "lbl_fileCount";
            this.lbl_fileCount.Size = new System.Drawing.Size(82, 14);
            this.lbl_fileCount.TabIndex = 2;
            this.lbl_fileCount.Text = "1개 파일 첨부";
            this.lbl_fileCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_fileCount.Visible = false;
            // 
            // frmReadMessage
            // 
            this.ClientSize = new System.Drawing.Size(450, 300);
            this.Controls.Add(this.msgControl);
            this.Controls.Add(this.pnl_fileInfoBack);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.Name = "frmReadMessage";
            this.Text = "frmReadMessage";
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemZoomTrackBar1)).EndInit();
            this.pnl_fileInfoBack.ResumeLayout(false);
            this.pnl_fileInfoBack.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
