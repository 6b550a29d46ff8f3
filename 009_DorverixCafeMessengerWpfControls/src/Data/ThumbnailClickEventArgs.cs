using System;
using Dorverix.CafeMessenger.WpfControls.ChatControls.Model;

namespace Dorverix.CafeMessenger.WpfControls.Data
{
    /// <summary>
    /// Raised when the thumbnail of an image message is clicked.
    /// </summary>
    public class ThumbnailClickEventArgs : EventArgs
    {
        public ChatModel Chat { get; private set; }

        public ThumbnailClickEventArgs(ChatModel chat)
        {
            Chat = chat;
        }
    }
}
