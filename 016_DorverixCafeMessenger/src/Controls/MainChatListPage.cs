/*
 * Hosts a WPF chat-room list inside a WinForms page and keeps it in step with chat data events.
 * The constructor subscribes to static ChatDataManager events and to the list view's own events.
 * Every data event is pushed onto the list's WPF dispatcher with BeginInvoke. When rooms arrive,
 * the page records which rooms wait on each first displayed user's picture and requests those
 * pictures; SetPicture later drains that map. PageShow and scrolling to the bottom both ask for
 * the next batch of rooms, sized by the visible row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

using Dorverix.CafeMessenger.Data;
using System.Threading;
using Dorverix.CafeMessenger.Manager;
using static Dorverix.CafeMessenger.Manager.ChatDataManager;
using Dorverix.CafeMessenger.Drawing;
using Dorverix.CafeMessenger.JsonSerializableData;
using static Dorverix.CafeMessenger.LogUtil;
using Dorverix.CafeMessenger.WpfControls.ChatControls;
using Dorverix.CafeMessenger.WpfControls.ChatControls.Model;


namespace Dorverix.CafeMessenger.Controls
{
    [DesignTimeVisible(false)]
    internal class MainChatListPage : UserControl, IMainPage, ISupportPicture
    {
        /// <summary>
        /// Reads SystemLoader.Environment on every access, so the exit handler sees the ChatSave
        /// mode in force when the room is exited.
        /// </summary>
        private static Data.EnvironmentInfo setting => SystemLoader.Environment;

        public static MainChatListPage FromMainPageInfo(MainPageInfo info)
        {
            return new MainChatListPage(info);
        }

        /// <summary>
        /// Backs every IMainPage property of this page; the private setters write straight into
        /// this shared MainPageInfo object.
        /// </summary>
        private MainPageInfo PageInfo { get; set; }

        #region IMainPage 멤버
        /// <summary>
        /// 페이지의 식별 이름을 가져옵니다.
        /// </summary>
        [DisplayName("Page식별이름")]
        public String Name { get { return PageInfo.Name; } }
        /// <summary>
        /// 페이지의 이름을 가져옵니다.
        /// </summary>
        /// <remarks>
        /// <para>캡션이 보이지 않는 페이지의 경우 이 값은 무시됩니다.</para>
        /// </remarks>
        [DisplayName("Page이름")]
        public String Caption
        {
            get { return PageInfo.Caption; }
            private set { PageInfo.Caption = value; }
        }
        /// <summary>
        /// 페이지를 나타내는 힌트 문자열을 가져옵니다.
        /// </summary>
        /// <remarks>
        /// <para>ToolTip이 보이지 않는 페이지의 경우 이 값은 무시됩니다.</para>
        /// </remarks>
        [DisplayName("Page설명")]
        public String Hint
        {
            get { return PageInfo.Hint; }
            private set { PageInfo.Hint = value; }
        }
        /// <summary>
        /// 페이지 아이콘의 이미지 URI를 가져옵니다.
        /// </summary>
        [DisplayName(@"Page아이콘 (이미지.gif, 이미지.png)")]
        public String Icon { get { return PageInfo.Icon; } private set { PageInfo.Icon = value; } }
        /// <summary>
        /// 페이지 아이콘에 대하여 스킨이 실버모드일때 사용할 이미지 URI를 가져옵니다.
        /// </summary>
        [DisplayName(@"Page아이콘-SilverMode (이미지.gif, 이미지.png)")]
        public String IconSilver { get { return PageInfo.IconSilver; } private set { PageInfo.IconSilver = value; } }
        /// <summary>
        /// PageIcon의 경로
        /// </summary>
        [DisplayName("Page아이콘경로 (Full Path)")]
        public String IconPath { get { return PageInfo.IconPath; } private set { PageInfo.IconPath = value; } }
        /// <summary>
        /// 페이지의 아이콘이 로컬에서 존재하는 파일인지 알 수 있도록 합니다.
        /// </summary>
        [DisplayName("Page아이콘표시")]
        public bool IsIconLocal { get { return !String.IsNullOrEmpty(IconPath); } }

        /// <summary>
        /// Always empty, so HasDataSource below always returns false.
        /// </summary>
        [Obsolete("이 속성은 사용할 수 없습니다.")]
        [DisplayName("Page데이터소스")]
        public string DataSource { get { return String.Empty; } }

        [Obsolete("이 속성은 사용할 수 없습니다.")]
        [DisplayName("Page데이터소스타입")]
        public string DataSourceType { get { return String.Empty; } }

        [Obsolete("이 속성은 사용할 수 없습니다.")]
        [DisplayName("Page데이터소스등록여부")]
        public bool HasDataSource { get { return !String.IsNullOrEmpty(DataSource); } }

        /// <summary>
        /// 페이지의 메뉴타입을 가져옵니다.
        /// </summary>
        [DisplayName("Page메뉴타입")]
        public string PageType { get { return PageInfo.PageType; } }
        /// <summary>
        /// 페이지의 설명을 ToolTipText로 보여 줄 것인지 여부
        /// </summary>
        [DisplayName("Page설명-Tooltip여부")]
        public bool ShowToolTip { get { return PageInfo.ShowToolTip; } private set { PageInfo.ShowToolTip = value; } }
        /// <summary>
        /// 페이지의 이름을 보여 줄 것인지 여부
        /// </summary>
        [DisplayName("Page이름이 보임")]
        public bool ShowCaption { get { return PageInfo.ShowCaption; } private set { PageInfo.ShowCaption = value; } }

        #endregion

        /// <summary>
        /// Maps a user id to the room ids waiting for that user's picture. It is filled in
        /// ChatDataManager_ChatRoomListChanged and emptied in SetPicture. Both lock on the
        /// dictionary itself. A room merged twice before the picture arrives is listed twice.
        /// </summary>
        private Dictionary<String, List<String>> _dicReqPictureRooms = new Dictionary<String, List<String>>();

        private IContainer components = null;
        private ElementHost elementHost1;
        private ChatRoomListView chatRoomListView;

        public MainChatListPage(MainPageInfo pageInfo)
        {
            PageInfo = pageInfo;

            InitializeComponent();

            // Estimates how many rows fit by integer division plus one. For example, a host 500
            // pixels high gives 500 / 46 = 10, plus 1, so 11. That number is the batch size for
            // room-list requests.
            this.SizeChanged += (snd, ev) => { ChatManager.VisibleChatRoomCount = elementHost1.Height / (40 + 6) + 1; };

            // These handlers may run on any thread, so each one hands its list update to the WPF
            // dispatcher rather than touching the view directly.
            ChatDataManager.ChatRoomListChanged += ChatDataManager_ChatRoomListChanged;
            ChatDataManager.ChatRoomRemoved += ChatDataManager_ChatRoomRemoved;

            ChatDataManager.ChatAdded += ChatDataManager_ChatAdded;
            ChatDataManager.ChatRoomNameChanged += ChatDataManager_ChatRoomNameChanged;
            ChatDataManager.ChatRoomReadSequenceChanged += ChatDataManager_ChatRoomReadSequenceChanged;
            ChatDataManager.ChatRoomFavoriteChanged += ChatDataManager_ChatRoomFavoriteChanged;

            chatRoomListView.ItemDoubleClicked += ChatListView_ItemDoubleClick;
            chatRoomListView.itemFavoritClicked += ChatListView_itemFavoritClicked;
            chatRoomListView.ToBottomScrolled += ChatListView_ToBottomScrolled;
            chatRoomListView.ChatRoomExitClicked += ChatListView_ChatRoomExitClicked;
        }

        #region IMainPage 멤버

        public void PageLoad()
        {

        }

        public void PageShow()
        {
            this.Visible = true;

            // Asks for rooms starting after the ItemCount rooms already shown, in a batch of
            // VisibleChatRoomCount. This is the same paging call the bottom-scroll handler makes.
            ChattingActionHandler.CallChatRoomList("MainChatListPage", chatRoomListView.ItemCount, ChatManager.VisibleChatRoomCount);
        }

        public void PageClosed()
        {
            this.Visible = false;
        }

        /// <summary>
        /// Unlike Logout, this clears the WPF list on the calling thread without dispatching.
        /// </summary>
        public void PageDispose()
        {
            _dicReqPictureRooms.Clear();
            chatRoomListView.RoomClear();
        }

        public void Login(object sender, object e)
        {
        }

        public void Logout(object sender, object e)
        {
            // The list is cleared later on the dispatcher, but the pending-picture map is cleared
            // at once. A picture that arrives after logout for an earlier request only logs a "not
            // requested" warning in SetPicture.
            chatRoomListView.Dispatcher.BeginInvoke((Action)(() => { chatRoomListView.RoomClear(); }));
            _dicReqPictureRooms.Clear();
        }

        public void DataSourceBind(object source) { }

        #endregion

        public void PageInitialize()
        {

        }

        /// <summary>
        /// Paging continues from the current item count, so each bottom scroll appends one more
        /// batch.
        /// </summary>
        void ChatListView_ToBottomScrolled(object sender, EventArgs e)
        {
            //맨 아래로 스크롤됨, 추가 리스트 요청

            ChattingActionHandler.CallChatRoomList("MainChatListPage", chatRoomListView.ItemCount, ChatManager.VisibleChatRoomCount);
        }

        /// <summary>
        /// The view passes the clicked ChatRoomModel as sender; any other sender is ignored. After
        /// the user confirms, ChatSave picks the save flag. None exits without saving and Save
        /// exits with saving. Confirm asks again: Cancel aborts the exit, and Yes or No sets the
        /// flag. Any other mode exits nothing.
        /// </summary>
        void ChatListView_ChatRoomExitClicked(object sender, EventArgs e)
        {
            ChatRoomModel roomModel = sender as ChatRoomModel;
            if (roomModel == null) return;

            if (MessageBox.Show("정말로 방을 나가시겠습니까?.", "대화방 나가기", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                switch (setting.Chat.ChatSave)
                {
                    case ChatSaveMode.None:
                        ChattingActionHandler.CallExitChatRoom(this, roomModel.RoomId, false);
                        break;
                    case ChatSaveMode.Save:
                        ChattingActionHandler.CallExitChatRoom(this, roomModel.RoomId, true);
                        break;
                    case ChatSaveMode.Confirm:
                        DialogResult result = MessageBox.Show("대화를 저장 하시겠습니까?", "대화저장", MessageBoxButtons.YesNoCancel);
                        if (result == DialogResult.Cancel)
                            return;

                        ChattingActionHandler.CallExitChatRoom(this, roomModel.RoomId, result == DialogResult.Yes);
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the room by its id; a non-model sender is logged and dropped.
        /// </summary>
        void ChatListView_ItemDoubleClick(object sender, EventArgs e)
        {
            ChatRoomModel roomModel = sender as ChatRoomModel;
            if (roomModel == null)
            {
                DLog.WARN("[MainChatListPage.ChatLIstView_ItemDoubleClick] Seleted item is not ChatRoomModel");
                return;
            }

            ChattingActionHandler.CallShowChatRoom("mainChatListPage", roomModel.RoomId);
        }

        /// <summary>
        /// Forwards the Favorite value the model holds at click time for this room id.
        /// </summary>
        void ChatListView_itemFavoritClicked(object sender, EventArgs e)
        {
            ChatRoomModel roomModel = sender as ChatRoomModel;

            if (roomModel == null)
            {
                DLog.WARN("[MainChatListPage.ChatListView_itemFavoritClicked] Seleted item is not ChatRoomModel");
                return;
            }

            ChattingActionHandler.CallSetFavorite("mainChatListPage", roomModel.RoomId, roomModel.Favorite);
        }

        /// <summary>
        /// Converts the incoming chat, with true as the second converter argument, and replaces the
        /// room's last-chat display.
        /// </summary>
        void ChatDataManager_ChatAdded(object sendr, ChatAddEventArgs e)
        {
            chatRoomListView.Dispatcher.BeginInvoke((Action)(() =>
            {
                chatRoomListView.UpdateLastChatData(ChatConverter.ChatDataToChatModel(e.Chat, true));
            }));
        }

        void ChatDataManager_ChatRoomNameChanged(object sender, ChatRoomNameChangedEventArgs e)
        {
            chatRoomListView.Dispatcher.BeginInvoke((Action)(() =>
            {
                chatRoomListView.UpdateRoomName(e.RoomId, e.RoomName);
            }));
        }

        /// <summary>
        /// All of this runs on the dispatcher. Each room is converted for the current skin and
        /// merged, so known rooms are updated rather than duplicated. The first dispUserIds entry
        /// then gets the room added to its pending list; rooms with no displayed users get no
        /// picture. Example: room A with users u1 and u2, room B with u1, and room C with none give
        /// u1 → [A, B], so one request is made, for u1.
        /// </summary>
        void ChatDataManager_ChatRoomListChanged(object sender, ChatRoomListChangeEventArgs e)
        {
            chatRoomListView.Dispatcher.BeginInvoke((Action)(() =>
            {
                ChatRoomModel roomModel = null;
                String userId;

                foreach (ChatRoomData info in e.ChatRoomDatas)
                {

                    roomModel = ChatConverter.ChatRoomInfoToChatRoomModel(info, UIUtils.IsSilverMode);
                    chatRoomListView.MergeChatRoom(roomModel);

                    if (info.dispUserIds.Count > 0)
                    {
                        userId = info.dispUserIds[0];

                        bool lockTaken = false;
                        try
                        {
                            Monitor.Enter(_dicReqPictureRooms, ref lockTaken);
                            if (_dicReqPictureRooms.ContainsKey(userId))
                            {
                                _dicReqPictureRooms[userId].Add(info.roomId);
                            }
                            else
                            {
                                _dicReqPictureRooms.Add(userId, new List<String>());
                                _dicReqPictureRooms[userId].Add(info.roomId);
                            }
                        }
                        finally
                        {
                            if (lockTaken) Monitor.Exit(_dicReqPictureRooms);
                        }

                    }

                }

                // Keys are copied under the lock so RequestPicture runs without holding the map.
                // Keys left over from earlier batches that have had no answer are requested again
                // here.
                String[] dicKeys;
                lock (_dicReqPictureRooms) { dicKeys = _dicReqPictureRooms.Keys.ToArray(); }
                foreach (String key in dicKeys)
                {
                    PictureManager.RequestPicture(this, key, UserType.User);
                }
            }));

        }

        void ChatDataManager_ChatRoomRemoved(object sender, ChatRoomRemoveEventArgs e)
        {
            chatRoomListView.Dispatcher.BeginInvoke((Action)(() =>
            {
                chatRoomListView.RemoveChatRoom(e.roomId);
            }));
        }

        void ChatDataManager_ChatRoomReadSequenceChanged(string roomId, long readSeq)
        {
            chatRoomListView.Dispatcher.BeginInvoke((Action)(() =>
            {
                chatRoomListView.UpdateChatReadSequence(roomId, readSeq);
            }));
        }

        void ChatDataManager_ChatRoomFavoriteChanged(string roomId, int val)
        {
            chatRoomListView.Dispatcher.BeginInvoke((Action)(() =>
            {
                chatRoomListView.UpdateChatRoomFavorite(roomId, val);
            }));
        }

        /// <summary>
        /// Handles a picture for a user. If that user is pending, their room list is captured and
        /// the entry is removed at once, still under the lock. The resize and room updates then run
        /// on the dispatcher. An unrequested user only logs a warning.
        /// </summary>
        public void SetPicture(String userId, String filePath)
        {

            bool lockTaken = false;
            try
            {
                Monitor.Enter(_dicReqPictureRooms, ref lockTaken);
                if (_dicReqPictureRooms.ContainsKey(userId))
                {
                    List<String> roomIds = _dicReqPictureRooms[userId];
                    chatRoomListView.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        Bitmap originImage;
                        // Scales the file to 40 by 40 on a white background. If this returns null,
                        // no room is updated, and the map entry is already gone.
                        Bitmap resizeImage = ImagePaint.GetDorverixPicture(filePath, 40, 40, Color.White, false, out originImage);
                        if (resizeImage == null) { return; }

                        foreach (String roomId in roomIds)
                        {
                            // Each room receives its own clone, so disposing resizeImage after the
                            // loop leaves the room images usable.
                            chatRoomListView.UpdateRoomImage(roomId, (Bitmap)resizeImage.Clone());
                        }
                        resizeImage.Dispose(); resizeImage = null;
                    }));

                    _dicReqPictureRooms.Remove(userId);
                }
                else { DLog.WARN("[mainChatlistPage.SetPicture] Not Requested UserId :{0}", userId); }
            }
            finally
            {
                if (lockTaken) Monitor.Exit(_dicReqPictureRooms);
            }
        }

        /// <summary>
        /// Disposes the designer container only on explicit disposal, then lets the base
        /// UserControl release its handle and child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The ElementHost fills the page and hosts the WPF list. Its height drives the SizeChanged
        /// row estimate.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost1 = new ElementHost();
            this.chatRoomListView = new ChatRoomListView();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = DockStyle.Fill;
            this.elementHost1.Location = new Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new Size(150, 150);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.chatRoomListView;
            // 
            // MainChatListPage
            // 
            this.AutoScaleDimensions = new SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.elementHost1);
            this.ResumeLayout(false);
        }
    }
}
