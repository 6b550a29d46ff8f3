/*
 * Builds a call-log table with the same layout as AllCallTable, except that s-prefixed sender
 * columns replace the caller columns and there is no memo column. The constructor creates the
 * columns from the constants and sets cID as the key, and two static readers turn the sender and
 * pickup type bytes of a row into UserType.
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
    public class MissedCallTable : DataTable
    {
        #region COL_...
        public const string COL_CALL_ID = "cID";

        public const string COL_SND_ID = "sID";
        public const string COL_SND_TY = "sTY";
        public const string COL_SND_NM = "sNM";
        public const string COL_SND_POZ = "sPoz";
        public const string COL_SND_GRP = "sGrp";
        public const string COL_SND_TEL = "sTel";

        public const string COL_PICK_ID = "pID";
        public const string COL_PICK_TY = "pTY";
        public const string COL_PICK_NM = "pNM";
        public const string COL_PICK_POZ = "pPoz";
        public const string COL_PICK_GRP = "pGrp";
        public const string COL_PICK_TEL = "pTel";

        public const string COL_ISREAD = "isRead";
        public const string COL_DATE = "date";
        public const string COL_DURATION = "duration";
        #endregion

        public MissedCallTable()
        {
            TableName = "MissedCallTable";
            // cID becomes the primary key below, so Rows.Find works on it and a duplicate ID is
            // rejected on insert.
            Columns.Add(COL_CALL_ID, typeof(string));
            Columns.Add(COL_SND_ID, typeof(string));
            Columns.Add(COL_SND_TY, typeof(byte));
            Columns.Add(COL_SND_NM, typeof(string));
            Columns.Add(COL_SND_POZ, typeof(string));
            Columns.Add(COL_SND_GRP, typeof(string));
            Columns.Add(COL_SND_TEL, typeof(string));
            Columns.Add(COL_PICK_ID, typeof(string));
            Columns.Add(COL_PICK_TY, typeof(byte));
            Columns.Add(COL_PICK_NM, typeof(string));
            Columns.Add(COL_PICK_POZ, typeof(string));
            Columns.Add(COL_PICK_GRP, typeof(string));
            Columns.Add(COL_PICK_TEL, typeof(string));
            Columns.Add(COL_ISREAD, typeof(bool));
            // Dates and durations are stored as text, so any sort on them is textual rather than
            // chronological.
            Columns.Add(COL_DATE, typeof(string));
            Columns.Add(COL_DURATION, typeof(string));             

            PrimaryKey = new[] { Columns[COL_CALL_ID] };
        }

        static public UserType GetSenderUserType(DataRow row)
        {
            // Employee is passed as the default argument to GetByte, and the cast does not check
            // that the byte is a defined UserType.
            return (UserType)DataRowUtils.GetByte(row, COL_SND_TY, (byte)UserType.Employee);
        }

        static public UserType GetPickupUserType(DataRow row)
        {
            // Reads the pTY column in the same way as the sender reader.
            return (UserType)DataRowUtils.GetByte(row, COL_PICK_TY, (byte)UserType.Employee);
        }

    }
}
