using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.EtcForms;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.WpfControls.ChatControls.Model;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 대화창입니다.
    /// The window of one chat room, which ChatManager opens for the room and keeps until it
    /// closes. It hosts the room's ChattingControl: the caption follows the room's name or its
    /// chatters, a window shake shakes it, the unread-count hover lists who has not read, and the
    /// tool bar actions the control leaves go to the action handlers.
    /// </summary>
    internal class frmChatting : UxForm
    {
        private const string FormNickName = "chat";

        private frmChatUnReadUser _frmUnReadUser;
        private bool _isActive;

        private System.ComponentModel.IContainer components = null;
        private ChattingControl chatControl;

        public frmChatting(ChatRoomDetailData room)
        {
            NickName = FormNickName;
            InitializeComponent();

            if (SystemLoader.MainIcon != null)
                Icon = (Icon)SystemLoader.MainIcon.Clone();

            chatControl.RoomInfo = room;
            chatControl.ParentCaption = GetStr("Sid.Frm_Chat_Cap");
            chatControl.UpdateCaption += (sender, e) => UpdateCaption();
            chatControl.FormShake += (sender, e) => Shake();
            chatControl.BarItemClick += ChatControlBarItemClick;
            chatControl.UnReadUserShow += ShowUnReadUser;
            chatControl.UnReadUserHide += HideUnReadUser;

            WindowPosManager.SetWindow(this, FormNickName);
            UpdateCaption();
        }

        /// <summary>
        /// 대화방 컨트롤을 가져옵니다.
        /// </summary>
        public ChattingControl ChatControl
        {
            get { return chatControl; }
        }

        /// <summary>
        /// 대화방 정보를 가져옵니다.
        /// </summary>
        public ChatRoomDetailData RoomInfo
        {
            get { return chatControl.RoomInfo; }
        }

        /// <summary>
        /// True while this window is the active window, so what arrives is read at once.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
        }

        public override Color SkinColor
        {
            set
            {
                base.SkinColor = value;
                chatControl.SkinColor = value;
            }
        }

        /// <summary>
        /// Takes the room's newer info (name, chatters) from the server.
        /// </summary>
        public void SetRoomInfo(ChatRoomDetailData room)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<ChatRoomDetailData>(SetRoomInfo), room);
                return;
            }

            chatControl.RoomInfo = room;
            UpdateCaption();
        }

        private void UpdateCaption()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(UpdateCaption));
                return;
            }

            ChatRoomDetailData room = chatControl.RoomInfo;
            string name = room == null ? null : room.roomName;
            if (string.IsNullOrEmpty(name))
                name = chatControl.ChatterName;

            Text = string.IsNullOrEmpty(name) ? chatControl.ParentCaption : string.Format("{0} - {1}", name, chatControl.ParentCaption);
        }

        /// <summary>
        /// 창 흔들기: moves the window a few pixels back and forth, then puts it back.
        /// </summary>
        private void Shake()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(Shake));
                return;
            }

            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;

            Point origin = Location;
            int[] offsets = { 8, -8, 6, -6, 4, -4, 2, -2, 0 };
            foreach (int offset in offsets)
            {
                Location = new Point(origin.X + offset, origin.Y);
                Update();
                System.Threading.Thread.Sleep(25);
            }
            Location = origin;
        }

        private void ChatControlBarItemClick(object sender, ActionEventArgs e)
        {
            if (e.Handled)
                return;

            ActionManager.ActionProc(this, e);
        }

        /// <summary>
        /// Lists the chatters who have not read the hovered message: still in the room and not
        /// the sender, who came in after it or whose read mark is before it.
        /// </summary>
        private void ShowUnReadUser(object sender, EventArgs e)
        {
            ChatModel chat = sender as ChatModel;
            ChatRoomDetailData room = chatControl.RoomInfo;
            if (chat == null || room == null)
                return;

            List<ChatRoomDetailData.ChatterSeqInfo> unread = room.chatterIdList
                .Where(c => !c.isExited
                    && !string.Equals(c.chatterId, chat.UserId, StringComparison.OrdinalIgnoreCase)
                    && (c.enteredSequence > chat.Sequence || c.readSequence < chat.Sequence))
                .ToList();
            if (unread.Count == 0)
                return;

            HideUnReadUser(sender, e);
            _frmUnReadUser = new frmChatUnReadUser(unread);
            _frmUnReadUser.StartPosition = FormStartPosition.Manual;
            _frmUnReadUser.Location = new Point(Cursor.Position.X + 10, Cursor.Position.Y + 10);
            _frmUnReadUser.Show(this);
        }

        private void HideUnReadUser(object sender, EventArgs e)
        {
            if (_frmUnReadUser == null)
                return;

            _frmUnReadUser.Close();
            _frmUnReadUser.Dispose();
            _frmUnReadUser = null;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            chatControl.OwnerShown();
        }

        protected override void OnActivated(EventArgs e)
        {
            _isActive = true;
            ClientUtils.FlashWindowStop(this);
            base.OnActivated(e);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            _isActive = false;
            HideUnReadUser(this, e);
            base.OnDeactivate(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.Cancel)
                return;

            // Keeps the font and colour chosen in the input box for the next chat.
            chatControl.Close();
            HideUnReadUser(this, e);
            WindowPosManager.SaveWindow(this, FormNickName);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.chatControl = new Dorverix.CafeMessenger.Controls.ChattingControl();
            this.SuspendLayout();
            // 
            // chatControl
            // 
            this.chatControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chatControl.Location = new System.Drawing.Point(0, 0);
            this.chatControl.Name = "chatControl";
            this.chatControl.Size = new System.Drawing.Size(400, 480);
            this.chatControl.TabIndex = 0;
            // 
            // frmChatting
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(400, 480);
            this.Controls.Add(this.chatControl);
            this.MinimumSize = new System.Drawing.Size(320, 360);
            this.Name = "frmChatting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "대화";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
