using System;
using System.ComponentModel;
using System.Data;

namespace Dorverix.CafeMessenger.Data.DataTables
{
    /// <summary>
    /// Call reservations kept by CallReserveScheduler and saved to its XML file. "time" holds
    /// the minute of the reservation as "yyyy-MM-dd HH:mm".
    /// </summary>
    [ToolboxItem(false)]
    public class CallReserveTable : DataTable
    {
        public CallReserveTable()
            : base("CallReserve")
        {
            this.Columns.Add("sno", typeof(long));
            this.Columns.Add("time", typeof(string));
            this.Columns.Add("tel", typeof(string));
            this.Columns.Add("memo", typeof(string));
            this.Columns.Add("insDT", typeof(DateTime));
            this.Columns.Add("uId", typeof(string));
            this.Columns.Add("uNm", typeof(string));
            this.Columns.Add("uPos", typeof(string));
            this.Columns.Add("uGrp", typeof(string));
            this.Columns.Add("uDisp", typeof(string));

            this.PrimaryKey = new DataColumn[] { this.Columns["sno"] };
        }
    }
}
