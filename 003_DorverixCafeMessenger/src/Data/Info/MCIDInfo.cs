/*
 * Gathers what is known about one call: the number, call id and types, and customer, employee or
 * forwarding details. It also holds the call history, both as tables and as a list. Most setters
 * are internal, so only this assembly fills them. Telephone, IsTransfer and CustomerInfo can be
 * set from outside.
 */
using System;
using System.Collections.Generic;
using Dorverix.CafeMessenger.Data.DataTables;

//전화 걸려온 사람에 대한 정보 (고객/직원이 누군지)
namespace Dorverix.CafeMessenger.Data.Info
{
    public class McidInfo
    {
        #region Property
        public String Telephone { get; set; }
        public String CallID { get; internal set; }
        public CallType CallType { get; internal set; }
        public McidType McidType { get; internal set; }
        public Boolean IsTransfer { get; set; }
        public McidCustomerInfo CustomerInfo { get; set; }
        public McidEmployeeInfo EmployeeInfo { get; internal set; }
        public McidForwardingUser ForwardingUser { get; internal set; }
        public McidTinyCustomerTable TinyCustomerTable { get; internal set; }
        public McidCallHistoryTable CallHistoryTable { get; internal set; }
        public List<McidCallHistoryInfo> CallHistoryList { get; internal set; }

        #endregion

        #region Method
        /// <summary>
        /// Only CallHistoryList is created here. Every other reference starts null until it is
        /// filled.
        /// </summary>
        public McidInfo()
        {
            CallHistoryList = new List<McidCallHistoryInfo>();
        }
        #endregion
    }
}
