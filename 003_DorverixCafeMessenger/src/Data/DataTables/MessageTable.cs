using System.ComponentModel;
using System.Data;

using Dorverix.Data;

namespace Dorverix.CafeMessenger.Data.DataTables
{
    /// <summary>
    /// Columns shared by received and sent messages: what MessageInfoBase.ConvertDataRow writes.
    /// The file and receiver collections are kept as objects.
    /// </summary>
    [ToolboxItem(false)]
    public class MessageTable : DataTable
    {
        public const string COL_MSG_ID = "msgID";
        public const string COL_MSG = "msg";
        public const string COL_MSG_CLS = "msgCls";
        public const string COL_RECEIPT = "receipt";
        public const string COL_DATE = "date";
        public const string COL_FILES = "files";
        public const string COL_FILE_NM = "fileNM";
        public const string COL_FILE_FNM = "fileFNM";
        public const string COL_RECEIVERS = "receivers";
        public const string COL_ISREAD = "isRead";

        public MessageTable(string tableName)
            : base(tableName)
        {
            this.Columns.Add(COL_MSG_ID, typeof(long));
            this.Columns.Add(COL_MSG, typeof(string));
            this.Columns.Add(COL_MSG_CLS, typeof(int));
            this.Columns.Add(COL_RECEIPT, typeof(bool));
            this.Columns.Add(COL_DATE, typeof(string));
            this.Columns.Add(COL_FILES, typeof(object));
            this.Columns.Add(COL_FILE_NM, typeof(string));
            this.Columns.Add(COL_FILE_FNM, typeof(string));
            this.Columns.Add(COL_RECEIVERS, typeof(object));

            this.PrimaryKey = new DataColumn[] { this.Columns[COL_MSG_ID] };
        }

        public static MessageClass GetMessageClass(DataRow row)
        {
            return (MessageClass)row.GetInt32(COL_MSG_CLS, (int)MessageClass.Message);
        }
    }
}
