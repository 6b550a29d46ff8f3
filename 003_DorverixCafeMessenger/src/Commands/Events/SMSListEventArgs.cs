/*
 * Returns SMS records from a list request. SMSList starts as an empty list, so a successful reply
 * with no data yields zero entries rather than null.
 */
using System.Collections.Generic;

namespace Dorverix.CafeMessenger.Commands.Events
{
    using Dorverix.CafeMessenger.Data;
    using Dorverix.CafeMessenger.Core.Commands;
    using Dorverix.CafeMessenger.Data.DataTables;
    using Dorverix.CafeMessenger.JsonSerializableData;

    public class SMSListEventArgs : CommandEventArgs
    {
        public List<SMSListData> SMSList { get; set; }

        /// <param name="success">서버에서 아무런 데이터가 없어도 항상 true로 와야 한다.</param>
        public SMSListEventArgs(bool success) : base(success)
        {
            SMSList = new List<SMSListData>();
        }
    }
}
