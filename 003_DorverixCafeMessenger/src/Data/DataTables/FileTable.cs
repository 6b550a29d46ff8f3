using System.ComponentModel;
using System.Data;

using Dorverix.CafeMessenger.Core.Net;

namespace Dorverix.CafeMessenger.Data.DataTables
{
    /// <summary>
    /// Attachments of a message being written or read: the list the message window binds to.
    /// A row's transfer id, speed and progress are filled while the file moves.
    /// </summary>
    [ToolboxItem(false)]
    public class FileTable : DataTable
    {
        public const string COL_NAME = "name";
        public const string COL_PATH = "path";
        public const string COL_EXT = "ext";
        public const string COL_LEN = "len";
        public const string COL_STATUS = "fileSta";
        public const string COL_UNIQUE_ID = "uniqueId";
        public const string COL_SPEED = "speed";
        public const string COL_PROGRESS = "progress";

        public FileTable()
            : base("File")
        {
            this.Columns.Add(COL_NAME, typeof(string));
            this.Columns.Add(COL_PATH, typeof(string));
            this.Columns.Add(COL_EXT, typeof(string));
            this.Columns.Add(COL_LEN, typeof(long));
            this.Columns.Add(COL_STATUS, typeof(FileStatus));
            this.Columns.Add(COL_UNIQUE_ID, typeof(long));
            this.Columns.Add(COL_SPEED, typeof(int));
            this.Columns.Add(COL_PROGRESS, typeof(object));

            this.Columns[COL_UNIQUE_ID].DefaultValue = 0L;
            this.Columns[COL_SPEED].DefaultValue = 0;
        }

        /// <summary>
        /// Adds a file; the path keeps a trailing separator so path + name is the full name.
        /// </summary>
        public DataRow AddForMessage(string name, string path, string extension, long length, FileStatus status)
        {
            if (!string.IsNullOrEmpty(path) && !path.EndsWith("\\") && !path.EndsWith("/"))
                path += System.IO.Path.DirectorySeparatorChar;

            DataRow row = this.NewRow();
            row[COL_NAME] = name;
            row[COL_PATH] = path ?? string.Empty;
            row[COL_EXT] = extension;
            row[COL_LEN] = length;
            row[COL_STATUS] = status;
            this.Rows.Add(row);
            return row;
        }
    }
}
