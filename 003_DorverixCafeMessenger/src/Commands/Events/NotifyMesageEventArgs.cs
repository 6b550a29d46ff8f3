/*
 * Wraps one notified message's list data. Data is set once in the constructor and cannot be
 * changed from outside the class.
 */
using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.JsonSerializableData;

namespace Dorverix.CafeMessenger.Commands.Events
{
    public class NotifyMesageEventArgs : CommandEventArgs
    {
        /// <summary>
        /// Notify 쪽지에 대한 정보를 가져온다.
        /// </summary>
        public MessageListData Data { get; private set; }

        public NotifyMesageEventArgs(MessageListData msg)
        {
            this.Data = msg;
        }
    }
}
