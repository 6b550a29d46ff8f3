/*
 * Hosts a single chat room as a WinForms user control. It combines a WPF message view
 * (chatMsgContainer, hosted in an ElementHost), an input box with a toolbar, a member list and a
 * status line. Outgoing text, files, captures and window shakes are built as ChatData with the
 * placeholder sequence long.MaxValue - 1. They are sent through ChattingActionHandler and shown at
 * once as incomplete. Completed chats from ReceiveChatMessage or SetCompletedChatData are placed
 * by comparing their sequence with _firstChatSequence and _lastChatSequence, and those two bounds
 * also drive history paging when the view is scrolled. Members reach _dtUser through _userHandler
 * callbacks, and per-chatter read sequences in RoomInfo feed unread counts through the
 * ReadSequenceChanged event. Closing goes through InternalClose, which defers itself until OnLoad
 * if the control has no form yet.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using DevExpress.XtraBars;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.FileInfo;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Handler;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.WpfControls;
using Dorverix.CafeMessenger.WpfControls.ChatControls;
using Dorverix.CafeMessenger.WpfControls.ChatControls.Model;
using Dorverix.CafeMessenger.WpfControls.Data;
using Dorverix.CafeMessenger.WpfControls.Enums;
using Dorverix.Data;
using Dorverix.Windows.Forms;
using Environment = System.Environment;
using FileInfo = System.IO.FileInfo;
using TreeNode = Dorverix.Windows.Forms.TreeNode;

#endregion

namespace Dorverix.CafeMessenger.Controls
{
    /// <summary>
    /// This control is passed to PictureManager.RequestPicture, and SetPicture is its
    /// ISupportPicture member for receiving a user's picture file.
    /// </summary>
    internal class ChattingControl : UserControl,
        ISupportPicture
    {
        #region Variables

        /// <summary>
        /// Kept while the invite dialog is open, so a second invite action activates the existing
        /// dialog instead of opening another; the FormClosed handler disposes it and sets it back
        /// to null.
        /// </summary>
        private frmSearch _frmSearch;
        /// <summary>
        /// The capture window is reused while ClientUtils.CheckIsActiveForm reports it active;
        /// otherwise ShowCapture creates a new one.
        /// </summary>
        private frmImageCaptureEditAble _frmCapture;
        
        /// <summary>
        /// Lowest chat sequence placed in the view. long.MaxValue means nothing has been loaded
        /// yet; OwnerShown and the up-scroll pager both test for that sentinel.
        /// </summary>
        private long _firstChatSequence = long.MaxValue;
        /// <summary>
        /// Highest completed chat sequence placed in the view. long.MinValue means none yet; it
        /// moves only for completed, non-CommandOnly chats at or above its current value.
        /// </summary>
        private long _lastChatSequence = long.MinValue;
        /// <summary>
        /// Set when InternalClose runs before the control sits in a form; OnLoad then repeats the
        /// close.
        /// </summary>
        private bool _appointClose;

        private ChatRoomDetailData _roomInfo;
        /// <summary>
        /// Member rows shown by lstUser through a DataView. Edits take a lock on this table because
        /// the user handler callbacks and the exit notifications both change it.
        /// </summary>
        private UserTable _dtUser = new UserTable();

        #endregion

        #region Event

        /// <summary>
        /// Raised only for toolbar actions that neither msgInputControl nor ActionProc marked as
        /// handled.
        /// </summary>
        public event EventHandler<ActionEventArgs> BarItemClick;
        /// <summary>
        /// Raised after the header label changes, so the host can rebuild its caption from
        /// ChatterName.
        /// </summary>
        public event EventHandler UpdateCaption;
        /// <summary>
        /// Raised when a WindowFlicker chat is received.
        /// </summary>
        public event EventHandler FormShake;

        /// <summary>
        /// Every completed ChatModel subscribes its UnreadCountRefresh here, so a single
        /// read-sequence update recalculates the unread count on all of those messages.
        /// </summary>
        private event EventHandler ReadSequenceChanged;

        /// <summary>
        /// Forwarded from the message view's unread-count hover, with the original sender kept so
        /// the host knows which message is meant.
        /// </summary>
        public event EventHandler UnReadUserShow;
        public event EventHandler UnReadUserHide;

        #endregion

        #region Chat Room Info

        public ChatRoomDetailData RoomInfo
        {
            get { return _roomInfo; }
            internal set
            {
                // Assigning a room adds its current chatters to the member list each time, so
                // callers should assign a room once per control.
                _roomInfo = value;
                if (_roomInfo != null)
                {
                    SetUserList(_roomInfo.chatterIdList);
                    
                    // Removing before adding keeps exactly one subscription when the same room
                    // object is assigned again.
                    _roomInfo.ChatterCountChanged -= RoomInfo_ChatterCountChanged;
                    _roomInfo.ChatterCountChanged += RoomInfo_ChatterCountChanged;
                }
            }
        }

        public Color SkinColor
        {
            set { pnlTop.BackColor = value; }
        }

        [Browsable(false)]
        public string StatusMessage
        {
            get { return lblStatus.Text; }
            set
            {
                // Writes from another thread are queued with BeginInvoke, so a read right after
                // such a write may still return the old text.
                if (lblStatus.InvokeRequired)
                {
                    lblStatus.BeginInvoke((MethodInvoker) (() => lblStatus.Text = value));
                }
                else
                {
                    lblStatus.Text = value;
                }
            }
        }

        [Browsable(false)]
        public string ParentCaption { get; set; }

        [Description("ToolBar의 메뉴를 구성할 메뉴 리소스 이름을 가져오거나 설정합니다.")]
        public string ToolBarResName
        {
            // Passes straight through to the input control, which builds its toolbar from this
            // resource name.
            get { return msgInputControl.ToolBarResName; }
            set { msgInputControl.ToolBarResName = value; }
        }

        [DefaultValue(true)]
        [Description("컨트롤의 상단에 사용자 정보가 표시되는 부분을 화면에 표시할지 여부를 가져오거나 설정합니다.")]
        public bool TopInfoVisible
        {
            get { return pnlTop.Visible; }
            set { pnlTop.Visible = value; }
        }

        public string ChatterName
        {
            // Text set by UpdateChatterNames: the first member's name and position plus a count of
            // the others.
            get { return lblUserNames.Text; }
        }

        #endregion

        #region ChattingControl

        public ChattingControl()
        {
            InitializeComponent();

            // Layout stays suspended while the saved chat font, colour and handlers are applied,
            // and ResumeLayout at the end performs a single layout.
            this.SuspendLayout();

            // The saved chat font and colour seed the input box; the font and colour change
            // handlers write any later changes back to the same settings.
            Font ChatFont = SystemLoader.Environment.Etc.ChatFont;

            msgInputControl.MessageBold = ChatFont.Bold;
            msgInputControl.MessageItalic = ChatFont.Italic;
            msgInputControl.MessageUnderline = ChatFont.Underline;
            msgInputControl.MessageStrikeout = ChatFont.Strikeout;
            msgInputControl.MessageForeColor = SystemLoader.Environment.Etc.ChatColor;
            
            msgInputControl.IsChatMode = true;
            msgInputControl.MessageFont = ChatFont;
            msgInputControl.MessageSelectionFont = ChatFont;
            
            msgInputControl.DragDrop += InternalDragDrop;
            msgInputControl.DragEnter += InternalDragEnter;
            msgInputControl.MessageFontChanged += InputControlMessageFontChanged;
            msgInputControl.MessageForeColorChanged += InputControlMessageForeColorChanged;
            msgInputControl.SendButtonClick += InputControlSendButtonClick;
            
            msgInputControl.BarItemClick += OnBarItemClick;
            msgInputControl.MessageKeyPress += (snd, ev) => { };
            // Key handling in the input box covers two cases: pasting a clipboard image and
            // sending on a bare Return.
            msgInputControl.MessageKeyDown += (sen, ev) =>
            {
                Image image;
                // Ctrl+V with an image on the clipboard saves it as a PNG named like
                // yyyyMMdd_HHmmss_temp.png. The path is relative, so the file is written to the
                // process's current directory. The path stays in fileName so
                // ClipboardAddedFileDelete can remove it later, and the image is attached to the
                // input box instead of being sent at once.
                if (ev.KeyData == (Keys.V | Keys.Control)
                    && Clipboard.ContainsImage())
                {
                    fileName = string.Format("{0}_{1}", DateTime.Now.ToString("yyyyMMdd_HHmmss"), "temp.png");
                    image = Clipboard.GetImage();
                    image.Save(fileName, System.Drawing.Imaging.ImageFormat.Png);
                    image.Dispose();
                    image = null;
                    msgInputControl.ImageFileSelect(fileName);
                }

                // KeyData must equal Return exactly, so Return with Shift or Ctrl does not send.
                // Setting Handled stops the input box from also processing the key.
                if (ev.KeyData == Keys.Return)
                {
                    // 채팅 메시지 전송 (별도 로직으로 처리)
                    ev.Handled = true;
                    string msg = msgInputControl.GetMessageEmoticonText();
                    InternalSendChatMessageText(msg);
                }
            };

            // Lets the input control remove the temporary pasted image file when its attachment is
            // cleared.
            msgInputControl.ClipboardFileDelete += (sen, ev) => { ClipboardAddedFileDelete(); };
            // Works as a typing indicator. When the input switches between empty and non-empty, a
            // Notice chat goes out. Non-empty input sends the user's display string plus a
            // localized suffix; empty input sends empty content. On the receiving side,
            // ReceiveChatMessage shows the first in the status line, and the empty one restores
            // the last-message status.
            msgInputControl.HasMessageTextChanged += (snd, ev) =>
            {
                if (msgInputControl.HasMessageText) // has contents
                {
                    var chat = new ChatData
                    {
                        chatId = TimeBaseGUID.NewGUID.ToString(),
                        chatterId = MyInfo.Instance.ID,
                        chatType = (byte) ChatType.Notice,
                        roomId = RoomInfo.roomId,
                        chatContent = MyInfo.Instance.GetUserInfo().DisplayString +
                                      Localizer.GetString("Sid.Frm_ChatCtrl_MsgInput"),
                        chatSequence = long.MaxValue - 1,
                    };

                    // The notice is sent only if the room already has at least one chat, meaning
                    // lastChatSequence is above zero.
                    if (RoomInfo.lastChatSequence > 0)
                    {
                        ChattingActionHandler.CallSendChat("ChattingControl.HasMessageTextChanged", chat);
                    }

                }
                else // has not contents
                {
                    var chat = new ChatData
                    {
                        chatId = TimeBaseGUID.NewGUID.ToString(),
                        chatterId = MyInfo.Instance.ID,
                        chatType = (byte) ChatType.Notice,
                        roomId = RoomInfo.roomId,
                        chatContent = string.Empty,
                        chatSequence = long.MaxValue - 1
                    };

                    if (RoomInfo.lastChatSequence > 0)
                    {
                        ChattingActionHandler.CallSendChat("ChattingControl.HasMessageTextChanged", chat);
                    }
                }
            };

            chatMsgContainer.Background = System.Windows.Media.Brushes.White;
            // Automatic scrolling is off because InternalSetChatData and SetCompletedChatData
            // decide when to scroll, based on the input's scroll lock.
            chatMsgContainer.AutoScrollToEnd = false;
            
            // Scrolling to the top pages older history while the lowest shown sequence is still
            // above ChatManager.StartChatSequence. While nothing is loaded (MaxValue), the anchor
            // is 0. Otherwise the anchor is the lowest shown sequence: with 120 shown first,
            // ShownCount chats before 120 are requested.
            chatMsgContainer.ToUpScrolled += (snd, ev) =>
            {
                if (_firstChatSequence > ChatManager.StartChatSequence)
                {
                    if (_firstChatSequence == long.MaxValue)
                    {
                        ChattingActionHandler.CallChatList("ChattingControl", null, RoomInfo.roomId, 0, 0,
                            chatMsgContainer.ShownCount, ChatListDirection.Up);
                    }
                    else
                    {
                        ChattingActionHandler.CallChatList("ChattingControl", null, RoomInfo.roomId, 0, _firstChatSequence,
                        chatMsgContainer.ShownCount, ChatListDirection.Up);
                    }
                }
            };

            // Scrolling to the bottom pages newer chats only while the highest shown sequence is
            // below the room's last sequence. The MinValue sentinel is replaced by an anchor of 0.
            chatMsgContainer.ToBottomScrolled += (snd, ev) =>
            {
                if (_lastChatSequence < RoomInfo.lastChatSequence)
                {
                    if (_lastChatSequence == long.MinValue)
                    {
                        ChattingActionHandler.CallChatList("ChattingControl", null, RoomInfo.roomId, 0, 0,
                            chatMsgContainer.ShownCount, ChatListDirection.Down);
                    }
                    else
                    {
                        ChattingActionHandler.CallChatList("ChattingControl", null, RoomInfo.roomId, 0, _lastChatSequence, 
                                                   chatMsgContainer.ShownCount, ChatListDirection.Down);
                    }
                }
            };
            
            chatMsgContainer.RetryChatSendClicked += RetryChatSend;
            chatMsgContainer.FileOpenClicked += FileOpen;
            chatMsgContainer.FileSaveClicked += FileSave;
            // The view calls this when it needs a user's picture; see UserPictureRequest.
            chatMsgContainer.UserPictureRequestHandler = UserPictureRequest;
            
            pnlTop.Height = UIUtils.GetTopPanelHeight();

            btn_UserList.IsSilverMode = UIUtils.IsSilverMode;
            btn_UserList.Click += ShowUserListClicked;

            btn_Exit.IsSilverMode = UIUtils.IsSilverMode;
            btn_Exit.Click += Exit_Click;

            lstUser.ViewType = UserListViewMode.DetailList;
            lstUser.BorderStyle = BorderStyle.None;
            lstUser.ViewStatusImage = true;
            lstUser.ViewHotLight = true;
            // Binding to a DataView over _dtUser makes rows added or deleted in the table appear
            // in the list without further calls.
            lstUser.DataSource = new DataView(_dtUser);
            lstUser.DisplayMember = "uID";
            lstUser.ValueMember = "uID";

            // Users enter _dtUser only through this handler. UserAddValidateCheck can veto a row,
            // and PreUserDataRowAdd copies accepted rows into the table.
            _userHandler = new UserHandler();
            _userHandler.IsChildNodeSearch = true;
            _userHandler.UserAddValidateCheck += UserAddValidateCheck;
            _userHandler.PreUserDataRowAdd += PreUserDataRowAdd;
            _userHandler.UserDragDropCompleted += UserDragDropCompleted;

            scBody.Panel1.AllowDrop = true;
            // Dropping users on the member panel invites them. Tree nodes contribute only their
            // User-type nodes, and data rows are all taken. For any other data format idList stays
            // empty and InviteUsers returns without doing anything.
            scBody.Panel1.DragDrop += (snd, ev) =>
            {
                List<string> idList = new List<string>();
                TreeNode[] nodes;
                DataRow row;
                DataRow[] rows;

                if (ev.Data.GetDataPresent(typeof(TreeNode[])))
                {
                    nodes = (TreeNode[]) ev.Data.GetData(typeof(TreeNode[]));
                    if (nodes == null) return;
                    foreach (TreeNode node in nodes)
                    {
                        if (node.NodeType == TreeNodeType.User)
                        {
                            row = node.RefDataRow;
                            idList.Add(UserTable.GetOriginUserId(row));
                        }
                    }
                }
                else if (ev.Data.GetDataPresent(typeof(DataRow[])))
                {
                    rows = (DataRow[]) ev.Data.GetData(typeof(DataRow[]));
                    foreach (DataRow drow in rows)
                    {
                        idList.Add(UserTable.GetOriginUserId(drow));
                    }
                }
                
                InviteUsers(idList.ToArray());
            };
            // Every drag over the panel is offered Copy, whatever the data; the drop handler
            // filters by format.
            scBody.Panel1.DragEnter += (snd, ev) => { ev.Effect = DragDropEffects.Copy; };

            this.ResumeLayout();

            chatMsgContainer.UnReadCountMouseOver += UnReadCountMouseOver;
            chatMsgContainer.UnReadCountMouseLeave += UnReadCountMouseLeave;
        }

        /// <summary>
        /// Vetoes two kinds of rows: the current user's own id (exact, case-sensitive compare) and
        /// rows of type Room. So the member list never shows the user themself or a group node.
        /// </summary>
        private void UserAddValidateCheck(object sender, UserCancelEventArgs e)
        {
            var id = UserTable.GetOriginUserId(e.Row);

            if (String.Compare(id, MyInfo.Instance.ID) == 0)
            {
                e.Cancel = true;
                return;
            }

            if (UserTable.GetOriginUserType(e.Row) == UserType.Room)
                e.Cancel = true;
        }

        /// <summary>
        /// Copies an accepted row into _dtUser unless a row with the same id is already there, so
        /// duplicates are skipped. The header text is refreshed either way; only an empty id
        /// returns early. An exception during the copy is logged and the refresh still runs.
        /// </summary>
        private void PreUserDataRowAdd(object sender, UserDataEventArgs e)
        {
            var id = UserTable.GetOriginUserId(e.Row);
            if (string.IsNullOrEmpty(id)) return;

            lock (_dtUser)
            {
                try
                {
                    if (_dtUser.Find(id).Count() == 0)
                    {
                        var row = _dtUser.NewRow();
                        DataRowUtils.DataRowCopy(e.Row, ref row);
                        _dtUser.Rows.Add(row);

                        LogUtil.DEBUG("[ChattingControl.PreUserDataRowAdd] User Add :{0}", id);
                    }
                }
                catch (Exception ex)
                {
                    LogUtil.DLog.ERROR("[UserHandler.InternalUserAdd] Ex:" + ex);
                }
            }

            SetChatterNames();
        }

        /// <summary>
        /// Subscribed in the constructor; its body is empty, so finishing a drag in the user
        /// handler changes nothing here.
        /// </summary>
        private void UserDragDropCompleted(object sender, EventArgs e)
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Completes a close that was requested before the control had a parent form.
            if (_appointClose) InternalClose();
        }

        /// <summary>
        /// Only saves the input font and colour to the environment settings, and skips this if the
        /// input control is already disposed. It does not remove or hide the control; InternalClose
        /// does that.
        /// </summary>
        public void Close()
        {
            if (!msgInputControl.IsDisposed)
            {
                SystemLoader.Environment.Etc.ChatFont = msgInputControl.MessageFont;
                SystemLoader.Environment.Etc.ChatColor = msgInputControl.MessageForeColor;
            }
        }

        /// <summary>
        /// Closes whatever hosts the control. With no parent or no form yet, the close is deferred
        /// through _appointClose. Placed directly on a form, it closes that form. Otherwise it is
        /// taken to be inside a tab page and the form's tab-close handler is invoked.
        /// </summary>
        internal void InternalClose()
        {
            LogUtil.DLog.INFO("[ChattingControl.InternalClose] Name: {0}", this.Name);

            if (ParentForm == null && Parent == null)
            {
                _appointClose = true;
            }
            else
            {
                var parentForm = FindForm();
                if (parentForm == null)
                {
                    _appointClose = true;
                    return;
                }

                if (Parent == parentForm)
                {
                    ParentForm.Close();
                }
                else
                {
                    // Reflection finds the form's public OnCloseButtonClick by name. Parent must
                    // implement IXtraTabPage here, or the cast throws before the call.
                    var tabMethod = ParentForm.GetType().GetMethod("OnCloseButtonClick");
                    if (tabMethod == null)
                        LogUtil.DLog.WARN("ChattingControl.InternalClose TabMode - Method NotFound");
                    else
                    {
                        var e = new ClosePageButtonEventArgs(null, (IXtraTabPage) Parent);
                        tabMethod.Invoke(ParentForm, new object[] {e});
                    }
                }
            }
        }

        /// <summary>
        /// After the leave confirmation, the ChatSave setting decides whether history is kept: None
        /// never saves, Save always saves, Confirm asks. In Confirm mode, Cancel abandons the whole
        /// exit and the control stays open, while No exits without saving. The control is closed
        /// after the exit call.
        /// </summary>
        private void Exit_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("정말로 방을 나가시겠습니까?.", "대화방 나가기", MessageBoxButtons.YesNo) ==
                DialogResult.Yes)
            {
                switch (SystemLoader.Environment.Chat.ChatSave)
                {
                    case ChatSaveMode.None:
                        ChattingActionHandler.CallExitChatRoom(this, RoomInfo.roomId, false);
                        break;
                    case ChatSaveMode.Save:
                        ChattingActionHandler.CallExitChatRoom(this, RoomInfo.roomId, true);
                        break;
                    case ChatSaveMode.Confirm:
                        var resultCs = MessageBox.Show("대화를 저장 하시겠습니까?", "대화저장", MessageBoxButtons.YesNoCancel);
                        if (resultCs == DialogResult.Cancel) return;
                        ChattingActionHandler.CallExitChatRoom(this, RoomInfo.roomId, (resultCs == DialogResult.Yes));
                        break;
                }
                InternalClose();
            }
        }

        #endregion

        #region Command Handler

        /// <summary>
        /// Loads the first page when the room is shown and nothing is loaded yet. Example with
        /// ShownCount 30: last 150 and read 100 give a gap of 50, which is at least 30, so 30 chats
        /// are loaded downward from 100 and the view opens at the read point. With read 140 the gap
        /// is 10, so 30 chats are loaded upward from 150, showing the newest.
        /// </summary>
        internal void OwnerShown()
        {
            if (_firstChatSequence == long.MaxValue)
            {
                long gap = RoomInfo.lastChatSequence - RoomInfo.readSequence;
                if (gap >= chatMsgContainer.ShownCount)
                    ChattingActionHandler.CallChatList(this, null, RoomInfo.roomId, 0, RoomInfo.readSequence,
                        chatMsgContainer.ShownCount, ChatListDirection.Down);
                else
                    ChattingActionHandler.CallChatList(this, null, RoomInfo.roomId, 0, RoomInfo.lastChatSequence,
                        chatMsgContainer.ShownCount, ChatListDirection.Up);
            }
            
            // The `as string` cast makes any non-string last content, such as file data, count as
            // empty, which leaves the status line blank.
            StatusMessage = string.IsNullOrEmpty(RoomInfo.lastChatContent as string)
                                ? string.Empty
                                : Localizer.GetString("Sid.Frm_ChatCtrl_LastMsgRecv") + RoomInfo.lastChatTime;
        }

        /// <summary>
        /// Shows the placeholder picture first and then asks for the real one; it arrives later
        /// through SetPicture.
        /// </summary>
        private void UserPictureRequest(string userId)
        {
            SetPicture(userId, PictureManager.PhotoNonePath);
            PictureManager.RequestPicture(this, userId, UserType.User);
        }

        private void ShowUserListClicked(object sender, EventArgs e)
        {
            // The user-list button only collapses or expands the member panel.
            scBody.Panel1Collapsed = !scBody.Panel1Collapsed;
        }

        private void RoomInfo_ChatterCountChanged(object sender, ChatRoomDetailData.ChatterCountChangedEventArgs e)
        {
        }

        /// <summary>
        /// Resends the failed message's own ChatData; senders that are not a ChatModel are ignored.
        /// </summary>
        private void RetryChatSend(object sender, EventArgs e)
        {
            var model = sender as ChatModel;
            if (model != null)
                ChattingActionHandler.CallSendChat("[ChattingControl.RetryChatSendClicked]", model.ChatData);
        }

        #endregion

        #region Chat Room Behavior

        /// <summary>
        /// Handles a chat pushed for this room. A WindowFlicker chat raises FormShake and is then
        /// displayed like a normal chat, because it ends with break rather than return. A Notice is
        /// a typing indicator and is never displayed: notices from the user themself are ignored,
        /// and an empty notice restores the last-message status. Every other type is placed through
        /// InternalSetCompletedChatData.
        /// </summary>
        internal void ReceiveChatMessage(ChatData chat)
        {
            switch ((ChatType) chat.chatType)
            {
                case ChatType.WindowFlicker:
                    if (FormShake != null)
                        FormShake(this, EventArgs.Empty);
                    break;

                case ChatType.Notice:
                    if (!MyInfo.ItisMe(chat.chatterId))
                    {
                        var content = chat.chatContent.ToString();
                        if (string.IsNullOrEmpty(content))
                        {
                            StatusMessage = Localizer.GetString("Sid.Frm_ChatCtrl_LastMsgRecv") + RoomInfo.lastChatTime;
                            return;
                        }
                        StatusMessage = content;
                    }
                    return;
            }

            InternalSetCompletedChatData(chat);

            StatusMessage = string.IsNullOrEmpty(RoomInfo.lastChatContent as string)
                                ? string.Empty
                                : Localizer.GetString("Sid.Frm_ChatCtrl_LastMsgRecv") + RoomInfo.lastChatTime;
            // Pumps the message queue, so queued UI work and other event handlers can run,
            // possibly re-entrantly, before this method returns.
            Application.DoEvents();
        }

        /// <summary>
        /// Places one chat in the view and returns its model. The chat's sequence is compared with
        /// the two bounds. Below _firstChatSequence, it becomes the new first and is added with
        /// true, the only branch that passes true. Below _lastChatSequence, it is added in between.
        /// Otherwise it is at or above the newest. Example from an empty view: completed 100
        /// becomes first and leaves last at MinValue; completed 101 then reaches the last branch
        /// and sets last to 101.
        /// </summary>
        private ChatModel InternalSetChatData(ChatData chat, bool isCompleted, bool scrollToBottom)
        {
            var chatModel = ChatConverter.ChatDataToChatModel(chat, isCompleted);
            chatModel.UnreadCounterHandler += UnreadCountCaluator;

            if (chat.chatSequence < _firstChatSequence)
            {
                _firstChatSequence = chat.chatSequence;
                chatMsgContainer.AddChatModel(true, chatModel);
            }
            else if (chat.chatSequence < _lastChatSequence)
            {
                chatMsgContainer.AddChatModel(false, chatModel);
            }
            else
            {
                // Pending sends carry long.MaxValue - 1 and fall into this branch, but because
                // they are not completed they never move _lastChatSequence or the room's last
                // chat. CommandOnly chats are also excluded.
                if (chat.chatType != (ushort) ChatType.CommandOnly)
                {
                    if (isCompleted)
                    {
                        RoomInfo.UpdateLastChatData(chat);
                        _lastChatSequence = chat.chatSequence;
                    }
                }
                chatMsgContainer.AddChatModel(false, chatModel);
            }

            // Adds the 'read up to here' marker right after the chat whose sequence equals the
            // room's read sequence, and only while unread chats exist (last differs from read).
            // The marker is a local CommandOnly model that is never sent.
            if (RoomInfo.lastChatSequence != RoomInfo.readSequence &&
                RoomInfo.readSequence == chat.chatSequence)
            {
                var notifyModel = new ChatModel("noti_cur_read")
                {
                    ChatType = ChatType.CommandOnly,
                    ChatContent = "여기까지 읽었습니다.",
                    IsCompleted = true
                };
                chatMsgContainer.AddChatModel(false, notifyModel);
            }

            // If the control is not in a form yet, the chat is placed but auto-read, unread
            // counts, scrolling and notification are all skipped.
            if (this.FindForm() == null)
            {
                LogUtil.DLog.ERROR("[ChattingControl.InternalSetChatData] Owner Form Is Null!!! Room:{0}", RoomInfo);
                return chatModel;
            }

            if (isCompleted)
            {
                LogUtil.DLog.DEBUG("Focus ================= form {0} : control {1}", FindForm().ContainsFocus,
                    this.Focused);

                // Marks the chat read on the server only if the window has focus, someone else
                // wrote it and it is not beyond the room's known last sequence.
                if (FindForm().ContainsFocus &&
                    !MyInfo.ItisMe(chat.chatterId) &&
                    RoomInfo.lastChatSequence >= chat.chatSequence)
                {
                    LogUtil.DLog.DEBUG("[ChattingControl.InternalSetChatData] Activate Form Auto Read Chat Request! Sequence: {0}",
                                chat.chatSequence);
                    ChattingActionHandler.CallChatRead(this, RoomInfo.roomId, chat.chatSequence);
                }

                // The sender has necessarily read their own chat, so their read sequence is moved
                // up to it. The match ignores case.
                var chatter = RoomInfo.chatterIdList.FirstOrDefault(c => c.chatterId.ToUpper() == chat.chatterId.ToUpper());
                if (chatter != null)
                {
                    chatter.readSequence = chat.chatSequence;
                }

                // The model subscribes for later read updates and then computes its unread count
                // once right away.
                ReadSequenceChanged += chatModel.UnreadCountRefresh;
                chatModel.UnreadCountRefresh(this, EventArgs.Empty);
            }

            // Scrolls only when the caller asks for it and the input's scroll lock is off.
            if (!msgInputControl.IsScrollLock)
                if (scrollToBottom)
                    chatMsgContainer.ScrollToEnd();

            // Another user's chat arriving while the window lacks focus flashes the window. A
            // sound plays only when both the alert-sound switch and the chat sound entry are on.
            // Incomplete and history chats also pass through here.
            if (!MyInfo.ItisMe(chat.chatterId.ToUpper()) && !FindForm().ContainsFocus)
            {
                ClientUtils.FlashWindowEx(FindForm());

                if (SystemLoader.Environment.Notify.AlertSound
                    && SystemLoader.Environment.Notify.SoundChat.Used)
                {
                    BaseActionHandler.CallPlaySound("NotifyActionHandler.NotifyChatting",
                                                        SystemLoader.Environment.Notify.SoundChat.Path);
                }
            }

            return chatModel;
        }

        /// <summary>
        /// Adds a batch of history chats on the view's dispatcher. Whether the view was empty is
        /// checked before any of the queued adds. Sorting by descending sequence makes each chat
        /// fall below the current first: for 101, 102, 103 the order is 103, 102, 101, each one
        /// prepended, so the view reads 101 to 103. The chats are not auto-scrolled individually;
        /// only an initially empty view is scrolled to the end.
        /// </summary>
        internal void SetCompletedChatData(ChatData[] chats)
        {
            var isEmpty = chatMsgContainer.ChatItemCash.Count() <= 0;
            
            var orderedChats = chats.OrderByDescending(c => c.chatSequence);
            chatMsgContainer.Dispatcher.BeginInvoke((Action) (() =>
            {
                foreach (var chat in orderedChats)
                {
                    InternalSetChatData(chat, true, false);
                }
            }));

            if (!msgInputControl.IsScrollLock)
                if (isEmpty)
                    chatMsgContainer.ScrollToEnd();
        }

        /// <summary>
        /// A single received chat is placed with scrolling on. Any pasted temporary image file is
        /// then deleted, because a completed chat means the paste has been sent or is no longer
        /// needed.
        /// </summary>
        private void InternalSetCompletedChatData(ChatData chat)
        {
            chatMsgContainer.Dispatcher.BeginInvoke((Action) (() =>
            {
                InternalSetChatData(chat, true, true);
            }));
            ClipboardAddedFileDelete();
        }

        /// <summary>
        /// Registers the new chatter in RoomInfo using the room's current last sequence, so their
        /// unread counting starts there. The id is then handed to _userHandler, whose validation
        /// and row-add callbacks are wired in the constructor.
        /// </summary>
        internal void NotifyInviteChatter(string chatterId, string chatterInfo)
        {
            RoomInfo.AddChatterSeqInfo(chatterId, RoomInfo.lastChatSequence, 0, 0, false);

            _userHandler.UserAdd(chatterId, UserType.User);
        }

        /// <summary>
        /// Drops the chatter from the read-sequence list and deletes their rows from _dtUser under
        /// the table lock. BeginLoadData and EndLoadData pause table notifications during the
        /// delete, and the header text is rebuilt afterwards.
        /// </summary>
        internal void NotifyExitRoom(string chatterId, string chatterInfo)
        {
            RoomInfo.RemoveChatterSeqInfo(chatterId);
            _dtUser.BeginLoadData();
            lock (_dtUser)
            {
                var rows = _dtUser.FindUcUser(chatterId);
                if (rows != null && rows.Length > 0)
                {
                    foreach (var row in rows)
                    {
                        row.Delete();
                    }
                }
            }
            _dtUser.EndLoadData();
            SetChatterNames();
        }
        
        /// <summary>
        /// The current user and chatters marked as exited are left out of the member list.
        /// </summary>
        private void SetUserList(List<ChatRoomDetailData.ChatterSeqInfo> list)
        {
            foreach (var chatter in list)
            {
                if (!MyInfo.ItisMe(chatter.chatterId) &&
                    !chatter.isExited)
                {
                    _userHandler.UserAdd(chatter.chatterId, UserType.User);
                }
            }
        }

        /// <summary>
        /// Builds the header from the first row's uNM and poz columns, followed by ' 외 N명' for the
        /// remaining rows. With three rows the text is the first row's uNM, a space, its poz and '
        /// 외 2명'; with no rows the text is empty.
        /// </summary>
        private void SetChatterNames()
        {
            var text = String.Empty;

            lock (_dtUser)
            {
                var count = _dtUser.Rows.Count;
                if (count > 0)
                {
                    var row = _dtUser.Rows[0];
                    text = string.Format("{0} {1}", row["uNM"], row["poz"]);
                    if (count > 1)
                        text += string.Format(" 외 {0}명", count - 1);
                }
            }

            UpdateChatterNames(text);
        }

        private void UpdateChatterNames(string names)
        {
            // A call from a worker thread re-posts itself onto the label's thread and returns; the
            // caption event is raised only from the UI thread.
            if (lblUserNames.InvokeRequired)
            {
                lblUserNames.BeginInvoke(new Action<string>(UpdateChatterNames), names);
                return;
            }

            lblUserNames.Text = names;
            if (UpdateCaption != null)
                UpdateCaption(this, EventArgs.Empty);
        }

        internal void ChangeRoomName(string roomName)
        {
            // Only the room model changes; neither the header nor the caption is refreshed here.
            RoomInfo.roomName = roomName;
        }

        /// <summary>
        /// Records a chatter's new read sequence (matched ignoring case) and raises
        /// ReadSequenceChanged so every completed message recalculates its unread count. If no
        /// chatter matches, the dereference throws and the catch logs a warning, so no refresh
        /// happens.
        /// </summary>
        internal void ReadCountUpdate(string chatterId, long readSequence)
        {
            try
            {
                LogUtil.DLog.DEBUG("[ChattingControl.ReadCountUpdate] ReadCount Update!! ReadUser: {0}, ReadSequence: {1}", chatterId, readSequence);
                
                var chatter = RoomInfo.chatterIdList.FirstOrDefault(i => i.chatterId.ToUpper() == chatterId.ToUpper());
                chatter.readSequence = readSequence;

                OnReadSequenceChanged();
            }
            catch (Exception ex)
            {
                LogUtil.DLog.WARN("[ChattingControl.ReadCountUpdate] Can not found user : {0} \r\n {1}", chatterId, ex);
            }
        }

        public void OnReadSequenceChanged()
        {
            if (ReadSequenceChanged != null)
                ReadSequenceChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Counts room members who have not seen the chat: not its author (exact id compare), not
        /// exited, and either entered after the chat or with a read sequence below it. Example for
        /// chat 50 by A: B with read 48 counts; C who entered at 55 counts; D with read 60 who
        /// entered at 10 does not; so the count is 2.
        /// </summary>
        private int UnreadCountCaluator(string ownerId, long chatSeq)
        {
            var result =
                RoomInfo.chatterIdList.Where(
                    c => c.chatterId != ownerId && !c.isExited && (c.enteredSequence > chatSeq || c.readSequence < chatSeq))
                                     .Count();
            return result;
        }

        #endregion

        #region Chat Operation

        public void SetInputBoxFocus()
        {
            msgInputControl.SetInputBoxFocus();
        }

        private void InputControlSendButtonClick(object sender, EventArgs e)
        {
            // An attached image takes priority: only the image is uploaded and the attachment
            // cleared, while typed text stays in the box.
            if (msgInputControl.HasAttatchImageFile)
            {
                UploadFile(msgInputControl.ImageFilePath, true);

                msgInputControl.AttatchFileClear();
            }
            else
            {
                // 채팅 메시지 전송 (별도 로직으로 처리)
                InternalSendChatMessageText(msgInputControl.GetMessageEmoticonText());
            }
        }

        /// <summary>
        /// The input is cleared before the empty check, so an empty send still clears it. The chat
        /// is sent with the placeholder sequence and shown as incomplete. The lock on
        /// msgInputControl serializes the Return key path with the send-button path.
        /// </summary>
        private void InternalSendChatMessageText(string msg)
        {
            lock (msgInputControl)
            {
                msgInputControl.MessageClear();
                if (string.IsNullOrEmpty(msg)) return;

                var chat = new ChatData
                {
                    chatId = TimeBaseGUID.NewGUID.ToString(),
                    chatterId = MyInfo.Instance.ID,
                    chatType = (byte) ChatType.Normal,
                    roomId = RoomInfo.roomId,
                    chatContent = msg,
                    chatSequence = long.MaxValue - 1
                };

                ChattingActionHandler.CallSendChat("ChattingControl.SendChatMessageText", chat);
                InternalSetChatData(chat, false, true);
            }
        }
        
        /// <summary>
        /// Opens a clicked link through the web-data action handler with the open_browser command.
        /// </summary>
        private void MessageLinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
        {
            CommonActionHandler.CallWebData("ChattingControl.MessageLinkClicked", 
                "open_browser", new[] { e.LinkText });
        }

        private void InputControlMessageForeColorChanged(object sender, EventArgs e)
        {
            // The colour is saved as soon as it changes, so a later Close writes the same value
            // again.
            if (!msgInputControl.IsDisposed)
                SystemLoader.Environment.Etc.ChatColor = msgInputControl.MessageForeColor;
        }

        private void InputControlMessageFontChanged(object sender, EventArgs e)
        {
            if (!msgInputControl.IsDisposed)
                SystemLoader.Environment.Etc.ChatFont = msgInputControl.MessageFont;
        }

        #region Emoticon

        /// <summary>
        /// An emoticon lookup by name takes priority; the id is used only when the name is empty.
        /// </summary>
        private void GetEmoticonInfo(object sender, EmoticonEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Name))
                EmoticonUtil.FromName(sender, e);
            else
                EmoticonUtil.FromId(sender, e);
        }

        #endregion

        #region File

        private void InternalDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Raising the control's own DragDrop first lets outside subscribers see the drop
            // before the files are sent.
            OnDragDrop(e);
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var fileNames = (string[]) e.Data.GetData(DataFormats.FileDrop);
                SendAttatchFile(fileNames);
            }
        }

        private void InternalDragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            OnDragEnter(e);
        }

        /// <summary>
        /// A single image is only attached to the input box and is sent by the send button.
        /// Anything else (several files, or one non-image) asks for confirmation naming the first
        /// file and the count of the others, e.g. three files show ' 외 2건'. Each confirmed path
        /// that still exists is then uploaded, as an image or as a plain file.
        /// </summary>
        private void SendAttatchFile(string[] files)
        {
            if (files == null || files.Length == 0)
                return;

            if (files.Length == 1 && ImageUtils.IsImageFile(files[0]))
                msgInputControl.ImageFileSelect(files[0]);
            else
            {
                string text = new FileInfo(files[0]).Name;
                text += string.Format("외 {0}건의 파일을 전송하시겠습니까?", files.Count() - 1);
                if (MessageBox.Show(FindForm(), text, "대화 파일전송", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    foreach (var file in files)
                    {
                        if (File.Exists(file))
                            UploadFile(file, ImageUtils.IsImageFile(file));
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing without chat file-transfer permission, and refuses files over
        /// SystemLoader.ChatMaxSize with a message. Otherwise a local placeholder chat is shown at
        /// once and its model tracks upload progress. When the transfer completes, the placeholder
        /// is replaced by the real chat.
        /// </summary>
        private void UploadFile(string file, bool isImage)
        {
            if (!MyInfo.Instance.Auth.ChatFileTrnas) return;

            var f = new FileInfo(file);

            if (f.Length > SystemLoader.ChatMaxSize)
            {
                var capText = Localizer.GetString("Sid.Frm_ChatCtrl_Cap_FileSizeOver");
                var msgText = string.Format(Localizer.GetString("Sid.Frm_ChatCtrl_Fmt_FileSizeOver"), CoreUtils.ConvertFileLength(SystemLoader.ChatMaxSize));

                DevExpress.XtraEditors.XtraMessageBox.Show(this, msgText, capText, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            var upFile = new UploadFileInfo(FileDestType.Chat);
            upFile.SetFileInfo(file);

            var chat = new ChatData
            {
                chatId = TimeBaseGUID.NewGUID.ToString(),
                chatterId = MyInfo.Instance.ID,
                roomId = RoomInfo.roomId,
                chatSequence = long.MaxValue - 1,
            };

            string thumbnail;

            if (isImage)
            {
                chat.chatType = (byte)ChatType.Image;

                // A thumbnail longer than 60000 characters is not embedded; the image is sent as a
                // plain File chat instead.
                thumbnail = ImageUtils.GetThumbnailString(file, true);

                if (!string.IsNullOrEmpty(thumbnail) && thumbnail.Length > 60000)
                {
                    chat.chatType = (byte)ChatType.File;

                    chat.chatContent = new ChatFileData
                    {
                        fileId = upFile.FileID,
                        fileName = upFile.FileName,
                        fileFullName = upFile.FullName,
                        fileSize = upFile.Length,
                        uniqueFileName = string.Empty
                    };
                }
                else
                {
                    chat.chatContent = new ChatImageData
                    {
                        fileId = upFile.FileID,
                        fileName = upFile.FileName,
                        fileFullName = upFile.FullName,
                        fileSize = upFile.Length,
                        thumbnaill = thumbnail,
                        uniqueFileName = string.Empty
                    };
                }
            }
            else
            {
                chat.chatType = (byte)ChatType.File;

                chat.chatContent = new ChatFileData
                {
                    fileId = upFile.FileID,
                    fileName = upFile.FileName,
                    fileFullName = upFile.FullName,
                    fileSize = upFile.Length,
                    uniqueFileName = string.Empty
                };
            }

            // The placeholder model is kept so the progress and failure callbacks below can update
            // the same bubble.
            var chatFileModel = InternalSetChatData(chat, false, true);

            upFile.TransmitCompleted += (snd, ev) =>
            {
                LogUtil.DLog.INFO("[ChattingControl.UploadFile.UploadCompleted] FileName:{0}", upFile.FileName);

                chatMsgContainer.Dispatcher.BeginInvoke((Action)(() =>
                {
                    // On completion the placeholder is removed and the chat is given a new id and
                    // the server-side file name. It is then sent and shown again with the full
                    // length as its transferred value.
                    chatMsgContainer.RemoveChatMessage(chat.chatId);

                    chat.chatId = TimeBaseGUID.NewGUID.ToString();
                    ((ChatFileData)chat.chatContent).uniqueFileName = ev.ManagedFileName;

                    ChattingActionHandler.CallSendChat("ChattingControl.SendC hatMessageText", chat);
                    InternalSetChatData(chat, false, true).UpdateFileTransmittedValue(upFile.Length);
                }));
            };

            upFile.Progressed += (snd, ev) =>
            {
                chatMsgContainer.Dispatcher.BeginInvoke((Action)(() =>
                {
                    chatFileModel.UpdateFileTransmittedValue(ev.Progress.TransmitLength);
                }));
            };

            // Starts the upload. The callback only reports whether a target server was obtained;
            // on failure the placeholder is marked as failed.
            SystemLoader.FileManager.UploadFromChat(upFile, ev =>
            {
                if (!ev.Success)
                {
                    chatFileModel.FileUploadFail();
                    LogUtil.WARN("[ChattingControl.UploadFile] FileUpload From Chat Response Is Fail! Not Received Target File Server Info.");
                }
            });
        }

        private void UploadFileSelect(object sender, EventArgs e)
        {
            var dialog = CoreUtils.CreateOpenFileDialog();
            dialog.Multiselect = true;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                SendAttatchFile(dialog.FileNames);
            }
        }

        /// <summary>
        /// Path of the PNG saved from a clipboard paste, or null when there is none.
        /// </summary>
        private string fileName;

        /// <summary>
        /// Removes the pasted image file if it still exists and always forgets the path, so
        /// repeated calls are harmless.
        /// </summary>
        private void ClipboardAddedFileDelete()
        {
            if (fileName != null && File.Exists(fileName))
            {
                File.Delete(fileName);
            }
            fileName = null;
        }

        private void UnReadCountMouseOver(object sender, EventArgs e)
        {
            if (UnReadUserShow != null) UnReadUserShow(sender, EventArgs.Empty);
        }

        private void UnReadCountMouseLeave(object sender, EventArgs e)
        {
            if (UnReadUserHide != null) UnReadUserHide(sender, EventArgs.Empty);
        }

        #endregion

        #region File downlaod

        /// <summary>
        /// Opens a downloaded file or its folder. The sender must be a ChatModel holding
        /// ChatFileData. If the local file is gone, a message asks for a new download and
        /// FileOpenSuccess is set to false.
        /// </summary>
        private void FileOpen(object sender, FileOpenEventArgs ev)
        {
            var chatItem = sender as ChatModel;
            var fileContent = chatItem.ChatData.chatContent as ChatFileData;

            try
            {
                var downFile = new FileInfo(fileContent.fileFullName);
                if (!downFile.Exists)
                    throw new FileNotFoundException(" File Not Found!! : " + fileContent.fileFullName);

                switch (ev.OpenMode)
                {
                    case FileOpenEventArgs.FileOpenMode.FileOpen:
                        CommonActionHandler.CallRunProcess(this, downFile.FullName);
                        break;

                    case FileOpenEventArgs.FileOpenMode.FolderOpen:
                        CommonActionHandler.CallOpenFolder(this, downFile.DirectoryName);
                        break;
                }

                ev.FileOpenSuccess = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("다운로드 파일을 찾을 수 없습니다.\r\n다시 다운로드해 주세요.");
                ev.FileOpenSuccess = false;

                LogUtil.DLog.ERROR("[ChattingControl.chatMsgContainer.FolderOpenClicked] File Info Error! OpenMode:{0}  File:{1}  Ex:{2}",
                                   ev.OpenMode, fileContent.fileFullName, ex);
            }
        }

        /// <summary>
        /// Downloads a shared file. Save uses the configured download folder and the original name.
        /// SaveAs asks for a path, treats null as cancel, and splits the chosen path into folder
        /// and file name. FileSaveSuccess is set once the download has been started, not when it
        /// finishes.
        /// </summary>
        private void FileSave(object sender, FileSaveEventArgs ev)
        {
            var chatModel = sender as ChatModel;
            if (chatModel == null) return;

            var chatFile = chatModel.ChatData.chatContent as ChatFileData;

            var saveFolderPath = SystemLoader.Environment.Basic.DownPath;
            var saveFileName = chatFile.fileName;

            switch (ev.SaveMode)
            {
                case FileSaveEventArgs.FileSaveMode.SaveAs:
                    {
                        saveFolderPath = ClientUtils.ShowDownloadFolderSelect(FindForm(), saveFolderPath, saveFileName);
                        if (saveFolderPath == null)
                            return;
                        var info = new FileInfo(saveFolderPath);
                        saveFolderPath = info.DirectoryName;
                        saveFileName = info.Name;
                        break;
                    }
                case FileSaveEventArgs.FileSaveMode.Save:
                    break;
            }

            // The server-side name saved at upload time identifies the file. The local name and
            // folder decide where it lands, and an existing file there is overwritten.
            var dnFile = new DownloadFileInfo(FileDestType.Chat)
                             {
                                 FileID = chatFile.fileId,
                                 Length = chatFile.fileSize,
                                 ExpectedLength = chatModel.FileSize,
                                 FileName = chatFile.uniqueFileName,
                                 LocalFileName = saveFileName,
                                 LocalPath = saveFolderPath,
                                 TransType = FileTransType.DownloadFromFileServer,
                                 Index = 0,
                                 IsOverWrite = true,
                             };

            dnFile.Progressed += (snd, progEv) =>
            {
                chatMsgContainer.Dispatcher.BeginInvoke((Action) (() =>
                {
                    chatModel.UpdateFileTransmittedValue(progEv.Progress.TransmitLength);
                }));
            };

            // After the download, the chat's file path and name point at the local copy, and the
            // updated chat data is saved so later opens find it.
            dnFile.TransmitCompleted += (snd, transEv) =>
            {
                LogUtil.DLog.INFO("[ChattingControl.FileSave.TransmitCompleted] FileName:{0}", dnFile.LocalSavedName);
            
                chatFile.fileFullName = dnFile.FullName;
                chatFile.fileName = chatModel.FileName = dnFile.LocalFileName;

                ChattingActionHandler.CallChatDataUpdate(chatModel.ChatData);
            };

            SystemLoader.FileManager.DownloadFromChat(dnFile, fEv =>
            {
                if (!fEv.Success)
                {
                    chatModel.FileDownloadFail();
                }
            });

            ev.FileSaveSuccess = true;
        }
        #endregion

        #endregion

        #region Window Shake
        
        /// <summary>
        /// Sent and shown like a text message, but typed WindowFlicker, so recipients'
        /// ReceiveChatMessage raises FormShake.
        /// </summary>
        private void SendWindowShake(object sender, EventArgs e)
        {
            var chat = new ChatData
            {
                chatId = TimeBaseGUID.NewGUID.ToString(),
                chatterId = MyInfo.Instance.ID,
                chatType = (byte) ChatType.WindowFlicker,
                roomId = RoomInfo.roomId,
                chatContent = "[창흔들기]",
                chatSequence = long.MaxValue - 1,
            };

            ChattingActionHandler.CallSendChat("ChattingControl.SendChatMessageText", chat);
            InternalSetChatData(chat, false, true);
        }

        #endregion

        #region Picture

        /// <summary>
        /// Missing files are ignored, and decoding errors are logged without changing the picture
        /// shown.
        /// </summary>
        public void SetPicture(string userId, string filePath)
        {
            if (File.Exists(filePath))
            {
                try
                {
                    var img = (Bitmap)Bitmap.FromStream(PictureManager.DorverixImageStream(filePath));
                    chatMsgContainer.SetUserPicture(userId, img);
                }
                catch (Exception e)
                {
                    LogUtil.DLog.ERROR("[CattingControl_behavior.SetPicutre] {0}", e.Message);
                }
            }
        }


        #endregion

        #region UserList Control

        private UserHandler _userHandler;
        
        /// <summary>
        /// In a multi-chat room the users are invited into the same room. In a one-to-one room a
        /// new chat is created instead, from the current chatters plus the invitees minus the
        /// current user. For example, a room of the user and B, inviting C, creates a chat with B
        /// and C.
        /// </summary>
        private void InviteUsers(string[] userIds)
        {
            if (userIds == null || userIds.Length == 0) return;

            if (RoomInfo.IsMultiChat)
            {
                ChattingActionHandler.CallUserInvite(string.Format("[ChattingControl_behavior.InviteUsers] : {0}({1})",
                    RoomInfo.roomName, RoomInfo.roomId), RoomInfo.roomId, userIds);
            }
            else
            {
                var users = new List<string>();
                users.AddRange(RoomInfo.chatterIdList.Select(chatter => chatter.chatterId));
                users.AddRange(userIds);
                users.Remove(MyInfo.Instance.ID);

                ChattingActionHandler.CallCreateChat(string.Format("[ChattingControl_behavior.InviteUsers] : {0}({1})", 
                    RoomInfo.roomName, RoomInfo.roomId), users.ToArray());
            }
        }

        #endregion

        #region Action handler

        /// <summary>
        /// The do-while(false) block is a breakable block: it stops as soon as the action is
        /// handled, first before ActionProc and then after it, and only unhandled actions reach
        /// BarItemClick.
        /// </summary>
        private void OnBarItemClick(object sender, ActionEventArgs e)
        {
            do
            {
                if (e.Handled) break;

                ActionProc(sender, e);

                if (e.Handled) break;

                var customEvent = BarItemClick;
                if (customEvent != null) customEvent(sender, e);
            } while (false);
        }

        /// <summary>
        /// The input control gets the first chance at every toolbar action. Actions not matched
        /// below stay unhandled and are passed on to BarItemClick.
        /// </summary>
        public void ActionProc(object sender, ActionEventArgs e)
        {
            msgInputControl.ActionProc(sender, e);
            if (e.Handled) return;

            LogUtil.DLog.DEBUG(String.Format("[ChattingControl.ActionProc] Form: {0} / Action: {1}", e.Owner.Name, e.Action));

            switch (e.Action)
            {
                case "receiver_add":
                case "user_invite":
                    // Only one invite dialog exists at a time. On an OK close, only User-type rows
                    // are invited; any other close just disposes the dialog.
                    if (_frmSearch == null)
                    {
                        _frmSearch = new frmSearch(frmSearch.OpenType.UserSelect);
                        _frmSearch.FormClosed += ((sender2, e2) =>
                        {
                            if (_frmSearch.DialogResult != DialogResult.OK)
                            {
                                _frmSearch.Dispose();
                                _frmSearch = null;
                                return;
                            }

                            var idList = new List<string>();

                            foreach (DataRow row in _frmSearch.UserList)
                            {
                                if (UserTable.GetOriginUserType(row) == UserType.User)
                                {
                                    idList.Add(UserTable.GetOriginUserId(row));
                                }
                            }

                            InviteUsers(idList.ToArray());

                            idList.Clear();
                            idList = null;

                            _frmSearch.Dispose();
                            _frmSearch = null;
                        });
                        _frmSearch.Show(this);
                    }
                    else
                    {
                        _frmSearch.Activate();
                    }

                    e.Handled = true;
                    break;
                case "capture":
                    ShowCapture(sender, e);

                    e.Handled = true;
                    break;

                case "file_add":
                    UploadFileSelect(sender, e);

                    e.Handled = true;
                    break;

                case "win_shake":
                    SendWindowShake(sender, EventArgs.Empty);

                    e.Handled = true;
                    break;
            }
        }

        private void ShowCapture(object sender, ActionEventArgs e)
        {
            // A capture confirmed with OK goes through SendAttatchFile as a single image, so it is
            // attached to the input box rather than uploaded at once.
            if (!ClientUtils.CheckIsActiveForm(_frmCapture))
            {
                _frmCapture = new frmImageCaptureEditAble(ParentForm);
                _frmCapture.FormClosing += (sender2, e2) =>
                                               {
                                                   var dr = _frmCapture.DialogResult;
                                                   if (dr == DialogResult.OK)
                                                   {
                                                       SendAttatchFile(new[] { _frmCapture.ImageFileName });
                                                   }
                                               };
                _frmCapture.Start();
            }
            else
            {
                _frmCapture.Activate();
            }
        }

        #endregion

        #region Field

        /// <summary>
        /// Exceptions from the base dispose are logged and swallowed, so disposing this control
        /// does not throw.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            try
            {
                base.Dispose(disposing);
            }
            catch (Exception exception)
            {
                LogUtil.DLog.ERROR("[ChattingControl.Dispose] Exception: {0}", exception);
            }
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Label lblUserNames;
        private MessageInputControl msgInputControl;
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Integration.ElementHost elementHost;
        private ChatContainerView chatMsgContainer;
        private System.Windows.Forms.SplitContainer scViewInput;
        private System.Windows.Forms.Panel pnlButton;
        private System.Windows.Forms.SplitContainer scBody;
        private UserListBox lstUser;
        private System.Windows.Forms.Panel pnl_backStatus;
        private ImageTextButton btn_UserList;
        private ImageTextButton btn_Exit;
        private System.Windows.Forms.Label lblStatus;

        /// <summary>
        /// Lays out a top bar (member names and two buttons), a body split with the member list on
        /// the left and, on the right, a horizontal split between the WPF view and the input box,
        /// plus a status bar at the bottom. The input panel has a fixed height and both panes are
        /// at least 100 pixels. The constructor later overrides the font and several list settings
        /// set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChattingControl));
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblUserNames = new System.Windows.Forms.Label();
            this.pnlButton = new System.Windows.Forms.Panel();
            this.btn_UserList = new ImageTextButton();
            this.btn_Exit = new ImageTextButton();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.scBody = new System.Windows.Forms.SplitContainer();
            this.lstUser = new UserListBox();
            this.scViewInput = new System.Windows.Forms.SplitContainer();
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.chatMsgContainer = new ChatContainerView();
            this.msgInputControl = new MessageInputControl();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnl_backStatus = new System.Windows.Forms.Panel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.pnlTop.SuspendLayout();
            this.pnlButton.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.pnlBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scBody)).BeginInit();
            this.scBody.Panel1.SuspendLayout();
            this.scBody.Panel2.SuspendLayout();
            this.scBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scViewInput)).BeginInit();
            this.scViewInput.Panel1.SuspendLayout();
            this.scViewInput.Panel2.SuspendLayout();
            this.scViewInput.SuspendLayout();
            this.pnl_backStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.Transparent;
            this.pnlTop.Controls.Add(this.lblUserNames);
            this.pnlTop.Controls.Add(this.pnlButton);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(400, 25);
            this.pnlTop.TabIndex = 0;
            // 
            // lblUserNames
            // 
            this.lblUserNames.AutoEllipsis = true;
            this.lblUserNames.BackColor = System.Drawing.Color.Transparent;
            this.lblUserNames.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblUserNames.ForeColor = System.Drawing.Color.White;
            this.lblUserNames.Location = new System.Drawing.Point(0, 0);
            this.lblUserNames.Name = "lblUserNames";
            this.lblUserNames.Size = new System.Drawing.Size(254, 25);
            this.lblUserNames.TabIndex = 3;
            this.lblUserNames.Text = "사람 목록";
            this.lblUserNames.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlButton
            // 
            this.pnlButton.AutoSize = true;
            this.pnlButton.BackColor = System.Drawing.Color.Transparent;
            this.pnlButton.Controls.Add(this.btn_UserList);
            this.pnlButton.Controls.Add(this.btn_Exit);
            this.pnlButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlButton.Location = new System.Drawing.Point(350, 0);
            this.pnlButton.Name = "pnlButton";
            this.pnlButton.Size = new System.Drawing.Size(50, 25);
            this.pnlButton.TabIndex = 6;
            // 
            // btn_UserList
            // 
            this.btn_UserList.AutoSize = true;
            this.btn_UserList.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_UserList.DefaultImage")));
            this.btn_UserList.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_UserList.FlatAppearance.BorderSize = 0;
            this.btn_UserList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_UserList.Image = ((System.Drawing.Image)(resources.GetObject("btn_UserList.Image")));
            this.btn_UserList.IsSilverMode = false;
            this.btn_UserList.Location = new System.Drawing.Point(0, 0);
            this.btn_UserList.Name = "btn_UserList";
            this.btn_UserList.SilverImage = ((System.Drawing.Image)(resources.GetObject("btn_UserList.SilverImage")));
            this.btn_UserList.Size = new System.Drawing.Size(25, 25);
            this.btn_UserList.TabIndex = 7;
            this.btn_UserList.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_UserList.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip.SetToolTip(this.btn_UserList, "사용자 목록 보기");
            this.btn_UserList.ToolTipText = "";
            this.btn_UserList.UseVisualStyleBackColor = true;
            // 
            // btn_Exit
            // 
            this.btn_Exit.AutoSize = true;
            this.btn_Exit.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_Exit.DefaultImage")));
            this.btn_Exit.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_Exit.FlatAppearance.BorderSize = 0;
            this.btn_Exit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Exit.Image = ((System.Drawing.Image)(resources.GetObject("btn_Exit.Image")));
            this.btn_Exit.IsSilverMode = false;
            this.btn_Exit.Location = new System.Drawing.Point(25, 0);
            this.btn_Exit.Name = "btn_Exit";
            this.btn_Exit.SilverImage = ((System.Drawing.Image)(resources.GetObject("btn_Exit.SilverImage")));
            this.btn_Exit.Size = new System.Drawing.Size(25, 25);
            this.btn_Exit.TabIndex = 14;
            this.btn_Exit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_Exit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip.SetToolTip(this.btn_Exit, "대화방 나가기");
            this.btn_Exit.ToolTipText = "";
            this.btn_Exit.UseVisualStyleBackColor = true;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlBody);
            this.pnlMain.Controls.Add(this.pnlTop);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(400, 277);
            this.pnlMain.TabIndex = 1;
            // 
            // pnlBody
            // 
            this.pnlBody.BackColor = System.Drawing.Color.White;
            this.pnlBody.Controls.Add(this.scBody);
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBody.Location = new System.Drawing.Point(0, 25);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Padding = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.pnlBody.Size = new System.Drawing.Size(400, 252);
            this.pnlBody.TabIndex = 1;
            // 
            // scBody
            // 
            this.scBody.BackColor = System.Drawing.Color.LightGray;
            this.scBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scBody.Location = new System.Drawing.Point(3, 3);
            this.scBody.Name = "scBody";
            this.scBody.Panel1.Controls.Add(this.lstUser);
            this.scBody.Panel2.Controls.Add(this.scViewInput);
            this.scBody.Size = new System.Drawing.Size(397, 249);
            this.scBody.SplitterDistance = 102;
            this.scBody.SplitterWidth = 2;
            this.scBody.TabIndex = 2;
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
            this.lstUser.ItemHeight = 45;
            this.lstUser.ItemPadding = new System.Windows.Forms.Padding(0);
            this.lstUser.Location = new System.Drawing.Point(0, 0);
            this.lstUser.Name = "lstUser";
            this.lstUser.Size = new System.Drawing.Size(102, 249);
            this.lstUser.TabIndex = 0;
            this.lstUser.ViewHotLight = true;
            this.lstUser.ViewStatusImage = true;
            this.lstUser.ViewType = UserListViewMode.DetailList;
            // 
            // scViewInput
            // 
            this.scViewInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scViewInput.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.scViewInput.Location = new System.Drawing.Point(0, 0);
            this.scViewInput.Name = "scViewInput";
            this.scViewInput.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.scViewInput.Panel1.Controls.Add(this.elementHost);
            this.scViewInput.Panel1MinSize = 100;
            this.scViewInput.Panel2.Controls.Add(this.msgInputControl);
            this.scViewInput.Panel2MinSize = 100;
            this.scViewInput.Size = new System.Drawing.Size(293, 249);
            this.scViewInput.SplitterDistance = 147;
            this.scViewInput.SplitterWidth = 2;
            this.scViewInput.TabIndex = 1;
            // 
            // elementHost
            // 
            this.elementHost.BackColor = System.Drawing.Color.Transparent;
            this.elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost.Location = new System.Drawing.Point(0, 0);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(293, 147);
            this.elementHost.TabIndex = 0;
            this.elementHost.Text = "elementHost1";
            this.elementHost.Child = this.chatMsgContainer;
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
            this.msgInputControl.Size = new System.Drawing.Size(293, 100);
            this.msgInputControl.TabIndex = 0;
            this.msgInputControl.ToolBarDocStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.msgInputControl.ToolBarResName = "Sid.Tool_Chat_Main";
            this.msgInputControl.UseSendButton = true;
            this.msgInputControl.VisibleReply = true;
            // 
            // pnl_backStatus
            // 
            this.pnl_backStatus.Controls.Add(this.lblStatus);
            this.pnl_backStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_backStatus.Location = new System.Drawing.Point(0, 277);
            this.pnl_backStatus.Name = "pnl_backStatus";
            this.pnl_backStatus.Size = new System.Drawing.Size(400, 23);
            this.pnl_backStatus.TabIndex = 2;
            // 
            // lblStatus
            // 
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatus.Location = new System.Drawing.Point(0, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblStatus.Size = new System.Drawing.Size(400, 23);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = "label1";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ChattingControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnl_backStatus);
            this.Name = "ChattingControl";
            this.Size = new System.Drawing.Size(400, 300);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlButton.ResumeLayout(false);
            this.pnlButton.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.pnlBody.ResumeLayout(false);
            this.scBody.Panel1.ResumeLayout(false);
            this.scBody.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scBody)).EndInit();
            this.scBody.ResumeLayout(false);
            this.scViewInput.Panel1.ResumeLayout(false);
            this.scViewInput.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scViewInput)).EndInit();
            this.scViewInput.ResumeLayout(false);
            this.pnl_backStatus.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
