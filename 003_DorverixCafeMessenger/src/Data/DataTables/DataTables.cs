/*
 * Defines the in-memory DataTable schemas the messenger uses for calls, pickups, messages,
 * receivers, quick sentences, users, conferences, voice mail, recordings, history, SMS numbers and
 * meeting rooms. Most constructors build their columns from the class's name constants and, where
 * set, a primary key, so callers read and write cells through those constants rather than raw
 * strings. Static helpers read typed values from rows through DataRowUtils and pass an enum or
 * default as the fallback. UserTable and UsefulSentenceTable add lookups and edits that build
 * DataTable.Select filter strings from the same constants, and UserTable runs each of its Select
 * calls under a lock on itself.
 */
using System.Data;
using System.ComponentModel;
using System.Text;

using Dorverix.Data;

using Dorverix.CafeMessenger.Core;

using Dorverix.CafeMessenger.Data.Info;

namespace Dorverix.CafeMessenger.Data.DataTables
{
	/// <summary>
	/// One row per outbound call, keyed by call id, so adding a second row with the same cID
	/// throws; the receiver type is a byte holding a UserType value.
	/// </summary>
	[ToolboxItem(false)]
	public class OutBoundTable : DataTable
	{
		public OutBoundTable() : base("OutBoundTable")
		{
			this.Columns.Add(COL_CALL_ID, typeof(string));
			this.Columns.Add(COL_RCV_ID, typeof(string));
			this.Columns.Add(COL_RCV_TY, typeof(byte));
			this.Columns.Add(COL_RCV_NM, typeof(string));
			this.Columns.Add(COL_RCV_POZ, typeof(string));
			this.Columns.Add(COL_RCV_GRP, typeof(string));
			this.Columns.Add(COL_RCV_TEL, typeof(string));
			this.Columns.Add(COL_ISREAD, typeof(bool));
			this.Columns.Add(COL_DATE, typeof(string));
			this.Columns.Add(COL_DURATION, typeof(string));
			this.Columns.Add(COL_MEMO, typeof(string));

			this.PrimaryKey = new DataColumn[] {this.Columns[COL_CALL_ID]};
		}

		public const string COL_CALL_ID = "cID";

		public const string COL_RCV_ID = "rID";
		public const string COL_RCV_TY = "rTY";
		public const string COL_RCV_NM = "rNM";
		public const string COL_RCV_POZ = "rPoz";
		public const string COL_RCV_GRP = "rGrp";
		public const string COL_RCV_TEL = "rTel";
        public const string COL_ISREAD = "isRead";
		public const string COL_DATE = "date";
		public const string COL_DURATION = "duration";
		public const string COL_MEMO = "memo";

		/// <summary>
		/// Reads the receiver type byte, passing UcUser as the fallback to DataRowUtils.GetByte,
		/// and casts the result to UserType.
		/// </summary>
		public static UserType GetUserType(DataRow row)
		{
			return (UserType) DataRowUtils.GetByte(row, COL_RCV_TY, (byte) UserType.UcUser);
		}
	}

    /// <summary>
    /// Pickup rows keyed by call id; the sealed class cannot be extended with more columns by
    /// subclassing.
    /// </summary>
    public sealed class PickupTable : DataTable
    {
        public PickupTable()
            : base("Pickup")
        {
            Columns.Add(COL_RECEIVER_ID, typeof(string));
            Columns.Add(COL_SENDER_NM, typeof(string));
            Columns.Add(COL_SENDER_TEL, typeof(string));
            Columns.Add(COL_SENDER_DEPT, typeof(string));
            Columns.Add(COL_RECV_NM, typeof(string));
            Columns.Add(COL_RECV_TEL, typeof(string));
            Columns.Add(COL_RECV_DEPT, typeof(string));
            Columns.Add(COL_DATE, typeof(string));
            Columns.Add(COL_CALL_ID, typeof(string));
            this.PrimaryKey = new DataColumn[] { this.Columns[COL_CALL_ID] };
        }

        public const string COL_SENDER_NM = "sNM";
        public const string COL_SENDER_TEL = "sTel";
        public const string COL_SENDER_DEPT = "sGrp";

        public const string COL_RECEIVER_ID = "sID";
        public const string COL_RECV_NM = "rNM";
        public const string COL_RECV_TEL = "rTel";
        public const string COL_RECV_DEPT = "rGrp";

        public const string COL_DATE = "date";
        public const string COL_CALL_ID = "cID";
    }

	/// <summary>
	/// Received-message schema: the MessageTable base, built under the name ReceiveMessage,
	/// supplies the shared columns, and this class adds the sender fields and a boolean read flag.
	/// </summary>
	[ToolboxItem(false)]
	public class ReceiveMessageTable : MessageTable
	{
		public ReceiveMessageTable(): base(MessageTableName)
		{
			this.Columns.Add(COL_SND_ID, typeof(string));
			this.Columns.Add(COL_SND_NM, typeof(string));
			this.Columns.Add(COL_SND_POZ, typeof(string));
			this.Columns.Add(COL_SND_GRP, typeof(string));
			this.Columns.Add(COL_ISREAD, typeof(bool));

			// Relies on the base constructor, which runs before this body, having created the
			// receipt column; new rows then default it to false.
			this.Columns[COL_RECEIPT].DefaultValue = false;
		}

		public const string MessageTableName = "ReceiveMessage";
		public const string ShortTableName = "ReceiveShort";

		public const string BroadcastTableName = "ReceiveBroadcast";

		// Message Table构造所需常量
		public const string COL_SND_ID = "sndID";
		public const string COL_SND_NM = "sndNM";
		public const string COL_SND_POZ = "sndPoz";
		public const string COL_SND_GRP = "sndGrp";

		/// <summary>
		/// Reads the read flag through DataRowUtils.GetBoolean.
		/// </summary>
		public static bool GetIsRead(DataRow row)
		{
			return DataRowUtils.GetBoolean(row, COL_ISREAD);
		}
	}

	/// <summary>
	/// Sent-message schema built on MessageTable under the name SendMessage, adding a text send
	/// number and an integer SMS status.
	/// </summary>
	[ToolboxItem(false)]
	public class SendMessageTable : MessageTable
	{
		public SendMessageTable(): base(MessageTableName)
		{
			this.Columns.Add(COL_SEND_NO, typeof(string));
			this.Columns.Add(COL_SMS_STA, typeof(int));
		}
		public const string MessageTableName = "SendMessage";
		public const string ShortTableName = "SendShort";

		public const string BroadcastTableName = "SendBroadcast";
		public const string SoundBroadcastTableName = "SoundBroadcast";
		
		// Message Table构造所需常量
		public const string COL_SEND_NO = "sndNo";

		public const string COL_SMS_STA = "smsSta";
	}

    /// <summary>
    /// Per-receiver read status list with no primary key, so the same user id can appear in several
    /// rows.
    /// </summary>
    public sealed class TinyReceiverTable : DataTable
    {
        public TinyReceiverTable()
            : base("Receiver")
        {
            this.Columns.Add("uID", typeof(string));
            this.Columns.Add("uNM", typeof(string));
            this.Columns.Add("poz", typeof(string));
            this.Columns.Add("gNM", typeof(string));
            this.Columns.Add("rcvNo", typeof(string));
            this.Columns.Add("isRead", typeof(bool));
            this.Columns.Add("readTime", typeof(string));
        }

        /// <summary>
        /// Replaces the whole contents with one row per item, in list order, and a null list just
        /// empties the table. The clear and the inserts sit between BeginInit and EndInit, and each
        /// row is filled while still detached and then added.
        /// </summary>
        public void DataBind(TinyReceiverInfoCollection list)
        {
            if (list == null)
            {
                this.Clear();
                return;
            }

            this.BeginInit();
            this.Clear();
            foreach (TinyReceiverInfo info in list)
            {
                DataRow row = this.NewRow();
                row.BeginEdit();
                row["uID"] = info.ID;
                row["uNM"] = info.Name;
                row["poz"] = info.Position;
                row["gNM"] = info.Group;
                row["rcvNo"] = info.No;
                row["isRead"] = info.IsRead;
                row["readTime"] = info.ReadTime;

                row.EndEdit();
                this.Rows.Add(row);
            }

            this.EndInit();
        }
    }

	/// <summary>
	/// Quick-sentence table keyed by the pair of function key and key char, so one char can be
	/// bound once under each function key; it is built without a table name.
	/// </summary>
	public class UsefulSentenceTable : DataTable
	{
		public const string ColFunctionKey = "fKey";
		public const string ColKeyChar = "char";
		public const string ColSentence = "sentence";
		public const string ColDestType = "dest";

		public UsefulSentenceTable()
		{
			this.Columns.Add(ColFunctionKey, typeof(int));
			this.Columns.Add(ColKeyChar, typeof(byte));
			this.Columns.Add(ColSentence, typeof(string));
			this.Columns.Add(ColDestType, typeof(int));

			this.PrimaryKey = new DataColumn[]
				{
					this.Columns[ColFunctionKey],
					this.Columns[ColKeyChar]
				};
		}

		/// <summary>
		/// Copies the four fields into a new row. Rows.Add throws a ConstraintException on a
		/// duplicate key pair, and the empty catch swallows it, so a duplicate insert leaves the
		/// existing row unchanged and the caller is not told.
		/// </summary>
		public void Add(UsefulSentenceInfo item)
		{
			DataRow row = this.NewRow();
			row[ColFunctionKey] = item.FunctionKey;
			row[ColKeyChar] = item.KeyChar;
			row[ColSentence] = item.Sentence;
			row[ColDestType] = item.DestType;
			try
			{
				this.Rows.Add(row);
			}
			catch
			{ }
		}
		/// <summary>
		/// Finds the row through a filter built from the key pair. For example, FunctionKey 3 and
		/// KeyChar 65 give "fKey=3 AND char=65". Only the sentence is rewritten, the dest type
		/// keeps its old value, and a missing row is ignored.
		/// </summary>
		public void Modify(UsefulSentenceInfo item)
		{
			string filter = string.Format("{0}={2} AND {1}={3}",
				ColFunctionKey, ColKeyChar, (int) item.FunctionKey, item.KeyChar);
			DataRow[] rows = this.Select(filter);
			if (rows.Length != 0)
			{
				rows[0].BeginEdit();
				rows[0][ColSentence] = item.Sentence;
				rows[0].EndEdit();
			}
		}
		/// <summary>
		/// Uses the same key filter as Modify. DataRow.Delete removes a row still in Added state at
		/// once and otherwise marks it Deleted until AcceptChanges; when nothing matches, nothing
		/// happens.
		/// </summary>
		public void Delete(UsefulSentenceInfo item)
		{
			string filter = string.Format("{0}={2} AND {1}={3}",
				ColFunctionKey, ColKeyChar, (int) item.FunctionKey, item.KeyChar);
			DataRow[] rows = this.Select(filter);
			if (rows.Length != 0)
				rows[0].Delete();
		}
		/// <summary>
		/// Dispatches on ActionType. True only means the type was Insert, Modify or Delete, not
		/// that a row changed, since each branch can quietly do nothing; any other type returns
		/// false and leaves the table untouched.
		/// </summary>
		public bool Update(UsefulSentenceInfo item)
		{
			if (item.ActionType == ActionType.Insert)
				this.Add(item);
			else if (item.ActionType == ActionType.Modify)
				this.Modify(item);
			else if (item.ActionType == ActionType.Delete)
				this.Delete(item);
			else
				return false;
			return true;
		}	
	}
	
	/// <summary>
	/// Users and contacts keyed by user id plus user type, so one id can appear once per type; ruID
	/// holds the id that Find and FindUcUser match for rows that are not UcUser.
	/// </summary>
	public sealed class UserTable : DataTable
	{
		public const string COL_USER_ID = "uID";
		public const string COL_SECOND_USER_ID = "scdUID";
		public const string COL_REF_USER_ID = "ruID";
		public const string COL_USER_NM = "uNM";
		public const string COL_ALIAS_NM = "aliasNM";
		public const string COL_GROUP_ID = "gID";
		public const string COL_GROUP_NM = "gNM";
		public const string COL_CORP_NM = "cNM";
        public const string COL_DEPT = "dept";
		public const string COL_TEAM_NM = "teamNM";
		public const string COL_POSITION = "poz";
		public const string COL_BUSINESS = "biz";
		public const string COL_TEL_NO1 = "tel1";
		public const string COL_TEL_NO2 = "tel2";
		public const string COL_MOBI_NO1 = "mob1";
		public const string COL_EMAIL1 = "eml1";
		public const string COL_EMAIL2 = "eml2";
		public const string COL_FAX1 = "fax1";
        public const string COL_PICTURE = "pic";
		public const string COL_IP_ADDRESS = "ip";
		public const string COL_MEMO = "memo";

		public const string COL_USER_TYPE = "uTY";
		public const string COL_TEL_TYPE = "telTY";
		public const string COL_STATUS = "sta";
		public const string COL_PHONE_STA = "telSta";
		public const string COL_IS_DELETE = "isDel";
		public const string COL_SEQ = "seq";
        public const string COL_NOTI = "noti";
        public const string COL_INFO_URL = "infourl";

		/// <summary>
		/// Template for FindUcUser; each call copies it and fills slots 3 and 11 of the copy with
		/// the escaped id, so the shared template itself is never changed.
		/// </summary>
		private static string[] arrUcUserExpression = 
				{ 
					"(", 
					COL_USER_ID, "='", string.Empty, "' AND ", 
					COL_USER_TYPE, "=",  ((byte) UserType.UcUser).ToString(),
					") OR (",
					COL_REF_USER_ID, "='", string.Empty, "' AND ",
					COL_USER_TYPE, "=",  ((byte) UserType.Personal).ToString(),
					")"
				};

		public UserTable()
            : base("User")
		{
			this.Columns.Add(COL_USER_ID, typeof(string));
            this.Columns.Add(COL_SECOND_USER_ID, typeof(string));

            this.Columns.Add(COL_REF_USER_ID, typeof(string));
			this.Columns.Add(COL_USER_NM, typeof(string));
			this.Columns.Add(COL_ALIAS_NM, typeof(string));
			this.Columns.Add(COL_GROUP_ID, typeof(int));
			this.Columns.Add(COL_GROUP_NM, typeof(string));
			this.Columns.Add(COL_CORP_NM, typeof(string));
			this.Columns.Add(COL_DEPT, typeof(string));
			this.Columns.Add(COL_TEAM_NM, typeof(string));
			this.Columns.Add(COL_POSITION, typeof(string));
			this.Columns.Add(COL_BUSINESS, typeof(string));
			this.Columns.Add(COL_TEL_NO1, typeof(string));
			this.Columns.Add(COL_TEL_NO2, typeof(string));
			this.Columns.Add(COL_MOBI_NO1, typeof(string));
			this.Columns.Add(COL_EMAIL1, typeof(string));
			this.Columns.Add(COL_EMAIL2, typeof(string));
			this.Columns.Add(COL_FAX1, typeof(string));
            this.Columns.Add(COL_PICTURE, typeof(string));
			this.Columns.Add(COL_IP_ADDRESS, typeof(string));
			this.Columns.Add(COL_MEMO, typeof(string));

			this.Columns.Add(COL_USER_TYPE, typeof(byte));
			this.Columns.Add(COL_TEL_TYPE, typeof(byte));
			this.Columns.Add(COL_STATUS, typeof(short));
			this.Columns.Add(COL_PHONE_STA, typeof(byte));
			this.Columns.Add(COL_IS_DELETE, typeof(bool));
			this.Columns.Add(COL_SEQ, typeof(int));
            this.Columns.Add(COL_NOTI, typeof(string));
            this.Columns.Add(COL_INFO_URL, typeof(int));

			// New rows start with Logout status, Unknown phone status and seq 0 unless set.
			this.Columns[COL_STATUS].DefaultValue = StatusType.Logout;
			this.Columns[COL_PHONE_STA].DefaultValue = PhoneStatusType.Unknown;
			this.Columns[COL_SEQ].DefaultValue = 0;

			this.PrimaryKey = new DataColumn[]
				{
					this.Columns[COL_USER_ID],
					this.Columns[COL_USER_TYPE]
				};
		}

		public DataRow[] Find(string id)
		{
            // Matches the UcUser row whose uID is id, plus every row of any other type whose ruID
            // is id. For example, id "a" builds (uID = 'a' AND uTY = u) OR (ruID = 'a' AND uTY <>
            // u), where u is the UcUser byte.
            string value = CoreUtils.ConvertQueryStr(id);
            StringBuilder criteria = new StringBuilder();
			criteria.AppendFormat("({0} = '{1}' AND {2} = {3})", COL_USER_ID, value, COL_USER_TYPE, (byte) UserType.UcUser);
            criteria.Append(" OR ");
            criteria.AppendFormat("({0} = '{1}' AND {2} <> {3})", COL_REF_USER_ID, value, COL_USER_TYPE, (byte) UserType.UcUser);

            string strExpression = criteria.ToString();
			// Select runs under a lock on the table instance, which serialises these lookups with
			// one another and with other code that locks the same table.
			lock (this)
			{
				return this.Select(strExpression);
			}
		}

		/// <summary>
		/// Filters on both primary key columns, so at most one row can match.
		/// </summary>
		public DataRow[] Find(string id, UserType type)
		{
			string strExpression = string.Format("{0}='{1}' AND {2}={3}", 
				COL_USER_ID, CoreUtils.ConvertQueryStr(id), COL_USER_TYPE, (byte) type);
			lock (this)
			{
				return this.Select(strExpression);
			}
		}

		/// <summary>
		/// Narrower than Find: the ruID branch accepts only Personal rows, not every type other
		/// than UcUser. Cloning the template keeps concurrent calls from writing into the shared
		/// static array.
		/// </summary>
		public DataRow[] FindUcUser(string id)
		{
			string value = CoreUtils.ConvertQueryStr(id);
			string[] arrExpression = (string[]) arrUcUserExpression.Clone();
			arrExpression[3] = value;
			arrExpression[11] = value;
			string strExpression = string.Concat(arrExpression);
			lock (this)
			{
				return this.Select(strExpression);
			}
		}

		/// <summary>
		/// Builds a UserInfo from the first FindUcUser match and returns null when nothing matches.
		/// </summary>
		public UserInfo GetUserInfo(string userId)
		{
			DataRow[] rows = this.FindUcUser(userId);
			if (rows == null || rows.Length == 0)
				return null;

			UserInfo info = new UserInfo(rows[0]);
			return info;
		}

        /// <summary>
        /// Reads the phone-status byte, with Unknown as the fallback passed to DataRowUtils.
        /// </summary>
        public static PhoneStatusType GetPhoneStatus(DataRow row)
        {
            return (PhoneStatusType) DataRowUtils.GetByte(row, COL_PHONE_STA, (byte) PhoneStatusType.Unknown);
        }

		/// <summary>
		/// Passes OutGroup as the fallback to DataRowUtils.GetInt16; this differs from Logout, the
		/// column default set in the constructor.
		/// </summary>
		public static StatusType GetStatus(DataRow row)
		{
			return (StatusType) DataRowUtils.GetInt16(row, COL_STATUS, (short) StatusType.OutGroup);
		}

		public static UserType GetUserType(DataRow row)
		{
			return (UserType) DataRowUtils.GetByte(row, COL_USER_TYPE, (byte) UserType.UcUser);
		}

		/// <summary>
		/// Reports a Personal row with a non-empty ruID as UcUser. A UcUser row stays UcUser, and
		/// every other type, including Personal without ruID, is returned as stored.
		/// </summary>
		public static UserType GetOriginUserType(DataRow row)
		{
			UserType userType = (UserType) DataRowUtils.GetByte(row, COL_USER_TYPE, (byte) UserType.UcUser);
			if (userType == UserType.UcUser)
				return UserType.UcUser;
			else if (userType == UserType.Personal)
			{
				string userId = DataRowUtils.GetString(row, COL_REF_USER_ID);
				if (!string.IsNullOrEmpty(userId))
					return UserType.UcUser;
			}
			return userType;
		}

		/// <summary>
		/// Returns the id of the underlying user. A row that DataRowUtils deems inactive, or one
		/// with no user type, gives empty. Personal rows give ruID, or uID when ruID is empty, and
		/// UcUser rows give ruID when set, else uID. Other types give uID. For example, a Personal
		/// row with uID "p7" and an empty ruID returns "p7".
		/// </summary>
		public static string GetOriginUserId(DataRow row)
		{
			if (!DataRowUtils.DataRowIsActive(row))
				return string.Empty;

			// Stops a row with no type from reaching GetUserType, which would hand back its UcUser
			// fallback.
			if (row.IsNull(COL_USER_TYPE))
				return string.Empty;

			UserType userType = GetUserType(row);
			string columnName = userType != UserType.Personal ? COL_USER_ID : COL_REF_USER_ID;
			string userId = DataRowUtils.GetString(row, columnName);
			if (userType == UserType.Personal && string.IsNullOrEmpty(userId))
				userId = DataRowUtils.GetString(row, COL_USER_ID);
			else if (userType == UserType.UcUser)
			{
				if (!string.IsNullOrEmpty(DataRowUtils.GetString(row, COL_REF_USER_ID)))
					userId = DataRowUtils.GetString(row, COL_REF_USER_ID);
			}
			return userId;
		}
	}

	/// <summary>
	/// Conference entries keyed by SID, with the enter and leave times and the type kept as text.
	/// </summary>
	[ToolboxItem(false)]
	public class VideoConferenceTable : DataTable
	{
		public const string COL_SID = "SID";
		public const string COL_TITLE = "TITLE";
		public const string COL_CREATOR = "CREATOR";
		public const string COL_ENTERTIME = "ENTERTIME";
		public const string COL_LEAVETIME = "LEAVETIME";
		public const string COL_IMDTYPE = "IMDTYPE";
		public const string COL_LINK = "LINK";

		public VideoConferenceTable()
            : base("VideoConferenceTable")
		{
			this.Columns.Add(COL_SID, typeof(string));
			this.Columns.Add(COL_TITLE, typeof(string));
			this.Columns.Add(COL_CREATOR, typeof(string));
			this.Columns.Add(COL_ENTERTIME, typeof(string));
			this.Columns.Add(COL_LEAVETIME, typeof(string));
			this.Columns.Add(COL_IMDTYPE, typeof(string));
            this.Columns.Add(COL_LINK, typeof(string));

			this.PrimaryKey = new DataColumn[] {this.Columns[COL_SID]};
		}

	}
	
	/// <summary>
	/// Voice mail entries keyed by id and built under the table name ReceiveMessage; tel and
	/// confirm are integer columns and the rest are text.
	/// </summary>
	[ToolboxItem(false)]
	public class VoiceMailTable : DataTable
	{
		public const string COL_ID = "id";
		public const string COL_TEL = "tel";
		public const string COL_TIME = "time"; // 以文本形式保存
		public const string COL_MSG_TYPE = "msgTY"; // 以文本形式保存
		public const string COL_URL = "url";
		public const string COL_CONTENT_TEL = "contentTel";
		public const string COL_CONFIRM = "confirm";
	
		public const string TimeFormat = "yyyy-MM-dd hh:mm:ss";

		public VoiceMailTable()
			: base("ReceiveMessage")
		{
			this.Columns.Add(COL_ID, typeof(string));
			this.Columns.Add(COL_TEL, typeof(int));
			this.Columns.Add(COL_TIME, typeof(string));
			this.Columns.Add(COL_MSG_TYPE, typeof(string));
			this.Columns.Add(COL_URL, typeof(string));
			this.Columns.Add(COL_CONTENT_TEL, typeof(string));
			this.Columns.Add(COL_CONFIRM, typeof(int));
			
			this.PrimaryKey = new DataColumn[] {this.Columns[COL_ID]};
		}
	}

	/// <summary>
	/// Recordings keyed by telephone number plus file name, so one number can own many files but
	/// not two with the same name.
	/// </summary>
	[ToolboxItem(false)]
	public class VoiceRecordingTable : DataTable
	{
		public const string COL_TEL = "tel";
		public const string COL_STIME = "sTime"; // 以文本形式保存
		public const string COL_ETIME = "eTime"; // 以文本形式保存
		public const string COL_FILE_NAME = "fNM";

		public VoiceRecordingTable()
            : base("VoiceRecordingTable")
		{
            this.Columns.Add(COL_TEL, typeof(string));
			this.Columns.Add(COL_STIME, typeof(string));
			this.Columns.Add(COL_ETIME, typeof(string));
			this.Columns.Add(COL_FILE_NAME, typeof(string));
			this.PrimaryKey = new DataColumn[] {this.Columns[COL_TEL], this.Columns[COL_FILE_NAME]};
		}
	}
	
	/// <summary>
	/// History entries keyed by a long sequence number, with an integer type and the date held as
	/// text.
	/// </summary>
	[ToolboxItem(false)]
	public class UnifiedHistoryTable : DataTable
	{
		public const string COL_SEQ = "seq";
		public const string COL_TYPE = "type";
		public const string COL_TIME = "date";
		public const string COL_TITLE = "title";

		public UnifiedHistoryTable()
            : base("UnifiedHistoryTable")
		{
			this.Columns.Add(COL_SEQ, typeof(long));
			this.Columns.Add(COL_TYPE, typeof(int));
			this.Columns.Add(COL_TIME, typeof(string));
			this.Columns.Add(COL_TITLE, typeof(string));

			this.PrimaryKey = new DataColumn[] {this.Columns[COL_SEQ]};
		}
	}
	
	/// <summary>
	/// Alarm history keyed by a long id; the read flag column is typed string, and GetIsRead turns
	/// it into a bool through DataRowUtils.GetBoolean.
	/// </summary>
	[ToolboxItem(false)]
	public class UnifiedHistoryAlarmTable : DataTable
	{
		public const string COL_ID = "id";
		public const string COL_TITLE = "title";
		public const string COL_SYSCODE = "systemCode";
		public const string COL_CONTENT = "content";
		public const string COL_TIME = "time";
		public const string COL_LINK = "link";
		public const string COL_ISREAD = "isRead";

		public UnifiedHistoryAlarmTable()
            : base("UnifiedHistoryAlarmTable")
		{
			this.Columns.Add(COL_ID, typeof(long));
			this.Columns.Add(COL_TITLE, typeof(string));
			this.Columns.Add(COL_SYSCODE, typeof(string));
			this.Columns.Add(COL_CONTENT, typeof(string));
			this.Columns.Add(COL_TIME, typeof(string));
			this.Columns.Add(COL_LINK, typeof(string));
			this.Columns.Add(COL_ISREAD, typeof(string));

			this.PrimaryKey = new DataColumn[] {this.Columns[COL_ID]};
		}
		
		public static bool GetIsRead(DataRow row)
		{
			return DataRowUtils.GetBoolean(row, COL_ISREAD);
		}
	}

	/// <summary>
	/// SMS receiver numbers with no primary key, so the same number may appear more than once; the
	/// user type is held as text.
	/// </summary>
	[ToolboxItem(false)]
	public class SmsReceiverNumTable : DataTable
	{
		public const string COL_NUMBER = "num";
		public const string COL_USER_ID = "uID";
		public const string COL_USER_NAME = "uNM";
		public const string COL_USER_TYPE = "uTY";

		public SmsReceiverNumTable()
			: base("SmsRecvNumTable")	
		{
			this.Columns.Add(COL_NUMBER, typeof(string));
			this.Columns.Add(COL_USER_ID, typeof(string));
			this.Columns.Add(COL_USER_NAME, typeof(string));
			this.Columns.Add(COL_USER_TYPE, typeof(string));
		}
	}
	
	/// <summary>
	/// Meeting rooms keyed by a text seq, with the password flag also held as text.
	/// </summary>
	[ToolboxItem(false)]
	public class MeetRoomTable : DataTable
	{
		public const string COL_SEQ = "seq";
		public const string COL_RName = "rname";
		public const string COL_MKUSR = "makeUserName";
		public const string COL_DATE = "date";
		public const string COL_ISPW = "ispw";
		
		public MeetRoomTable()
			: base("MeetRoomTable")	
		{
			this.Columns.Add(COL_SEQ, typeof(string));
			this.Columns.Add(COL_RName, typeof(string));
			this.Columns.Add(COL_MKUSR, typeof(string));
			this.Columns.Add(COL_DATE, typeof(string));
			this.Columns.Add(COL_ISPW, typeof(string));

			// A row added without a seq gets the empty string as its key, so only one such row can
			// exist at a time.
			this.Columns[COL_SEQ].DefaultValue = string.Empty;

			this.PrimaryKey = new DataColumn[] {this.Columns[COL_SEQ]};
		}
	}
}
