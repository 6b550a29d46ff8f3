/*
 * Defines the JSON shapes for message lists and message details. MessageDataBase carries the id,
 * class and type shared by list entries, detail records and sent messages. A list entry can hold a
 * MessageDetailData, whose receivers record read state per recipient, and both carry MessageFile
 * entries with a name, size and status.
 */
using System.Collections.Generic;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.FileInfo;
using Dorverix.CafeMessenger.Data.Info;

namespace Dorverix.CafeMessenger.JsonSerializableData
{
	public class MessageDataBase
	{
		public long messageId { get; set; }
		public MessageClass messageClass { get; set; }
		public MessageType messageType { get; set; }
	}

	public class MessageListData : MessageDataBase
	{
		public string displayName { get; set; }
		public string title { get; set; }

		/// <summary>
		/// List entries store receipt, read and file-expired flags as integers, while
		/// MessageDetailData uses bool for receipt and isRead.
		/// </summary>
		public int isReceipt { get; set; }
		public int isRead { get; set; }
		
		public string date { get; set; }

		public int isFileExpired { get; set; }

		public List<string> dispUserIds { get; set; }
		public List<MessageFile> files { get; set; }

		/// <summary>
		/// Info and detailData are not set by the constructor and stay null until assigned.
		/// </summary>
		public MessageInfoBase Info { get; set; }
		public MessageDetailData detailData { get; set; }

		/// <summary>
		/// The lists start empty, so a new object can be appended to without null checks.
		/// </summary>
		public MessageListData()
		{
			this.dispUserIds = new List<string>();
			files = new List<MessageFile>();
		}
	}

	public class MessagesListRapper
	{
		public List<MessageListData> messages { get; set; }

		public MessagesListRapper()
		{
			this.messages = new List<MessageListData>();
		}
	}

	public class MessageDetailData : MessageDataBase
    {
		/// <summary>
		/// msgID and msgCls sit beside the inherited messageId and messageClass; nothing here keeps
		/// the pairs in step.
		/// </summary>
		public long msgID { get; set; }
		public string sndID { get; set; }
        public string sndNM { get; set; }
        public string sndPoz { get; set; }
        public string sndGrp { get; set; }
        public string msg { get; set; }

		public int isFileExpired { get; set; }

        public MessageClass msgCls { get; set; }
        public bool receipt { get; set; }
        public bool isRead { get; set; }
        public string date { get; set; }

        public List<ReceiverData> receivers { get; set; }
		public List<MessageFile> files { get; set; }

        public MessageDetailData()
        {
            receivers = new List<ReceiverData>();
			files = new List<MessageFile>();
        }
    }

    public class ReceiverData
    {
        public string rcvID { get; set; }
        public string rcvNM { get; set; }
        public string rcvPoz { get; set; }
        public string rcvGrp { get; set; }
        public bool isread { get; set; }
        public string readTime { get; set; }
    }

	public class MessageFile
	{
		public string name { get; set; }
		public long size { get; set; }
		public FileStatus sta { get; set; }
	}
}
