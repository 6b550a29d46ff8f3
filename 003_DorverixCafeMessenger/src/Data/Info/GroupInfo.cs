/*
 * Models one group node in a tree: its type, id, name, parent, order and child count, plus an
 * optional reference to another group. It reads and writes DataRows with the columns gTY, gID,
 * gNM, pID, rgID, seq and cCnt. The static helpers add, update and delete rows by gID. They keep
 * the parent's cCnt in step when a row is added.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Dorverix.Data;

namespace Dorverix.CafeMessenger.Data.Info
{
	public class GroupInfo
	{
		#region Properties

		private GroupType _groupType;
		public GroupType GroupType
		{
			get { return _groupType; }
			internal set { _groupType = value; }
		}

		private int _groupId;
		public int GroupId
		{
			get { return _groupId; }
			internal set { _groupId = value; }
		}

		private string _groupName;
		public string GroupName
		{
			get { return _groupName; }
			internal set { _groupName = value; }
		}

		private int _parentId;
		public int ParentId
		{
			get { return _parentId; }
			internal set { _parentId = value; }
		}

		private string _parentName;
		public string ParentName
		{
			get { return _parentName; }
			internal set { _parentName = value; }
		}

		/// <summary>
		/// A value of -1 means no reference. Both constructors set it to -1, and SetData reads -1
		/// when rgID is missing.
		/// </summary>
		public int ReferenceId
		{
			get;
			internal set;
		}

		private int _seq;
		public int Sequence
		{
			get { return _seq; }
			internal set { _seq = value; }
		}

		private int _childCnt;
		public int ChildCount
		{
			get { return _childCnt; }
			internal set { _childCnt = value; }
		}

		private int _depth;
		public int Depth
		{
			get { return _depth; }
			internal set { _depth = value; }
		}

		public bool HasRefId
		{
			get
			{
				if (ReferenceId == -1)
					return false;
				return true;
			}
		}

		/// <summary>
		/// For a referencing group this returns the referenced id. Otherwise it returns the group's
		/// own id.
		/// </summary>
		public int OriginGroupId
		{
			get
			{
				if (HasRefId == false)
					return GroupId;

				return ReferenceId;
			}
		}

		/// <summary>
		/// Any group that has a reference reports Company as its origin type, whatever its own
		/// GroupType is.
		/// </summary>
		public GroupType OriginGroupType
		{
			get
			{
				if (HasRefId == false)
					return GroupType;

				return GroupType.Company;
			}
		}

		public object Tag
		{
			get;
			set;
		}

		#endregion

		public GroupInfo()
		{
			ReferenceId = -1;
		}
		public GroupInfo(DataRow row)
		{
			ReferenceId = -1;
			SetData(row);
		}
		/// <summary>
		/// Missing columns fall back to defaults: type 0, id and parent -1, sequence 1, child count
		/// 0.
		/// </summary>
		public void SetData(DataRow row)
		{
			_groupType = (GroupType)row.GetByte("gTY", 0);
			_groupId = row.GetInt32("gID", -1);
			_groupName = row.GetString("gNM");
			_parentId = row.GetInt32("pID", -1);
			_seq = row.GetInt32("seq", 1);
			_childCnt = row.GetInt32("cCnt", 0);
			ReferenceId = row.GetInt32("rgID", -1);
		}

		public DataRow ToNewDataRow(DataTable table)
		{
			DataRow row = ToNewDataRow(table, this);
			return row;
		}
		public static DataRow ToNewDataRow(DataTable table, GroupInfo info)
		{
			DataRow row = table.NewRow();
			SetDataRow(row, info);
			return row;
		}
		/// <summary>
		/// cCnt never goes down through this method. If the row already holds 5 and info.ChildCount
		/// is 2, it stays 5. On a row with no cCnt value, a ChildCount of 3 is stored as 3.
		/// </summary>
		protected static void SetDataRow(DataRow row, GroupInfo info)
		{
			row["gTY"] = info.GroupType;
			row["gID"] = info.GroupId;
			row["gNM"] = info.GroupName;
			row["pID"] = info.ParentId;
			row["rgID"] = info.ReferenceId;
			row["seq"] = info.Sequence;
			row["cCnt"] = Math.Max(info.ChildCount, row.IsNull("cCnt") ? 0 : (int)row["cCnt"]);
		}
		/// <summary>
		/// The parent's count is raised by one before the new row is added to the table.
		/// </summary>
		public static void AddDataRow(DataTable table, GroupInfo info)
		{
			DataRow row = table.NewRow();
			SetDataRow(row, info);
			UpdateChildCount(table, info.ParentId, info.GroupType, true);
			table.Rows.Add(row);
		}
		/// <summary>
		/// For Personal groups, the filter also matches the type byte, for example "gID=10 AND
		/// gTY=n". Only the first matching row changes by ±1, and nothing happens if no row
		/// matches. The cast to int needs cCnt to be non-null.
		/// </summary>
		public static void UpdateChildCount(DataTable table, int groupId, GroupType groupType, bool isIncrease)
		{
			string selString = "gID" + "=" + groupId;
			if (groupType == GroupType.Personal)
				selString += " AND " + "gTY" + "=" + (byte)groupType;

			DataRow[] table_rows = table.Select(selString);
			if (table_rows != null && table_rows.Length > 0)
			{
				table_rows[0].BeginEdit();
				table_rows[0]["cCnt"] = (int)table_rows[0]["cCnt"] + (isIncrease ? 1 : -1);
				table_rows[0].EndEdit();
			}
		}
		/// <summary>
		/// Every row with the same gID is rewritten, and the match count is returned. SetDataRow
		/// keeps the larger of the old and new cCnt.
		/// </summary>
		public static int UpdateDataRow(DataTable table, GroupInfo info, ActionType mode)
		{
			string selString = "gID" + "=" + info.GroupId;

			int updated_cnt = 0;
			DataRow[] matche_rows = table.Select(selString);
			updated_cnt = matche_rows.Length;
			foreach (DataRow row in matche_rows)
			{
				row.BeginEdit();
				SetDataRow(row, info);
				row.EndEdit();
			}

			return updated_cnt;
		}
		public static int DeleteDataRow(DataTable table, GroupInfo info)
		{
			return DeleteDataRow(table, info, true);
		}
		public static int DeleteDataRow(DataTable table, GroupInfo info, bool eventAbort)
		{
			return DeleteDataRow(table, info.GroupId, eventAbort);
		}
		public static int DeleteDataRow(DataTable table, int groupId)
		{
			return DeleteDataRow(table, groupId, true);
		}
		/// <summary>
		/// The returned count is the number of rows matched before removal. When eventAbort is
		/// true, BeginLoadData/EndLoadData suspend notifications, index upkeep and constraints
		/// around the removals.
		/// </summary>
		public static int DeleteDataRow(DataTable table, int groupId, bool eventAbort)
		{
			string selString = "gID" + "=" + groupId;

			int deleted_cnt = 0;

			DataRow[] matche_rows = table.Select(selString);
			deleted_cnt = matche_rows.Length;

			if (eventAbort == true)
				table.BeginLoadData();
			foreach (DataRow row in matche_rows)
			{
				table.Rows.Remove(row);
			}
			if (eventAbort == true)
				table.EndLoadData();

			return deleted_cnt;
		}
	}
}
