/*
 * Pairs the data of a sent short message with the control instance that sent it. Both are plain
 * read-write properties.
 */
namespace Dorverix.CafeMessenger.Commands.Events
{
    using JsonSerializableData;
    using Dorverix.CafeMessenger.Core.Commands;

    public class MessageServiceEventArgs : CommandEventArgs
    {
        private object _sendControl;
        private ShortMessageData _sendData;

        /// <summary>
        /// 보낸 Form의 인스턴스
        /// </summary>
        public object SendControl
        {
            get { return _sendControl; }
            set { _sendControl = value; }
        }

        /// <summary>
        /// 보내진 메시지 정보
        /// </summary>
        public ShortMessageData SendData
        {
            get { return _sendData; }
            set { _sendData = value; }
        }        

        /// <summary>
        /// Leaves SendControl and SendData null, so they must be assigned before a handler reads
        /// them.
        /// </summary>
        public MessageServiceEventArgs()
            : base()
        {

        }
        
        /// <summary>
        /// Stores both references as given without checking either for null.
        /// </summary>
        public MessageServiceEventArgs(object sendControl, ShortMessageData sendData)
            : base()
        {
            _sendControl = sendControl;
            _sendData = sendData;
        }
    }
}
