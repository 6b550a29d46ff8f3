/*
 * Carries a list of floating entries for one action type, plus an optional user table. The list is
 * created empty and only exposed through a getter, so it is filled in place.
 */
using System.Collections.Generic;
using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;

namespace Dorverix.CafeMessenger.Commands.Events
{
    public class FloatingEventArgs : CommandEventArgs
    {
        private List<TinyFloatingInfo> _items;
        private ActionType _type;

        private UserTable _dtUser = null;

        public List<TinyFloatingInfo> Items
        {
            get { return _items; }
        }

        public ActionType ActionType
        {
            get { return _type; }
            internal set { _type = value; }
        }

        /// <summary>
        /// 공개단말(사용자 DB)에서 조회되었을 경우만 Setting된다.
        /// 개인단말에서는 null일 수 있다.
        /// </summary>
        public UserTable UserTable
        {
            get { return _dtUser; }
            internal set { _dtUser = value; }
        }

        /// <summary>
        /// ActionType keeps its enum default and UserTable stays null until they are assigned
        /// inside the assembly.
        /// </summary>
        public FloatingEventArgs()
            : base()
        {
            _items = new List<TinyFloatingInfo>();
        }
    }
}
