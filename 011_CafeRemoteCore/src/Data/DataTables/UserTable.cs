/*
 * Defines an in-memory table named "User" with eight string columns; the column names are public
 * constants, so callers can address columns by the same names used here.
 */
using System.Data;

namespace CafeRemote.Core.Data.DataTables
{
    class UserTable : DataTable
    {
        public const string COL_USER_ID = "uID";
        public const string COL_USER_NM = "uNM";
        public const string COL_GROUP_ID = "gID";
        public const string COL_GROUP_NM = "gNM";
        public const string COL_POSITION = "poz";
        public const string COL_BUSINESS = "biz";
        public const string COL_TEL_NO = "tel";
        public const string COL_MOBILE = "mobi";

        public UserTable()
        {
            TableName = "User";
            
            Columns.Add(COL_USER_ID, typeof(string));            
            Columns.Add(COL_USER_NM, typeof(string));
            Columns.Add(COL_GROUP_ID, typeof(string));
            Columns.Add(COL_GROUP_NM, typeof(string));
            Columns.Add(COL_POSITION, typeof(string));
            Columns.Add(COL_BUSINESS, typeof(string));
            Columns.Add(COL_TEL_NO, typeof(string));
            Columns.Add(COL_MOBILE, typeof(string));

            // Keying on the user id column lets Rows.Find look rows up by id, and makes the table
            // reject, with an exception, a row whose id is null or already present.
            PrimaryKey = new DataColumn[] { Columns[COL_USER_ID] };
        }
    }
}
