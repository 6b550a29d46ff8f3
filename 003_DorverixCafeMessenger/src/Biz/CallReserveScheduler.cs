/*
 * Keeps call reservations in an in-memory table, saves them to an XML file and raises an event
 * when a reservation's minute arrives. Callers set CallReserveFilePath, call LoadCallReserve to
 * fill the table, then call ScheduleCheckStart to run a timer near the start of each minute. Each
 * tick selects the rows for the current minute and passes them to CallReserveRaiseEvent
 * subscribers as CallReserveInfo objects. Add and Update write the file after changing the table,
 * while removal changes only the table.
 */
using System;
using System.IO;
using System.Threading;
using System.Data;

using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.Data;

namespace Dorverix.CafeMessenger.Biz
{
    public class CallReserveRaiseEventArgs : EventArgs
    {
        public DateTime RaiseTime { get; set; }
        public CallReserveInfo[] CallReserveList { get; set; }

        public CallReserveRaiseEventArgs(CallReserveInfo[] infos, DateTime raiseTime)
        {
            CallReserveList = infos;
            RaiseTime = raiseTime;
        }

        /// <summary>
        /// Copies each row into a new CallReserveInfo at the same index, so an empty row array
        /// yields an empty list.
        /// </summary>
        public CallReserveRaiseEventArgs(DataRow[] rows, DateTime raiseTime)
        {
            CallReserveList = new CallReserveInfo[rows.Length];
            for (int i = 0; i < CallReserveList.Length; i++)
            {
                CallReserveList[i] = new CallReserveInfo(rows[i]);
            }
            RaiseTime = raiseTime;
        }
    }

    public class CallReserveScheduler
    {
        #region Instance Events...

        public event EventHandler<CallReserveRaiseEventArgs> CallReserveRaiseEvent;

        #endregion

        #region Instance Variables...
        CallReserveTable _dtReserve;
        Timer _timer;

        public DataTable CallReserveDt { get { return _dtReserve; } }
        public string CallReserveFilePath { get; set; }

        #endregion

        public CallReserveScheduler()
        {
            _dtReserve = new CallReserveTable();
        }

        #region Instance Methods(Private)...

        /// <summary>
        /// Timer callback that runs on a thread-pool thread, so event handlers also run there
        /// rather than on the thread that started the schedule.
        /// </summary>
        private void ReserverCheckTime(object target)
        {
            DateTime now = DateTime.Now;
            DataRow[] reserveList = new DataRow[0];

            lock (_dtReserve)
            {
                // Matches rows whose time column equals the current minute as text, so a tick at
                // 14:05:00.3 selects the rows for minute 14:05.
                reserveList = _dtReserve.Select(
                    string.Format("{0} = '{1}'", 
                        "time", now.ToString("yyyy-MM-dd HH:mm")));
            }

            // Raised after the lock is released, so long-running handlers do not hold up other
            // code that locks the table.
            if (reserveList.Length > 0 && CallReserveRaiseEvent != null)
            {
                CallReserveRaiseEvent(this, new CallReserveRaiseEventArgs(reserveList, now));
            }
        }

        private void InternalLoadCallReserve(string callReserveXmlFile)
        {
            // Clears the table first, so a missing file leaves an empty schedule instead of stale
            // rows.
            RemoveAll();

            if (File.Exists(callReserveXmlFile) == false)
            {
                // 예약파일이 없음(초기상태). No Operation 
                return;
            }

            // Read errors are caught and not rethrown, so loading never throws to the caller.
            try
            {
                _dtReserve.ReadXml(callReserveXmlFile);
            }
            catch (Exception ex)
            {
                string.Format("[CallReserveScheduler.LoadCallReserveList] {0}", ex);
            }
        }
        
        private void InternalSaveCallReserve(string callReserveXmlFile)
        {
            // With no path set, Add and Update still change the table, but nothing is written.
            if (string.IsNullOrEmpty(callReserveXmlFile))
            {
                return;
            }

            _dtReserve.WriteXml(callReserveXmlFile);
        }

        #endregion

        /// <summary>
        /// Builds the key from the current time to the millisecond, and the 17-digit value stays
        /// well below the long maximum of about 9.2e18.
        /// </summary>
        private long CreateSno()
        {
            /* sno는 현재 시간으로 유니크를 만들어낸다(yyyyMMddHHmmssfff)*/
            return Int64.Parse(DateTime.Now.ToString("yyyyMMddHHmmssfff"));
        }

        #region Instance Methods(Public)...

        /// <summary>
        /// Disposes any running timer first, so calling this twice does not leave two timers
        /// firing.
        /// </summary>
        public void ScheduleCheckStart()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }

            DateTime now = DateTime.Now;
            // Delays the first tick to the next whole minute: at 10:15:42 the delay is
            // (60-42)*1000 = 18000 ms, and ticks then repeat every 60000 ms.
            _timer = new Timer(ReserverCheckTime, null, (60 - now.Second) * 1000, 60000);
        }

        public void ScheduleCheckStop()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }

        public void LoadCallReserve()
        {
            InternalLoadCallReserve(this.CallReserveFilePath);
        }

        public void SaveCallReserve()
        {
            InternalSaveCallReserve(this.CallReserveFilePath);
        }

        public void Add(CallReserveInfo info)
        {
            DataRow newRow = _dtReserve.NewRow();
            newRow["sno"] = CreateSno();
            newRow["time"] = info.ReserveTime;
            newRow["tel"] = info.TelNumber;
            newRow["memo"] = info.Memo;
            newRow["insDT"] = DateTime.Now;

            // User columns are filled only for user reservations.
            if (info.IsUser)
            {
                newRow["uId"] = info.UserId;
                newRow["uNm"] = info.UserName;
                newRow["uPos"] = info.UserPosition;
                newRow["uGrp"] = info.UserGroup;
                newRow["uDisp"] = info.UserDispInfo;
            }
            _dtReserve.Rows.Add(newRow);
            _dtReserve.AcceptChanges();

            SaveCallReserve();
        }

        public void Update(CallReserveInfo info)
        {
            DataRow[] rows = new DataRow[1];
            lock (_dtReserve)
            {
                rows = _dtReserve.Select(string.Format("{0} = {1}", "sno", info.SNO));
            }

            if (rows.Length == 1)
            {
                rows[0].BeginEdit();
                // A new key is generated on every update, so a CallReserveInfo that still holds
                // the old SNO no longer finds this row.
                rows[0]["sno"] = CreateSno();
                rows[0]["time"] = info.ReserveTime;
                rows[0]["tel"] = info.TelNumber;
                rows[0]["memo"] = info.Memo;
                rows[0]["insDT"] = DateTime.Now;
                rows[0]["uId"] = info.UserId;
                rows[0]["uNm"] = info.UserName;
                rows[0]["uPos"] = info.UserPosition;
                rows[0]["uGrp"] = info.UserGroup;
                rows[0]["uDisp"] = info.UserDispInfo;

                rows[0].EndEdit();
                rows[0].AcceptChanges();
                SaveCallReserve();
            }
        }

        public void Remove(CallReserveInfo info)
        {
            Remove(info.SNO);
        }

        public void Remove(DataRow row)
        {
            if (row == null) return;

            if (DataRowUtils.DataRowIsActive(row) && row.Table.Columns.Contains("sno"))
            {
                // The cast succeeds only if the sno column holds a boxed long, and any other type
                // throws InvalidCastException.
                Remove((long)row["sno"]);
            }
        }

        public void Remove(long sno)
        {
            DataRow[] delRows = new DataRow[0];
            lock (_dtReserve)
            {
                delRows = _dtReserve.Select(string.Format("{0} = {1}",
                    "sno", sno));
            }
            
            foreach(DataRow delRow in delRows)
            {
                if (DataRowUtils.DataRowIsActive(delRow))
                {
                    delRow.Delete();
                }
            }
            // Commits the deletions so the rows leave the table, but the file is not rewritten
            // until SaveCallReserve runs.
            _dtReserve.AcceptChanges();
        }

        public void RemoveAll()
        {
            lock (_dtReserve)
            {
                _dtReserve.Rows.Clear();
                _dtReserve.AcceptChanges();
            }
        }

        #endregion
    }
}
