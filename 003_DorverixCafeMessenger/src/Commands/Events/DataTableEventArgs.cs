/*
 * Delivers one or more DataTables built for a group, identified by group type and id, together
 * with the sender object. The one-, two- and three-table constructors wrap their tables in a new
 * array and delegate to the array constructor, which stores that array as given. This object owns
 * the tables: its finalizer disposes each one when the object is collected, so a handler that
 * keeps a table after the arguments are dropped may find it disposed.
 */
using System.Data;

namespace Dorverix.CafeMessenger.Commands.Events
{
	using Core.Commands;
	using CafeMessenger.Data;

	public class DataTableEventArgs : CommandEventArgs
	{
		private object _owner;
		private DataTable[] _tables;
        private readonly GroupType _groupType;
        private readonly int _groupId;

        public object Owner { get { return _owner; } }
        
        public GroupType GroupType { get { return _groupType; } }

        public int GroupId { get { return _groupId; } }

		public DataTable[] Tables { get { return _tables; } }

        /// <summary>
        /// Counts array slots, not non-null tables. Passing a single null table still builds a
        /// one-element array, so Count is 1. Only a null array gives 0.
        /// </summary>
        public int Count 
        { 
            get 
            {
                if (_tables == null) return 0;
                return _tables.Length; 
            } 
        }

        public DataTableEventArgs(object owner, GroupType groupType, int groupId, DataTable table)
            :this(owner, groupType, groupId,  new DataTable[] { table })
		{
		}

        public DataTableEventArgs(object owner, GroupType groupType, int groupId, DataTable table1, DataTable table2)
            : this(owner, groupType, groupId, new DataTable[] { table1, table2 })
		{
		}

        public DataTableEventArgs(object owner, GroupType groupType, int groupId, DataTable table1, DataTable table2, DataTable table3)
            : this(owner, groupType, groupId, new DataTable[] { table1, table2, table3 })
		{
		}

        public DataTableEventArgs(object owner, GroupType groupType, int groupId, DataTable[] tables)
		{
			_owner = owner;
            _groupId = groupId;
            _groupType = groupType;
			_tables = tables;
		}

		~DataTableEventArgs()
		{
			if (_tables != null)
			{
				foreach (DataTable table in _tables)
				{
					// A null entry in the array, for example from passing a null single table,
					// is skipped here during finalization.
					if (table != null)
						table.Dispose();
				}
			}

			if (_owner != null)
			{
				_owner = null;
			}
		}
	}
}
