/*
 * Event arguments that carry one chat data object, set in the constructor and read-only outside
 * the class.
 */
using System;

namespace Dorverix.CafeMessenger.Controls
{
    internal class ChatEventHandler : EventArgs
    {
        public JsonSerializableData.ChatData Chat { get; private set; }

        public ChatEventHandler(JsonSerializableData.ChatData chat)
        {
            this.Chat = chat;
        }
    }
}
