using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.WpfControls.Data;
using Dorverix.CafeMessenger.WpfControls.Enums;
using Dorverix.CafeMessenger.WpfControls.Utils;

namespace Dorverix.CafeMessenger.WpfControls.ChatControls.Model
{
    /// <summary>
    /// One chat message as the chat views show it. ChatData keeps the record it was made from, so the
    /// messenger can resend, open or save it.
    /// </summary>
    public class ChatModel : INotifyPropertyChanged
    {
        public delegate bool UserPictureRequestDelegate(string userId, string picCheckSum, out PictureInfo newPic);

        // Splits out links and "/name/" emoticon codes; the capture keeps them as pieces of their own.
        private static readonly Regex ContentSplitter = new Regex(@"(https?://\S+|www\.\S+|/[^/\s]+/)");

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Counts the room's chatters who have not read a message: (sender id, message sequence).
        /// </summary>
        public event Func<string, long, int> UnreadCounterHandler;
        public UserPictureRequestDelegate UserPictureRequestHandler;

        public string RoomId { get; set; }
        public string ChatId { get; set; }
        public long Sequence { get; set; }
        public string UserId { get; set; }
        public string UserDispInfo { get; set; }
        public DateTime Time { get; set; }
        public ChatType ChatType { get; set; }
        public bool IsCompleted { get; set; }
        public bool ItsMe { get; set; }
        public string ChatContent { get; set; }
        public List<string> ChatContentList { get; private set; }
        public string EmoticonCode { get; set; }
        public string FileName { get; set; }
        public long FileSize { get; set; }
        public long TransmittedFileSize { get; set; }
        public bool IsCompletedFileTransmit { get { return TransmittedFileSize >= FileSize; } }
        public BitmapSource Thumbnail { get; private set; }
        public ChatData ChatData { get; set; }
        /// <summary>
        /// The paragraph that shows this message in a ChatContainerView.
        /// </summary>
        public Paragraph ParagraphBlock { get; set; }

        private int _unreadCount;
        public int UnreadCount
        {
            get { return _unreadCount; }
            set
            {
                _unreadCount = value;
                OnPropertyChanged("UnreadCount");
            }
        }

        private PictureInfo _userPicture;
        public PictureInfo UserPicture
        {
            get { return _userPicture; }
            private set
            {
                _userPicture = value;
                OnPropertyChanged("UserPicture");
            }
        }

        public ChatModel() : this(string.Empty)
        {
        }

        public ChatModel(string chatId)
        {
            ChatId = chatId;
            ChatContentList = new List<string>();
        }

        /// <summary>
        /// Sets the text and splits it into the pieces the view lays out: plain text, links and emoticon codes.
        /// </summary>
        public void SetChatContent(string content)
        {
            ChatContent = content;
            ChatContentList.Clear();
            if (content == null) return;
            foreach (string piece in ContentSplitter.Split(content))
            {
                if (piece.Length > 0) ChatContentList.Add(piece);
            }
        }

        public void SetThumnailImage(Bitmap image)
        {
            Thumbnail = DrawingUtil.BitmapToBitmapSource(image);
            Thumbnail.Freeze();
        }

        public void UpdateFileTransmittedValue(long transmitted)
        {
            TransmittedFileSize = transmitted;
            OnPropertyChanged("TransmittedFileSize");
        }

        /// <summary>
        /// A failed transfer starts over: the view offers the save links again.
        /// </summary>
        public void FileDownloadFail()
        {
            UpdateFileTransmittedValue(0);
        }

        public void FileUploadFail()
        {
            UpdateFileTransmittedValue(0);
        }

        public void UnreadCountRefresh(object sender, EventArgs e)
        {
            if (UnreadCounterHandler != null)
                UnreadCount = UnreadCounterHandler(UserId, Sequence);
        }

        /// <summary>
        /// Asks the view for the sender's picture; it answers at once from its cache or requests it and
        /// hands it on later through SetUserPicture.
        /// </summary>
        public void UserPictureRequest()
        {
            PictureInfo pic;
            if (UserPictureRequestHandler != null
                && UserPictureRequestHandler(UserId, UserPicture == null ? null : UserPicture.ChecksumCode, out pic))
                UserPicture = pic;
        }

        public void SetUserPicture(string userId, PictureInfo pic)
        {
            if (string.Equals(userId, UserId, StringComparison.OrdinalIgnoreCase))
                UserPicture = pic;
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
