/*
 * Represents a received message. It extends MessageInfoBase with the sender's id, name, position,
 * group and read flag. It can be built from explicit values or from a MessageListData entry, and
 * ConvertDataRow writes the base columns and then the sender columns into a DataRow.
 */
using System.Data;
using Dorverix.CafeMessenger.JsonSerializableData;

namespace Dorverix.CafeMessenger.Data.Info
{
	public class ReceiveMessageInfo : MessageInfoBase
	{
		private string _id;
		private string _name;
		private string _poz;
		private string _grp;
		private bool _isRead;

		public string ID
		{
			get { return _id; }
			internal set { _id = value; }
		}
		public string Name
		{
			get { return _name; }
			internal set { _name = value; }
		}
		public string Position
		{
			get { return _poz; }
			internal set { _poz = value; }
		}
		public string GroupName
		{
			get { return _grp; }
			internal set { _grp = value; }
		}
		public bool IsRead
		{
			get { return _isRead; }
			internal set { _isRead = value; }
		}

		public ReceiveMessageInfo(long msgId, string id, string name, string position, string group, string message,
				MessageClass msgCls, bool receipt, bool isRead, string date)
			: base(msgId, message, msgCls, receipt, date, name)
		{
			MessageType = MessageType.Receive;
			_id = id;
			_name = name;
			_poz = position;
			_grp = group;
			_isRead = isRead;
		}
		/// <summary>
		/// Sender name, position and group are filled with empty strings.
		/// </summary>
		public ReceiveMessageInfo(long msgId, string id, string message, MessageClass msgCls, bool receipt, bool isRead, string date)
			: this(msgId, id, string.Empty, string.Empty, string.Empty, message, msgCls, receipt, isRead, date) { }
		/// <summary>
		/// Uses -1 as the message id, Chatting as the class, and empty strings elsewhere.
		/// </summary>
		public ReceiveMessageInfo()
			: this(-1, string.Empty, string.Empty, MessageClass.Chatting, false, false, string.Empty) { }
		public ReceiveMessageInfo(MessageListData _msgData)
		{
			MessageType = MessageType.Receive;
			SetMessageInfo(_msgData);
		}

		/// <summary>
		/// The sender id comes from the first display user id. Position and group have no source
		/// here and are set to empty strings. Any non-zero isRead counts as read.
		/// </summary>
		protected override void SetMessageInfo(MessageListData _msgData)
		{
			base.SetMessageInfo(_msgData);

			_id = _msgData.dispUserIds[0];
			_name = _msgData.displayName;
			_poz = "";
			_grp = "";
			_isRead = _msgData.isRead == 0 ? false : true;
		}

		/// <summary>
		/// Base columns and sender columns are written inside one BeginEdit/EndEdit pair.
		/// </summary>
		public override void ConvertDataRow(DataRow row)
		{
			row.BeginEdit();
			base.ConvertDataRow(row);

			row["sndID"] = ID;
			row["sndNM"] = Name;
			row["sndPoz"] = Position;
			row["sndGrp"] = GroupName;
			row["isRead"] = IsRead;

			row.EndEdit();
		}
	}
}
