/*
 * Outgoing message shape: receiver id, message text, type, class and receipt flag as ints, and the
 * id of a referenced message. The wrapper's messages list starts empty.
 */
using System.Collections.Generic;
using Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger.JsonSerializableData
{
	public class SendMessageData : MessageDataBase
	{
		public string rcvID { get; set; }
		public int msgTY { get; set; }
		public string msg { get; set; }
		public int msgCls { get; set; }
		public int receipt { get; set; }
		public long refMsgID { get; set; }
		public long msgID { get; set; }
	}

	public class SendMessageDataRapper
	{
		public List<SendMessageData> messages { get; set; }

		public SendMessageDataRapper()
		{
			this.messages = new List<SendMessageData>();
		}
	}
}
