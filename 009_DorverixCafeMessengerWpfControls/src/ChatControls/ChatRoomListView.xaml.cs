using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dorverix.CafeMessenger.WpfControls.ChatControls.Model;
using Dorverix.CafeMessenger.WpfControls.Utils;

namespace Dorverix.CafeMessenger.WpfControls.ChatControls
{
    /// <summary>
    /// The chat room list: rooms with their last message, newest first. The item events are raised
    /// with the room's ChatRoomModel as sender.
    /// </summary>
    public partial class ChatRoomListView : UserControl
    {
        public event EventHandler ItemDoubleClicked;
        public event EventHandler itemFavoritClicked;     // Favorite already holds the clicked value
        public event EventHandler ToBottomScrolled;       // the caller loads the next rooms
        public event EventHandler ChatRoomExitClicked;

        private readonly ObservableCollection<ChatRoomModel> _rooms = new ObservableCollection<ChatRoomModel>();

        public int ItemCount
        {
            get { return _rooms.Count; }
        }

        public ChatRoomListView()
        {
            InitializeComponent();
            lstRoom.ItemsSource = _rooms;
        }

        public void RoomClear()
        {
            _rooms.Clear();
        }

        /// <summary>
        /// Adds the room, or replaces the row of the same RoomId (keeping its picture).
        /// </summary>
        public void MergeChatRoom(ChatRoomModel room)
        {
            ChatRoomModel old = FindRoom(room.RoomId);
            if (old != null)
            {
                if (room.RoomImage == null) room.RoomImage = old.RoomImage;
                _rooms.Remove(old);
            }
            Place(room);
        }

        public void RemoveChatRoom(string roomId)
        {
            ChatRoomModel room = FindRoom(roomId);
            if (room != null) _rooms.Remove(room);
        }

        /// <summary>
        /// A new message becomes the room's last message and moves the room to the top; one from
        /// another user adds to the unread count.
        /// </summary>
        public void UpdateLastChatData(ChatModel chat)
        {
            ChatRoomModel room = FindRoom(chat.RoomId);
            if (room == null) return;

            room.LastChatMessage = chat;
            if (!chat.ItsMe) room.NewChatCount++;
            _rooms.Remove(room);
            Place(room);
        }

        public void UpdateRoomName(string roomId, string roomName)
        {
            ChatRoomModel room = FindRoom(roomId);
            if (room != null) room.RoomName = roomName;
        }

        /// <summary>
        /// Reading up to the last message clears the room's unread count.
        /// </summary>
        public void UpdateChatReadSequence(string roomId, long readSequence)
        {
            ChatRoomModel room = FindRoom(roomId);
            if (room != null && readSequence >= room.LastChatMessage.Sequence) room.NewChatCount = 0;
        }

        public void UpdateChatRoomFavorite(string roomId, int favorite)
        {
            ChatRoomModel room = FindRoom(roomId);
            if (room != null) room.Favorite = favorite != 0;
        }

        public void UpdateRoomImage(string roomId, System.Drawing.Bitmap image)
        {
            ChatRoomModel room = FindRoom(roomId);
            if (room != null) room.RoomImage = DrawingUtil.BitmapToBitmapSource(image);
        }

        private ChatRoomModel FindRoom(string roomId)
        {
            return _rooms.FirstOrDefault(r => r.RoomId == roomId);
        }

        // Keeps the rows ordered by the time of their last message, newest first.
        private void Place(ChatRoomModel room)
        {
            int index = 0;
            while (index < _rooms.Count && _rooms[index].LastChatMessage.Time >= room.LastChatMessage.Time) index++;
            _rooms.Insert(index, room);
        }

        private void Room_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            RaiseForRoom(ItemDoubleClicked, sender);
        }

        private void Favorite_Click(object sender, RoutedEventArgs e)
        {
            RaiseForRoom(itemFavoritClicked, sender);
        }

        private void Exit_Click(object sender, RoutedEventArgs e)
        {
            RaiseForRoom(ChatRoomExitClicked, sender);
        }

        private static void RaiseForRoom(EventHandler handler, object element)
        {
            if (handler != null)
                handler(((FrameworkElement)element).DataContext, EventArgs.Empty);
        }

        private void RoomList_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ScrollViewer viewer = (ScrollViewer)e.OriginalSource;
            if (e.VerticalChange > 0 && viewer.VerticalOffset >= viewer.ScrollableHeight && ToBottomScrolled != null)
                ToBottomScrolled(this, EventArgs.Empty);
        }
    }
}
