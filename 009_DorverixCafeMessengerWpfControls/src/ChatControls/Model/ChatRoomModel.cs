using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace Dorverix.CafeMessenger.WpfControls.ChatControls.Model
{
    /// <summary>
    /// One row of the ChatRoomListView: a room with its last message, unread count and favourite mark.
    /// </summary>
    public class ChatRoomModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string RoomId { get; set; }
        public double RoomNameFontSize { get; set; }
        public double ChatContentFontSize { get; set; }

        private string _roomName;
        public string RoomName
        {
            get { return _roomName; }
            set { _roomName = value; OnPropertyChanged("RoomName"); }
        }

        private bool _favorite;
        public bool Favorite
        {
            get { return _favorite; }
            set { _favorite = value; OnPropertyChanged("Favorite"); }
        }

        private int _newChatCount;
        public int NewChatCount
        {
            get { return _newChatCount; }
            set { _newChatCount = value; OnPropertyChanged("NewChatCount"); }
        }

        private ChatModel _lastChatMessage;
        public ChatModel LastChatMessage
        {
            get { return _lastChatMessage; }
            set { _lastChatMessage = value; OnPropertyChanged("LastChatMessage"); }
        }

        private BitmapSource _roomImage;
        public BitmapSource RoomImage
        {
            get { return _roomImage; }
            set { _roomImage = value; OnPropertyChanged("RoomImage"); }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
