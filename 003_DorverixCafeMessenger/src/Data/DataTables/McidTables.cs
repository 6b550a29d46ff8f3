using System;
using System.ComponentModel;
using System.Data;

namespace Dorverix.CafeMessenger.Data.DataTables
{
    /// <summary>
    /// Customers matching the caller of an incoming call (McidTinyCustomerInfo as rows).
    /// </summary>
    [ToolboxItem(false)]
    public class McidTinyCustomerTable : DataTable
    {
        public McidTinyCustomerTable()
            : base("McidTinyCustomer")
        {
            this.Columns.Add("id", typeof(string));
            this.Columns.Add("name", typeof(string));
            this.Columns.Add("gender", typeof(Gender));
            this.Columns.Add("psNo", typeof(string));
        }
    }

    /// <summary>
    /// Earlier calls of the caller of an incoming call (McidCallHistoryInfo as rows).
    /// </summary>
    [ToolboxItem(false)]
    public class McidCallHistoryTable : DataTable
    {
        public McidCallHistoryTable()
            : base("McidCallHistory")
        {
            this.Columns.Add("name", typeof(string));
            this.Columns.Add("tel", typeof(string));
            this.Columns.Add("callType", typeof(CallType));
            this.Columns.Add("date", typeof(DateTime));
            this.Columns.Add("duration", typeof(string));
            this.Columns.Add("memo", typeof(string));
        }
    }
}
