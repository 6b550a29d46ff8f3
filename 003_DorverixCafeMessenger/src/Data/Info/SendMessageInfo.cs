/*
 * Represents a sent message. It adds receiver names to MessageInfoBase and marks the message type
 * as Send. When built from a MessageListData, both the short and the full receiver name take the
 * same displayName. ConvertDataRow writes only the base columns.
 */
using System.Data;
using Dorverix.CafeMessenger.JsonSerializableData;

namespace Dorverix.CafeMessenger.Data.Info
{
	public sealed class SendMessageInfo : MessageInfoBase
	{
		private string _recvName;
		private string _recvFullName;

		public string ReceiverName
		{
			get { return _recvName; }
			set { _recvName = value; }
		}
		public string ReceiverFullName
		{
			get { return _recvFullName; }
			set { _recvFullName = value; }
		}

		public SendMessageInfo()
		{
			MessageType = MessageType.Send;
		}
		public SendMessageInfo(MessageListData _msgData)
		{
			MessageType = MessageType.Send;
			SetMessageInfo(_msgData);
		}
		protected override void SetMessageInfo(MessageListData _msgData)
		{
			base.SetMessageInfo(_msgData);

			_recvName = _msgData.displayName;
			_recvFullName = _msgData.displayName;
		}
		public override void ConvertDataRow(DataRow row)
		{
			row.BeginEdit();
			base.ConvertDataRow(row);

			row.EndEdit();
		}
	}
}
