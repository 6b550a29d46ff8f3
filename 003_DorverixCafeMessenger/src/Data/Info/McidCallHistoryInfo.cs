/*
 * One call history entry. Its values can be read anywhere but set only inside this assembly,
 * either one at a time through the properties or all together through SetData. Duration stays text
 * and is not parsed.
 */
using System;
using Dorverix.CafeMessenger.Data.DataTables;
namespace Dorverix.CafeMessenger.Data.Info
{
    public class McidCallHistoryInfo
    {
        private String _name;
        private String _tel;
        private CallType _callType;
        private DateTime _date;
        private String _duration;
        private String _memo;


        public String Name
        {
            get { return _name; }
            internal set { _name = value; }
        }
        public String Telephone
        {
            get { return _tel; }
            internal set { _tel = value; }
        }
        public CallType CallType
        {
            get { return _callType; }
            internal set { _callType = value; }
        }
        public DateTime Date
        {
            get { return _date; }
            internal set { _date = value; }
        }
        public String Duration
        {
            get { return _duration; }
            internal set { _duration = value; }
        }
        public String Memo
        {
            get { return _memo; }
            internal set { _memo = value; }
        }

        /// <summary>
        /// Overwrites all six fields together and takes null values as they are.
        /// </summary>
        internal void SetData(String name, String tel, CallType callType, DateTime date, String duration, String memo)
        {
            _name = name;
            _tel = tel;
            _callType = callType;
            _date = date;
            _duration = duration;
            _memo = memo;
        }
    }
}
