/*
 * Wraps one user record from the messenger's user table and moves it between DataRow, XML and
 * in-memory form. Static helpers find rows by the pair of "uID" and "uTY" columns and add, update,
 * re-sequence or remove them, taking a lock on the DataTable while they change its rows. An
 * instance is filled from a row through SetData, and its type, phone type, status and phone status
 * setters raise their own change events unless IsUpdating is set. The row-based constructor sets
 * IsUpdating around the fill so that building an instance from a row raises none of these events.
 */
namespace Dorverix.CafeMessenger.Data.Info
{
    using System;
    using System.Data;
    using System.Text;
    using System.Threading;
    using System.Xml;
    using Dorverix.CafeMessenger;
    using Dorverix.CafeMessenger.Core;
    using Dorverix.CafeMessenger.Data;
    using Dorverix.Data;

    /// <summary>
    /// Adds presence data (IP address, user and phone type, status) and derived identity rules on
    /// top of TinyUserInfo, plus per-property change events.
    /// </summary>
    public class UserInfo : TinyUserInfo, IDisposable
    {
        private EventHandler _dataChanged;
        private EventHandler _userTypeChanged;
        private EventHandler _telephoneTypeChanged;
        private EventHandler _statusChanged;
        private EventHandler _phoneStatusChanged;
        private string _ipAddress;
        private StatusType _status;
        private DataRow _row;
        /// <summary>
        /// While true, the typed setters store new values without raising their change events.
        /// </summary>
        private bool _isUpdating;
        /// <summary>
        /// Starts at 0; compared against GroupId by IsGroupMove to detect a move between groups.
        /// </summary>
        private int _pastGroupId;
        /// <summary>
        /// These three fields start at their UnKnown/Unknown members, so a setter only fires when
        /// it is given a different value.
        /// </summary>
        private UserType _userType = UserType.UnKnown;
        private TelType _telType = TelType.UnKnown;
        private PhoneStatusType _phoneStatus = PhoneStatusType.Unknown;

        public event EventHandler DataChanged
        {
            add
            {
                // Lock-free subscribe: combine the handler with a snapshot of the field, then swap
                // it in only if the field still holds that snapshot; otherwise retry with the
                // value CompareExchange returned.
                EventHandler handler2;
                EventHandler handler = this._dataChanged;
                do
                {
                    handler2 = handler;
                    EventHandler handler3 = (EventHandler) Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref this._dataChanged, handler3, handler2);
                }
                while (handler != handler2);
            }
            // Same retry loop as add, using Delegate.Remove so a concurrent subscribe is not lost.
            remove
            {
                EventHandler handler2;
                EventHandler handler = this._dataChanged;
                do
                {
                    handler2 = handler;
                    EventHandler handler3 = (EventHandler) Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref this._dataChanged, handler3, handler2);
                }
                while (handler != handler2);
            }
        }

        /// <summary>
        /// Uses the same compare-and-retry add/remove pattern as DataChanged, on its own backing
        /// field.
        /// </summary>
        public event EventHandler PhoneStatusChanged
        {
            add
            {
                EventHandler handler2;
                EventHandler handler = this._phoneStatusChanged;
                do
                {
                    handler2 = handler;
                    EventHandler handler3 = (EventHandler) Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref this._phoneStatusChanged, handler3, handler2);
                }
                while (handler != handler2);
            }
            remove
            {
                EventHandler handler2;
                EventHandler handler = this._phoneStatusChanged;
                do
                {
                    handler2 = handler;
                    EventHandler handler3 = (EventHandler) Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref this._phoneStatusChanged, handler3, handler2);
                }
                while (handler != handler2);
            }
        }

        public event EventHandler StatusChanged
        {
            add
            {
                EventHandler handler2;
                EventHandler handler = this._statusChanged;
                do
                {
                    handler2 = handler;
                    EventHandler handler3 = (EventHandler) Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref this._statusChanged, handler3, handler2);
                }
                while (handler != handler2);
            }
            remove
            {
                EventHandler handler2;
                EventHandler handler = this._statusChanged;
                do
                {
                    handler2 = handler;
                    EventHandler handler3 = (EventHandler) Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref this._statusChanged, handler3, handler2);
                }
                while (handler != handler2);
            }
        }

        public event EventHandler TelephoneTypeChanged
        {
            add
            {
                EventHandler handler2;
                EventHandler handler = this._telephoneTypeChanged;
                do
                {
                    handler2 = handler;
                    EventHandler handler3 = (EventHandler) Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref this._telephoneTypeChanged, handler3, handler2);
                }
                while (handler != handler2);
            }
            remove
            {
                EventHandler handler2;
                EventHandler handler = this._telephoneTypeChanged;
                do
                {
                    handler2 = handler;
                    EventHandler handler3 = (EventHandler) Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref this._telephoneTypeChanged, handler3, handler2);
                }
                while (handler != handler2);
            }
        }

        public event EventHandler UserTypeChanged
        {
            add
            {
                EventHandler handler2;
                EventHandler handler = this._userTypeChanged;
                do
                {
                    handler2 = handler;
                    EventHandler handler3 = (EventHandler) Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref this._userTypeChanged, handler3, handler2);
                }
                while (handler != handler2);
            }
            remove
            {
                EventHandler handler2;
                EventHandler handler = this._userTypeChanged;
                do
                {
                    handler2 = handler;
                    EventHandler handler3 = (EventHandler) Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref this._userTypeChanged, handler3, handler2);
                }
                while (handler != handler2);
            }
        }

        /// <summary>
        /// Builds the row outside the lock, then appends it to the table under a lock on the table
        /// object.
        /// </summary>
        public static DataRow AddDataRow(DataTable table, UserInfo info)
        {
            DataRow row = ToNewDataRow(table, info);
            try
            {
                lock (table)
                {
                    table.Rows.Add(row);
                }
            }
            catch (Exception ex)
            {
                // A failed Add is logged and swallowed rather than thrown.
                LogUtil.DLog.ERROR("[UserInfo.AddDataRow] Ex:{0}", new object[] { ex.ToString() });
            }
            // The row is returned even when Add failed, in which case it is not attached to the
            // table.
            return row;
        }

        /// <summary>
        /// Matches on the user's ID and UserType, so only rows with both values equal are removed.
        /// </summary>
        public static int DeleteDataRow(DataTable table, UserInfo info, bool eventAbort)
        {
            return DeleteDataRow(table, info.ID, info.UserType, eventAbort);
        }

        public static int DeleteDataRow(DataTable table, string userId, UserType userType)
        {
            return DeleteDataRow(table, userId, userType, false);
        }

        /// <summary>
        /// Returns how many rows matched and were removed; 0 when no row has this ID and type.
        /// </summary>
        public static int DeleteDataRow(DataTable table, string userId, UserType userType, bool eventAbort)
        {
            // Example: ID "abc" and a type whose byte value is 1 give the filter "uID='abc' AND
            // uTY=1"; the ID is passed through CoreUtils.ConvertQueryStr before being quoted.
            string filterExpression = string.Format("{0}='{1}' AND {2}={3}", new object[] { "uID", CoreUtils.ConvertQueryStr(userId), "uTY", (byte) userType });
            // The matching rows are selected before the lock is taken; only the removals run under
            // it.
            DataRow[] rowArray = table.Select(filterExpression);
            lock (table)
            {
                // With eventAbort, BeginLoadData turns off notifications, index maintenance and
                // constraints for the batch and EndLoadData turns them back on, so both calls must
                // stay paired.
                if (eventAbort)
                {
                    table.BeginLoadData();
                }
                foreach (DataRow row in rowArray)
                {
                    table.Rows.Remove(row);
                }
                if (eventAbort)
                {
                    table.EndLoadData();
                }
            }
            return rowArray.Length;
        }

        /// <summary>
        /// Same removal as the other overloads, but with getUserInfo it also copies the stored
        /// group ID of the removed row into info.
        /// </summary>
        public static int DeleteDataRow(DataTable table, UserInfo info, bool eventAbort, bool getUserInfo)
        {
            string filterExpression = "uID" + "='" + CoreUtils.ConvertQueryStr(info.ID) + "' AND " + "uTY" + "=" + ((byte) info.UserType);
            DataRow[] rowArray = table.Select(filterExpression);
            lock (table)
            {
                if (eventAbort)
                {
                    table.BeginLoadData();
                }
                foreach (DataRow row in rowArray)
                {
                    // The group ID is read from the row before it is removed; if several rows
                    // match, the last one's group ID is what info keeps.
                    if (getUserInfo)
                    {
                        info.GroupId = new UserInfo(row).GroupId;
                    }
                    table.Rows.Remove(row);
                }
                if (eventAbort)
                {
                    table.EndLoadData();
                }
            }
            return rowArray.Length;
        }

        /// <summary>
        /// The finalizer routes through Dispose, which calls the overridable Dispose(bool) and
        /// suppresses further finalization.
        /// </summary>
        ~UserInfo()
        {
            this.Dispose();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Returns the number of matching rows found before any change; 0 means the user was not
        /// present and a new row was appended instead.
        /// </summary>
        public static int UpdateDataRow(DataTable table, UserInfo info)
        {
            int length = 0;
            string filterExpression = string.Format("{0}='{1}' AND {2}={3}", new object[] { "uID", CoreUtils.ConvertQueryStr(info.ID), "uTY", (byte) info.UserType });
            DataRow[] rowArray = table.Select(filterExpression);
            length = rowArray.Length;
            // When nothing matches, the row is added through AddDataRow and the loop below has no
            // rows to edit.
            if (rowArray.Length == 0)
            {
                AddDataRow(table, info);
            }
            lock (table)
            {
                foreach (DataRow row in rowArray)
                {
                    row.BeginEdit();
                    SetDataRow(row, info);
                    row.EndEdit();
                }
            }
            return length;
        }

        /// <summary>
        /// Only rows whose type is UcUser are matched; each gets the new "seq" value.
        /// </summary>
        public static int UpdateSequence(DataTable table, UserSortData data)
        {
            int length = 0;
            string filterExpression = string.Format("{0}='{1}' AND {2}={3}", new object[] { "uID", CoreUtils.ConvertQueryStr(data.UserID), "uTY", (byte) UserType.UcUser });
            DataRow[] rowArray = table.Select(filterExpression);
            length = rowArray.Length;
            lock (table)
            {
                foreach (DataRow row in rowArray)
                {
                    row.BeginEdit();
                    row["seq"] = data.Sequence;
                    // data.UserRow ends up holding the last matched row, and keeps its previous
                    // value when nothing matches.
                    data.UserRow = row;
                    row.EndEdit();
                }
            }
            return length;
        }

        /// <summary>
        /// NewRow gives a row with the table's schema that is not yet in the table; the caller must
        /// add it, as AddDataRow does.
        /// </summary>
        public static DataRow ToNewDataRow(DataTable table, TinyUserInfo info)
        {
            DataRow row = table.NewRow();
            SetDataRow(row, info);
            return row;
        }

        /// <summary>
        /// Fills the base columns first, then the columns this class adds.
        /// </summary>
        protected static void SetDataRow(DataRow row, TinyUserInfo info)
        {
            TinyUserInfo.SetDataRow(row, info);
            // The cast requires info to be a UserInfo (or subclass); any other TinyUserInfo throws
            // InvalidCastException here.
            UserInfo info2 = (UserInfo) info;
            // The extra columns are written inside one BeginEdit/EndEdit pair, so row events and
            // validation for them run once at EndEdit.
            row.BeginEdit();
            row["ip"] = info2.IpAddress;
            row["uTY"] = info2.UserType;
            row["telTY"] = info2.TelephoneType;
            row["sta"] = info2.Status;
            row["telSta"] = info2.PhoneStatus;
            row["infourl"] = info2.InfoUrl;
            row.EndEdit();
        }

        /// <summary>
        /// Serializes one user into a string through an XmlWriter backed by a StringBuilder.
        /// </summary>
        public static string WriteXml(UserInfo info)
        {
            StringBuilder output = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(output);
            WriteXml(writer, info);
            // Flush pushes buffered output into the StringBuilder; without it ToString could
            // return partial XML.
            writer.Flush();
            return output.ToString();
        }

        /// <summary>
        /// Writes a single "user" element whose child names match the table's column names;
        /// presence fields such as status and IP are not included.
        /// </summary>
        public static void WriteXml(XmlWriter writer, UserInfo info)
        {
            writer.WriteStartElement("user");
            writer.WriteElementString("gTY", ((byte) info.GroupType).ToString());
            writer.WriteElementString("uNM", info.Name);
            writer.WriteElementString("gID", info.GroupId.ToString());
            writer.WriteElementString("gNM", info.GroupName);
            writer.WriteElementString("cNM", info.CompanyName);
            writer.WriteElementString("dept", info.Department);
            writer.WriteElementString("poz", info.Position);
            writer.WriteElementString("biz", info.Business);
            writer.WriteElementString("tel1", info.Telephone1);
            writer.WriteElementString("tel2", info.Telephone2);
            writer.WriteElementString("mob1", info.MobileNo);
            writer.WriteElementString("eml1", info.Email1);
            writer.WriteElementString("eml2", info.Email2);
            writer.WriteElementString("fax1", info.Fax1);
            writer.WriteElementString("memo", info.Memo);
            writer.WriteElementString("pic", info.Picture);
            writer.WriteEndElement();
        }

        public DataRow Row
        {
            get
            {
                return this._row;
            }
        }

        public string IpAddress
        {
            get
            {
                return this._ipAddress;
            }
            internal set
            {
                this._ipAddress = value;
            }
        }

        public UserType UserType
        {
            get
            {
                return this._userType;
            }
            // Only an actual change of value is stored and, outside an update, announced through
            // UserTypeChanged.
            set
            {
                if (this._userType != value)
                {
                    this._userType = value;
                    // Suppressed during row loading so a bulk fill does not raise one event per
                    // field.
                    if (!this.IsUpdating)
                    {
                        this.OnUserTypeChanged();
                    }
                }
            }
        }

        public TelType TelephoneType
        {
            get
            {
                return this._telType;
            }
            internal set
            {
                if (this._telType != value)
                {
                    this._telType = value;
                    if (!this.IsUpdating)
                    {
                        this.OnTelephoneTypeChanged();
                    }
                }
            }
        }

        public StatusType Status
        {
            get
            {
                return this._status;
            }
            internal set
            {
                if (this._status != value)
                {
                    this._status = value;
                    if (!this.IsUpdating)
                    {
                        this.OnStatusChanged();
                    }
                }
            }
        }

        public PhoneStatusType PhoneStatus
        {
            get
            {
                return this._phoneStatus;
            }
            internal set
            {
                if (this._phoneStatus != value)
                {
                    this._phoneStatus = value;
                    if (!this.IsUpdating)
                    {
                        this.OnPhoneStatusChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Set by the row constructor around its SetData call to keep the typed setters silent.
        /// </summary>
        protected bool IsUpdating
        {
            get
            {
                return this._isUpdating;
            }
            set
            {
                this._isUpdating = value;
            }
        }

        /// <summary>
        /// True whenever RefID is non-empty; the UcUser check returns false only in a case the
        /// final line also returns false for.
        /// </summary>
        public bool HasRefId
        {
            get
            {
                if ((this.UserType == UserType.UcUser) && string.IsNullOrEmpty(base.RefID))
                {
                    return false;
                }
                return !string.IsNullOrEmpty(base.RefID);
            }
        }

        /// <summary>
        /// A user that refers to another record reports that record's ID; otherwise its own ID.
        /// </summary>
        public string OriginUserId
        {
            get
            {
                if (!this.HasRefId)
                {
                    return base.ID;
                }
                return base.RefID;
            }
        }

        /// <summary>
        /// A user with a RefID is treated as coming from a UcUser record, whatever its own type.
        /// </summary>
        public UserType OriginUserType
        {
            get
            {
                if (!this.HasRefId)
                {
                    return this.UserType;
                }
                return UserType.UcUser;
            }
        }

        public int PastGroupId
        {
            get
            {
                return this._pastGroupId;
            }
            set
            {
                this._pastGroupId = value;
            }
        }

        /// <summary>
        /// True whenever PastGroupId differs from GroupId, including the case where PastGroupId was
        /// never set and GroupId is not 0.
        /// </summary>
        public bool IsGroupMove
        {
            get
            {
                return (this._pastGroupId != base.GroupId);
            }
        }

        /// <summary>
        /// Counts both UcUser entries and Personal entries linked by a RefID as UcUser.
        /// </summary>
        public bool IsUcUser
        {
            get
            {
                if (this.UserType == UserType.UcUser)
                {
                    return true;
                }
                return ((this.UserType == UserType.Personal) && !string.IsNullOrEmpty(base.RefID));
            }
        }

        public bool InfoUrl { get; set; }

        public bool HasOnlyUserId { get; set; }

        /// <summary>
        /// Shows the department in brackets, or the group name when the department is empty; e.g.
        /// name "N", no department, group "Sales" gives "N [Sales]".
        /// </summary>
        public string DisplayString
        {
            get
            {
                return string.Format("{0} [{1}]", base.Name, string.IsNullOrEmpty(base.Department) ? base.GroupName : base.Department);
            }
        }

        public UserInfo()
        {
        }

        /// <summary>
        /// Keeps the row and loads its values with IsUpdating set, so construction raises no change
        /// events.
        /// </summary>
        public UserInfo(DataRow row)
        {
            this._row = row;
            // IsUpdating must be set before SetData and cleared after it, or the setters would
            // fire events during construction.
            this.IsUpdating = true;
            this.SetData(this._row);
            this.IsUpdating = false;
        }

        public UserInfo(TinyUserInfo info) : base(info)
        {
        }

        protected virtual void OnDataChanged()
        {
            if (this._dataChanged != null)
            {
                this._dataChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reloads this instance when a changed row has the same "uID" as the row it was built
        /// from.
        /// </summary>
        private void OnInternalDataChanged(object sender, DataRowChangeEventArgs e)
        {
            // Both rows must pass DataRowUtils.DataRowIsActive before their columns are read.
            if (!DataRowUtils.DataRowIsActive(this._row))
            {
                return;
            }
            if (!DataRowUtils.DataRowIsActive(e.Row))
            {
                return;
            }
            // Both tables must have a "uID" column; values are compared with object.Equals, so
            // boxed values of equal content match.
            if ((e.Row.Table.Columns.Contains("uID") && this._row.Table.Columns.Contains("uID")) && object.Equals(e.Row["uID"], this._row["uID"]))
            {
                // IsUpdating is not set here, so each changed typed field raises its own event
                // before DataChanged fires.
                this.SetData(this._row);
                this.OnDataChanged();
            }
        }

        protected virtual void OnPhoneStatusChanged()
        {
            if (this._phoneStatusChanged != null)
            {
                this._phoneStatusChanged(this, EventArgs.Empty);
            }
        }

        protected virtual void OnStatusChanged()
        {
            if (this._statusChanged != null)
            {
                this._statusChanged(this, EventArgs.Empty);
            }
        }

        protected virtual void OnTelephoneTypeChanged()
        {
            if (this._telephoneTypeChanged != null)
            {
                this._telephoneTypeChanged(this, EventArgs.Empty);
            }
        }

        protected virtual void OnUserTypeChanged()
        {
            if (this._userTypeChanged != null)
            {
                this._userTypeChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Rows that fail DataRowIsActive leave the instance unchanged.
        /// </summary>
        public override void SetData(DataRow row)
        {
            if (DataRowUtils.DataRowIsActive(row))
            {
                base.SetData(row);
                this.IpAddress = DataRowUtils.GetString(row, "ip");
                // The last argument to each DataRowUtils getter is a default passed in: 0xff for
                // both type columns, 0 for "sta" and 4 for "telSta".
                this.UserType = (UserType) DataRowUtils.GetByte(row, "uTY", 0xff);
                this.TelephoneType = (TelType) DataRowUtils.GetByte(row, "telTY", 0xff);
                this.Status = (StatusType) DataRowUtils.GetInt16(row, "sta", 0);
                this.PhoneStatus = (PhoneStatusType) DataRowUtils.GetByte(row, "telSta", 4);
                // Only a stored value of exactly 1 gives true.
                this.InfoUrl = DataRowUtils.GetInt32(row, "infourl") == 1;
            }
        }

        /// <summary>
        /// Writes the backing fields directly, so no StatusChanged or PhoneStatusChanged event is
        /// raised; a null argument does nothing.
        /// </summary>
        public void StatusCopy(UserInfo info)
        {
            if (info != null)
            {
                this._phoneStatus = info.PhoneStatus;
                this._status = info.Status;
            }
        }

        /// <summary>
        /// Index 10 (SecondID) is last in the argument array but printed second, as scdId.
        /// </summary>
        public override string ToString()
        {
            string format = "[id:{0}, scdId:{10} name:{1}, group:{2}({3}), tel:{4}, status:{5}, phoneStatue:{6}, userType:{7}, refID:{8}, seq:{9}]";
            return string.Format(format, new object[] { base.ID, base.Name, base.GroupId, base.GroupName, base.Telephone1, this.Status.ToString(), this.PhoneStatus.ToString(), this.UserType.ToString(), base.RefID, base.Seq, base.SecondID });
        }

        /// <summary>
        /// Builds a detached row from this instance through the static ToNewDataRow and SetDataRow,
        /// so this instance's own columns are filled as well.
        /// </summary>
        public override DataRow ToNewDataRow(DataTable table)
        {
            DataRow row = ToNewDataRow(table, this);
            return row;
        }
    }
}
