/*
 * Describes a message delete request: the message type and class, the delete method, and the ids
 * of the messages to delete as a list of longs.
 */
using System;
using System.Collections.Generic;

namespace Dorverix.CafeMessenger.Commands.Events
{
    using Data;

    /// <summary>
    /// Derives from EventArgs directly, so unlike the call, SMS and voice mail delete arguments it
    /// carries no success flag or error message.
    /// </summary>
    public class MessageDeleteEventArgs : EventArgs
    {
        private DeleteType m_delType;
        private MessageType m_msgType;
        private List<long> m_items;

        /// <summary>
        /// 삭제할 타입이 지정되어 있다.
        /// </summary>
        public DeleteType DeleteType
        {
            get { return m_delType; }
            internal set { m_delType = value; }
        }

        public MessageType MessageType
        {
            get { return m_msgType; }
            internal set { m_msgType = value; }
        }

        /// <summary>
        /// No constructor sets this, so it stays null until it is assigned inside the assembly.
        /// </summary>
        public string MessageClass { get; internal set; }

        public List<long> Items
        {
            get { return m_items; }
        }

        public int Count
        {
            get { return m_items.Count; }
        }

        public MessageDeleteEventArgs()
        {
            m_items = new List<long>();
        }

        public MessageDeleteEventArgs(MessageType msgType, DeleteType delType) : this()
        {
            m_msgType = msgType;
            m_delType = delType;
        }
    }
}
