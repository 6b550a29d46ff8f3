/*
 * Builds an in-memory call-log table with a fixed schema: a call ID key, a call type, the caller's
 * and the answerer's fields, a read flag, a date, a duration and a memo. The column-name constants
 * are shared by the constructor, which creates the columns from them, and by two static readers
 * that turn the caller and answerer type bytes of any row into UserType.
 */
using System.ComponentModel;
using System.Data;
using Dorverix.Data;

namespace Dorverix.CafeMessenger.Data.DataTables
{
    /// <summary>
    /// Keeps this DataTable subclass out of the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public class AllCallTable : DataTable
    {
        #region COL_...
        public const string COL_CALL_ID = "cID";    //전화번호부시퀀스..

        public const string COL_CALL_TYPE = "type"; //전화종류

        public const string COL_USER_ID = "uID";    //최초 전화를 걸었는 사람의 정보
        /// <summary>
        /// The u-prefixed columns all describe the same caller, and uTY is the one read back as
        /// UserType.
        /// </summary>
        public const string COL_USER_TY = "uTY";
        public const string COL_USER_NM = "uNM";
        public const string COL_USER_POZ = "uPoz";
        public const string COL_USER_GRP = "uGrp";
        public const string COL_USER_TEL = "uTel";

        public const string COL_PICK_ID = "pID";    //전화를 받은사람의 정보
        public const string COL_PICK_TY = "pTY";
        public const string COL_PICK_NM = "pNM";
        public const string COL_PICK_POZ = "pPoz";
        public const string COL_PICK_GRP = "pGrp";
        public const string COL_PICK_TEL = "pTel";

        public const string COL_ISREAD = "isRead";
        public const string COL_DATE = "date";
        public const string COL_DURATION = "duration";
        public const string COL_MEMO = "memo";
        #endregion

        public AllCallTable()
        {
            TableName = "AllCallTable";
            Columns.Add(COL_CALL_ID, typeof(string));
            Columns.Add(COL_CALL_TYPE, typeof(byte));
            Columns.Add(COL_USER_ID, typeof(string));
            Columns.Add(COL_USER_TY, typeof(byte));
            Columns.Add(COL_USER_NM, typeof(string));
            Columns.Add(COL_USER_POZ, typeof(string));
            Columns.Add(COL_USER_GRP, typeof(string));
            Columns.Add(COL_USER_TEL, typeof(string));
            Columns.Add(COL_PICK_ID, typeof(string));
            Columns.Add(COL_PICK_TY, typeof(byte));
            Columns.Add(COL_PICK_NM, typeof(string));
            Columns.Add(COL_PICK_POZ, typeof(string));
            Columns.Add(COL_PICK_GRP, typeof(string));
            Columns.Add(COL_PICK_TEL, typeof(string));
            Columns.Add(COL_ISREAD, typeof(bool));
            // date and duration are string columns, so sorting or filtering on them compares text,
            // not time values.
            Columns.Add(COL_DATE, typeof(string));
            Columns.Add(COL_DURATION, typeof(string));             
            Columns.Add(COL_MEMO, typeof(string));

            // Keying on cID lets Rows.Find look up a call by its ID, and adding a second row with
            // an existing cID throws ConstraintException.
            PrimaryKey = new[] { Columns[COL_CALL_ID] };
        }

        static public UserType GetUserType(DataRow row)
        {
            // Passes Employee as the default argument to GetByte, then casts the byte without
            // checking that it is a defined UserType member.
            return (UserType)DataRowUtils.GetByte(row, COL_USER_TY, (byte)UserType.Employee);
        }

        static public UserType GetPickupUserType(DataRow row)
        {
            return (UserType)DataRowUtils.GetByte(row, COL_PICK_TY, (byte)UserType.Employee);
        }

    }
}
