using System.ComponentModel;
using System.Data;

using Dorverix.Data;

namespace Dorverix.CafeMessenger.Data.DataTables
{
    /// <summary>
    /// Groups of the organization tree and the buddy lists, keyed by group id, which the trees
    /// (SmartTreeView) find a group's parent by. DataManager merges tables by the name "Group".
    /// </summary>
    [ToolboxItem(false)]
    public class GroupTable : DataTable
    {
        public const string COL_GROUP_TYPE = "gTY";
        public const string COL_GROUP_ID = "gID";
        public const string COL_GROUP_NM = "gNM";
        public const string COL_PARENT_ID = "pID";
        public const string COL_REF_GROUP_ID = "rgID";
        public const string COL_SEQ = "seq";
        public const string COL_CHILD_CNT = "cCnt";

        public GroupTable()
            : base("Group")
        {
            this.Columns.Add(COL_GROUP_TYPE, typeof(byte));
            this.Columns.Add(COL_GROUP_ID, typeof(int));
            this.Columns.Add(COL_GROUP_NM, typeof(string));
            this.Columns.Add(COL_PARENT_ID, typeof(int));
            this.Columns.Add(COL_REF_GROUP_ID, typeof(int));
            this.Columns.Add(COL_SEQ, typeof(int));
            this.Columns.Add(COL_CHILD_CNT, typeof(int));

            // GroupInfo.UpdateChildCount casts cCnt without a null check, so it is never null.
            this.Columns[COL_REF_GROUP_ID].DefaultValue = -1;
            this.Columns[COL_SEQ].DefaultValue = 0;
            this.Columns[COL_CHILD_CNT].DefaultValue = 0;

            this.PrimaryKey = new DataColumn[] { this.Columns[COL_GROUP_ID] };
        }

        /// <summary>
        /// Every row with this group id, whatever its type.
        /// </summary>
        public DataRow[] Find(int groupId)
        {
            lock (this)
            {
                return this.Select(string.Format("{0}={1}", COL_GROUP_ID, groupId));
            }
        }

        public static GroupType GetGroupType(DataRow row)
        {
            return (GroupType)row.GetByte(COL_GROUP_TYPE, (byte)GroupType.Common);
        }

        /// <summary>
        /// A personal group that refers to a group of the organization (rgID set) counts as a
        /// company group, as a personal contact with a reference id counts as a UcUser in
        /// UserTable; other types are returned unchanged.
        /// </summary>
        public static GroupType GetOriginGroupType(DataRow row)
        {
            GroupType groupType = GetGroupType(row);
            if (groupType == GroupType.Personal && row.GetInt32(COL_REF_GROUP_ID, -1) != -1)
                return GroupType.Company;
            return groupType;
        }
    }
}
